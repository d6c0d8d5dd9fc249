/*
 * Collects a name and a context for a new counter in a modal dialog. It suggests a default name at
 * load and rechecks the name on every edit. The caller passes the names already taken, shows the
 * dialog, and on OK reads CounterName and CounterContext. ValidateForm keeps the OK button
 * disabled while the name breaks a rule.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dratavex.IO;

namespace JalleNix {
    /// <summary>
    /// Form that appears when the user creates a new counter
    /// </summary>
    public partial class NewCounterForm : Dratavex.Theme.Form {
        /// <summary>
        /// Names already taken, used both to seed the default name and to reject duplicates; the
        /// field holds the caller's list reference.
        /// </summary>
        private List<string> existingCounterNames;

        /// <summary>
        /// Construct the form
        /// </summary>
        public NewCounterForm(List<string> existingCounterNames) {
            InitializeComponent();

            this.existingCounterNames = existingCounterNames;
        }

        /// <summary>
        /// the name of the new counter
        /// </summary>
        public string CounterName {
            get {
                return this.textBoxCounterName.Text;
            }
        }

        /// <summary>
        /// the counter context of the new counter
        /// </summary>
        public CounterData.ContextType CounterContext {
            get {
                // Any text other than exactly "Journey", including an empty selection, maps to
                // Scene.
                if (this.comboBoxCounterContext.Text == "Journey") {
                    return CounterData.ContextType.Journey;
                } else { return CounterData.ContextType.Scene; }
            }
        }

        /// <summary>
        /// populates the combo boxes when the form is loaded
        /// </summary>
        private void NewCounterForm_Load(object sender, EventArgs e) {
            this.BringToFront();
            StringBank sb = new StringBank();

            foreach (string name in existingCounterNames) {
                sb.AddString(name);
            }

            // Setting the text raises TextChanged when it differs from the current value, so
            // ValidateForm sets the warning and OK button before the user types.
            this.textBoxCounterName.Text = sb.GetUniqueString("NewCounter1");

            comboBoxCounterContext.Items.Add("Journey");
            comboBoxCounterContext.Items.Add("Scene");
            // Index 1 is "Scene", which matches the fallback in CounterContext.
            comboBoxCounterContext.SelectedIndex = 1;
        }

        private void textBoxCounterName_TextChanged(object sender, EventArgs e) {
            ValidateForm();
        }

        private void buttonOK_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
        }

        private void ValidateForm() {
            this.labelWarning.Text = "";

            // Rules are checked in order and only the first failure's message is kept. An empty
            // name reuses the letters-and-numbers message. List.Contains is case-sensitive, so
            // "Foo" passes when "foo" exists.
            if (textBoxCounterName.Text.Length == 0) { this.labelWarning.Text = "name must only contain letters and numbers"; }
            else if (!(char.IsLetter(this.textBoxCounterName.Text[0]))) { this.labelWarning.Text = "name must start with a letter"; }
            else if (existingCounterNames.Contains(this.textBoxCounterName.Text)) { this.labelWarning.Text = "name already in use"; }
            else {
                char c;
                // For example "Tank 2" fails at the space. Later bad characters write the same
                // message again, so the result is unchanged.
                for (int i = 0; i < this.textBoxCounterName.Text.Length; ++i) {
                    c = this.textBoxCounterName.Text[i];
                    if (!char.IsLetterOrDigit(c)) {
                        labelWarning.Text = "name must only contain letters and numbers";
                    }
                }
            }

            // An empty warning is the only sign of validity, so every rule must set a non-empty
            // message.
            bool valid = this.labelWarning.Text.Length == 0;
            this.labelWarning.Visible = !valid;
            buttonOK.Enabled = valid;
        }
    }
}
