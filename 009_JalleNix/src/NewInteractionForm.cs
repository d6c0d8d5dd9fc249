/*
 * Provides a modal dialog for choosing a type and a name for a new interaction. The constructor
 * fills the combo box and a string-to-type lookup. On load the first entry is selected, which
 * proposes a unique default name for that type. Each edit of the name is checked against character
 * rules and against names already held by interactionHandler. OK is enabled and the warning hidden
 * only when every check passes. Callers read InteractionType and InteractionName after the dialog
 * returns OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dratavex.IO;

namespace JalleNix
{
    public class NewInteractionForm : Dratavex.Theme.Form
    {
        private System.ComponentModel.IContainer components;
		private Dratavex.Theme.ComboBox comboBoxInteractions;
		private Dratavex.Theme.Button buttonCancel;
		private Dratavex.Theme.Button buttonOK;
		private Dratavex.Theme.Label label1;
        private Dratavex.Theme.Label labelWarning;
       
        private Dratavex.Theme.TextBox textBoxName;
        private Dratavex.Theme.Label labelName;
              
        
        /// <summary>
        /// Maps each display string back to its type. If two types give the same string, the later
        /// one wins here, while the combo box lists both.
        /// </summary>
        Dictionary<string, Interaction.Type> interactionTypeLookup = new Dictionary<string, Interaction.Type>();

        /// <summary>
        /// These flags record whether the user has typed a name. typeChange marks text set by the
        /// combo handler, so that text is not counted as a user edit.
        /// </summary>
        private bool nameChanged;
        private bool typeChange;
        InteractionHandler interactionHandler;

        public NewInteractionForm(InteractionHandler interactionHandler, List<Interaction.Type> types)
        {
            InitializeComponent();

            this.interactionHandler = interactionHandler;

            foreach (Interaction.Type type in types)
            {
                comboBoxInteractions.Items.Add(Interaction.TypeAsString(type));
                interactionTypeLookup[Interaction.TypeAsString(type)] = type;
            }
        }


        private void InteractionTypeSelectionForm_Load(object sender, EventArgs e)
        {
            // The list is sorted, so index 0 is the alphabetically first type, not types[0]. An
            // empty types list leaves no index 0, and this assignment throws.
            comboBoxInteractions.SelectedIndex = 0;
        }

        private void comboBoxInteractions_SelectedIndexChanged(object sender, EventArgs e)
        {
            typeChange = true;

            if (!nameChanged)
            {
                Interaction.Type type = Interaction.StringAsType((string)comboBoxInteractions.SelectedItem);
                textBoxName.Text = interactionHandler.GetUnqiueInteractionName(type);
            }

            typeChange = false;
        }
        
        private void textBoxName_TextChanged(object sender, EventArgs e)
        {

            bool atLeastOneCharacterIsLetter = false;
            bool invalidCharactersFound = false;
            bool firstCharacterIsDigit = false;

            if (!typeChange)
            {
                nameChanged = true;
            }

            // For example, "2door" has letters and only valid characters, but this flag disables
            // OK and shows "Name must begin with a letter".
            if (textBoxName.Text.Length > 0 && char.IsDigit(textBoxName.Text[0]))
            {
                firstCharacterIsDigit = true;
            }

            string name = textBoxName.Text;

            for (int i = 0; i < name.Length; i++)
            {
                char nameCharacter = name[i];

                if (char.IsLetter(nameCharacter))
                {
                    atLeastOneCharacterIsLetter = true;
                    continue;
                }

                // By this point the character is not a letter, so this branch accepts only digits.
                // Anything else, such as '_' or a space, marks the name invalid.
                if (char.IsLetterOrDigit(nameCharacter))
                {
                    continue;
                }

                invalidCharactersFound = true;
            }

            // An empty name gets here with no letter, so OK is disabled and the warning reads
            // "Name must contain at least one letter", unless the handler reports the empty name
            // as in use.
            bool nameInUse = interactionHandler.IsInteractionNameInUse(textBoxName.Text);

            buttonOK.Enabled = atLeastOneCharacterIsLetter && !invalidCharactersFound && !nameInUse && !firstCharacterIsDigit;

            labelWarning.Visible = !buttonOK.Enabled;


            // When several checks fail, the warning text follows this order: invalid characters,
            // then name in use, then no letter, then a leading digit.
            if (invalidCharactersFound)
            {
                labelWarning.Text = "Name contains invalid characters, only letters and numbers are allowed";
                return;
            }

            if (nameInUse)
            {
                labelWarning.Text = "Name already in use";
                return;
            }

            if (!atLeastOneCharacterIsLetter)
            {
                labelWarning.Text = "Name must contain at least one letter";
                return;
            }

            if (firstCharacterIsDigit)
            {
                labelWarning.Text = "Name must begin with a letter";
                return;
            }
        }
        
        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        public Interaction.Type InteractionType
        {
            get
            {
                // Reads the type from the constructor's lookup using the selected display string.
                return interactionTypeLookup[(string)comboBoxInteractions.SelectedItem];
            }
        }

        public string InteractionName
        {
            get { return textBoxName.Text; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }

         
        /// <summary>
        /// The text box caps names at 128 characters, and the combo box is sorted and allows
        /// picking only from its list.
        /// </summary>
        private void InitializeComponent()
        {
            buttonCancel = new Dratavex.Theme.Button();
            buttonOK = new Dratavex.Theme.Button();
            label1 = new Dratavex.Theme.Label();
            labelWarning = new Dratavex.Theme.Label();
            textBoxName = new Dratavex.Theme.TextBox();
            labelName = new Dratavex.Theme.Label();
            comboBoxInteractions = new Dratavex.Theme.ComboBox();
            SuspendLayout();
            //
            // buttonCancel
            //
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.FlatStyle = FlatStyle.Popup;
            buttonCancel.ForeColor = System.Drawing.Color.Ivory;
            buttonCancel.Location = new System.Drawing.Point(452, 102);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 23);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
            //
            // buttonOK
            //
            buttonOK.FlatStyle = FlatStyle.Popup;
            buttonOK.ForeColor = System.Drawing.Color.Ivory;
            buttonOK.Location = new System.Drawing.Point(371, 102);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new System.Drawing.Size(75, 23);
            buttonOK.TabIndex = 2;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new System.EventHandler(buttonOK_Click);
            //
            // label1
            //
            label1.AutoSize = true;
            label1.ForeColor = System.Drawing.Color.Ivory;
            label1.Location = new System.Drawing.Point(12, 41);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(87, 13);
            label1.TabIndex = 15;
            label1.Text = "Interaction Type:";
            //
            // labelWarning
            //
            labelWarning.AutoSize = true;
            labelWarning.ForeColor = System.Drawing.Color.Ivory;
            labelWarning.Location = new System.Drawing.Point(101, 74);
            labelWarning.Name = "labelWarning";
            labelWarning.Size = new System.Drawing.Size(69, 13);
            labelWarning.TabIndex = 25;
            labelWarning.Text = "labelWarning";
            //
            // textBoxName
            //
            textBoxName.Location = new System.Drawing.Point(104, 12);
            textBoxName.MaxLength = 128;
            textBoxName.Name = "textBoxName";
            textBoxName.Size = new System.Drawing.Size(422, 20);
            textBoxName.TabIndex = 0;
            textBoxName.TextChanged += new System.EventHandler(textBoxName_TextChanged);
            //
            // labelName
            //
            labelName.AutoSize = true;
            labelName.ForeColor = System.Drawing.Color.Ivory;
            labelName.Location = new System.Drawing.Point(12, 15);
            labelName.Name = "labelName";
            labelName.Size = new System.Drawing.Size(91, 13);
            labelName.TabIndex = 23;
            labelName.Text = "Interaction Name:";
            //
            // comboBoxInteractions
            //
            comboBoxInteractions.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxInteractions.FormattingEnabled = true;
            comboBoxInteractions.Location = new System.Drawing.Point(104, 38);
            comboBoxInteractions.Name = "comboBoxInteractions";
            comboBoxInteractions.Size = new System.Drawing.Size(147, 21);
            comboBoxInteractions.Sorted = true;
            comboBoxInteractions.TabIndex = 1;
            comboBoxInteractions.SelectedIndexChanged += new System.EventHandler(comboBoxInteractions_SelectedIndexChanged);
            //
            // NewInteractionForm
            //
            AcceptButton = buttonOK;
            AutoScaleMode = AutoScaleMode.Inherit;
            BackColor = System.Drawing.Color.FromArgb(59, 59, 59);
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(541, 139);
            Controls.Add(labelWarning);
            Controls.Add(textBoxName);
            Controls.Add(labelName);
            Controls.Add(comboBoxInteractions);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "NewInteractionForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Create Interaction";
            Load += new System.EventHandler(InteractionTypeSelectionForm_Load);
            ResumeLayout(false);
            PerformLayout();

        }
        

    }
}
