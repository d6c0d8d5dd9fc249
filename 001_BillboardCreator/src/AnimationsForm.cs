/*
 * Keeps a private pair of banks for the whole dialog and lists the animation names in the list
 * box. Add and Edit both go through EditAnimation, which hands AnimationEditor a second layer of
 * copies and commits its results only when the editor returns OK. Remove acts on this form's bank
 * at once. UpdateList rebuilds the list from the bank's keys after each change, so the list box
 * shows the bank's current contents.
 */
using System;
using System.Windows.Forms;

namespace BillboardCreator
{
    /// <summary>
    /// Lists the animations of a bank and opens AnimationEditor to add or edit one. It works on
    /// copies of the banks, which the caller takes from AnimationsBank and FrameBank on OK.
    /// </summary>
    internal class AnimationsForm : Form
    {
        public AnimationsForm(AnimationsBank animationsBank, FrameBank frameBank)
        {
            InitializeComponent();

            // Because these are clones, adds, edits and removals here change only this form's
            // banks, and Cancel leaves the caller's banks as they were.
            AnimationsBank = (AnimationsBank)animationsBank.Clone();
            FrameBank = (FrameBank)frameBank.Clone();
            UpdateList();
        }

        public AnimationsBank AnimationsBank { get; private set; }

        public FrameBank FrameBank { get; private set; }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // The new animation gets a name from GetFreeAnimationName with the base "Animation".
            // It enters the bank only if the editor returns OK.
            EditAnimation(new Animation(AnimationsBank.GetFreeAnimationName("Animation")));
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            // The items are the names as strings, so the selection is cast back to string to look
            // the animation up. With nothing selected, the click does nothing.
            if (listBoxAnimations.SelectedItem != null)
                EditAnimation(AnimationsBank[(string)listBoxAnimations.SelectedItem]);
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (listBoxAnimations.SelectedItem != null)
            {
                AnimationsBank.RemoveAnimation((string)listBoxAnimations.SelectedItem);
                UpdateList();
            }
        }

        /// <summary>
        /// The editor gets copies of the animation and of the frame bank; on OK its animation
        /// replaces the one edited (under its new name) and its frame bank replaces this one.
        /// </summary>
        private void EditAnimation(Animation animation)
        {
            using (AnimationEditor editor = new AnimationEditor(AnimationsBank,
                (FrameBank)FrameBank.Clone(), (Animation)animation.Clone()))
            {
                if (editor.ShowDialog() == DialogResult.OK)
                {
                    // Remove runs before Add so that, when the name is unchanged, the bank never
                    // has to hold two animations under one key at the same moment.
                    AnimationsBank.RemoveAnimation(animation.Name);
                    AnimationsBank.AddAnimation(editor.Animation);
                    FrameBank = editor.FrameBank;
                    UpdateList();
                }
            }
        }

        private void UpdateList()
        {
            // The list is cleared and refilled in the order the bank's Keys give, so it stays in
            // step with the bank after a rename or removal.
            listBoxAnimations.Items.Clear();
            foreach (var name in AnimationsBank.Animations.Keys)
                listBoxAnimations.Items.Add(name);
        }

        private void InitializeComponent()
        {
            this.listBoxAnimations = new System.Windows.Forms.ListBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBoxAnimations
            // 
            this.listBoxAnimations.Location = new System.Drawing.Point(12, 12);
            this.listBoxAnimations.Name = "listBoxAnimations";
            this.listBoxAnimations.Size = new System.Drawing.Size(220, 173);
            this.listBoxAnimations.TabIndex = 0;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(238, 12);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.Text = "Add...";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Location = new System.Drawing.Point(238, 41);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(75, 23);
            this.buttonEdit.TabIndex = 2;
            this.buttonEdit.Text = "Edit...";
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(238, 70);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(75, 23);
            this.buttonRemove.TabIndex = 3;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(157, 194);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(238, 194);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            // 
            // AnimationsForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(325, 229);
            this.Controls.Add(this.listBoxAnimations);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AnimationsForm";
            this.ShowIcon = false;
            this.Text = "Animations";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox listBoxAnimations;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
