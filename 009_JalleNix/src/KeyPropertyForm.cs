using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dratavex.IO;

namespace JalleNix
{
    /// <summary>
    /// Form for selecting a key
    /// </summary>
    public class KeyPropertyForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Holds the script key strings and their associated keys
        /// </summary>
        private Dictionary<string, CScriptKeyboard.KeyboardKey> scriptKeys;

        /// <summary>
        /// The key property to be used on this form
        /// </summary>
        private KeyProperty property;

        public KeyPropertyForm(KeyProperty property)
        {
            InitializeComponent();
            this.property = property;
            this.scriptKeys = new Dictionary<string, CScriptKeyboard.KeyboardKey>();
        }

        private System.ComponentModel.IContainer components;
        private Dratavex.Theme.Label labelKey;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.ComboBox comboBoxKeys;

        /// <summary>
        /// Handles loading the form
        /// </summary>
        private void KeyPropertyForm_Load(object sender, EventArgs e)
        {
            // Fills the list and the name-to-key map from the same source, so every entry shown
            // can be looked up on OK.
            this.BringToFront();

            // Build the definitive list of script key strings to choose from.  This includes all standard
            // keys and one for custom.
            List<string> keys;
            Dictionary<CScriptKeyboard.KeyboardKey, string> scriptKeyNames;
            scriptKeyNames = CScriptKeyboard.ScriptKeyNames;
            keys = new List<string>();
            foreach (KeyValuePair<CScriptKeyboard.KeyboardKey, string> scriptKey in scriptKeyNames)
            {
                // Dictionary.Add throws if two keys share one display name.
                scriptKeys.Add(scriptKey.Value, scriptKey.Key);
                keys.Add(scriptKey.Value);
            }

            // Sorted by name, so the list order does not depend on the order of ScriptKeyNames.
            keys.Sort();

            // Insert the list

            this.comboBoxKeys.Items.AddRange(keys.ToArray());

            // Update the dialog to reflect the current state of the property

            this.comboBoxKeys.SelectedItem = this.property.ToString();

            // Called after the initial selection so the OK button starts out matching it.
            this.ValidateForm();
        }

        /// <summary>
        /// Handles clicking on the ok button
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Get the value of the currently selected script key and set it to the key of this property

            this.property.Key = this.scriptKeys[this.comboBoxKeys.Text];

            // Reached only while OK is enabled, and ValidateForm enables it only when the typed or
            // picked text is a key in scriptKeys, so the lookup above finds it.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Handles clicking on the cancel button
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Handle the update of the combo box text
        /// </summary>
        private void comboBoxKeys_TextUpdate(object sender, EventArgs e)
        {
            // Typing can produce a valid name without changing the selected index, so text edits
            // are checked as well.
            this.ValidateForm();
        }

        /// <summary>
        /// Handle the index change
        /// </summary>
        private void comboBoxKeys_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ValidateForm();
        }

        /// <summary>
        /// Validates the content of the form against valid script key strings
        /// </summary>
        private void ValidateForm()
        {
            // The match is exact and case-sensitive, so text that differs from a listed name only
            // in case keeps OK disabled.
            this.buttonOK.Enabled = this.scriptKeys.ContainsKey(this.comboBoxKeys.Text);
        }

        /// <summary>
        /// Before disposing, we clean up
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxKeys = new Dratavex.Theme.ComboBox();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.labelKey = new Dratavex.Theme.Label();
            this.SuspendLayout();

            // labelKey

            this.labelKey.AutoSize = true;
            this.labelKey.ForeColor = System.Drawing.Color.Ivory;
            this.labelKey.Location = new System.Drawing.Point(12, 19);
            this.labelKey.Name = "labelKey";
            this.labelKey.Size = new System.Drawing.Size(28, 13);
            this.labelKey.TabIndex = 0;
            this.labelKey.Text = "Key:";

            // buttonCancel

            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.ForeColor = System.Drawing.Color.Ivory;
            this.buttonCancel.Location = new System.Drawing.Point(189, 43);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);

            // comboBoxKeys

            this.comboBoxKeys.FormattingEnabled = true;
            this.comboBoxKeys.Location = new System.Drawing.Point(46, 16);
            this.comboBoxKeys.Name = "comboBoxKeys";
            this.comboBoxKeys.Size = new System.Drawing.Size(218, 21);
            this.comboBoxKeys.TabIndex = 3;
            this.comboBoxKeys.SelectedIndexChanged += new System.EventHandler(this.comboBoxKeys_SelectedIndexChanged);
            this.comboBoxKeys.TextUpdate += new System.EventHandler(this.comboBoxKeys_TextUpdate);

            // buttonOK

            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOK.ForeColor = System.Drawing.Color.Ivory;
            this.buttonOK.Location = new System.Drawing.Point(108, 43);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

            // KeyPropertyForm

            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(59, 59, 59);
            this.CancelButton = this.buttonCancel;
            this.Text = "Select Key";
            this.ClientSize = new System.Drawing.Size(274, 79);
            this.ControlBox = false;
            this.Controls.Add(this.comboBoxKeys);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelKey);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "KeyPropertyForm";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.KeyPropertyForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
