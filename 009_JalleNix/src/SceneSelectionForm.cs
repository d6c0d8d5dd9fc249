/*
 * Shows the scenes of a journey in a list and returns the one the user picks. The constructor only
 * stores the journey; the list is filled in the Load handler, so SelectedScene stays null until
 * the form has been shown. Each list item is the SceneInfo object itself, and the Format handler
 * supplies its visible text. ValidateDialog runs after loading and after every selection change,
 * so OK can only be clicked while a scene is selected.
 */
using System;
using System.Windows.Forms;
using Dratavex.IO;

namespace JalleNix
{
    /// <summary>
    /// Dialog that lists the scenes of a journey and lets the user pick one of them.
    /// </summary>
    public class SceneSelectionForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// The list is filled from this value only in the Load handler.
        /// </summary>
        private LearningJourneyFile journeyFile;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox listBoxScenes;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonCancel;

        public SceneSelectionForm(LearningJourneyFile journeyFile)
        {
            InitializeComponent();

            this.journeyFile = journeyFile;
        }

        /// <summary>
        /// The scene chosen in the list, or null when none is selected.
        /// </summary>
        public SceneInfo SelectedScene
        {
            // The list holds only SceneInfo objects, so the cast succeeds. It returns null when
            // nothing is selected.
            get { return (SceneInfo)listBoxScenes.SelectedItem; }
        }

        private void SceneSelectionForm_Load(object sender, EventArgs e)
        {
            // An empty SceneFileInfo leaves the list empty and OK disabled, so the user can only
            // cancel.
            foreach (SceneInfo sceneInfo in journeyFile.SceneFileInfo)
            {
                listBoxScenes.Items.Add(sceneInfo);
            }

            // Nothing is selected right after filling, so this call starts the dialog with OK
            // disabled.
            ValidateDialog();
        }

        private void listBoxScenes_Format(object sender, ListControlConvertEventArgs e)
        {
            // This changes only the shown text; the item stays the SceneInfo that SelectedScene
            // returns.
            e.Value = ((SceneInfo)e.ListItem).SceneName;
        }

        private void listBoxScenes_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidateDialog();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog.
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void ValidateDialog()
        {
            // A caller that gets OK can therefore rely on SelectedScene being non-null.
            buttonOK.Enabled = listBoxScenes.SelectedItem != null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listBoxScenes = new System.Windows.Forms.ListBox();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.SuspendLayout();
            // 
            // listBoxScenes
            // 
            this.listBoxScenes.FormattingEnabled = true;
            this.listBoxScenes.Location = new System.Drawing.Point(12, 12);
            this.listBoxScenes.Name = "listBoxScenes";
            this.listBoxScenes.Size = new System.Drawing.Size(290, 225);
            this.listBoxScenes.TabIndex = 0;
            this.listBoxScenes.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.listBoxScenes_Format);
            this.listBoxScenes.SelectedIndexChanged += new System.EventHandler(this.listBoxScenes_SelectedIndexChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.ForeColor = System.Drawing.Color.Black;
            this.buttonOK.Location = new System.Drawing.Point(146, 246);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.ForeColor = System.Drawing.Color.Black;
            this.buttonCancel.Location = new System.Drawing.Point(227, 246);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // SceneSelectionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Text = "Select Scene";
            this.ClientSize = new System.Drawing.Size(314, 281);
            this.ControlBox = false;
            this.Controls.Add(this.listBoxScenes);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "SceneSelectionForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.SceneSelectionForm_Load);
            this.ResumeLayout(false);
        }
    }
}
