/*
 * Modal editor for a conversation made of ordered pages, each holding a speaker index into a
 * two-entry list and a text stored in a scene's localised string table under a Guid. The left tab
 * shows one 128-pixel preview per page, each a screen capture of the right-hand editing area, and
 * the right side edits the selected page's speaker and text. Edits reach page data only through
 * UpdatePreview, which copies the combo box index and text box contents into the page at
 * currentPage. UpdatePreview runs on every text change and on a one-shot 1 ms timer after
 * selection or speaker changes. String table changes wait for OK, which adds or updates each
 * page's text in the current locale and removes the strings of deleted pages, while Cancel
 * restores the page list captured at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dratavex.IO;
using Dratavex.Theme;
using ICSharpCode.SharpZipLib.Zip;

namespace JalleNix
{
    /// <summary>
    /// Dialog for making conversation interactions.
    /// </summary>
    public partial class ConversationInteractionForm : Dratavex.Theme.Form
    {
        // Internal representation of conversation pages used during editing.
        internal partial class InternalConversationPageData
        {
            /// <summary>
            /// Preview box shown in the pages tab; it stays in its slot while page contents are
            /// shifted or swapped between boxes.
            /// </summary>
            private System.Windows.Forms.PictureBox pictureBox;
            /// <summary>
            /// Index into comboBoxSpeaker's items, 0 for the first entry and 1 for the second;
            /// UpdatePreview stores SelectedIndex here.
            /// </summary>
            private int speaker;
            /// <summary>
            /// Stays Guid.Empty until buttonOK_Click adds the text to the string table; a non-empty
            /// value means an existing string is updated instead.
            /// </summary>
            private Guid textGuid;
            /// <summary>
            /// Text in the current locale, edited in memory and written to the string table only on
            /// OK.
            /// </summary>
            private string text;

            public System.Windows.Forms.PictureBox PictureBox
            {
                get { return pictureBox; }
                set { pictureBox = value; }
            }
            public int Speaker
            {
                get { return speaker; }
                set { speaker = value; }
            }
            public Guid TextGuid
            {
                get { return textGuid; }
                set { textGuid = value; }
            }
            public string Text
            {
                get { return text; }
                set { text = value; }
            }

            /// <summary>
            /// New pages start with empty text and leave textGuid at Guid.Empty, which OK treats as
            /// needing a new string.
            /// </summary>
            public InternalConversationPageData(System.Windows.Forms.PictureBox pictureBox, int speaker)
            {
                this.pictureBox = pictureBox;
                this.speaker = speaker;
                this.text = "";
            }

            /// <summary>
            /// Copy constructor.
            /// </summary>
            /// <param name="pageToCopy">The object to copy.</param>
            public InternalConversationPageData(InternalConversationPageData pageToCopy)
            {
                // PictureBox is a reference, so the copy shares the same control, while speaker,
                // Guid and text become independent of later edits to the original.
                pictureBox = pageToCopy.PictureBox;
                speaker = pageToCopy.Speaker;
                textGuid = pageToCopy.TextGuid;
                text = pageToCopy.Text;
            }
        }

        /// <summary>
        /// Holds components such as the context menu, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Dratavex.Theme.TabControl tabControlOverview;
        private System.Windows.Forms.TabPage tabPagePages;
        private System.Windows.Forms.PictureBox pictureBoxDivider;
        private Dratavex.Theme.GroupBox groupBoxText;
        private Dratavex.Theme.Button button1;
        private Dratavex.Theme.TextBox textBoxText;
        private Dratavex.Theme.GroupBox groupBoxSpeaker;
        private Dratavex.Theme.ComboBox comboBoxSpeaker;
        private Dratavex.Theme.GroupBox groupBoxThumbnail;
        private System.Windows.Forms.PictureBox pictureBoxThumbnail;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripInteractionPages;
        private System.Windows.Forms.ToolStripMenuItem newPageToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem deletePageToolStripMenuItem;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.Button buttonOK;
        private Dratavex.Theme.Button buttonDelete;
        private Dratavex.Theme.Button buttonAdd;
        private Dratavex.Theme.Button buttonMovePageDown;
        private Dratavex.Theme.Button buttonMovePageUp;
        private System.Windows.Forms.ToolStripMenuItem movePageUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem movePageDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;

        // Various constants used to define the size etc. of the pages and the preview.
        private static readonly int pagePaddingSizeX = 7;
        private static readonly int pagePaddingSizeY = 7;
        private static readonly int previewRegionBorderSizeX = 5;
        private static readonly int previewRegionBorderSizeY = 5;
        // Width and height of border drawn around selected page.
        private static readonly int highlightBorderSizeX = 5;
        private static readonly int highlightBorderSizeY = 5;
        private static readonly int previewSize = 128;        // Width and height of thumbnail in pages tab.
        /// <summary>
        /// UpdateCurrentPreview writes into the page at this index, so it must point at the page
        /// whose values the controls show.
        /// </summary>
        private int currentPage;                              // Index of page currently being viewed/edited.
        /// <summary>
        /// True only while a preview click switches pages, so the text box change that SelectPage
        /// causes does not trigger an immediate screen capture.
        /// </summary>
        private bool currentPageChanging;                     // Whether or not the page in view is changing.
        private Point mousePosition;                          // Coordinates of the last mouse click.
        /// <summary>
        /// -1 when the mouse is over no preview; set by MouseEnter and cleared by MouseLeave.
        /// </summary>
        private int pageUnderMouse;                           // Index of page that was hoovered over.
        /// <summary>
        /// Snapshot of pageUnderMouse taken when the menu opens, so later mouse movement, which can
        /// reset pageUnderMouse, does not change the page the menu acts on.
        /// </summary>
        private int contextMenuPage;                          // Page that was currently highlighted during a right click.
        private string entity1Name;                           // The name used for the player.
        private string entity2Name;                           // The name used for the non-player.
        private Image speaker1Thumbnail;                      // Image used for speaker 1 while in editor.
        private Image speaker2Thumbnail;                      // Image used for speaker 2 while in editor.
        private string interactionName;                       // Name of this conversation.
        private List<InternalConversationPageData> pages;     // List of pages of this conversation so far.
        /// <summary>
        /// Copies made at construction; Cancel swaps them in so InteractionData reports the opening
        /// state.
        /// </summary>
        private List<InternalConversationPageData> originalPages;     // Copy of pages of this conversation at open.
        /// <summary>
        /// Guids collected by DeletePage and removed from the scene's string table only when OK is
        /// pressed.
        /// </summary>
        private List<Guid> deletedStrings = new List<Guid>(); // List of IDs of deleted strings, to remove when saving.
        /// <summary>
        /// One-shot: each start sets a 1 ms interval and TimerEventProcessor stops it after one
        /// capture, which defers the capture to a later pass of the message loop.
        /// </summary>
        private Timer timer = new Timer();                    // Used to refresh preview image after interface updates.

        private InteractionManager interactionManager;
        private LearningJourneyFile journeyFile;
        private SceneFile sceneFile;

        public ConversationInteractionForm(LearningJourneyFile journeyFile, SceneFile sceneFile, InteractionManager interactionManager, string interactionName, string entity1Name, string entity2Name)
        {
            InitializeComponent();

            this.journeyFile = journeyFile;
            this.sceneFile = sceneFile;
            this.interactionManager = interactionManager;
            this.interactionName = interactionName;
            this.entity1Name = entity1Name;
            this.entity2Name = entity2Name;
            // Empty lists make Load treat the conversation as new and add a first page.
            pages = new List<InternalConversationPageData>();
            originalPages = new List<InternalConversationPageData>();
        }

        public ConversationInteractionForm(LearningJourneyFile journeyFile, SceneFile sceneFile, InteractionManager interactionManager, string interactionName, string entity1Name, string entity2Name, ConversationInteractionData interactionData)
            : this(journeyFile, sceneFile, interactionManager, interactionName, entity1Name, entity2Name)
        {
            // Pages are added without selecting them because the speaker items and thumbnails only
            // exist after Load, which calls SelectPage(0) instead.
            foreach (ConversationPageData pageData in interactionData.Pages)
            {
                this.AddPageSilent();

                InternalConversationPageData page = pages[pages.Count - 1];
                page.Speaker = pageData.Speaker;
                page.TextGuid = pageData.TextGuid;
                // Text comes from the scene's table in the journey's current locale, the same
                // locale OK writes back to.
                page.Text = sceneFile.LocalisedStringTable.GetLocaleString(pageData.TextGuid, journeyFile.CurrentLocaleGuid);

                // Snapshot taken after the fields are filled, so Cancel can restore this speaker,
                // Guid and text.
                originalPages.Add(new InternalConversationPageData(page));
            }
        }

        /// <summary>
        /// Cleans up the dialog.
        /// </summary>
        /// <param name="disposing">Whether or not to dispose of managed resources</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the interface controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConversationInteractionForm));
            this.tabControlOverview = new Dratavex.Theme.TabControl();
            this.tabPagePages = new System.Windows.Forms.TabPage();
            this.contextMenuStripInteractionPages = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.deletePageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.movePageUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.movePageDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBoxDivider = new System.Windows.Forms.PictureBox();
            this.groupBoxText = new Dratavex.Theme.GroupBox();
            this.button1 = new Dratavex.Theme.Button();
            this.textBoxText = new Dratavex.Theme.TextBox();
            this.groupBoxSpeaker = new Dratavex.Theme.GroupBox();
            this.comboBoxSpeaker = new Dratavex.Theme.ComboBox();
            this.groupBoxThumbnail = new Dratavex.Theme.GroupBox();
            this.pictureBoxThumbnail = new System.Windows.Forms.PictureBox();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.buttonOK = new Dratavex.Theme.Button();
            this.buttonDelete = new Dratavex.Theme.Button();
            this.buttonAdd = new Dratavex.Theme.Button();
            this.buttonMovePageDown = new Dratavex.Theme.Button();
            this.buttonMovePageUp = new Dratavex.Theme.Button();
            this.tabControlOverview.SuspendLayout();
            this.contextMenuStripInteractionPages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDivider)).BeginInit();
            this.groupBoxText.SuspendLayout();
            this.groupBoxSpeaker.SuspendLayout();
            this.groupBoxThumbnail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxThumbnail)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlOverview
            // 
            this.tabControlOverview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tabControlOverview.Controls.Add(this.tabPagePages);
            this.tabControlOverview.Location = new System.Drawing.Point(8, 12);
            this.tabControlOverview.Name = "tabControlOverview";
            this.tabControlOverview.SelectedIndex = 0;
            this.tabControlOverview.Size = new System.Drawing.Size(162, 478);
            this.tabControlOverview.TabIndex = 0;
            // 
            // tabPagePages
            // 
            this.tabPagePages.AutoScroll = true;
            this.tabPagePages.ContextMenuStrip = this.contextMenuStripInteractionPages;
            this.tabPagePages.Location = new System.Drawing.Point(4, 22);
            this.tabPagePages.Name = "tabPagePages";
            this.tabPagePages.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePages.Size = new System.Drawing.Size(154, 452);
            this.tabPagePages.TabIndex = 0;
            this.tabPagePages.Text = "Pages";
            this.tabPagePages.UseVisualStyleBackColor = true;
            this.tabPagePages.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPagePages_Paint);
            // 
            // contextMenuStripInteractionPages
            // 
            this.contextMenuStripInteractionPages.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newPageToolStripMenuItem,
            this.toolStripSeparator1,
            this.deletePageToolStripMenuItem,
            this.toolStripSeparator2,
            this.movePageUpToolStripMenuItem,
            this.movePageDownToolStripMenuItem});
            this.contextMenuStripInteractionPages.Name = "contextMenuStripInteractionPages";
            this.contextMenuStripInteractionPages.Size = new System.Drawing.Size(169, 104);
            this.contextMenuStripInteractionPages.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // newPageToolStripMenuItem
            // 
            this.newPageToolStripMenuItem.Name = "newPageToolStripMenuItem";
            this.newPageToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.newPageToolStripMenuItem.Text = "New Page";
            this.newPageToolStripMenuItem.Click += new System.EventHandler(this.newPageToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(165, 6);
            // 
            // deletePageToolStripMenuItem
            // 
            this.deletePageToolStripMenuItem.Name = "deletePageToolStripMenuItem";
            this.deletePageToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.deletePageToolStripMenuItem.Text = "Delete Page";
            this.deletePageToolStripMenuItem.Click += new System.EventHandler(this.deletePageToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(165, 6);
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
            this.pictureBoxDivider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pictureBoxDivider.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.pictureBoxDivider.Location = new System.Drawing.Point(172, -5);
            this.pictureBoxDivider.Name = "pictureBoxDivider";
            this.pictureBoxDivider.Size = new System.Drawing.Size(10, 548);
            this.pictureBoxDivider.TabIndex = 8;
            this.pictureBoxDivider.TabStop = false;
            // 
            // groupBoxText
            // 
            this.groupBoxText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxText.Controls.Add(this.button1);
            this.groupBoxText.Controls.Add(this.textBoxText);
            this.groupBoxText.ForeColor = System.Drawing.Color.Black;
            this.groupBoxText.Location = new System.Drawing.Point(188, 241);
            this.groupBoxText.Name = "groupBoxText";
            this.groupBoxText.Size = new System.Drawing.Size(446, 260);
            this.groupBoxText.TabIndex = 2;
            this.groupBoxText.TabStop = false;
            this.groupBoxText.Text = "Text";
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Enabled = false;
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(409, 231);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(31, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "-->";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // textBoxText
            // 
            this.textBoxText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxText.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxText.Location = new System.Drawing.Point(6, 19);
            this.textBoxText.MaxLength = 1000;
            this.textBoxText.Multiline = true;
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.Size = new System.Drawing.Size(434, 206);
            this.textBoxText.TabIndex = 0;
            this.textBoxText.TextChanged += new System.EventHandler(this.textBoxText_TextChanged);
            // 
            // groupBoxSpeaker
            // 
            this.groupBoxSpeaker.Controls.Add(this.comboBoxSpeaker);
            this.groupBoxSpeaker.ForeColor = System.Drawing.Color.Black;
            this.groupBoxSpeaker.Location = new System.Drawing.Point(188, 174);
            this.groupBoxSpeaker.Name = "groupBoxSpeaker";
            this.groupBoxSpeaker.Size = new System.Drawing.Size(248, 61);
            this.groupBoxSpeaker.TabIndex = 1;
            this.groupBoxSpeaker.TabStop = false;
            this.groupBoxSpeaker.Text = "Speaker";
            // 
            // comboBoxSpeaker
            // 
            this.comboBoxSpeaker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSpeaker.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxSpeaker.FormattingEnabled = true;
            this.comboBoxSpeaker.Location = new System.Drawing.Point(6, 19);
            this.comboBoxSpeaker.Name = "comboBoxSpeaker";
            this.comboBoxSpeaker.Size = new System.Drawing.Size(237, 26);
            this.comboBoxSpeaker.TabIndex = 0;
            this.comboBoxSpeaker.SelectedIndexChanged += new System.EventHandler(this.comboBoxSpeaker_SelectedIndexChanged);
            // 
            // groupBoxThumbnail
            // 
            this.groupBoxThumbnail.Controls.Add(this.pictureBoxThumbnail);
            this.groupBoxThumbnail.ForeColor = System.Drawing.Color.Black;
            this.groupBoxThumbnail.Location = new System.Drawing.Point(188, 12);
            this.groupBoxThumbnail.Name = "groupBoxThumbnail";
            this.groupBoxThumbnail.Size = new System.Drawing.Size(142, 156);
            this.groupBoxThumbnail.TabIndex = 9;
            this.groupBoxThumbnail.TabStop = false;
            this.groupBoxThumbnail.Text = "Thumbnail";
            // 
            // pictureBoxThumbnail
            // 
            this.pictureBoxThumbnail.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxThumbnail.BackgroundImage")));
            this.pictureBoxThumbnail.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxThumbnail.InitialImage")));
            this.pictureBoxThumbnail.Location = new System.Drawing.Point(6, 19);
            this.pictureBoxThumbnail.Name = "pictureBoxThumbnail";
            this.pictureBoxThumbnail.Size = new System.Drawing.Size(128, 128);
            this.pictureBoxThumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxThumbnail.TabIndex = 0;
            this.pictureBoxThumbnail.TabStop = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ForeColor = System.Drawing.Color.Black;
            this.buttonCancel.Location = new System.Drawing.Point(559, 507);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.ForeColor = System.Drawing.Color.Black;
            this.buttonOK.Location = new System.Drawing.Point(478, 507);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonDelete.BackgroundImage")));
            this.buttonDelete.Location = new System.Drawing.Point(48, 496);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(34, 34);
            this.buttonDelete.TabIndex = 4;
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonAdd.BackgroundImage")));
            this.buttonAdd.Location = new System.Drawing.Point(8, 496);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(34, 34);
            this.buttonAdd.TabIndex = 3;
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonMovePageDown
            // 
            this.buttonMovePageDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonMovePageDown.BackgroundImage")));
            this.buttonMovePageDown.Enabled = false;
            this.buttonMovePageDown.Location = new System.Drawing.Point(132, 496);
            this.buttonMovePageDown.Name = "buttonMovePageDown";
            this.buttonMovePageDown.Size = new System.Drawing.Size(34, 34);
            this.buttonMovePageDown.TabIndex = 6;
            this.buttonMovePageDown.UseVisualStyleBackColor = true;
            this.buttonMovePageDown.Click += new System.EventHandler(this.buttonMovePageDown_Click);
            // 
            // buttonMovePageUp
            // 
            this.buttonMovePageUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonMovePageUp.BackgroundImage")));
            this.buttonMovePageUp.Enabled = false;
            this.buttonMovePageUp.Location = new System.Drawing.Point(92, 496);
            this.buttonMovePageUp.Name = "buttonMovePageUp";
            this.buttonMovePageUp.Size = new System.Drawing.Size(34, 34);
            this.buttonMovePageUp.TabIndex = 5;
            this.buttonMovePageUp.UseVisualStyleBackColor = true;
            this.buttonMovePageUp.Click += new System.EventHandler(this.buttonMovePageUp_Click);
            // 
            // ConversationInteractionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(642, 542);
            this.Controls.Add(this.buttonMovePageUp);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonMovePageDown);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.groupBoxText);
            this.Controls.Add(this.groupBoxSpeaker);
            this.Controls.Add(this.tabControlOverview);
            this.Controls.Add(this.groupBoxThumbnail);
            this.Controls.Add(this.pictureBoxDivider);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(650, 576);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(650, 576);
            this.Name = "ConversationInteractionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Conversation";
            this.Load += new System.EventHandler(this.ConversationInteractionForm_Load);
            this.Shown += new System.EventHandler(this.ConversationInteractionForm_Shown);
            this.tabControlOverview.ResumeLayout(false);
            this.contextMenuStripInteractionPages.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDivider)).EndInit();
            this.groupBoxText.ResumeLayout(false);
            this.groupBoxText.PerformLayout();
            this.groupBoxSpeaker.ResumeLayout(false);
            this.groupBoxThumbnail.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxThumbnail)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Gets the name of the interaction, as given by the user.
        /// Read only.
        /// </summary>
        public string InteractionName
        {
            get { return interactionName; }
        }

        /// <summary>
        /// Gets the conversation data(excluding the name) that was created based on the users input, which can then be added to a learning journey.
        /// Read only.
        /// </summary>
        public ConversationInteractionData InteractionData
        {
            get
            {
                // A fresh object is built from the pages on each read, so reading it after OK
                // includes the Guids OK assigned to new pages; before OK, new pages still carry
                // Guid.Empty.
                ConversationInteractionData result = new ConversationInteractionData();
                foreach (InternalConversationPageData data in pages)
                {
                    result.Pages.Add(new ConversationPageData(data.Speaker, data.TextGuid));
                }
                return result;
            }
        }

        /// <summary>
        /// Initializes the form.
        /// </summary>
        private void ConversationInteractionForm_Load(object sender, EventArgs e)
        {
            // An interaction named Greeting gives the title "Conversation : Greeting".
            this.Text = this.Text + " : " + interactionName;

            // Load thumbnails.
            speaker1Thumbnail = Dratavex.Textures.ImageConverter.ConvertDDSToBitmap(Path.Combine(Application.StartupPath, "Textures", "Common", "Thumbnails", "Silhouette", "Thumb_BlankMale.dds"));
            // Item order fixes the speaker values: this first item is index 0 and the next one
            // index 1.
            comboBoxSpeaker.Items.Add("Player / Entity 1");
            // Both speakers load the same silhouette file; the second is flipped horizontally so
            // the two face opposite ways.
            speaker2Thumbnail = Dratavex.Textures.ImageConverter.ConvertDDSToBitmap(Path.Combine(Application.StartupPath, "Textures", "Common", "Thumbnails", "Silhouette", "Thumb_BlankMale.dds"));
            speaker2Thumbnail.RotateFlip(RotateFlipType.RotateNoneFlipX);
            comboBoxSpeaker.Items.Add("Entity 2");

            if (pages.Count == 0)
            {
                // Resetting to -1 before 1 makes the combo box register a selection, so
                // SelectedIndexChanged runs and starts the preview timer; AddPage then selects the
                // new page, whose speaker 0 switches the selection to the first item.
                comboBoxSpeaker.SelectedIndex = -1;
                comboBoxSpeaker.SelectedIndex = 1;

                // We have a new conversation, so add the first page automatically.
                this.AddPage();
            }
            else
            {
                // Only the selected page gets a captured preview here; other loaded previews stay
                // empty until each is selected.
                SelectPage(0);
            }

            ValidateDialog();
        }

        /// <summary>
        /// This controls the state of the ok button.
        /// </summary>
        private void ValidateDialog()
        {
            bool valid = true;

            buttonOK.Enabled = valid;
        }

        /// <summary>
        /// Called once the dialog has been shown on screen.
        /// </summary>
        private void ConversationInteractionForm_Shown(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Adds a new empty page to the end of the list of pages and selects that page.
        /// </summary>
        private void AddPage()
        {
            // AddPageInternal appends, so Count - 1 is the new page's index.
            this.AddPageInternal();
            this.SelectPage(pages.Count - 1);
        }

        /// <summary>
        /// Adds a new empty page to the end of the list of pages.
        /// </summary>
        private void AddPageSilent()
        {
            // Used while loading existing pages, before the controls that SelectPage sets are
            // filled.
            this.AddPageInternal();
        }

        /// <summary>
        /// Adds a new empty page to the end of the list of pages.
        /// </summary>
        private void AddPageInternal()
        {
            // Index the new page will get, which places its box below the existing ones.
            int i = pages.Count;

            // Create a picture box.
            System.Windows.Forms.PictureBox pictureBox = new System.Windows.Forms.PictureBox();
            // Each slot is 128 pixels plus 7 of padding tall, so page i sits at y = 7 + 135 * i;
            // page 2 sits at y = 277.
            pictureBox.Location = new Point(pagePaddingSizeX, pagePaddingSizeY + (previewSize + pagePaddingSizeY) * i);
            pictureBox.Size = new Size(previewSize, previewSize);
            pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox.BorderStyle = BorderStyle.FixedSingle;
            pictureBox.MouseLeave += new EventHandler(this.pictureBox_MouseLeave);
            // Click selects the page; enter and leave track which page a right click targets.
            pictureBox.Click += new EventHandler(OnPreviewClick);
            pictureBox.MouseEnter += new EventHandler(this.pictureBox_MouseEnter);

            // Then add the page.
            pages.Add(new InternalConversationPageData(pictureBox, 0));
            // Scrolling back to the top first keeps the Location above in unscrolled coordinates,
            // so the new box lines up with the others however far the tab was scrolled.
            tabPagePages.AutoScrollPosition = new System.Drawing.Point(0, 0);
            // Setting Parent adds the box to the tab's controls, which lets AutoScroll extend the
            // scroll range.
            pictureBox.Parent = tabPagePages;
        }

        /// <summary>
        /// Called when the mouse leaves any of the page preview pictures.
        /// </summary>
        private void pictureBox_MouseLeave(object sender, EventArgs e)
        {
            // -1 makes the context menu disable its page items when opened over blank space.
            this.pageUnderMouse = -1;
        }

        /// <summary>
        /// Called when the mouse enters any of the page preview pictures.
        /// </summary>
        private void pictureBox_MouseEnter(object sender, EventArgs e)
        {
            // Senders are matched by reference against each page's box; pageUnderMouse stays
            // unchanged if none matches.
            for (int i = 0; i < pages.Count; i++)
            {
                if (sender == pages[i].PictureBox)
                {
                    this.pageUnderMouse = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Need to work out which preview was clicked on.
        /// </summary>
        private void OnPreviewClick(object sender, EventArgs e)
        {
            for (int i = 0; i < pages.Count; i++)
            {
                if (sender == pages[i].PictureBox)
                {
                    // The flag stops the text box change inside SelectPage from capturing the
                    // screen at once; the timer capture started by SelectPage still runs.
                    currentPageChanging = true;
                    SelectPage(i);
                    currentPageChanging = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Selects a page, placing it on the right and expanded.
        /// </summary>
        /// <param name="pageIndex">The index of the page to select.</param>
        private void SelectPage(int pageIndex)
        {
            // currentPage changes before the controls, so change events fired by the next two
            // lines write into the newly selected page rather than the old one.
            currentPage = pageIndex;
            // Setting these fires comboBoxSpeaker_SelectedIndexChanged and textBoxText_TextChanged
            // when the values differ from what is shown.
            comboBoxSpeaker.SelectedIndex = pages[currentPage].Speaker;
            textBoxText.Text = pages[currentPage].Text;

            this.tabPagePages.ScrollControlIntoView(pages[currentPage].PictureBox);

            // Repaint moves the blue highlight to the new page.
            this.tabPagePages.Invalidate();

            // Removing before adding keeps a single subscription however many times this runs.
            timer.Tick -= new EventHandler(TimerEventProcessor);
            timer.Tick += new EventHandler(TimerEventProcessor);
            timer.Interval = 1;
            timer.Start();

            // With three pages and index 2 selected, delete and up are enabled and down is
            // disabled; a single page disables all three, so these buttons cannot delete the last
            // page.
            this.buttonDelete.Enabled = (pages.Count > 1 && pageIndex != -1);
            this.buttonMovePageUp.Enabled = (pages.Count > 1 && pageIndex > 0);
            this.buttonMovePageDown.Enabled = (pages.Count > 1 && pageIndex < pages.Count - 1);
        }

        /// <summary>
        /// Update the preview of the page that is currently being viewed and edited.
        /// </summary>
        private void UpdateCurrentPreview()
        {
            this.UpdatePreview(currentPage);
        }

        /// <summary>
        /// Update the preview of a given page to match the currently selected view.
        /// </summary>
        /// <param name="pageIndex">The index of the page to update.</param>
        private void UpdatePreview(int pageIndex)
        {
            // The captured region spans the thumbnail, speaker and text groups plus a border: with
            // the layout in InitializeComponent, width is 446 + 5 = 451 and height is (241 + 260)
            // - 12 + 5 = 494.
            int width = groupBoxText.Size.Width + previewRegionBorderSizeX;
            int height = (groupBoxText.Location.Y + groupBoxText.Size.Height) - groupBoxThumbnail.Location.Y + previewRegionBorderSizeY;

            Bitmap bitmap = new Bitmap(width, height);
            Graphics graphic = Graphics.FromImage(bitmap);

            Point previewRegionPosition;
            // PointToScreen turns the group's form-relative position into screen coordinates, and
            // the region then moves 5 pixels up and left for the border.
            previewRegionPosition = this.PointToScreen(groupBoxThumbnail.Location);
            previewRegionPosition.Offset(new Point(-previewRegionBorderSizeX, -previewRegionBorderSizeY));
            // CopyFromScreen reads whatever is drawn at that screen area, so the form must be
            // visible and repainted when this runs.
            graphic.CopyFromScreen(previewRegionPosition, new Point(0, 0), new Size(width, height));
            graphic.Dispose();

            // The old image is disposed only after the new one is assigned, so the box never shows
            // a disposed image.
            Image oldImage = pages[pageIndex].PictureBox.Image;
            pages[pageIndex].PictureBox.Image = bitmap;
            if (oldImage != null)
                oldImage.Dispose();
            // Here edits reach the page data: the shown speaker and text are stored into the page
            // at pageIndex.
            pages[pageIndex].Speaker = comboBoxSpeaker.SelectedIndex;
            pages[pageIndex].Text = textBoxText.Text;
        }

        /// <summary>
        /// Used to highlight the page currently being edited.
        /// </summary>
        private void tabPagePages_Paint(object sender, PaintEventArgs e)
        {
            // Indexes pages with currentPage, so at least one page must exist when the tab paints.
            InternalConversationPageData page = pages[currentPage];
            // The offset is 5 / 2 + 5 % 2 = 3 and the size grows by 5, so for a box covering x = 7
            // to 134 the outline runs from 4 to 137, just outside the box.
            e.Graphics.DrawRectangle(Pens.Blue, page.PictureBox.Location.X - (highlightBorderSizeX / 2 + highlightBorderSizeX % 2), page.PictureBox.Location.Y - (highlightBorderSizeY / 2 + highlightBorderSizeY % 2),
                                     page.PictureBox.Size.Width + highlightBorderSizeX, page.PictureBox.Size.Height + highlightBorderSizeY);
        }

        /// <summary>
        /// Called when a timer expires so as to update the preview image.
        /// </summary>
        private void TimerEventProcessor(Object sender, EventArgs e)
        {
            // Stopping after the capture makes each start produce exactly one capture.
            this.UpdateCurrentPreview();
            timer.Stop();
        }

        /// <summary>
        /// Change the current speaker in this page - this currently just changes the thumbnail.
        /// </summary>
        private void comboBoxSpeaker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the thumbnail changes here; the new speaker is stored into the page when the
            // timer's preview update runs, and -1 leaves the thumbnail as it was.
            if (comboBoxSpeaker.SelectedIndex == 0)
            {
                pictureBoxThumbnail.Image = speaker1Thumbnail;
            }
            else if (comboBoxSpeaker.SelectedIndex == 1)
            {
                pictureBoxThumbnail.Image = speaker2Thumbnail;
            }

            // Same single-subscription restart as in SelectPage, so the capture shows the new
            // thumbnail.
            timer.Tick -= new EventHandler(TimerEventProcessor);
            timer.Tick += new EventHandler(TimerEventProcessor);
            timer.Interval = 1;
            timer.Start();
        }

        /// <summary>
        /// Change the text in this page when edited.
        /// </summary>
        private void textBoxText_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke captures the screen and stores the text and speaker into the current
            // page.
            if (!currentPageChanging)
                this.UpdateCurrentPreview();
        }

        /// <summary>
        /// Called when a pages right click menu is opened, pages options are enabled or disabled accordingly.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A page must be under the mouse and more than one page must exist; up is disabled on
            // the first page and down on the last.
            this.deletePageToolStripMenuItem.Enabled = (pages.Count > 1 && pageUnderMouse != -1);
            this.movePageDownToolStripMenuItem.Enabled = (pages.Count > 1 && pageUnderMouse != pages.Count - 1 && pageUnderMouse != -1);
            this.movePageUpToolStripMenuItem.Enabled = (pages.Count > 1 && pageUnderMouse != 0 && pageUnderMouse != -1);
            // Kept for the menu item handlers below, which act on this page rather than the
            // selected one.
            contextMenuPage = pageUnderMouse;
        }

        /// <summary>
        /// Called when the add page button is clicked.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // NewPage is used so the preview capture timer also starts.
            this.NewPage();
        }

        /// <summary>
        /// Called when the delete button is clicked.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            this.DeletePage(currentPage);
        }

        /// <summary>
        /// Called when the new page option is selected via right click menu.
        /// </summary>
        private void newPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.NewPage();
        }

        /// <summary>
        /// Called when the delete page option is selected via right click menu.
        /// </summary>
        private void deletePageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Acts on the page under the mouse when the menu opened, which may differ from the
            // selected page.
            this.DeletePage(contextMenuPage);
        }

        /// <summary>
        /// Called when the move page down button is clicked.
        /// </summary>
        private void buttonMovePageDown_Click(object sender, EventArgs e)
        {
            this.MovePageDown(currentPage);
        }

        /// <summary>
        /// Called when the move page up button is clicked.
        /// </summary>
        private void buttonMovePageUp_Click(object sender, EventArgs e)
        {
            this.MovePageUp(currentPage);
        }

        /// <summary>
        /// Called when the move page up option is selected via right click menu.
        /// </summary>
        private void movePageUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.MovePageUp(contextMenuPage);
        }

        /// <summary>
        /// Called when the move page down option is selected via right click menu.
        /// </summary>
        private void movePageDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.MovePageDown(contextMenuPage);
        }

        /// <summary>
        /// Moves a page down by one.
        /// </summary>
        /// <param name="pageIndex">The index of the page to move down.</param>
        private void MovePageDown(int pageIndex)
        {
            // Selection follows the moved content to its new index; pageIndex + 1 must exist, as
            // the enabled states of the button and menu item require.
            this.SwapPages(pageIndex, pageIndex + 1);
            this.SelectPage(pageIndex + 1);
        }

        /// <summary>
        /// Moves a page up by one.
        /// </summary>
        /// <param name="pageIndex">The index of the page to move up.</param>
        private void MovePageUp(int pageIndex)
        {
            // Mirror of MovePageDown; pageIndex must be at least 1.
            this.SwapPages(pageIndex, pageIndex - 1);
            this.SelectPage(pageIndex - 1);
        }

        /// <summary>
        /// Swaps two pages in the interaction.
        /// </summary>
        /// <param name="page1Index">The index of the first page.</param>
        /// <param name="page2Index">The index of the second page.</param>
        private void SwapPages(int page1Index, int page2Index)
        {
            // Only contents and images move; each PictureBox keeps its position and event wiring,
            // so box order in the list never changes.
            Image temp = pages[page1Index].PictureBox.Image;
            pages[page1Index].PictureBox.Image = pages[page2Index].PictureBox.Image;
            pages[page2Index].PictureBox.Image = temp;

            Guid tempGuid = pages[page1Index].TextGuid;
            string tempText = pages[page1Index].Text;
            int tempIndex = pages[page1Index].Speaker;

            pages[page1Index].TextGuid = pages[page2Index].TextGuid;
            pages[page1Index].Text = pages[page2Index].Text;
            pages[page1Index].Speaker = pages[page2Index].Speaker;

            pages[page2Index].TextGuid = tempGuid;
            pages[page2Index].Text = tempText;
            pages[page2Index].Speaker = tempIndex;
        }

        /// <summary>
        /// Called to add a new page to this interaction.
        /// </summary>
        private void NewPage()
        {
            this.AddPage();

            // Restarting the timer leaves a single pending capture, since the handler is
            // subscribed only once.
            timer.Tick -= new EventHandler(TimerEventProcessor);
            timer.Tick += new EventHandler(TimerEventProcessor);
            timer.Interval = 1;
            timer.Start();
        }

        /// <summary>
        /// Deletes a page.
        /// </summary>
        /// <param name="pageToDelete">The page to delete.</param>
        private void DeletePage(int pageToDelete)
        {
            // The Guid is recorded now but removed from the string table only on OK; Cancel leaves
            // the table untouched.
            this.deletedStrings.Add(pages[pageToDelete].TextGuid);

            // Shift down all the pages after the page to be deleted.
            for (int i = pageToDelete; i < pages.Count - 1; i++)
            {
                pages[i].Speaker = pages[i + 1].Speaker;
                pages[i].TextGuid = pages[i + 1].TextGuid;
                pages[i].Text = pages[i + 1].Text;
                pages[i].PictureBox.Image = pages[i + 1].PictureBox.Image;

            }

            // Detaching the last box takes it off the tab; its image was already copied one slot
            // up.
            pages[pages.Count - 1].PictureBox.Parent = null;
            pages.RemoveAt(pages.Count - 1);

            // If the selected page was deleted, the same index now holds the next page, clamped to
            // the new last page: deleting page 3 of 4 while on it selects page 2.
            if (currentPage == pageToDelete)
            {
                if (currentPage >= pages.Count)
                {
                    currentPage = pages.Count - 1;
                }

                this.SelectPage(currentPage);
            }
            else if (currentPage > pageToDelete)
            {
                // A selection after the deleted page moves up one index to keep showing the same
                // content.
                this.SelectPage(currentPage - 1);
            }
            else
            {
                this.SelectPage(currentPage);
            }

            this.tabPagePages.Invalidate();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Before we close we need to sync this class's idea of the data with that of what gets returned to whatever called
            // us - it is this local copy that is throw around.

            // Send back the strings created.
            for (int i = 0; i < pages.Count; i++)
            {
                // Guid.Empty marks a page whose text has never been stored; AddLocaleString
                // returns the new Guid, which InteractionData then reports.
                if (pages[i].TextGuid == Guid.Empty)
                {
                    pages[i].TextGuid = sceneFile.LocalisedStringTable.AddLocaleString(journeyFile.CurrentLocaleGuid, pages[i].Text);
                }
                else
                {
                    // Existing strings are overwritten for the current locale only.
                    sceneFile.LocalisedStringTable.SetLocaleString(pages[i].TextGuid, journeyFile.CurrentLocaleGuid, pages[i].Text);
                }
            }

            // Strings of deleted pages are removed after the remaining pages are saved.
            foreach (Guid deletedString in deletedStrings)
            {
                sceneFile.LocalisedStringTable.RemoveLocalisedString(deletedString);
            }

            // Setting DialogResult on a modal form closes it.
            this.DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Restores the opening snapshots, so InteractionData read after Cancel gives the
            // original speakers and Guids; the string table was never changed.
            pages = originalPages;
            this.DialogResult = DialogResult.Cancel;
        }

        private void textBoxInteractionName_TextChanged(object sender, EventArgs e)
        {
            this.ValidateDialog();
        }

        /// <summary>
        /// Constants for zooning through the interaction pages.
        /// </summary>
        static ConversationInteractionForm()
        {
            // These run after the field initializers and assign the same values, so any change to
            // a constant must be made here as well.
            pagePaddingSizeX = 7;                // Horizontal padding between pages and/or controls.
            pagePaddingSizeY = 7;                // Vertical padding between pages and/or controls.
            previewRegionBorderSizeX = 5;        // Extra allowance due to picture borders.
            previewRegionBorderSizeY = 5;        // Extra allowance due to picture borders.
            highlightBorderSizeX = 5;            // Extra width for the selected page border, so it doesn't obscore.
            highlightBorderSizeY = 5;            // Extra height for the selected page border, so it doesn't obscore.
            previewSize = 128;                   // To make things nice and square.
        }
    }
}
