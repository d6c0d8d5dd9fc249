using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dratavex.Progress
{
    /// <summary>
    /// Dialog that polls shared progress state on a timer and closes with OK once the bar reaches
    /// its maximum or End is called.
    /// </summary>
    public class ProgressForm : Dratavex.Theme.Form, IProgressReport
    {
        private ProgressData progressData;
        private IContainer components;
        private Dratavex.Theme.ProgressBar progressBar;
        private Dratavex.Theme.TextBox textBoxInfo;
        private Timer timerUpdate;

        public ProgressForm(string title, int numSubTasks)
        {
            InitializeComponent();

            progressData = new ProgressData();
            this.Text = title;
            progressBar.Maximum = numSubTasks;
        }

        private void OnFormLoad(object sender, EventArgs e)
        {

        }

        public void Step()
        {
            progressData.Step();
        }

        /// <summary>
        /// The status is set before the step so the next tick never shows the new count with the
        /// old text.
        /// </summary>
        public void Step(string status)
        {
            UpdateStatus(status);
            progressData.Step();
        }

        public void UpdateStatus(string status)
        {
            progressData.UpdateStatus(status);
        }

        public void End()
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Runs on the UI thread via the timer, so worker threads only touch ProgressData and never
        /// the controls.
        /// </summary>
        private void UpdateForm(object sender, EventArgs e)
        {
            // Assigning a count above Maximum makes the ProgressBar throw, so callers must not
            // step past Maximum.
            progressBar.Value = progressData.Progress;
            textBoxInfo.Text = progressData.Status;
            if (progressBar.Value == progressBar.Maximum)
            {
                // Setting DialogResult on a modally shown form closes it.
                this.DialogResult = DialogResult.OK;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.progressBar = new Dratavex.Theme.ProgressBar();
            this.textBoxInfo = new Dratavex.Theme.TextBox();
            this.timerUpdate = new Timer(this.components);
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar.Location = new Point(12, 12);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(539, 23);
            this.progressBar.Step = 1;
            this.progressBar.TabIndex = 0;
            // 
            // textBoxInfo
            // 
            this.textBoxInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxInfo.BackColor = Color.FromArgb(59, 59, 59);
            this.textBoxInfo.ForeColor = Color.Ivory;
            this.textBoxInfo.Location = new Point(12, 45);
            this.textBoxInfo.Multiline = true;
            this.textBoxInfo.Name = "textBoxInfo";
            this.textBoxInfo.ReadOnly = true;
            this.textBoxInfo.Size = new Size(539, 56);
            this.textBoxInfo.TabIndex = 1;
            // 
            // timerUpdate
            // 
            this.timerUpdate.Enabled = true;
            this.timerUpdate.Tick += new EventHandler(this.UpdateForm);
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(59, 59, 59);
            this.ClientSize = new Size(563, 113);
            this.ControlBox = false;
            this.Controls.Add(this.textBoxInfo);
            this.Controls.Add(this.progressBar);
            this.ForeColor = Color.Ivory;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "ProgressForm";
            this.TopMost = true;
            this.Load += new EventHandler(this.OnFormLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The Synchronization attribute serializes calls only for context-bound objects, which
        /// this class is not.
        /// </summary>
        [System.Runtime.Remoting.Contexts.Synchronization]
        private class ProgressData
        {
            private int progress_;
            private string status_;

            internal void Step()
            {
                ++progress_;
            }

            internal void UpdateStatus(string status)
            {
                status_ = status;
            }


            internal int Progress
            {
                get
                {
                    return progress_;
                }
            }

            internal string Status
            {
                get
                {
                    return status_;
                }
            }
        }
    }
}
