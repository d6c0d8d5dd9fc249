/*
 * Picks an interaction name for an InteractionProperty from a sorted list. The list holds a
 * "{None}" entry plus the current scene's interactions and the interaction manager's, limited to
 * the types the property allows; either source may be absent. The choice is written to the
 * property only through the OK handler, which runs on the OK click, on Enter or on a double-click
 * in the list, and closes the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dratavex.IO;

namespace JalleNix
{
    /// <summary>
    /// Lets the user pick an interaction of one of the types an <see cref="InteractionProperty"/>
    /// allows, from the current scene and the interaction manager.
    /// </summary>
    public class InteractionPropertyForm : Dratavex.Theme.Form
    {
        private InteractionManager interactionManager;
        private InteractionProperty property;

        private Dratavex.Theme.ListBox listBoxInteractions;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;

        public InteractionPropertyForm(InteractionManager interactionManager, InteractionProperty property)
        {
            this.interactionManager = interactionManager;
            this.property = property;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.listBoxInteractions = new Dratavex.Theme.ListBox();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.SuspendLayout();
            this.listBoxInteractions.Location = new System.Drawing.Point(12, 12);
            this.listBoxInteractions.Size = new System.Drawing.Size(260, 199);
            this.listBoxInteractions.Sorted = true;
            this.listBoxInteractions.SelectedIndexChanged += new EventHandler(this.listBoxInteractions_SelectedIndexChanged);
            this.listBoxInteractions.DoubleClick += new EventHandler(this.buttonOK_Click);
            this.buttonOK.Location = new System.Drawing.Point(116, 222);
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(197, 222);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 257);
            this.Controls.Add(this.listBoxInteractions);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = property.Name;
            this.Load += new EventHandler(this.InteractionPropertyForm_Load);
            this.ResumeLayout(false);
        }

        private void InteractionPropertyForm_Load(object sender, EventArgs e)
        {
            BringToFront();
            // "{None}" is an ordinary list entry, so choosing it stores that text as the
            // interaction name.
            listBoxInteractions.Items.Add("{None}");
            if (MainForm.CurrentSceneFile != null)
                AddInteractions(MainForm.CurrentSceneFile.InteractionData);
            if (interactionManager != null)
                AddInteractions(interactionManager.InteractionData);
            listBoxInteractions.SelectedItem = property.InteractionName;
        }

        private void AddInteractions(IDictionary<string, InteractionData> interactions)
        {
            foreach (KeyValuePair<string, InteractionData> interaction in interactions)
            {
                // A scene interaction hides a manager interaction of the same name.
                if (property.InteractionTypes.Contains(interaction.Value.GetInteractionType()) &&
                    !listBoxInteractions.Items.Contains(interaction.Key))
                    listBoxInteractions.Items.Add(interaction.Key);
            }
        }

        private void listBoxInteractions_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = listBoxInteractions.SelectedItem != null;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // A double-click on the list can arrive while nothing is selected, so the selection is
            // checked here as well as through the button state.
            if (listBoxInteractions.SelectedItem == null)
                return;
            property.InteractionName = (string)listBoxInteractions.SelectedItem;
            DialogResult = DialogResult.OK;
        }
    }
}
