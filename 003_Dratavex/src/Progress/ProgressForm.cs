using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dratavex.Progress
{
    /// <summary>
    /// Window shown beside the work on the caller's thread: each report refreshes it and pumps the
    /// thread's messages, and it closes once the bar reaches its maximum or End is called. While it
    /// shows, the program's other windows are disabled, as a modal dialog's owner is, so the pumped
    /// messages start no other work.
    /// </summary>
    public class ProgressForm : Dratavex.Theme.Form, IProgressReport
    {
        private ProgressData progressData;
        private IContainer components;
        private Dratavex.Theme.ProgressBar progressBar;
        private Dratavex.Theme.TextBox textBoxInfo;
        private Timer timerUpdate;
        private List<Form> disabledForms = new List<Form>();

        public ProgressForm(string title, int numSubTasks)
        {
            InitializeComponent();

            progressData = new ProgressData();
            this.Text = title;
            progressBar.Maximum = numSubTasks;
        }

        /// <summary>
        /// The windows that show and take input are disabled; one that a modal dialog has already
        /// disabled is left to the dialog.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form != this && form.CanFocus)
                {
                    disabledForms.Add(form);
                    form.Enabled = false;
                }
            }
        }

        /// <summary>
        /// The windows are enabled again before this one goes, so one of them takes the activation.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            foreach (Form form in disabledForms)
            {
                form.Enabled = true;
            }
            base.OnFormClosing(e);
        }

        public void Step()
        {
            progressData.Step();
            Pump();
        }

        /// <summary>
        /// The status is set before the step so the bar and the text show together.
        /// </summary>
        public void Step(string status)
        {
            progressData.UpdateStatus(status);
            Step();
        }

        public void UpdateStatus(string status)
        {
            progressData.UpdateStatus(status);
            Pump();
        }

        public void End()
        {
            Close();
        }

        /// <summary>
        /// Shows the report and lets the thread paint; a form not shown, or closed at its maximum
        /// or by End, only counts the reports.
        /// </summary>
        private void Pump()
        {
            if (Visible)
            {
                UpdateForm(this, EventArgs.Empty);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Runs on the form's thread, from each report and from the timer.
        /// </summary>
        private void UpdateForm(object sender, EventArgs e)
        {
            // Assigning a count above Maximum makes the ProgressBar throw, and the number of steps
            // is an estimate, so a count past it shows as a full bar.
            progressBar.Value = Math.Min(progressData.Progress, progressBar.Maximum);
            textBoxInfo.Text = progressData.Status;
            if (progressBar.Value == progressBar.Maximum)
            {
                // The form is shown modeless, which DialogResult does not close.
                Close();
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
