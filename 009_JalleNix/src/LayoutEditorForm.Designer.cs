using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace JalleNix
{
	partial class LayoutEditorForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutEditorForm));
			this.pictureBoxEditor = new System.Windows.Forms.PictureBox();
			this.contextMenuStripSelected = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.contextDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.contextClone = new System.Windows.Forms.ToolStripMenuItem();
			this.contextCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.contextBringToFront = new System.Windows.Forms.ToolStripMenuItem();
			this.contextSendToBack = new System.Windows.Forms.ToolStripMenuItem();
			this.contextBringForward = new System.Windows.Forms.ToolStripMenuItem();
			this.contextSendBackward = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMain = new System.Windows.Forms.ToolStrip();
			this.toolStripUndo = new System.Windows.Forms.ToolStripButton();
			this.toolStripRedo = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSnap = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripAlignLeft = new System.Windows.Forms.ToolStripButton();
			this.toolStripAlignCentre = new System.Windows.Forms.ToolStripButton();
			this.toolStripAlignRight = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripAlignTop = new System.Windows.Forms.ToolStripButton();
			this.toolStripAlignMiddle = new System.Windows.Forms.ToolStripButton();
			this.toolStripAlignBottom = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSameWidth = new System.Windows.Forms.ToolStripButton();
			this.toolStripSameHeight = new System.Windows.Forms.ToolStripButton();
			this.toolStripSameSize = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripHoriSpacingEqual = new System.Windows.Forms.ToolStripButton();
			this.toolStripIncreaseHoriSpacing = new System.Windows.Forms.ToolStripButton();
			this.toolStripDecreaseHoriSpacing = new System.Windows.Forms.ToolStripButton();
			this.toolStripRemoveHoriSpacing = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripVertSpacingEqual = new System.Windows.Forms.ToolStripButton();
			this.toolStripIncreaseVertSpacing = new System.Windows.Forms.ToolStripButton();
			this.toolStripDecreaseVertSpacing = new System.Windows.Forms.ToolStripButton();
			this.toolStripRemoveVertSpacing = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripCentreHorizontally = new System.Windows.Forms.ToolStripButton();
			this.toolStripCentreVertically = new System.Windows.Forms.ToolStripButton();
			this.menuStripMain = new System.Windows.Forms.MenuStrip();
			this.menuEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditUndo = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditRedo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
			this.menuEditDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditClone = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
			this.menuEditSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.menuTools = new System.Windows.Forms.ToolStripMenuItem();
			this.menuToolsSnapControls = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.menuToolsAlignLeft = new System.Windows.Forms.ToolStripMenuItem();
			this.menuToolsAlignCentre = new System.Windows.Forms.ToolStripMenuItem();
			this.menuToolsAlignRight = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.menuToolsAlignTop = new System.Windows.Forms.ToolStripMenuItem();
			this.menuToolsAlignMiddle = new System.Windows.Forms.ToolStripMenuItem();
			this.menuToolsAlignBottom = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.menuToolsMakeSameWidth = new System.Windows.Forms.ToolStripMenuItem();
			this.menuToolsMakeSameHeight = new System.Windows.Forms.ToolStripMenuItem();
			this.menuToolsMakeSameSize = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.menuToolsHoriSpacingEqual = new System.Windows.Forms.ToolStripMenuItem();
			this.menuToolsIncreaseHoriSpacing = new System.Windows.Forms.ToolStripMenuItem();
			this.menuToolsDecreaseHoriSpacing = new System.Windows.Forms.ToolStripMenuItem();
			this.menuToolsRemoveHoriSpacing = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.menuToolsVertSpacingEqual = new System.Windows.Forms.ToolStripMenuItem();
			this.menuToolsIncreaseVertSpacing = new System.Windows.Forms.ToolStripMenuItem();
			this.menuToolsDecreaseVertSpacing = new System.Windows.Forms.ToolStripMenuItem();
			this.menuToolsRemoveVertSpacing = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
			this.menuToolsCentreHorizontally = new System.Windows.Forms.ToolStripMenuItem();
			this.menuToolsCentreVertically = new System.Windows.Forms.ToolStripMenuItem();
			this.tabControlMain = new System.Windows.Forms.TabControl();
			this.tabPageProperties = new System.Windows.Forms.TabPage();
			this.propertyGridMain = new System.Windows.Forms.PropertyGrid();
			this.tabPageToolbox = new System.Windows.Forms.TabPage();
			this.radioButtonSelect = new System.Windows.Forms.RadioButton();
			this.tabPageControls = new System.Windows.Forms.TabPage();
			this.buttonBottom = new System.Windows.Forms.Button();
			this.listViewControls = new System.Windows.Forms.ListView();
			this.buttonDown = new System.Windows.Forms.Button();
			this.buttonUp = new System.Windows.Forms.Button();
			this.buttonTop = new System.Windows.Forms.Button();
			this.panelMain = new Dratavex.Theme.Panel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxEditor)).BeginInit();
			this.contextMenuStripSelected.SuspendLayout();
			this.toolStripMain.SuspendLayout();
			this.menuStripMain.SuspendLayout();
			this.tabControlMain.SuspendLayout();
			this.tabPageProperties.SuspendLayout();
			this.tabPageToolbox.SuspendLayout();
			this.tabPageControls.SuspendLayout();
			this.panelMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelMain
			// 
            this.panelMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panelMain.AutoScroll = true;
			this.panelMain.Controls.Add(this.pictureBoxEditor);
			this.panelMain.Location = new System.Drawing.Point(12, 64);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(768, 588);
			this.panelMain.TabIndex = 2;
			// 
			// pictureBoxEditor
			// 
			this.pictureBoxEditor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxEditor.ContextMenuStrip = this.contextMenuStripSelected;
			this.pictureBoxEditor.Location = new System.Drawing.Point(3, 3);
			this.pictureBoxEditor.Name = "pictureBoxEditor";
			this.pictureBoxEditor.Size = new System.Drawing.Size(1024, 768);
			this.pictureBoxEditor.TabIndex = 1;
			this.pictureBoxEditor.TabStop = false;
			this.pictureBoxEditor.MouseLeave += new System.EventHandler(this.pictureBoxEditor_MouseLeave);
			this.pictureBoxEditor.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxEditor_MouseMove);
			this.pictureBoxEditor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxEditor_MouseDown);
			this.pictureBoxEditor.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxEditor_Paint);
			this.pictureBoxEditor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxEditor_MouseUp);
			// 
			// contextMenuStripSelected
			// 
			this.contextMenuStripSelected.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextDelete,
            this.contextClone,
            this.contextCopy,
            this.toolStripSeparator5,
            this.contextBringToFront,
            this.contextSendToBack,
            this.contextBringForward,
            this.contextSendBackward});
			this.contextMenuStripSelected.Name = "contextMenuStripMain";
			this.contextMenuStripSelected.Size = new System.Drawing.Size(159, 164);
			this.contextMenuStripSelected.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripSelected_Opening);
			// 
			// contextDelete
			// 
			this.contextDelete.Name = "contextDelete";
			this.contextDelete.Size = new System.Drawing.Size(158, 22);
			this.contextDelete.Text = "Delete";
			this.contextDelete.Click += new System.EventHandler(this.OnDeleteSelectedControl);
			// 
			// contextClone
			// 
			this.contextClone.Name = "contextClone";
			this.contextClone.Size = new System.Drawing.Size(158, 22);
			this.contextClone.Text = "Clone";
			this.contextClone.Click += new System.EventHandler(this.OnCloneSelectedControl);
			// 
			// contextCopy
			// 
			this.contextCopy.Name = "contextCopy";
			this.contextCopy.Size = new System.Drawing.Size(158, 22);
			this.contextCopy.Text = "Copy";
			this.contextCopy.Click += new System.EventHandler(this.OnCopySelectedControl);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(155, 6);
			// 
			// contextBringToFront
			// 
			this.contextBringToFront.Name = "contextBringToFront";
			this.contextBringToFront.Size = new System.Drawing.Size(158, 22);
			this.contextBringToFront.Text = "Bring to front";
			this.contextBringToFront.Click += new System.EventHandler(this.OnBringSelectedControlToFront);
			// 
			// contextSendToBack
			// 
			this.contextSendToBack.Name = "contextSendToBack";
			this.contextSendToBack.Size = new System.Drawing.Size(158, 22);
			this.contextSendToBack.Text = "Send to back";
			this.contextSendToBack.Click += new System.EventHandler(this.OnSendSelectedControlToBack);
			// 
			// contextBringForward
			// 
			this.contextBringForward.Name = "contextBringForward";
			this.contextBringForward.Size = new System.Drawing.Size(158, 22);
			this.contextBringForward.Text = "Bring Forward";
			this.contextBringForward.Click += new System.EventHandler(this.OnBringControlForward);
			// 
			// contextSendBackward
			// 
			this.contextSendBackward.Name = "contextSendBackward";
			this.contextSendBackward.Size = new System.Drawing.Size(158, 22);
			this.contextSendBackward.Text = "Send Backward";
			this.contextSendBackward.Click += new System.EventHandler(this.OnSendControlBackward);
			// 
			// toolStripMain
			// 
			this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripUndo,
            this.toolStripRedo,
            this.toolStripSeparator4,
            this.toolStripSnap,
            this.toolStripSeparator3,
            this.toolStripAlignLeft,
            this.toolStripAlignCentre,
            this.toolStripAlignRight,
            this.toolStripSeparator1,
            this.toolStripAlignTop,
            this.toolStripAlignMiddle,
            this.toolStripAlignBottom,
            this.toolStripSeparator2,
            this.toolStripSameWidth,
            this.toolStripSameHeight,
            this.toolStripSameSize,
            this.toolStripSeparator6,
            this.toolStripHoriSpacingEqual,
            this.toolStripIncreaseHoriSpacing,
            this.toolStripDecreaseHoriSpacing,
            this.toolStripRemoveHoriSpacing,
            this.toolStripSeparator12,
            this.toolStripVertSpacingEqual,
            this.toolStripIncreaseVertSpacing,
            this.toolStripDecreaseVertSpacing,
            this.toolStripRemoveVertSpacing,
            this.toolStripSeparator13,
            this.toolStripCentreHorizontally,
            this.toolStripCentreVertically});
			this.toolStripMain.Location = new System.Drawing.Point(0, 24);
			this.toolStripMain.Name = "toolStripMain";
			this.toolStripMain.Size = new System.Drawing.Size(1006, 37);
			this.toolStripMain.TabIndex = 1;
			this.toolStripMain.Text = "toolStrip1";
			// 
			// toolStripUndo
			// 
			this.toolStripUndo.AutoSize = false;
			this.toolStripUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripUndo.Image = ((System.Drawing.Image)(resources.GetObject("toolStripUndo.Image")));
			this.toolStripUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripUndo.Name = "toolStripUndo";
			this.toolStripUndo.Size = new System.Drawing.Size(36, 34);
			this.toolStripUndo.Text = "Undo";
			this.toolStripUndo.Click += new System.EventHandler(this.OnUndo);
			// 
			// toolStripRedo
			// 
			this.toolStripRedo.AutoSize = false;
			this.toolStripRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripRedo.Image = ((System.Drawing.Image)(resources.GetObject("toolStripRedo.Image")));
			this.toolStripRedo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripRedo.Name = "toolStripRedo";
			this.toolStripRedo.Size = new System.Drawing.Size(36, 34);
			this.toolStripRedo.Text = "Redo";
			this.toolStripRedo.Click += new System.EventHandler(this.OnRedo);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 37);
			// 
			// toolStripSnap
			// 
			this.toolStripSnap.AutoSize = false;
			this.toolStripSnap.CheckOnClick = true;
			this.toolStripSnap.Checked = true;
			this.toolStripSnap.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripSnap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripSnap.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSnap.Image")));
			this.toolStripSnap.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripSnap.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripSnap.Name = "toolStripSnap";
			this.toolStripSnap.Size = new System.Drawing.Size(36, 34);
			this.toolStripSnap.Text = "Snap Controls";
			this.toolStripSnap.Click += new System.EventHandler(this.toolStripSnap_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 37);
			// 
			// toolStripAlignLeft
			// 
			this.toolStripAlignLeft.AutoSize = false;
			this.toolStripAlignLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripAlignLeft.Image = ((System.Drawing.Image)(resources.GetObject("toolStripAlignLeft.Image")));
			this.toolStripAlignLeft.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripAlignLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripAlignLeft.Name = "toolStripAlignLeft";
			this.toolStripAlignLeft.Size = new System.Drawing.Size(36, 34);
			this.toolStripAlignLeft.Text = "Align Lefts";
			this.toolStripAlignLeft.Click += new System.EventHandler(this.toolStripAlignLeft_Click);
			// 
			// toolStripAlignCentre
			// 
			this.toolStripAlignCentre.AutoSize = false;
			this.toolStripAlignCentre.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripAlignCentre.Image = ((System.Drawing.Image)(resources.GetObject("toolStripAlignCentre.Image")));
			this.toolStripAlignCentre.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripAlignCentre.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripAlignCentre.Name = "toolStripAlignCentre";
			this.toolStripAlignCentre.Size = new System.Drawing.Size(36, 34);
			this.toolStripAlignCentre.Text = "Align Centres";
			this.toolStripAlignCentre.Click += new System.EventHandler(this.toolStripAlignCentre_Click);
			// 
			// toolStripAlignRight
			// 
			this.toolStripAlignRight.AutoSize = false;
			this.toolStripAlignRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripAlignRight.Image = ((System.Drawing.Image)(resources.GetObject("toolStripAlignRight.Image")));
			this.toolStripAlignRight.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripAlignRight.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripAlignRight.Name = "toolStripAlignRight";
			this.toolStripAlignRight.Size = new System.Drawing.Size(36, 34);
			this.toolStripAlignRight.Text = "Align Rights";
			this.toolStripAlignRight.Click += new System.EventHandler(this.toolStripAlignRight_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 37);
			// 
			// toolStripAlignTop
			// 
			this.toolStripAlignTop.AutoSize = false;
			this.toolStripAlignTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripAlignTop.Image = ((System.Drawing.Image)(resources.GetObject("toolStripAlignTop.Image")));
			this.toolStripAlignTop.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripAlignTop.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripAlignTop.Name = "toolStripAlignTop";
			this.toolStripAlignTop.Size = new System.Drawing.Size(36, 34);
			this.toolStripAlignTop.Text = "Align Tops";
			this.toolStripAlignTop.Click += new System.EventHandler(this.toolStripAlignTop_Click);
			// 
			// toolStripAlignMiddle
			// 
			this.toolStripAlignMiddle.AutoSize = false;
			this.toolStripAlignMiddle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripAlignMiddle.Image = ((System.Drawing.Image)(resources.GetObject("toolStripAlignMiddle.Image")));
			this.toolStripAlignMiddle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripAlignMiddle.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripAlignMiddle.Name = "toolStripAlignMiddle";
			this.toolStripAlignMiddle.Size = new System.Drawing.Size(36, 34);
			this.toolStripAlignMiddle.Text = "Align Middles";
			this.toolStripAlignMiddle.Click += new System.EventHandler(this.toolStripAlignMiddle_Click);
			// 
			// toolStripAlignBottom
			// 
			this.toolStripAlignBottom.AutoSize = false;
			this.toolStripAlignBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripAlignBottom.Image = ((System.Drawing.Image)(resources.GetObject("toolStripAlignBottom.Image")));
			this.toolStripAlignBottom.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripAlignBottom.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripAlignBottom.Name = "toolStripAlignBottom";
			this.toolStripAlignBottom.Size = new System.Drawing.Size(36, 34);
			this.toolStripAlignBottom.Text = "Align Bottoms";
			this.toolStripAlignBottom.Click += new System.EventHandler(this.toolStripAlignBottom_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 37);
			// 
			// toolStripSameWidth
			// 
			this.toolStripSameWidth.AutoSize = false;
			this.toolStripSameWidth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripSameWidth.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSameWidth.Image")));
			this.toolStripSameWidth.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripSameWidth.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripSameWidth.Name = "toolStripSameWidth";
			this.toolStripSameWidth.Size = new System.Drawing.Size(36, 34);
			this.toolStripSameWidth.Text = "Make Same Width";
			this.toolStripSameWidth.Click += new System.EventHandler(this.toolStripSameWidth_Click);
			// 
			// toolStripSameHeight
			// 
			this.toolStripSameHeight.AutoSize = false;
			this.toolStripSameHeight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripSameHeight.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSameHeight.Image")));
			this.toolStripSameHeight.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripSameHeight.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripSameHeight.Name = "toolStripSameHeight";
			this.toolStripSameHeight.Size = new System.Drawing.Size(36, 34);
			this.toolStripSameHeight.Text = "Make Same Height";
			this.toolStripSameHeight.Click += new System.EventHandler(this.toolStripSameHeight_Click);
			// 
			// toolStripSameSize
			// 
			this.toolStripSameSize.AutoSize = false;
			this.toolStripSameSize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripSameSize.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSameSize.Image")));
			this.toolStripSameSize.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripSameSize.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripSameSize.Name = "toolStripSameSize";
			this.toolStripSameSize.Size = new System.Drawing.Size(36, 34);
			this.toolStripSameSize.Text = "Make Same Size";
			this.toolStripSameSize.Click += new System.EventHandler(this.toolStripSameSize_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(6, 37);
			// 
			// toolStripHoriSpacingEqual
			// 
			this.toolStripHoriSpacingEqual.AutoSize = false;
			this.toolStripHoriSpacingEqual.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripHoriSpacingEqual.Image = ((System.Drawing.Image)(resources.GetObject("toolStripHoriSpacingEqual.Image")));
			this.toolStripHoriSpacingEqual.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripHoriSpacingEqual.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripHoriSpacingEqual.Name = "toolStripHoriSpacingEqual";
			this.toolStripHoriSpacingEqual.Size = new System.Drawing.Size(36, 34);
			this.toolStripHoriSpacingEqual.Text = "Make Horizontal Spacing Equal";
			this.toolStripHoriSpacingEqual.Click += new System.EventHandler(this.toolStripHoriSpacingEqual_Click);
			// 
			// toolStripIncreaseHoriSpacing
			// 
			this.toolStripIncreaseHoriSpacing.AutoSize = false;
			this.toolStripIncreaseHoriSpacing.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripIncreaseHoriSpacing.Image = ((System.Drawing.Image)(resources.GetObject("toolStripIncreaseHoriSpacing.Image")));
			this.toolStripIncreaseHoriSpacing.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripIncreaseHoriSpacing.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripIncreaseHoriSpacing.Name = "toolStripIncreaseHoriSpacing";
			this.toolStripIncreaseHoriSpacing.Size = new System.Drawing.Size(36, 34);
			this.toolStripIncreaseHoriSpacing.Text = "Increase Horizontal Spacing";
			this.toolStripIncreaseHoriSpacing.Click += new System.EventHandler(this.toolStripIncreaseHoriSpacing_Click);
			// 
			// toolStripDecreaseHoriSpacing
			// 
			this.toolStripDecreaseHoriSpacing.AutoSize = false;
			this.toolStripDecreaseHoriSpacing.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDecreaseHoriSpacing.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDecreaseHoriSpacing.Image")));
			this.toolStripDecreaseHoriSpacing.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripDecreaseHoriSpacing.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripDecreaseHoriSpacing.Name = "toolStripDecreaseHoriSpacing";
			this.toolStripDecreaseHoriSpacing.Size = new System.Drawing.Size(36, 34);
			this.toolStripDecreaseHoriSpacing.Text = "Decrease Horizontal Spacing";
			this.toolStripDecreaseHoriSpacing.Click += new System.EventHandler(this.toolStripDecreaseHoriSpacing_Click);
			// 
			// toolStripRemoveHoriSpacing
			// 
			this.toolStripRemoveHoriSpacing.AutoSize = false;
			this.toolStripRemoveHoriSpacing.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripRemoveHoriSpacing.Image = ((System.Drawing.Image)(resources.GetObject("toolStripRemoveHoriSpacing.Image")));
			this.toolStripRemoveHoriSpacing.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripRemoveHoriSpacing.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripRemoveHoriSpacing.Name = "toolStripRemoveHoriSpacing";
			this.toolStripRemoveHoriSpacing.Size = new System.Drawing.Size(36, 34);
			this.toolStripRemoveHoriSpacing.Text = "Remove Horizontal Spacing";
			this.toolStripRemoveHoriSpacing.Click += new System.EventHandler(this.toolStripRemoveHoriSpacing_Click);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(6, 37);
			// 
			// toolStripVertSpacingEqual
			// 
			this.toolStripVertSpacingEqual.AutoSize = false;
			this.toolStripVertSpacingEqual.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripVertSpacingEqual.Image = ((System.Drawing.Image)(resources.GetObject("toolStripVertSpacingEqual.Image")));
			this.toolStripVertSpacingEqual.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripVertSpacingEqual.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripVertSpacingEqual.Name = "toolStripVertSpacingEqual";
			this.toolStripVertSpacingEqual.Size = new System.Drawing.Size(36, 34);
			this.toolStripVertSpacingEqual.Text = "Make Vertical Spacing Equal";
			this.toolStripVertSpacingEqual.Click += new System.EventHandler(this.toolStripVertSpacingEqual_Click);
			// 
			// toolStripIncreaseVertSpacing
			// 
			this.toolStripIncreaseVertSpacing.AutoSize = false;
			this.toolStripIncreaseVertSpacing.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripIncreaseVertSpacing.Image = ((System.Drawing.Image)(resources.GetObject("toolStripIncreaseVertSpacing.Image")));
			this.toolStripIncreaseVertSpacing.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripIncreaseVertSpacing.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripIncreaseVertSpacing.Name = "toolStripIncreaseVertSpacing";
			this.toolStripIncreaseVertSpacing.Size = new System.Drawing.Size(36, 34);
			this.toolStripIncreaseVertSpacing.Text = "Increase Vertical Spacing";
			this.toolStripIncreaseVertSpacing.Click += new System.EventHandler(this.toolStripIncreaseVertSpacing_Click);
			// 
			// toolStripDecreaseVertSpacing
			// 
			this.toolStripDecreaseVertSpacing.AutoSize = false;
			this.toolStripDecreaseVertSpacing.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDecreaseVertSpacing.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDecreaseVertSpacing.Image")));
			this.toolStripDecreaseVertSpacing.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripDecreaseVertSpacing.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripDecreaseVertSpacing.Name = "toolStripDecreaseVertSpacing";
			this.toolStripDecreaseVertSpacing.Size = new System.Drawing.Size(36, 34);
			this.toolStripDecreaseVertSpacing.Text = "Decrease Vertical Spacing";
			this.toolStripDecreaseVertSpacing.Click += new System.EventHandler(this.toolStripDecreaseVertSpacing_Click);
			// 
			// toolStripRemoveVertSpacing
			// 
			this.toolStripRemoveVertSpacing.AutoSize = false;
			this.toolStripRemoveVertSpacing.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripRemoveVertSpacing.Image = ((System.Drawing.Image)(resources.GetObject("toolStripRemoveVertSpacing.Image")));
			this.toolStripRemoveVertSpacing.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripRemoveVertSpacing.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripRemoveVertSpacing.Name = "toolStripRemoveVertSpacing";
			this.toolStripRemoveVertSpacing.Size = new System.Drawing.Size(36, 34);
			this.toolStripRemoveVertSpacing.Text = "Remove Vertical Spacing";
			this.toolStripRemoveVertSpacing.Click += new System.EventHandler(this.toolStripRemoveVertSpacing_Click);
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			this.toolStripSeparator13.Size = new System.Drawing.Size(6, 37);
			// 
			// toolStripCentreHorizontally
			// 
			this.toolStripCentreHorizontally.AutoSize = false;
			this.toolStripCentreHorizontally.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripCentreHorizontally.Image = ((System.Drawing.Image)(resources.GetObject("toolStripCentreHorizontally.Image")));
			this.toolStripCentreHorizontally.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripCentreHorizontally.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripCentreHorizontally.Name = "toolStripCentreHorizontally";
			this.toolStripCentreHorizontally.Size = new System.Drawing.Size(36, 34);
			this.toolStripCentreHorizontally.Text = "Centre Horizontally";
			this.toolStripCentreHorizontally.Click += new System.EventHandler(this.toolStripCentreHorizontally_Click);
			// 
			// toolStripCentreVertically
			// 
			this.toolStripCentreVertically.AutoSize = false;
			this.toolStripCentreVertically.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripCentreVertically.Image = ((System.Drawing.Image)(resources.GetObject("toolStripCentreVertically.Image")));
			this.toolStripCentreVertically.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripCentreVertically.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripCentreVertically.Name = "toolStripCentreVertically";
			this.toolStripCentreVertically.Size = new System.Drawing.Size(36, 34);
			this.toolStripCentreVertically.Text = "Centre Vertically";
			this.toolStripCentreVertically.Click += new System.EventHandler(this.toolStripCentreVertically_Click);
			// 
			// menuStripMain
			// 
			this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuEdit,
            this.menuTools});
			this.menuStripMain.Location = new System.Drawing.Point(0, 0);
			this.menuStripMain.Name = "menuStripMain";
			this.menuStripMain.Size = new System.Drawing.Size(1006, 24);
			this.menuStripMain.TabIndex = 0;
			this.menuStripMain.Text = "menuStripMain";
			// 
			// menuEdit
			// 
			this.menuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuEditUndo,
            this.menuEditRedo,
            this.toolStripSeparator15,
            this.menuEditDelete,
            this.menuEditClone,
            this.menuEditCopy,
            this.menuEditPaste,
            this.toolStripSeparator16,
            this.menuEditSelectAll});
			this.menuEdit.Name = "menuEdit";
			this.menuEdit.Size = new System.Drawing.Size(37, 20);
			this.menuEdit.Text = "Edit";
			this.menuEdit.Click += new System.EventHandler(this.menuEdit_Click);
			// 
			// menuEditUndo
			// 
			this.menuEditUndo.Name = "menuEditUndo";
            this.menuEditUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
			this.menuEditUndo.Size = new System.Drawing.Size(167, 22);
			this.menuEditUndo.Text = "Undo";
			this.menuEditUndo.Click += new System.EventHandler(this.OnUndo);
			// 
			// menuEditRedo
			// 
			this.menuEditRedo.Name = "menuEditRedo";
            this.menuEditRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
			this.menuEditRedo.Size = new System.Drawing.Size(167, 22);
			this.menuEditRedo.Text = "Redo";
			this.menuEditRedo.Click += new System.EventHandler(this.OnRedo);
			// 
			// toolStripSeparator15
			// 
			this.toolStripSeparator15.Name = "toolStripSeparator15";
			this.toolStripSeparator15.Size = new System.Drawing.Size(164, 6);
			// 
			// menuEditDelete
			// 
			this.menuEditDelete.Name = "menuEditDelete";
			this.menuEditDelete.ShortcutKeyDisplayString = "Del";
			this.menuEditDelete.Size = new System.Drawing.Size(167, 22);
			this.menuEditDelete.Text = "Delete";
			this.menuEditDelete.Click += new System.EventHandler(this.OnDeleteSelectedControl);
			// 
			// menuEditClone
			// 
			this.menuEditClone.Name = "menuEditClone";
			this.menuEditClone.Size = new System.Drawing.Size(167, 22);
			this.menuEditClone.Text = "Clone";
			this.menuEditClone.Click += new System.EventHandler(this.OnCloneSelectedControl);
			// 
			// menuEditCopy
			// 
			this.menuEditCopy.Name = "menuEditCopy";
			this.menuEditCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.menuEditCopy.Size = new System.Drawing.Size(167, 22);
			this.menuEditCopy.Text = "Copy";
			this.menuEditCopy.Click += new System.EventHandler(this.OnCopySelectedControl);
			// 
			// menuEditPaste
			// 
			this.menuEditPaste.Name = "menuEditPaste";
            this.menuEditPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.menuEditPaste.Size = new System.Drawing.Size(167, 22);
			this.menuEditPaste.Text = "Paste";
			this.menuEditPaste.Click += new System.EventHandler(this.OnPasteControl);
			// 
			// toolStripSeparator16
			// 
			this.toolStripSeparator16.Name = "toolStripSeparator16";
			this.toolStripSeparator16.Size = new System.Drawing.Size(164, 6);
			// 
			// menuEditSelectAll
			// 
			this.menuEditSelectAll.Name = "menuEditSelectAll";
            this.menuEditSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.menuEditSelectAll.Size = new System.Drawing.Size(167, 22);
			this.menuEditSelectAll.Text = "Select All";
			this.menuEditSelectAll.Click += new System.EventHandler(this.OnSelectAllControls);
			// 
			// menuTools
			// 
			this.menuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuToolsSnapControls,
            this.toolStripSeparator7,
            this.menuToolsAlignLeft,
            this.menuToolsAlignCentre,
            this.menuToolsAlignRight,
            this.toolStripSeparator8,
            this.menuToolsAlignTop,
            this.menuToolsAlignMiddle,
            this.menuToolsAlignBottom,
            this.toolStripSeparator9,
            this.menuToolsMakeSameWidth,
            this.menuToolsMakeSameHeight,
            this.menuToolsMakeSameSize,
            this.toolStripSeparator10,
            this.menuToolsHoriSpacingEqual,
            this.menuToolsIncreaseHoriSpacing,
            this.menuToolsDecreaseHoriSpacing,
            this.menuToolsRemoveHoriSpacing,
            this.toolStripSeparator11,
            this.menuToolsVertSpacingEqual,
            this.menuToolsIncreaseVertSpacing,
            this.menuToolsDecreaseVertSpacing,
            this.menuToolsRemoveVertSpacing,
            this.toolStripSeparator14,
            this.menuToolsCentreHorizontally,
            this.menuToolsCentreVertically});
			this.menuTools.Name = "menuTools";
			this.menuTools.Size = new System.Drawing.Size(44, 20);
			this.menuTools.Text = "Tools";
			// 
			// menuToolsSnapControls
			// 
			this.menuToolsSnapControls.Checked = true;
			this.menuToolsSnapControls.CheckOnClick = true;
			this.menuToolsSnapControls.CheckState = System.Windows.Forms.CheckState.Checked;
			this.menuToolsSnapControls.Image = ((System.Drawing.Image)(resources.GetObject("menuToolsSnapControls.Image")));
			this.menuToolsSnapControls.Name = "menuToolsSnapControls";
			this.menuToolsSnapControls.Size = new System.Drawing.Size(230, 22);
			this.menuToolsSnapControls.Text = "Snap Controls";
			this.menuToolsSnapControls.Click += new System.EventHandler(this.toolStripMenuItemSnapControls_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(227, 6);
			// 
			// menuToolsAlignLeft
			// 
			this.menuToolsAlignLeft.Image = ((System.Drawing.Image)(resources.GetObject("menuToolsAlignLeft.Image")));
			this.menuToolsAlignLeft.Name = "menuToolsAlignLeft";
			this.menuToolsAlignLeft.Size = new System.Drawing.Size(230, 22);
			this.menuToolsAlignLeft.Text = "Align Lefts";
			this.menuToolsAlignLeft.Click += new System.EventHandler(this.toolStripMenuItemAlignLeft_Click);
			// 
			// menuToolsAlignCentre
			// 
			this.menuToolsAlignCentre.Image = ((System.Drawing.Image)(resources.GetObject("menuToolsAlignCentre.Image")));
			this.menuToolsAlignCentre.Name = "menuToolsAlignCentre";
			this.menuToolsAlignCentre.Size = new System.Drawing.Size(230, 22);
			this.menuToolsAlignCentre.Text = "Align Centres";
			this.menuToolsAlignCentre.Click += new System.EventHandler(this.toolStripMenuItemAlignCentre_Click);
			// 
			// menuToolsAlignRight
			// 
			this.menuToolsAlignRight.Image = ((System.Drawing.Image)(resources.GetObject("menuToolsAlignRight.Image")));
			this.menuToolsAlignRight.Name = "menuToolsAlignRight";
			this.menuToolsAlignRight.Size = new System.Drawing.Size(230, 22);
			this.menuToolsAlignRight.Text = "Align Rights";
			this.menuToolsAlignRight.Click += new System.EventHandler(this.toolStripMenuItemAlignRight_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(227, 6);
			// 
			// menuToolsAlignTop
			// 
			this.menuToolsAlignTop.Image = ((System.Drawing.Image)(resources.GetObject("menuToolsAlignTop.Image")));
			this.menuToolsAlignTop.Name = "menuToolsAlignTop";
			this.menuToolsAlignTop.Size = new System.Drawing.Size(230, 22);
			this.menuToolsAlignTop.Text = "Align Tops";
			this.menuToolsAlignTop.Click += new System.EventHandler(this.toolStripMenuItemAlignTop_Click);
			// 
			// menuToolsAlignMiddle
			// 
			this.menuToolsAlignMiddle.Image = ((System.Drawing.Image)(resources.GetObject("menuToolsAlignMiddle.Image")));
			this.menuToolsAlignMiddle.Name = "menuToolsAlignMiddle";
			this.menuToolsAlignMiddle.Size = new System.Drawing.Size(230, 22);
			this.menuToolsAlignMiddle.Text = "Align Middles";
			this.menuToolsAlignMiddle.Click += new System.EventHandler(this.toolStripMenuItemAlignMiddle_Click);
			// 
			// menuToolsAlignBottom
			// 
			this.menuToolsAlignBottom.Image = ((System.Drawing.Image)(resources.GetObject("menuToolsAlignBottom.Image")));
			this.menuToolsAlignBottom.Name = "menuToolsAlignBottom";
			this.menuToolsAlignBottom.Size = new System.Drawing.Size(230, 22);
			this.menuToolsAlignBottom.Text = "Align Bottoms";
			this.menuToolsAlignBottom.Click += new System.EventHandler(this.toolStripMenuItemAlignBottom_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(227, 6);
			// 
			// menuToolsMakeSameWidth
			// 
			this.menuToolsMakeSameWidth.Image = ((System.Drawing.Image)(resources.GetObject("menuToolsMakeSameWidth.Image")));
			this.menuToolsMakeSameWidth.Name = "menuToolsMakeSameWidth";
			this.menuToolsMakeSameWidth.Size = new System.Drawing.Size(230, 22);
			this.menuToolsMakeSameWidth.Text = "Make Same Width";
			this.menuToolsMakeSameWidth.Click += new System.EventHandler(this.makeSameWidthToolStripMenuItem_Click);
			// 
			// menuToolsMakeSameHeight
			// 
			this.menuToolsMakeSameHeight.Image = ((System.Drawing.Image)(resources.GetObject("menuToolsMakeSameHeight.Image")));
			this.menuToolsMakeSameHeight.Name = "menuToolsMakeSameHeight";
			this.menuToolsMakeSameHeight.Size = new System.Drawing.Size(230, 22);
			this.menuToolsMakeSameHeight.Text = "Make Same Height";
			this.menuToolsMakeSameHeight.Click += new System.EventHandler(this.makeSameHeightToolStripMenuItem_Click);
			// 
			// menuToolsMakeSameSize
			// 
			this.menuToolsMakeSameSize.Image = ((System.Drawing.Image)(resources.GetObject("menuToolsMakeSameSize.Image")));
			this.menuToolsMakeSameSize.Name = "menuToolsMakeSameSize";
			this.menuToolsMakeSameSize.Size = new System.Drawing.Size(230, 22);
			this.menuToolsMakeSameSize.Text = "Make Same Size";
			this.menuToolsMakeSameSize.Click += new System.EventHandler(this.makeSameSizeToolStripMenuItem_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(227, 6);
			// 
			// menuToolsHoriSpacingEqual
			// 
			this.menuToolsHoriSpacingEqual.Image = ((System.Drawing.Image)(resources.GetObject("menuToolsHoriSpacingEqual.Image")));
			this.menuToolsHoriSpacingEqual.Name = "menuToolsHoriSpacingEqual";
			this.menuToolsHoriSpacingEqual.Size = new System.Drawing.Size(230, 22);
			this.menuToolsHoriSpacingEqual.Text = "Make Horizontal Spacing Equal";
			this.menuToolsHoriSpacingEqual.Click += new System.EventHandler(this.menuToolsHoriSpacingEqual_Click);
			// 
			// menuToolsIncreaseHoriSpacing
			// 
			this.menuToolsIncreaseHoriSpacing.Image = ((System.Drawing.Image)(resources.GetObject("menuToolsIncreaseHoriSpacing.Image")));
			this.menuToolsIncreaseHoriSpacing.Name = "menuToolsIncreaseHoriSpacing";
			this.menuToolsIncreaseHoriSpacing.Size = new System.Drawing.Size(230, 22);
			this.menuToolsIncreaseHoriSpacing.Text = "Increase Horizontal Spacing";
			this.menuToolsIncreaseHoriSpacing.Click += new System.EventHandler(this.menuToolsIncreaseHoriSpacing_Click);
			// 
			// menuToolsDecreaseHoriSpacing
			// 
			this.menuToolsDecreaseHoriSpacing.Image = ((System.Drawing.Image)(resources.GetObject("menuToolsDecreaseHoriSpacing.Image")));
			this.menuToolsDecreaseHoriSpacing.Name = "menuToolsDecreaseHoriSpacing";
			this.menuToolsDecreaseHoriSpacing.Size = new System.Drawing.Size(230, 22);
			this.menuToolsDecreaseHoriSpacing.Text = "Decrease Horizontal Spacing";
			this.menuToolsDecreaseHoriSpacing.Click += new System.EventHandler(this.menuToolsDecreaseHoriSpacing_Click);
			// 
			// menuToolsRemoveHoriSpacing
			// 
			this.menuToolsRemoveHoriSpacing.Image = ((System.Drawing.Image)(resources.GetObject("menuToolsRemoveHoriSpacing.Image")));
			this.menuToolsRemoveHoriSpacing.Name = "menuToolsRemoveHoriSpacing";
			this.menuToolsRemoveHoriSpacing.Size = new System.Drawing.Size(230, 22);
			this.menuToolsRemoveHoriSpacing.Text = "Remove Horizontal Spacing";
			this.menuToolsRemoveHoriSpacing.Click += new System.EventHandler(this.menuToolsRemoveHoriSpacing_Click);
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(227, 6);
			// 
			// menuToolsVertSpacingEqual
			// 
			this.menuToolsVertSpacingEqual.Image = ((System.Drawing.Image)(resources.GetObject("menuToolsVertSpacingEqual.Image")));
			this.menuToolsVertSpacingEqual.Name = "menuToolsVertSpacingEqual";
			this.menuToolsVertSpacingEqual.Size = new System.Drawing.Size(230, 22);
			this.menuToolsVertSpacingEqual.Text = "Make Vertical Spacing Equal";
			this.menuToolsVertSpacingEqual.Click += new System.EventHandler(this.menuToolsVertSpacingEqual_Click);
			// 
			// menuToolsIncreaseVertSpacing
			// 
			this.menuToolsIncreaseVertSpacing.Image = ((System.Drawing.Image)(resources.GetObject("menuToolsIncreaseVertSpacing.Image")));
			this.menuToolsIncreaseVertSpacing.Name = "menuToolsIncreaseVertSpacing";
			this.menuToolsIncreaseVertSpacing.Size = new System.Drawing.Size(230, 22);
			this.menuToolsIncreaseVertSpacing.Text = "Increase Vertical Spacing";
			this.menuToolsIncreaseVertSpacing.Click += new System.EventHandler(this.menuToolsIncreaseVertSpacing_Click);
			// 
			// menuToolsDecreaseVertSpacing
			// 
			this.menuToolsDecreaseVertSpacing.Image = ((System.Drawing.Image)(resources.GetObject("menuToolsDecreaseVertSpacing.Image")));
			this.menuToolsDecreaseVertSpacing.Name = "menuToolsDecreaseVertSpacing";
			this.menuToolsDecreaseVertSpacing.Size = new System.Drawing.Size(230, 22);
			this.menuToolsDecreaseVertSpacing.Text = "Decrease Vertical Spacing";
			this.menuToolsDecreaseVertSpacing.Click += new System.EventHandler(this.menuToolsDecreaseVertSpacing_Click);
			// 
			// menuToolsRemoveVertSpacing
			// 
			this.menuToolsRemoveVertSpacing.Image = ((System.Drawing.Image)(resources.GetObject("menuToolsRemoveVertSpacing.Image")));
			this.menuToolsRemoveVertSpacing.Name = "menuToolsRemoveVertSpacing";
			this.menuToolsRemoveVertSpacing.Size = new System.Drawing.Size(230, 22);
			this.menuToolsRemoveVertSpacing.Text = "Remove Vertical Spacing";
			this.menuToolsRemoveVertSpacing.Click += new System.EventHandler(this.menuToolsRemoveVertSpacing_Click);
			// 
			// toolStripSeparator14
			// 
			this.toolStripSeparator14.Name = "toolStripSeparator14";
			this.toolStripSeparator14.Size = new System.Drawing.Size(227, 6);
			// 
			// menuToolsCentreHorizontally
			// 
			this.menuToolsCentreHorizontally.Image = ((System.Drawing.Image)(resources.GetObject("menuToolsCentreHorizontally.Image")));
			this.menuToolsCentreHorizontally.Name = "menuToolsCentreHorizontally";
			this.menuToolsCentreHorizontally.Size = new System.Drawing.Size(230, 22);
			this.menuToolsCentreHorizontally.Text = "Centre Horizontally";
			this.menuToolsCentreHorizontally.Click += new System.EventHandler(this.menuToolsCentreHorizontally_Click);
			// 
			// menuToolsCentreVertically
			// 
			this.menuToolsCentreVertically.Image = ((System.Drawing.Image)(resources.GetObject("menuToolsCentreVertically.Image")));
			this.menuToolsCentreVertically.Name = "menuToolsCentreVertically";
			this.menuToolsCentreVertically.Size = new System.Drawing.Size(230, 22);
			this.menuToolsCentreVertically.Text = "Centre Vertically";
			this.menuToolsCentreVertically.Click += new System.EventHandler(this.menuToolsCentreVertically_Click);
			// 
			// tabControlMain
			// 
			this.tabControlMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControlMain.Controls.Add(this.tabPageProperties);
			this.tabControlMain.Controls.Add(this.tabPageToolbox);
			this.tabControlMain.Controls.Add(this.tabPageControls);
			this.tabControlMain.Location = new System.Drawing.Point(779, 64);
			this.tabControlMain.Multiline = true;
			this.tabControlMain.Name = "tabControlMain";
			this.tabControlMain.SelectedIndex = 0;
			this.tabControlMain.Size = new System.Drawing.Size(219, 588);
			this.tabControlMain.TabIndex = 3;
			this.tabControlMain.Selected += new System.Windows.Forms.TabControlEventHandler(this.OnTabChange);
			// 
			// tabPageProperties
			// 
			this.tabPageProperties.Controls.Add(this.propertyGridMain);
			this.tabPageProperties.Location = new System.Drawing.Point(4, 22);
			this.tabPageProperties.Name = "tabPageProperties";
			this.tabPageProperties.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageProperties.Size = new System.Drawing.Size(211, 562);
			this.tabPageProperties.TabIndex = 0;
			this.tabPageProperties.Text = "Properties";
			this.tabPageProperties.UseVisualStyleBackColor = true;
			// 
			// propertyGridMain
			// 
			this.propertyGridMain.HelpVisible = false;
			this.propertyGridMain.Location = new System.Drawing.Point(6, 6);
			this.propertyGridMain.Name = "propertyGridMain";
			this.propertyGridMain.Size = new System.Drawing.Size(199, 550);
			this.propertyGridMain.TabIndex = 0;
			// 
			// tabPageToolbox
			// 
			this.tabPageToolbox.Controls.Add(this.radioButtonSelect);
			this.tabPageToolbox.Location = new System.Drawing.Point(4, 22);
			this.tabPageToolbox.Name = "tabPageToolbox";
			this.tabPageToolbox.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageToolbox.Size = new System.Drawing.Size(211, 562);
			this.tabPageToolbox.TabIndex = 1;
			this.tabPageToolbox.Text = "Toolbox";
			this.tabPageToolbox.UseVisualStyleBackColor = true;
			// 
			// radioButtonSelect
			// 
			this.radioButtonSelect.Appearance = System.Windows.Forms.Appearance.Button;
			this.radioButtonSelect.BackColor = System.Drawing.Color.Transparent;
			this.radioButtonSelect.Cursor = System.Windows.Forms.Cursors.Default;
			this.radioButtonSelect.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
			this.radioButtonSelect.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
			this.radioButtonSelect.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.radioButtonSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButtonSelect.ForeColor = System.Drawing.SystemColors.ControlText;
			this.radioButtonSelect.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonSelect.Image")));
			this.radioButtonSelect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.radioButtonSelect.Location = new System.Drawing.Point(6, 6);
			this.radioButtonSelect.Name = "radioButtonSelect";
			this.radioButtonSelect.Size = new System.Drawing.Size(199, 24);
			this.radioButtonSelect.TabIndex = 0;
			this.radioButtonSelect.TabStop = true;
			this.radioButtonSelect.Text = "       Select";
			this.radioButtonSelect.UseVisualStyleBackColor = false;
			this.radioButtonSelect.CheckedChanged += new System.EventHandler(this.OnToolboxControlChange);
			// 
			// tabPageControls
			// 
			this.tabPageControls.Controls.Add(this.buttonBottom);
			this.tabPageControls.Controls.Add(this.listViewControls);
			this.tabPageControls.Controls.Add(this.buttonDown);
			this.tabPageControls.Controls.Add(this.buttonUp);
			this.tabPageControls.Controls.Add(this.buttonTop);
			this.tabPageControls.Location = new System.Drawing.Point(4, 22);
			this.tabPageControls.Name = "tabPageControls";
			this.tabPageControls.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageControls.Size = new System.Drawing.Size(211, 562);
			this.tabPageControls.TabIndex = 2;
			this.tabPageControls.Text = "Controls";
			this.tabPageControls.UseVisualStyleBackColor = true;
			// 
			// buttonBottom
			// 
			this.buttonBottom.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonBottom.Image = ((System.Drawing.Image)(resources.GetObject("buttonBottom.Image")));
			this.buttonBottom.Location = new System.Drawing.Point(150, 522);
			this.buttonBottom.Name = "buttonBottom";
			this.buttonBottom.Size = new System.Drawing.Size(34, 34);
			this.buttonBottom.TabIndex = 8;
			this.buttonBottom.UseVisualStyleBackColor = true;
			this.buttonBottom.Click += new System.EventHandler(this.OnSendSelectedControlToBack);
			// 
			// listViewControls
			// 
			this.listViewControls.Location = new System.Drawing.Point(13, 11);
			this.listViewControls.Name = "listViewControls";
			this.listViewControls.Size = new System.Drawing.Size(185, 505);
			this.listViewControls.TabIndex = 0;
			this.listViewControls.UseCompatibleStateImageBehavior = false;
			this.listViewControls.View = System.Windows.Forms.View.List;
			this.listViewControls.SelectedIndexChanged += new System.EventHandler(this.listViewControls_SelectedIndexChanged);
			// 
			// buttonDown
			// 
			this.buttonDown.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonDown.Image = ((System.Drawing.Image)(resources.GetObject("buttonDown.Image")));
			this.buttonDown.Location = new System.Drawing.Point(110, 522);
			this.buttonDown.Name = "buttonDown";
			this.buttonDown.Size = new System.Drawing.Size(34, 34);
			this.buttonDown.TabIndex = 7;
			this.buttonDown.UseVisualStyleBackColor = true;
			this.buttonDown.Click += new System.EventHandler(this.OnSendControlBackward);
			// 
			// buttonUp
			// 
			this.buttonUp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonUp.Image = ((System.Drawing.Image)(resources.GetObject("buttonUp.Image")));
			this.buttonUp.Location = new System.Drawing.Point(70, 522);
			this.buttonUp.Name = "buttonUp";
			this.buttonUp.Size = new System.Drawing.Size(34, 34);
			this.buttonUp.TabIndex = 6;
			this.buttonUp.UseVisualStyleBackColor = true;
			this.buttonUp.Click += new System.EventHandler(this.OnBringControlForward);
			// 
			// buttonTop
			// 
			this.buttonTop.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonTop.Image = ((System.Drawing.Image)(resources.GetObject("buttonTop.Image")));
			this.buttonTop.Location = new System.Drawing.Point(30, 522);
			this.buttonTop.Name = "buttonTop";
			this.buttonTop.Size = new System.Drawing.Size(34, 34);
			this.buttonTop.TabIndex = 5;
			this.buttonTop.UseVisualStyleBackColor = true;
			this.buttonTop.Click += new System.EventHandler(this.OnBringSelectedControlToFront);
			// 
			// LayoutEditorForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(1006, 654);
			this.Controls.Add(this.panelMain);
			this.Controls.Add(this.toolStripMain);
			this.Controls.Add(this.menuStripMain);
			this.Controls.Add(this.tabControlMain);
			this.KeyPreview = true;
			this.MinimizeBox = false;
			this.Name = "LayoutEditorForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Layout Editor";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LayoutEditorForm_KeyDown);
			this.Load += new System.EventHandler(this.OnFormLoad);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LayoutEditorForm_FormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LayoutEditorForm_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxEditor)).EndInit();
			this.contextMenuStripSelected.ResumeLayout(false);
			this.toolStripMain.ResumeLayout(false);
			this.toolStripMain.PerformLayout();
			this.menuStripMain.ResumeLayout(false);
			this.menuStripMain.PerformLayout();
			this.tabControlMain.ResumeLayout(false);
			this.tabPageProperties.ResumeLayout(false);
			this.tabPageToolbox.ResumeLayout(false);
			this.tabPageControls.ResumeLayout(false);
			this.panelMain.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#region - Designer Members -

		private PictureBox pictureBoxEditor;
		private ContextMenuStrip contextMenuStripSelected;
		private ToolStripMenuItem contextClone;
		private ToolStripMenuItem contextCopy;
		private ToolStripMenuItem contextDelete;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem contextBringToFront;
		private ToolStripMenuItem contextSendToBack;
		private ToolStripMenuItem contextBringForward;
		private ToolStripMenuItem contextSendBackward;
		private ToolStrip toolStripMain;
		private ToolStripButton toolStripSnap;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripButton toolStripAlignLeft;
		private ToolStripButton toolStripAlignCentre;
		private ToolStripButton toolStripAlignRight;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton toolStripSameWidth;
		private ToolStripButton toolStripSameHeight;
		private ToolStripButton toolStripAlignTop;
		private ToolStripButton toolStripAlignMiddle;
		private ToolStripButton toolStripAlignBottom;
		private ToolStripButton toolStripUndo;
		private ToolStripButton toolStripRedo;
		private ToolStripButton toolStripSameSize;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripButton toolStripHoriSpacingEqual;
		private ToolStripButton toolStripIncreaseHoriSpacing;
		private ToolStripButton toolStripDecreaseHoriSpacing;
		private ToolStripButton toolStripRemoveHoriSpacing;
		private ToolStripSeparator toolStripSeparator12;
		private ToolStripButton toolStripVertSpacingEqual;
		private ToolStripButton toolStripIncreaseVertSpacing;
		private ToolStripButton toolStripDecreaseVertSpacing;
		private ToolStripButton toolStripRemoveVertSpacing;
		private ToolStripSeparator toolStripSeparator13;
		private ToolStripButton toolStripCentreHorizontally;
		private ToolStripButton toolStripCentreVertically;
		private MenuStrip menuStripMain;
		private ToolStripMenuItem menuEdit;
		private ToolStripMenuItem menuEditUndo;
		private ToolStripMenuItem menuEditRedo;
		private ToolStripSeparator toolStripSeparator15;
		private ToolStripMenuItem menuEditDelete;
		private ToolStripMenuItem menuEditClone;
		private ToolStripMenuItem menuEditCopy;
		private ToolStripMenuItem menuEditPaste;
		private ToolStripSeparator toolStripSeparator16;
		private ToolStripMenuItem menuEditSelectAll;
		private ToolStripMenuItem menuTools;
		private ToolStripMenuItem menuToolsSnapControls;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripMenuItem menuToolsAlignLeft;
		private ToolStripMenuItem menuToolsAlignCentre;
		private ToolStripMenuItem menuToolsAlignRight;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripMenuItem menuToolsAlignTop;
		private ToolStripMenuItem menuToolsAlignMiddle;
		private ToolStripMenuItem menuToolsAlignBottom;
		private ToolStripSeparator toolStripSeparator9;
		private ToolStripMenuItem menuToolsMakeSameWidth;
		private ToolStripMenuItem menuToolsMakeSameHeight;
		private ToolStripMenuItem menuToolsMakeSameSize;
		private ToolStripSeparator toolStripSeparator10;
		private ToolStripMenuItem menuToolsHoriSpacingEqual;
		private ToolStripMenuItem menuToolsIncreaseHoriSpacing;
		private ToolStripMenuItem menuToolsDecreaseHoriSpacing;
		private ToolStripMenuItem menuToolsRemoveHoriSpacing;
		private ToolStripSeparator toolStripSeparator11;
		private ToolStripMenuItem menuToolsVertSpacingEqual;
		private ToolStripMenuItem menuToolsIncreaseVertSpacing;
		private ToolStripMenuItem menuToolsDecreaseVertSpacing;
		private ToolStripMenuItem menuToolsRemoveVertSpacing;
		private ToolStripSeparator toolStripSeparator14;
		private ToolStripMenuItem menuToolsCentreHorizontally;
		private ToolStripMenuItem menuToolsCentreVertically;
		private TabControl tabControlMain;
		private TabPage tabPageProperties;
		private PropertyGrid propertyGridMain;
		private TabPage tabPageToolbox;
		private TabPage tabPageControls;
		private Button buttonBottom;
		private ListView listViewControls;
		private Button buttonDown;
		private Button buttonUp;
		private Button buttonTop;
		private Dratavex.Theme.Panel panelMain;
		private RadioButton radioButtonSelect;
		#endregion
	}
}
