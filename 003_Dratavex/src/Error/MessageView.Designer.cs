namespace Dratavex.Error
{
    internal class MessageView : System.Windows.Forms.UserControl
    {
        #region Private Members

        private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.VScrollBar vScroll;
		private static float startXPad;
		private static float startYPad;
		private static float messageYPad;
		private static System.Drawing.Font headingFont;
		private static System.Drawing.Font detailFont;

		private System.Collections.Generic.List<MessageViewItem> messages;
		private System.Collections.Generic.Dictionary<MessageViewItem, System.Drawing.RectangleF> messageBounds;

		#endregion

		#region Protected Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Private Methods

		private void InitializeComponent()
		{
			this.vScroll = new System.Windows.Forms.VScrollBar();
			this.SuspendLayout();
			// 
			// vScroll
			// 
			this.vScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.vScroll.Location = new System.Drawing.Point(495, 0);
			this.vScroll.Name = "vScroll";
			this.vScroll.Size = new System.Drawing.Size(17, 256);
			this.vScroll.TabIndex = 0;
			this.vScroll.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnScroll);
			// 
			// MessageView
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.vScroll);
			this.Name = "MessageView";
			this.Size = new System.Drawing.Size(512, 256);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseClick);
			this.ResumeLayout(false);

		}

		#endregion

		#region Internal Methods

		internal void AddMessage(MessageViewItem message)
		{
			message.OnDrawStateChanged += OnRedraw;

			messages.Add(message);
		}

		internal void Clear()
		{
			messages.Clear();
			this.Invalidate();
		}

		internal bool IsEmpty()
		{
			return (messages.Count == 0);
		}

		internal bool HasErrors()
		{
			foreach (var e in messages)
			{
				if (e.ErrorLevel == MessageViewItem.Level.Error)
				{
					return true;
				}
			}

			return false;
		}

		#endregion

		#region Event Handlers

		private void OnMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			var adjustedLocation = new System.Drawing.Point(e.X, e.Y + vScroll.Value);

			foreach (var message in messages)
			{
				if (!messageBounds.ContainsKey(message))
				{
					continue;
				}

				var bounds = messageBounds[message];

				if (bounds.Contains(new System.Drawing.PointF(adjustedLocation.X, adjustedLocation.Y)))
				{
					message.Clicked(new System.Drawing.Point((int)(adjustedLocation.X - bounds.Left), (int)(adjustedLocation.Y - bounds.Top)));

					break;
				}
			}
		}

		private void OnPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			var currentPosition = new System.Drawing.PointF(startXPad, startYPad);
			var contentSize = new System.Drawing.SizeF();

			messageBounds.Clear();

			foreach (var message in messages)
			{
				var dimensions = message.CalculateDimensions(e.Graphics);
				var bounds = new System.Drawing.RectangleF(currentPosition, dimensions);

				messageBounds.Add(message, bounds);

				currentPosition.Y += (dimensions.Height + messageYPad);
				contentSize.Width = System.Math.Max(contentSize.Width, bounds.Width);
				contentSize.Height += (dimensions.Height + messageYPad);
			}

			var scrollOffset = 0.0f;

			if (contentSize.Height > this.Height)
			{
				vScroll.Maximum = (int)(contentSize.Height - this.Height) + vScroll.LargeChange;
				vScroll.Enabled = true;

				scrollOffset = vScroll.Value;
			}
			else
			{
				vScroll.Maximum = 0;
				vScroll.Value = 0;
				vScroll.Enabled = false;
			}

			foreach (var message in messages)
			{
				e.Graphics.TranslateTransform(0.0f, messageBounds[message].Top - scrollOffset);
				message.Paint(e.Graphics);
				e.Graphics.ResetTransform();
			}
		}

		private void OnScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			this.Invalidate();
		}

		void OnRedraw(MessageViewItem error)
		{
			Invalidate();
		}

		#endregion

		#region Public Methods

		public void SortMessages(System.Comparison<MessageViewItem> messageComparison)
		{
			messages.Sort(messageComparison);
		}
		
		#endregion

		#region Constructors

		public MessageView()
		{
			messages = new System.Collections.Generic.List<MessageViewItem>();
			messageBounds = new System.Collections.Generic.Dictionary<MessageViewItem, System.Drawing.RectangleF>();

			InitializeComponent();
		}

		static MessageView()
		{
			startXPad = 0;
			startYPad = 0;
			messageYPad = 3;

			headingFont = new System.Drawing.Font("Tahoma", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			detailFont = new System.Drawing.Font("Tahoma", 11, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
		}

		#endregion
	}

}
