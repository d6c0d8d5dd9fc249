/*
 * A dialog that proposes a unique name for a new theme resource and checks each edit against three
 * rules before OK is enabled. On load, the default name is made unique by a StringBank holding the
 * existing names. Each text change reruns ValidateForm, which shows the first failing rule in the
 * warning label. The caller reads NewResourceName after the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace JalleNix {
    /// <summary>
    /// Asks for the name of a new theme resource. The name may not be empty or one already in the
    /// package, and may hold spaces only when AllowSpaces is given.
    /// </summary>
    public class AddThemeResourceForm : Dratavex.Theme.Form {

        [Flags]
        public enum AddThemeResourceFormFlags {
            /// <summary>
            /// Tested with a bitwise and in ValidateForm, so passing 0 rejects names that contain
            /// spaces.
            /// </summary>
            AllowSpaces = 1
        }

        #region Members

        /// <summary>
        /// Seeds the unique-name proposal and serves the in-use check. List.Contains compares
        /// strings exactly, so "Skin" and "skin" count as different names.
        /// </summary>
        private List<string> existingItemNames;
        private string defaultFileName;
        private AddThemeResourceFormFlags flags;

        #endregion

        public AddThemeResourceForm(List<string> existingItemNames, string defaultFileName, AddThemeResourceFormFlags flags) {
            InitializeComponent();

            this.existingItemNames = existingItemNames;
            this.defaultFileName = defaultFileName;
            this.flags = flags;
        }

        #region Properties

        public string NewResourceName {
            get {
                return textBoxName.Text;
            }
        }

        #endregion

        #region Event Handlers

        private void OnFormLoad(object sender, EventArgs e) {
            StringBank stringBank = new StringBank();
            foreach (string name in existingItemNames) {
                stringBank.AddString(name);
            }

            // The proposed name is made unique against the existing ones; setting it raises
            // TextChanged, so the form is validated before the user types.
            textBoxName.Text = stringBank.GetUniqueString(defaultFileName);
            // Selecting the proposed name lets the user replace it simply by typing.
            textBoxName.SelectAll();
        }

        private void OnNameChanged(object sender, EventArgs e) {
            ValidateForm();
        }

        /// <summary>
        /// buttonOK is disabled while a warning shows, so this handler runs only when the name
        /// passed every rule.
        /// </summary>
        private void OnOK(object sender, EventArgs e) {
            this.DialogResult = DialogResult.OK;
        }

        private void OnCancel(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion

        #region Private Interface

        /// <summary>
        /// Only the first failing rule is shown; OK is enabled only while no warning is shown.
        /// </summary>
        private void ValidateForm() {
            string name = textBoxName.Text;
            // Clearing first means an empty warning afterwards marks the name as valid.
            labelWarning.Text = "";

            // Example: with AllowSpaces unset, the name "my skin" fails the space rule even if it
            // also exists, so the spaces warning is shown rather than the in-use one.
            if (name.Length == 0) {
                labelWarning.Text = "Please enter a name";
            }
            else if ((flags & AddThemeResourceFormFlags.AllowSpaces) == 0 && name.Contains(" ")) {
                labelWarning.Text = "Name must not contain spaces";
            }
            else if (existingItemNames.Contains(name)) {
                labelWarning.Text = "Name already in use";
            }

            bool valid = labelWarning.Text.Length == 0;
            labelWarning.Visible = !valid;
            buttonOK.Enabled = valid;
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer Code

        /// <summary>
        /// Wires TextChanged to OnNameChanged and Load to OnFormLoad. The warning label starts
        /// hidden until ValidateForm shows it.
        /// </summary>
        private void InitializeComponent() {
            this.labelName = new Dratavex.Theme.Label();
            this.textBoxName = new Dratavex.Theme.TextBox();
            this.labelWarning = new Dratavex.Theme.Label();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new Point(12, 15);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(38, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name:";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new Point(56, 12);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(250, 20);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.TextChanged += new EventHandler(this.OnNameChanged);
            // 
            // labelWarning
            // 
            this.labelWarning.AutoSize = true;
            this.labelWarning.Location = new Point(53, 39);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new Size(64, 13);
            this.labelWarning.TabIndex = 2;
            this.labelWarning.Visible = false;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(150, 62);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.OnOK);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(231, 62);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.OnCancel);
            // 
            // AddThemeResourceForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(318, 97);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddThemeResourceForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Add New Resource";
            this.Load += new EventHandler(this.OnFormLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private Dratavex.Theme.Label labelName;
        private Dratavex.Theme.TextBox textBoxName;
        private Dratavex.Theme.Label labelWarning;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;

        #endregion

        #endregion
    }
}
