/*
 * Collects error, warning and info messages reported through IReport and shows them in a window
 * sorted by severity. Every public Add overload builds a MessageViewItem and passes it to
 * AddMessage. AddMessage optionally raises the window, appends the item, re-sorts the whole list
 * and repaints. The form is created once and kept alive: closing only hides it and empties the
 * view, so later messages and ShowIfNotEmpty or ShowOrBringToFront calls work on the same
 * instance.
 */
using System;
using System.Windows.Forms;

using Dratavex.Theme;
using System.Drawing;

namespace Dratavex.Error
{
    internal class MessageViewForm : System.Windows.Forms.Form, IReport
    {
        private System.ComponentModel.IContainer components = null;

        private MessageView messageView;

        /// <summary>
        /// Off by default, so added messages stay hidden until ShowIfNotEmpty or ShowOrBringToFront
        /// is called.
        /// </summary>
        private bool autoShow = false;

        /// <summary>
        /// Bound once in the constructor so each sort reuses one delegate rather than converting
        /// the method group on every added message.
        /// </summary>
        private Comparison<MessageViewItem> messageComparison;

        public MessageViewForm()
        {
            InitializeComponent();

            this.messageComparison = this.MessageComparison;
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
        /// Width is held at 540 because the minimum and maximum widths match, while height may
        /// range from 318 to 1200. The view is anchored on all four sides so it stretches with the
        /// form, and FormClosing and ResizeEnd are wired to the hide and repaint handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageViewForm));
            this.SuspendLayout();
            // 
            // messageView
            // 
            this.messageView = new MessageView();
            this.messageView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.messageView.AutoScroll = true;
            this.messageView.Location = new Point(12, 12);
            this.messageView.Name = "messageView";
            this.messageView.Size = new Size(512, 256);
            this.messageView.TabIndex = 0;
            // 
            // MessageViewForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(532, 284);
            this.Controls.Add(this.messageView);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximumSize = new Size(540, 1200);
            this.MinimumSize = new Size(540, 318);
            this.Name = "MessageViewForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Status Report";
            this.FormClosing += this.OnClosing;
            this.ResizeEnd += this.OnResizeEnd;
            this.ResumeLayout(false);
        }

        private void AddMessage(MessageViewItem message)
        {
            if (this.autoShow)
            {
                this.ShowOrBringToFront();
            }

            this.messageView.AddMessage(message);

            // Sorting after every addition keeps errors above warnings above infos. Because the
            // comparison returns 0 for equal levels, the order inside a level is left to
            // SortMessages.
            this.messageView.SortMessages(this.messageComparison);

            this.messageView.Invalidate();
        }

        private void OnResizeEnd(object sender, System.EventArgs e)
        {
            this.messageView.Invalidate();
        }

        private void OnClosing(object sender, FormClosingEventArgs e)
        {
            // the base class deletes the window, so we're not using it
            e.Cancel = true;
            // Because the close is cancelled, the instance stays usable and ShowOrBringToFront can
            // display it again later.
            this.Visible = false;

            // get rid of all the error messages in the view
            this.messageView.Clear();
        }

        /// <summary>
        /// Ranks levels with Error before Warning before Info. Example: item1 Warning and item2
        /// Error returns 1, so the warning sorts after the error; item1 Info and item2 Warning also
        /// returns 1.
        /// </summary>
        private int MessageComparison(MessageViewItem item1, MessageViewItem item2)
        {
            // never equal, if items are of different type
            if (item1.ErrorLevel != item2.ErrorLevel)
            {
                // errors first
                if (item1.ErrorLevel == MessageViewItem.Level.Error)
                    return -1;
                // warnings second
                else if (item1.ErrorLevel == MessageViewItem.Level.Warning && item2.ErrorLevel == MessageViewItem.Level.Error)
                    return 1;
                else if (item1.ErrorLevel == MessageViewItem.Level.Warning)
                    return -1;
                // infos last
                else if (item1.ErrorLevel != MessageViewItem.Level.Info)
                    return 1;
                else if (item2.ErrorLevel == MessageViewItem.Level.Error)
                    return 1;
                else if (item2.ErrorLevel == MessageViewItem.Level.Warning)
                    return 1;
                return -1;
            }

            // items of the same type are considered equal
            return 0;
        }

        public void AutoShowOnNewMessage(bool autoShow)
        {
            this.autoShow = autoShow;
        }

        /// <summary>
        /// An empty view leaves the form hidden.
        /// </summary>
        public void ShowIfNotEmpty()
        {
            if (!this.messageView.IsEmpty())
            {
                this.ShowOrBringToFront();
                this.messageView.Invalidate();
            }
        }

        public void ShowOrBringToFront()
        {
            if (!this.Visible)
            {
                // if not visible, just show it
                this.Show();
                this.BringToFront();
                return;
            }
            this.BringToFront();
        }

        public bool HasErrors()
        {
            return messageView.HasErrors();
        }

        public void AddError(string detail)
        {
            // Single-string overloads pass detail as both summary and detail, and overloads
            // without a callback pass null.
            AddMessage(new MessageViewItem(detail, detail, MessageViewItem.Level.Error, null));
        }

        public void AddError(string detail, IReportItemCallback callback)
        {
            AddMessage(new MessageViewItem(detail, detail, MessageViewItem.Level.Error, callback));
        }

        public void AddError(string summary, string detail)
        {
            AddMessage(new MessageViewItem(summary, detail, MessageViewItem.Level.Error, null));
        }

        public void AddError(string summary, string detail, IReportItemCallback callback)
        {
            AddMessage(new MessageViewItem(summary, detail, MessageViewItem.Level.Error, callback));
        }

        public void AddWarning(string detail)
        {
            AddMessage(new MessageViewItem(detail, detail, MessageViewItem.Level.Warning, null));
        }

        public void AddWarning(string detail, IReportItemCallback callback)
        {
            AddMessage(new MessageViewItem(detail, detail, MessageViewItem.Level.Warning, callback));
        }

        public void AddWarning(string summary, string detail)
        {
            AddMessage(new MessageViewItem(summary, detail, MessageViewItem.Level.Warning, null));
        }

        public void AddWarning(string summary, string detail, IReportItemCallback callback)
        {
            AddMessage(new MessageViewItem(summary, detail, MessageViewItem.Level.Warning, callback));
        }

        public void AddInfo(string detail)
        {
            AddMessage(new MessageViewItem(detail, detail, MessageViewItem.Level.Info, null));
        }

        public void AddInfo(string detail, IReportItemCallback callback)
        {
            AddMessage(new MessageViewItem(detail, detail, MessageViewItem.Level.Info, callback));
        }

        public void AddInfo(string summary, string detail)
        {
            AddMessage(new MessageViewItem(summary, detail, MessageViewItem.Level.Info, null));
        }

        public void AddInfo(string summary, string detail, IReportItemCallback callback)
        {
            AddMessage(new MessageViewItem(summary, detail, MessageViewItem.Level.Info, callback));
        }

        public void Clear()
        {
            this.messageView.Clear();
        }
    }
}
