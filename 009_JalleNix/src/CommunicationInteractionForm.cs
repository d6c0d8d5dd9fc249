/*
 * Edits an ordered list of text pages in a dialog, where each page pairs a thumbnail picture box
 * on the Pages tab with a string guid and its text in the current locale. The data constructor
 * loads pages from the scene's localised string table and snapshots them into originalPages, and
 * Load then makes sure a page is selected. Typing in the text box stores the text on the current
 * page and captures a screen image of the text panel as its thumbnail, while a one-shot timer
 * repeats that capture after a page is selected. OK writes every page's text back to the string
 * table and removes the strings of deleted pages. Cancel restores the snapshot.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Dratavex.Theme;
using System.Windows.Forms;
using Dratavex.IO;
using System.Collections.Generic;

namespace JalleNix
{
	public partial class CommunicationInteractionForm : Dratavex.Theme.Form 
	{
		internal partial class InternalCommunicationPageData
		{
			/// <summary>
			/// TextGuid starts as Guid.Empty, which buttonOK_Click reads as a page with no string
			/// in the table yet.
			/// </summary>
			public InternalCommunicationPageData(System.Windows.Forms.PictureBox pictureBox)
			{
				this.pictureBox = pictureBox;
			}

			/// <summary>
			/// Shares the same PictureBox object with pageToCopy and copies only the guid and text.
			/// </summary>
			public InternalCommunicationPageData(InternalCommunicationPageData pageToCopy)
			{
				this.PictureBox = pageToCopy.PictureBox;
				TextGuid = pageToCopy.TextGuid;
				Text = pageToCopy.Text;
			}
		
			private System.Windows.Forms.PictureBox pictureBox;
			public System.Windows.Forms.PictureBox PictureBox
			{
				get { return pictureBox; }
				set { pictureBox = value; }
			}

			private Guid textGuid;
			public Guid TextGuid
			{
				get { return textGuid; }
				set { textGuid = value; }
			}

			string text = "";
			public string Text
			{
				get { return text; }
				set { text = value; }
			}
		}

		/// <summary>
		/// List order is page order, and the box at index i is created at y = 7 + 71 * i.
		/// </summary>
		private List<CommunicationInteractionForm.InternalCommunicationPageData> pages;
		/// <summary>
		/// Snapshot taken at load time, which buttonCancel_Click swaps back into pages.
		/// </summary>
		private List<CommunicationInteractionForm.InternalCommunicationPageData> originalPages;

		/// <summary>
		/// Guids of deleted pages, which are removed from the string table only when OK is pressed.
		/// </summary>
		private List<Guid> deletedStrings = new List<Guid>();

		/// <summary>
		/// One-shot timer: it runs the preview capture once on its first tick and then stops, so
		/// the capture happens after the selection change has been handled.
		/// </summary>
		private Timer timer = new Timer();

		private static int pagePaddingSizeX = 7;
		private static int pagePaddingSizeY = 7;

		/// <summary>
		/// Margin added on each side of the text panel when it is captured for a thumbnail.
		/// </summary>
		private static int previewRegionBorderSizeX = 5;
		private static int previewRegionBorderSizeY = 5;

		private static int highlightBorderSizeX = 5;
		private static int highlightBorderSizeY = 5;

		private static int previewSizeX = 128;
		private static int previewSizeY = 64;

		/// <summary>
		/// Index into pages of the page shown in the text box and outlined on the Pages tab.
		/// </summary>
		private int currentPage = 0;
		/// <summary>
		/// Set only during OnPreviewClick, so loading a page's text into the text box does not
		/// trigger an immediate capture from textBoxText_TextChanged.
		/// </summary>
		private bool currentPageChanging;
		Point mousePosition;
		/// <summary>
		/// Set to -1 when the mouse leaves a thumbnail, and starts at 0.
		/// </summary>
		private int pageUnderMouse;
		/// <summary>
		/// Frozen when the context menu opens, so its items act on the page that was under the
		/// mouse at that moment.
		/// </summary>
		private int contextMenuPage;

		private string interactionName;
		public string InteractionName
		{
			get { return interactionName; }
		}

		private InteractionManager interactionManager;
		private LearningJourneyFile journeyFile;
		private SceneFile sceneFile;

		/// <summary>
		/// Starts with no pages, and CommunicationInteractionForm_Load adds one if none were
		/// loaded.
		/// </summary>
		public CommunicationInteractionForm( LearningJourneyFile journeyFile, SceneFile sceneFile, InteractionManager interactionManager, string interactionName )
		{
			InitializeComponent();

			this.journeyFile = journeyFile;
			this.sceneFile = sceneFile;
			this.interactionManager = interactionManager;
			this.interactionName = interactionName;
			pages = new List<InternalCommunicationPageData>();
			originalPages = new List<InternalCommunicationPageData>();
		}

		public CommunicationInteractionForm( LearningJourneyFile journeyFile, SceneFile sceneFile, InteractionManager interactionManager, string interactionName, CommunicationInteractionData interactionData )
			: this( journeyFile, sceneFile, interactionManager, interactionName )
		{
			foreach( CommunicationPageData pageData in interactionData.Pages )
			{
				// Adds the box without selecting it, so no text is pushed into the text box and no
				// capture starts while loading.
				AddPageSilent();

				InternalCommunicationPageData page = pages[pages.Count - 1];
				page.TextGuid = pageData.TextGuid;
				// Text is read for the journey's current locale only.
				page.Text = sceneFile.LocalisedStringTable.GetLocaleString( pageData.TextGuid, journeyFile.CurrentLocaleGuid );

				originalPages.Add( new InternalCommunicationPageData( page ) );
			}
		}

		/// <summary>
		/// Builds new data from the page guids in list order, without text. A page added in this
		/// dialog has Guid.Empty here until buttonOK_Click assigns it one.
		/// </summary>
		public CommunicationInteractionData InteractionData
		{
			get
			{
				CommunicationInteractionData interactionData = new CommunicationInteractionData();

				foreach( InternalCommunicationPageData internalPage in pages )
					interactionData.Pages.Add( new CommunicationPageData(internalPage.TextGuid) );


				return interactionData;
			}
		}
		

		

		private System.ComponentModel.IContainer components;

		private Dratavex.Theme.TabControl tabControlOverview;
		private System.Windows.Forms.TabPage tabPagePages;
		private System.Windows.Forms.PictureBox pictureBoxDivider;
		private Dratavex.Theme.GroupBox groupBoxText;
		private Dratavex.Theme.TextBox textBoxText;
		private Dratavex.Theme.Button buttonOK;
		private Dratavex.Theme.Button buttonCancel;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripInteractionPages;
		private System.Windows.Forms.ToolStripMenuItem newPageToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem deletePageToolStripMenuItem;
		private Dratavex.Theme.Button buttonMovePageDown;
		private Dratavex.Theme.Button buttonMovePageUp;
		private Dratavex.Theme.Button buttonDelete;
		private Dratavex.Theme.Button buttonAdd;
		private Dratavex.Theme.Panel panelText;
		private System.Windows.Forms.ToolStripMenuItem movePageUpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem movePageDownToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;


		void CommunicationInteractionForm_Load(object sender, EventArgs e)
		{
			this.Text = this.Text + " : " + interactionName;

			// Guarantees at least one page, so that currentPage indexes a real entry when
			// painting.
			if( pages.Count == 0 )
				AddPage();
			else
				SelectPage( 0 );

			ValidateDialog();
		}

		/// <summary>
		/// OK is always enabled because nothing is checked yet.
		/// </summary>
		void ValidateDialog()
		{
			bool enabled = true;

			buttonOK.Enabled = enabled;
		}

		void AddPage()
		{
			AddPageInternal();

			SelectPage( pages.Count - 1 );
		}

		void AddPageSilent()
		{
			AddPageInternal();
		}

		void AddPageInternal()
		{
			int pageIndex = pages.Count;

			System.Windows.Forms.PictureBox newPictureBox = new System.Windows.Forms.PictureBox();
			// For example, pageIndex 2 gives (7, 7 + (64 + 7) * 2) = (7, 149).
			Point newPicturePos = new Point( pagePaddingSizeX, pagePaddingSizeY + ( previewSizeY + pagePaddingSizeY ) * pageIndex );

			newPictureBox.Location = newPicturePos;
			newPictureBox.Size = new Size( previewSizeX, previewSizeY );
			newPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
			newPictureBox.BorderStyle = BorderStyle.FixedSingle;
			newPictureBox.Click += new EventHandler( OnPreviewClick );
			newPictureBox.MouseEnter += new EventHandler( pictureBox_MouseEnter );
			newPictureBox.MouseLeave += new EventHandler( pictureBox_MouseLeave );

			pages.Add( new CommunicationInteractionForm.InternalCommunicationPageData( newPictureBox ) );

			// Scrolling back to the origin before parenting makes the unscrolled Location computed
			// above land in the right place on the AutoScroll tab page.
			tabPagePages.AutoScrollPosition = new Point( 0, 0 );

			newPictureBox.Parent = tabPagePages;
		}

		void pictureBox_MouseLeave( object sender, EventArgs e )
		{
			pageUnderMouse = -1;
		}

		void pictureBox_MouseEnter( object sender, EventArgs e )
		{
			// Matches the sender by reference to find the page index.
			for( int pageIndex = 0; pageIndex < pages.Count; ++pageIndex )
			{
				if( sender == pages[pageIndex].PictureBox )
				{
					pageUnderMouse = pageIndex;
					return;
				}
			}
		}

		void OnPreviewClick( object sender, EventArgs e )
		{
			for( int pageIndex = 0; pageIndex < pages.Count; ++pageIndex )
			{
				if( sender == pages[pageIndex].PictureBox )
				{
					currentPageChanging = true;

					SelectPage( pageIndex );
					currentPageChanging = false;
					return;
				}
			}
		}

		/// <summary>
		/// Loading the text fires textBoxText_TextChanged, and Invalidate repaints the highlight
		/// outline. Removing the handler before adding it keeps exactly one subscription however
		/// often this runs.
		/// </summary>
		void SelectPage( int pageIndex )
		{
			currentPage = pageIndex;

			textBoxText.Text = pages[currentPage].Text;

			tabPagePages.ScrollControlIntoView( pages[currentPage].PictureBox );
		
			tabPagePages.Invalidate();

			timer.Tick -= new EventHandler( TimerEventProcessor );
			timer.Tick += new EventHandler( TimerEventProcessor );
			timer.Interval = 1;
			timer.Start();

			// Delete needs more than one page, so the list never becomes empty. The move buttons
			// are disabled at the ends of the list.
			buttonDelete.Enabled = ( pages.Count > 1 && pageIndex != -1 );
			buttonMovePageUp.Enabled = (pages.Count > 1 && pageIndex > 0 );
			buttonMovePageDown.Enabled = ( pages.Count > 1 && pageIndex < pages.Count - 1 );
		}

		void buttonOK_Click(object sender, EventArgs e)
		{
			// Pages with Guid.Empty get a new string whose guid is stored on the page, and the
			// other pages overwrite their text for the current locale.
			for( int pageIndex = 0; pageIndex < pages.Count; ++pageIndex )
			{
				if( pages[pageIndex].TextGuid == Guid.Empty )
					pages[pageIndex].TextGuid = sceneFile.LocalisedStringTable.AddLocaleString( journeyFile.CurrentLocaleGuid, pages[pageIndex].Text );
				else
					sceneFile.LocalisedStringTable.SetLocaleString( pages[pageIndex].TextGuid, journeyFile.CurrentLocaleGuid, pages[pageIndex].Text );
			}

			foreach( Guid stringGuid in deletedStrings )
				sceneFile.LocalisedStringTable.RemoveLocalisedString( stringGuid );


			DialogResult = DialogResult.OK;
		}

		void buttonCancel_Click( object sender, EventArgs e )
		{
			// Replaces the list with the snapshot entries, which still carry the loaded guids and
			// text.
			pages = originalPages;

			DialogResult = DialogResult.Cancel;
		}

		void textBoxText_TextChanged( object sender, EventArgs e )
		{
			if( currentPageChanging == false )
				UpdateCurrentPreview();
		}

		void UpdateCurrentPreview()
		{
			UpdatePreview( currentPage );
		}

		void UpdatePreview( int pageIndex )
		{
			// With the designer's 420x243 panel, the capture is 430x253 pixels.
			int textureSizeX = panelText.Size.Width + ( int )previewRegionBorderSizeX * 2;

			int textureSizeY = panelText.Size.Height + (int)previewRegionBorderSizeY * 2;

			Bitmap pagePreview = new Bitmap( textureSizeX, textureSizeY );
			Graphics textureGraphics = Graphics.FromImage( pagePreview );

			Point textCaptureLocation = new Point(panelText.Location.X, panelText.Location.Y);
			
			// Converts the panel's group-box-relative position to form client coordinates, giving
			// (6, 13) + (196, 12) = (202, 25) with the designer layout.
			textCaptureLocation.X += groupBoxText.Location.X;
			textCaptureLocation.Y += groupBoxText.Location.Y;

			Point screenCaptureLocation = PointToScreen( textCaptureLocation );
			screenCaptureLocation.Offset( new Point( -(int)previewRegionBorderSizeX, -(int)previewRegionBorderSizeY));

			// Copies the visible screen pixels, so the result depends on the text box having been
			// painted.
			textureGraphics.CopyFromScreen( screenCaptureLocation, new Point( 0, 0 ), new Size( textureSizeX, textureSizeY));
			textureGraphics.Dispose();
			
			// The old image is disposed only after it is replaced, so the box never holds a
			// disposed image.
			Image oldImage = pages[pageIndex].PictureBox.Image;
			pages[pageIndex].PictureBox.Image = pagePreview;
			if( oldImage != null )
				oldImage.Dispose();
			// This is where a page's text is stored, so edits reach the page only through a
			// preview update.
			pages[pageIndex].Text = textBoxText.Text;
		}

		void tabPagePages_Paint( object sender, PaintEventArgs e )
		{
			InternalCommunicationPageData currentPrimaryPage = pages[currentPage];

			// With a border of 5, the outline starts 5 / 2 + 5 % 2 = 3 pixels left of and above
			// the box and is 5 pixels wider and taller.
			e.Graphics.DrawRectangle( Pens.Blue,
				currentPrimaryPage.PictureBox.Location.X - ((int)highlightBorderSizeX / 2 + (int)highlightBorderSizeX % 2), 
				currentPrimaryPage.PictureBox.Location.Y - ((int)highlightBorderSizeY / 2 + (int)highlightBorderSizeY % 2), 
				currentPrimaryPage.PictureBox.Size.Width + (int)highlightBorderSizeX, 
				currentPrimaryPage.PictureBox.Size.Height + (int)highlightBorderSizeY);
		}

		void buttonMovePageDown_Click(object sender, EventArgs e)
		{
			MovePageDown( currentPage );
		}

		void buttonMovePageUp_Click(object sender, EventArgs e)
		{
			MovePageUp( currentPage );
		}

		void movePageUpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MovePageUp( contextMenuPage );
		}

		void movePageDownToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MovePageDown( contextMenuPage );
		}

		/// <summary>
		/// Relies on the enabled states set in SelectPage or in the context menu to keep pageIndex
		/// + 1 in range.
		/// </summary>
		void MovePageDown( int pageIndex )
		{
			SwapPages( pageIndex, pageIndex + 1 );

			SelectPage( pageIndex + 1 );
		}

		void MovePageUp( int pageIndex )
		{
			SwapPages( pageIndex, pageIndex - 1 );

			SelectPage( pageIndex - 1 );
		}

		/// <summary>
		/// Swaps the image, guid and text between two entries, while the picture boxes stay in
		/// place.
		/// </summary>
		void SwapPages( int page1Index, int page2Index )
		{
			Image page1Image = pages[page1Index].PictureBox.Image;
			Guid page1TextGuid = pages[page1Index].TextGuid;
			string page1Text = pages[page1Index].Text;

			pages[page1Index].PictureBox.Image = pages[page2Index].PictureBox.Image;
			pages[page1Index].TextGuid = pages[page2Index].TextGuid;
			pages[page1Index].Text = pages[page2Index].Text;
			pages[page2Index].PictureBox.Image = page1Image;
			pages[page2Index].TextGuid = page1TextGuid;
			pages[page2Index].Text = page1Text;
		}

		void newPageToolStripMenuItem_Click( object sender, EventArgs e )
		{
			NewPage();
		}

		void buttonAdd_Click( object sender, EventArgs e )
		{
			NewPage();
		}

		void NewPage()
		{
			AddPage();

			// AddPage has already started the timer through SelectPage, so this only restarts it.
			timer.Tick -= new EventHandler( TimerEventProcessor );
			timer.Tick += new EventHandler( TimerEventProcessor );
			timer.Interval = 1;
			timer.Start();
		}

		void TimerEventProcessor( Object sender, EventArgs e )
		{
			UpdateCurrentPreview();

			timer.Stop();
		}

		void buttonDelete_Click(object sender, EventArgs e)
		{
			DeletePage( currentPage );
		}

		void deletePageToolStripMenuItem_Click( object sender, EventArgs e )
		{
			DeletePage( contextMenuPage );
		}

		/// <summary>
		/// Shifts the content of every later page up one slot and then removes the last box. For 4
		/// pages, deleting index 1 copies 2 into 1 and 3 into 2, then drops box 3.
		/// </summary>
		void DeletePage( int pageToDelete )
		{
			deletedStrings.Add( pages[pageToDelete].TextGuid );

			for( int pageIndex = pageToDelete; pageIndex < pages.Count - 1; ++pageIndex )
			{
				pages[pageIndex].PictureBox.Image = pages[pageIndex + 1].PictureBox.Image;
				pages[pageIndex].TextGuid = pages[pageIndex + 1].TextGuid;
				pages[pageIndex].Text = pages[pageIndex + 1].Text;
			}

			// Its image is not disposed here, because after a shift the box before it shows the
			// same image.
			pages[pages.Count - 1].PictureBox.Parent = null;
			pages[pages.Count - 1].PictureBox.Visible = false;
			pages.RemoveAt( pages.Count - 1 );

			// A deleted current page keeps its index, clamped to the new last page. A current page
			// after the deleted one moves up one index, following its shifted content.
			if( currentPage == pageToDelete )
			{
				if( currentPage >= pages.Count )
					currentPage = pages.Count - 1;

				SelectPage( currentPage );
			}
			else if( currentPage > pageToDelete )
				SelectPage( currentPage - 1 );
			else
				SelectPage( currentPage );

			tabPagePages.Invalidate();
		}

		void contextMenuStripInteractionPages_Opening( object sender, CancelEventArgs e )
		{
			// With the mouse off every thumbnail, all three items are disabled.
			deletePageToolStripMenuItem.Enabled = ( pages.Count > 1 && pageUnderMouse != -1 );
			movePageDownToolStripMenuItem.Enabled = ( pages.Count > 1 && pageUnderMouse != pages.Count - 1 && pageUnderMouse != -1 );
			movePageUpToolStripMenuItem.Enabled = ( pages.Count > 1 && pageUnderMouse != 0 && pageUnderMouse != -1 );

			contextMenuPage = pageUnderMouse;
		}

		void textBoxInteractionName_TextChanged( object sender, EventArgs e )
		{
			ValidateDialog();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		override protected void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommunicationInteractionForm));
			this.tabControlOverview = new Dratavex.Theme.TabControl();
			this.tabPagePages = new System.Windows.Forms.TabPage();
			this.contextMenuStripInteractionPages = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.newPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.deletePageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.movePageUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.movePageDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pictureBoxDivider = new System.Windows.Forms.PictureBox();
			this.groupBoxText = new Dratavex.Theme.GroupBox();
			this.panelText = new Dratavex.Theme.Panel();
			this.textBoxText = new Dratavex.Theme.TextBox();
			this.buttonOK = new Dratavex.Theme.Button();
			this.buttonCancel = new Dratavex.Theme.Button();
			this.buttonMovePageDown = new Dratavex.Theme.Button();
			this.buttonMovePageUp = new Dratavex.Theme.Button();
			this.buttonDelete = new Dratavex.Theme.Button();
			this.buttonAdd = new Dratavex.Theme.Button();
			this.tabControlOverview.SuspendLayout();
			this.contextMenuStripInteractionPages.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDivider)).BeginInit();
			this.groupBoxText.SuspendLayout();
			this.panelText.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControlOverview
			// 
			this.tabControlOverview.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.tabControlOverview.Controls.Add(this.tabPagePages);
			this.tabControlOverview.Location = new System.Drawing.Point(12, 8);
			this.tabControlOverview.Name = "tabControlOverview";
			this.tabControlOverview.SelectedIndex = 0;
			this.tabControlOverview.Size = new System.Drawing.Size(162, 263);
			this.tabControlOverview.TabIndex = 0;
			// 
			// tabPagePages
			// 
			this.tabPagePages.AutoScroll = true;
			this.tabPagePages.ContextMenuStrip = this.contextMenuStripInteractionPages;
			this.tabPagePages.Location = new System.Drawing.Point(4, 22);
			this.tabPagePages.Name = "tabPagePages";
			this.tabPagePages.Padding = new System.Windows.Forms.Padding(3);
			this.tabPagePages.Size = new System.Drawing.Size(154, 237);
			this.tabPagePages.TabIndex = 0;
			this.tabPagePages.Text = "Pages";
			this.tabPagePages.UseVisualStyleBackColor = true;
			this.tabPagePages.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPagePages_Paint);
			// 
			// contextMenuStripInteractionPages
			// 
			this.contextMenuStripInteractionPages.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newPageToolStripMenuItem,
            this.toolStripSeparator2,
            this.deletePageToolStripMenuItem,
            this.toolStripSeparator1,
            this.movePageUpToolStripMenuItem,
            this.movePageDownToolStripMenuItem});
			this.contextMenuStripInteractionPages.Name = "contextMenuStripInteractionPages";
			this.contextMenuStripInteractionPages.Size = new System.Drawing.Size(169, 104);
			this.contextMenuStripInteractionPages.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripInteractionPages_Opening);
			// 
			// newPageToolStripMenuItem
			// 
			this.newPageToolStripMenuItem.Name = "newPageToolStripMenuItem";
			this.newPageToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
			this.newPageToolStripMenuItem.Text = "New Page";
			this.newPageToolStripMenuItem.Click += new System.EventHandler(this.newPageToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(165, 6);
			// 
			// deletePageToolStripMenuItem
			// 
			this.deletePageToolStripMenuItem.Name = "deletePageToolStripMenuItem";
			this.deletePageToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
			this.deletePageToolStripMenuItem.Text = "Delete Page";
			this.deletePageToolStripMenuItem.Click += new System.EventHandler(this.deletePageToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(165, 6);
			// 
			// movePageUpToolStripMenuItem
			// 
			this.movePageUpToolStripMenuItem.Name = "movePageUpToolStripMenuItem";
			this.movePageUpToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
			this.movePageUpToolStripMenuItem.Text = "Move Page Up";
			this.movePageUpToolStripMenuItem.Click += new System.EventHandler(this.movePageUpToolStripMenuItem_Click);
			// 
			// movePageDownToolStripMenuItem
			// 
			this.movePageDownToolStripMenuItem.Name = "movePageDownToolStripMenuItem";
			this.movePageDownToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
			this.movePageDownToolStripMenuItem.Text = "Move Page Down";
			this.movePageDownToolStripMenuItem.Click += new System.EventHandler(this.movePageDownToolStripMenuItem_Click);
			// 
			// pictureBoxDivider
			// 
			this.pictureBoxDivider.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.pictureBoxDivider.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.pictureBoxDivider.Location = new System.Drawing.Point(180, -5);
			this.pictureBoxDivider.Name = "pictureBoxDivider";
			this.pictureBoxDivider.Size = new System.Drawing.Size(10, 327);
			this.pictureBoxDivider.TabIndex = 9;
			this.pictureBoxDivider.TabStop = false;
			// 
			// groupBoxText
			// 
			this.groupBoxText.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.groupBoxText.Controls.Add(this.panelText);
			this.groupBoxText.ForeColor = System.Drawing.Color.Ivory;
			this.groupBoxText.Location = new System.Drawing.Point(196, 12);
			this.groupBoxText.Name = "groupBoxText";
			this.groupBoxText.Size = new System.Drawing.Size(432, 267);
			this.groupBoxText.TabIndex = 1;
			this.groupBoxText.TabStop = false;
			this.groupBoxText.Text = "Text";
			// 
			// panelText
			// 
			this.panelText.Controls.Add(this.textBoxText);
			this.panelText.Location = new System.Drawing.Point(6, 13);
			this.panelText.Name = "panelText";
			this.panelText.Size = new System.Drawing.Size(420, 243);
			this.panelText.TabIndex = 0;
			// 
			// textBoxText
			// 
			this.textBoxText.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.textBoxText.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBoxText.Location = new System.Drawing.Point(0, 0);
			this.textBoxText.MaxLength = 1000;
			this.textBoxText.Multiline = true;
			this.textBoxText.Name = "textBoxText";
			this.textBoxText.Size = new System.Drawing.Size(420, 243);
			this.textBoxText.TabIndex = 0;
			this.textBoxText.TextChanged += new System.EventHandler(this.textBoxText_TextChanged);
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonOK.ForeColor = System.Drawing.Color.Ivory;
			this.buttonOK.Location = new System.Drawing.Point(472, 285);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonCancel.ForeColor = System.Drawing.Color.Ivory;
			this.buttonCancel.Location = new System.Drawing.Point(553, 285);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonMovePageDown
			// 
			this.buttonMovePageDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonMovePageDown.BackgroundImage")));
			this.buttonMovePageDown.Enabled = false;
			this.buttonMovePageDown.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonMovePageDown.Location = new System.Drawing.Point(136, 279);
			this.buttonMovePageDown.Name = "buttonMovePageDown";
			this.buttonMovePageDown.Size = new System.Drawing.Size(34, 34);
			this.buttonMovePageDown.TabIndex = 5;
			this.buttonMovePageDown.UseVisualStyleBackColor = true;
			this.buttonMovePageDown.Click += new System.EventHandler(this.buttonMovePageDown_Click);
			// 
			// buttonMovePageUp
			// 
			this.buttonMovePageUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonMovePageUp.BackgroundImage")));
			this.buttonMovePageUp.Enabled = false;
			this.buttonMovePageUp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonMovePageUp.Location = new System.Drawing.Point(96, 279);
			this.buttonMovePageUp.Name = "buttonMovePageUp";
			this.buttonMovePageUp.Size = new System.Drawing.Size(34, 34);
			this.buttonMovePageUp.TabIndex = 4;
			this.buttonMovePageUp.UseVisualStyleBackColor = true;
			this.buttonMovePageUp.Click += new System.EventHandler(this.buttonMovePageUp_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonDelete.BackgroundImage")));
			this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonDelete.Location = new System.Drawing.Point(52, 279);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(34, 34);
			this.buttonDelete.TabIndex = 3;
			this.buttonDelete.UseVisualStyleBackColor = true;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// buttonAdd
			// 
			this.buttonAdd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonAdd.BackgroundImage")));
			this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonAdd.Location = new System.Drawing.Point(12, 279);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(34, 34);
			this.buttonAdd.TabIndex = 2;
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// CommunicationInteractionForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(640, 320);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonMovePageDown);
			this.Controls.Add(this.groupBoxText);
			this.Controls.Add(this.buttonMovePageUp);
			this.Controls.Add(this.buttonDelete);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.pictureBoxDivider);
			this.Controls.Add(this.tabControlOverview);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(648, 354);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(648, 354);
			this.Name = "CommunicationInteractionForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Communication";
			this.Load += new System.EventHandler(this.CommunicationInteractionForm_Load);
			this.tabControlOverview.ResumeLayout(false);
			this.contextMenuStripInteractionPages.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDivider)).EndInit();
			this.groupBoxText.ResumeLayout(false);
			this.panelText.ResumeLayout(false);
			this.panelText.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
