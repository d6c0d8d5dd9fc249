/*
 * Clones the given bank and fills framesControl with its frames, then keeps the control and the
 * bank in step. Add imports image files picked through FileBrowser and appends the frame that
 * AddFrame returns for each file. Remove deletes the selected frame from the bank by its ID and
 * from the control by its index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Dratavex.IO;

using BillboardCreator.Properties;

namespace BillboardCreator
{
    /// <summary>
    /// Shows the frames of a frame bank and adds or removes frames. It works on a copy of the
    /// bank, which the caller takes from FrameBank on OK.
    /// </summary>
    internal class FrameBankForm : Form
    {
        public enum FormMode
        {
            Browse,
        }

        public FrameBankForm(FrameBank frameBank, FormMode mode)
        {
            InitializeComponent();

            FrameBank = (FrameBank)frameBank.Clone();
            foreach (var frame in FrameBank.Frames)
                framesControl.Items.Add(frame.Value);
        }

        public FrameBank FrameBank { get; private set; }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            IEnumerable<string> files;

            if (FileBrowser.OpenBrowseForMultipleImageFiles(Settings.Default.LastTextureDir, out files))
            {
                // The folder of the first chosen file becomes the browser's next starting folder.
                // The setting changes even if this dialog is later cancelled.
                Settings.Default.LastTextureDir = Path.GetDirectoryName(files.First());

                foreach (var file in files)
                    framesControl.Items.Add(FrameBank.AddFrame(file));
                framesControl.Refresh();
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (framesControl.SelectedIndex >= 0)
            {
                // The ID is read from the selected item before RemoveAt takes that item out of the
                // control. Resetting SelectedIndex to -1 makes a second Remove click do nothing
                // until another frame is chosen.
                FrameBank.RemoveFrame(((FrameBankFrame)framesControl.SelectedItem).ID);
                framesControl.Items.RemoveAt(framesControl.SelectedIndex);
                framesControl.SelectedIndex = -1;
                framesControl.Refresh();
            }
        }

        private void InitializeComponent()
        {
            this.framesControl = new BillboardCreator.FramesViewControl();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // framesControl
            // 
            this.framesControl.AllowHorizontalMovement = false;
            this.framesControl.AllowVerticalMovement = true;
            this.framesControl.BackColor = System.Drawing.Color.White;
            this.framesControl.BaseFrameHeight = 100;
            this.framesControl.BaseFrameWidth = 100;
            this.framesControl.FrameFlow = BillboardCreator.FramesViewControl.FlowMode.Horizontal;
            this.framesControl.ItemGap = 20;
            this.framesControl.Location = new System.Drawing.Point(12, 12);
            this.framesControl.MaxColumns = 4;
            this.framesControl.MaxRows = 1;
            this.framesControl.Name = "framesControl";
            this.framesControl.Size = new System.Drawing.Size(500, 260);
            this.framesControl.TabIndex = 0;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(518, 12);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.Text = "Add...";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(518, 41);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(75, 23);
            this.buttonRemove.TabIndex = 2;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(437, 281);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(518, 281);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            // 
            // FrameBankForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(605, 316);
            this.Controls.Add(this.framesControl);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrameBankForm";
            this.ShowIcon = false;
            this.Text = "Frame Bank";
            this.ResumeLayout(false);
        }

        private BillboardCreator.FramesViewControl framesControl;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
