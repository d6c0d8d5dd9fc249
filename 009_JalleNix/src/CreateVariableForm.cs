/*
 * Collects a new logic variable's name, type and context in a dialog whose OK button is enabled
 * only while the name passes validation. The caller passes in the names already in use and the
 * types to offer. The load handler fills both combo boxes and runs the first check, and each edit
 * of the name box runs it again. After the dialog closes with OK, the caller reads the three
 * NewVariable properties, which turn the control state back into values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dratavex.IO;

namespace JalleNix
{
    /// <summary>
    /// Asks for the name, type and context of a new logic variable. The name follows the same
    /// rules as counter names and must not repeat an existing name.
    /// </summary>
    public class CreateVariableForm : Dratavex.Theme.Form
    {
        private List<string> existingNames;
        /// <summary>
        /// Entries are added to the type combo box in this order, so a combo box index maps
        /// straight back to the entry at the same index here.
        /// </summary>
        private List<LogicVariableData.VariableType> types;

        private Dratavex.Theme.Label labelName;
        private Dratavex.Theme.TextBox textBoxName;
        private Dratavex.Theme.Label labelWarning;
        private Dratavex.Theme.Label labelType;
        private Dratavex.Theme.ComboBox comboBoxType;
        private Dratavex.Theme.Label labelContext;
        private Dratavex.Theme.ComboBox comboBoxContext;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;

        public CreateVariableForm(List<string> existingNames, List<LogicVariableData.VariableType> types)
        {
            this.existingNames = existingNames;
            this.types = types;
            InitializeComponent();
        }

        public string NewVariableName
        {
            get { return textBoxName.Text; }
        }

        public LogicVariableData.VariableType NewVariableType
        {
            get { return types[comboBoxType.SelectedIndex]; }
        }

        public LogicVariableData.ContextType NewVariableContext
        {
            // Index 0 means Journey and any other index means Scene, matching the order in which
            // the load handler adds the two entries.
            get { return comboBoxContext.SelectedIndex == 0 ? LogicVariableData.ContextType.Journey : LogicVariableData.ContextType.Scene; }
        }

        private void InitializeComponent()
        {
            this.labelName = new Dratavex.Theme.Label();
            this.textBoxName = new Dratavex.Theme.TextBox();
            this.labelWarning = new Dratavex.Theme.Label();
            this.labelType = new Dratavex.Theme.Label();
            this.comboBoxType = new Dratavex.Theme.ComboBox();
            this.labelContext = new Dratavex.Theme.Label();
            this.comboBoxContext = new Dratavex.Theme.ComboBox();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.SuspendLayout();
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 15);
            this.labelName.Text = "Variable name:";
            this.textBoxName.Location = new System.Drawing.Point(111, 12);
            this.textBoxName.Size = new System.Drawing.Size(169, 20);
            this.textBoxName.TextChanged += new EventHandler(this.textBoxName_TextChanged);
            this.labelWarning.AutoSize = true;
            this.labelWarning.Location = new System.Drawing.Point(286, 15);
            this.labelWarning.ForeColor = System.Drawing.Color.Red;
            this.labelType.AutoSize = true;
            this.labelType.Location = new System.Drawing.Point(12, 41);
            this.labelType.Text = "Variable type:";
            this.comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxType.Location = new System.Drawing.Point(111, 38);
            this.comboBoxType.Size = new System.Drawing.Size(169, 21);
            this.labelContext.AutoSize = true;
            this.labelContext.Location = new System.Drawing.Point(12, 67);
            this.labelContext.Text = "Variable context:";
            this.comboBoxContext.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxContext.Location = new System.Drawing.Point(111, 64);
            this.comboBoxContext.Size = new System.Drawing.Size(169, 21);
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(381, 97);
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(462, 97);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(551, 132);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.labelContext);
            this.Controls.Add(this.comboBoxContext);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Create Variable";
            this.Load += new EventHandler(this.CreateVariableForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void CreateVariableForm_Load(object sender, EventArgs e)
        {
            BringToFront();
            foreach (LogicVariableData.VariableType type in types)
                comboBoxType.Items.Add(LogicVariableData.VariableTypeAsString(type));
            // Selecting index 0 needs at least one entry in types.
            comboBoxType.SelectedIndex = 0;
            comboBoxContext.Items.Add("Journey");
            comboBoxContext.Items.Add("Scene");
            // New variables default to the Scene context.
            comboBoxContext.SelectedIndex = 1;
            ValidateForm();
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            ValidateForm();
        }

        private void ValidateForm()
        {
            string name = textBoxName.Text;
            labelWarning.Text = "";

            // The checks run in order and the first one that fails sets the message. For example,
            // "2abc" stops at the start-letter check, while "ab-c" reaches the character loop. The
            // comparison with existing names uses the default string equality, so it is
            // case-sensitive.
            if (name.Length == 0) { labelWarning.Text = "name must only contain letters and numbers"; }
            else if (!char.IsLetter(name[0])) { labelWarning.Text = "name must start with a letter"; }
            else if (existingNames.Contains(name)) { labelWarning.Text = "name already in use"; }
            else
            {
                foreach (char c in name)
                {
                    if (!char.IsLetterOrDigit(c))
                        labelWarning.Text = "name must only contain letters and numbers";
                }
            }

            // An empty warning text is the only sign of success, so any added check must set a
            // non-empty message.
            bool valid = labelWarning.Text.Length == 0;
            labelWarning.Visible = !valid;
            buttonOK.Enabled = valid;
        }
    }
}
