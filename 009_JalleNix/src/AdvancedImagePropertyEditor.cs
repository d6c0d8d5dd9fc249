/*
 * Runs a modal dialog that edits a working copy of an AdvancedImageProperties. The user picks a
 * texture and an optional highlight image, then over a scaled preview drags either crop rectangles
 * (texture-coordinate mode) or four slicing lines (widths/heights mode). Load scales the stored
 * fractions up to texture pixels, then down to preview pixels, to place the gizmos; OK reverses
 * that path through the ratios UpdatePreview computes, and converts non-DDS images to padded DDS
 * files. FormState picks which gizmo paints and takes mouse input, and ValidateForm must run after
 * each state or input change to keep the buttons consistent. Every gizmo coordinate is a
 * picture-box pixel that includes the border offset, so each conversion removes or adds border
 * first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Dratavex.Engine;
using Dratavex.Maths;
using Dratavex.Utils;
using Dratavex.IO;
using Dratavex.Asset;

namespace JalleNix
{
    public partial class AdvancedImagePropertyEditor : Dratavex.Theme.Form
    {
        /// <summary>
        /// Container whose components are disposed with the form when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Working copy of the caller's properties; between Load and OK its coordinate and slice
        /// arrays hold texture pixels rather than fractions of the texture size.
        /// </summary>
        private AdvancedImageProperties imageProperties;

        /// <summary>
        /// Selects which gizmo is painted and receives mouse input; Normal draws only the image,
        /// and the other states lock the path, mode and OK/Cancel controls through ValidateForm.
        /// </summary>
        private FormState formState = FormState.Normal;

        /// <summary>
        /// Pixel margin between the picture box edge and the preview image; every gizmo coordinate
        /// includes it, so each conversion to image space subtracts it first and adds it back
        /// afterwards.
        /// </summary>
        private int border = 5;
        
        /// <summary>
        /// Width over height of previewImage, recomputed by each UpdatePreview call that receives a
        /// non-null image.
        /// </summary>
        private float aspectRatio;
        /// <summary>
        /// Image currently drawn in the preview, either the texture or the highlight, depending on
        /// the last non-null UpdatePreview call.
        /// </summary>
        private Image previewImage;
        /// <summary>
        /// Area of the picture box the preview is drawn into: X and Y equal border, and the size is
        /// the largest rectangle with the image's aspect ratio that fits inside the margins.
        /// </summary>
        private Rectangle previewBounds;
        /// <summary>
        /// Texture pixels per preview pixel; always computed from textureImage, even while the
        /// highlight is shown. A 512-pixel-wide texture fitted to 555 preview pixels gives about
        /// 0.922.
        /// </summary>
        private float widthRatioPreviewImage;
        private float heightRatioPreviewImage;
        
        /// <summary>
        /// Images loaded by SetImage; each stays null until its file loads.
        /// </summary>
        private Image textureImage;
        private Image highlightImage;

        /// <summary>
        /// True when the matching image came from a non-DDS file, so OK writes a converted DDS and
        /// stores that path instead of the chosen one.
        /// </summary>
        private bool textureRequireConversion = false;
        private bool highlightRequireConversion = false;

        /// <summary>
        /// Separate crop gizmos so the texture and highlight areas each keep their own position
        /// while the user switches between them.
        /// </summary>
        private CropGizmo textureCrop;
        private CropGizmo highlightTextureCrop;
        /// <summary>
        /// Holds the four slicing lines as picture-box positions, not as slice sizes.
        /// </summary>
        private WidthsHeightsGizmo widthsHeightsGizmo;

        /// <summary>
        /// Picture-box position where the current drag started.
        /// </summary>
        private Point mouseDownPoint;
        /// <summary>
        /// Set by a left press near an edge of the active gizmo and cleared by a left release or
        /// Done; while set, MouseMove drags the selected edge and MouseLeave keeps the sizing
        /// cursor.
        /// </summary>
        private bool mouseDown = false;

        /// <summary>
        /// The editor works on a copy, so the caller's properties stay as they were when the
        /// dialog is cancelled.
        /// </summary>
        public AdvancedImagePropertyEditor(AdvancedImageProperties imageProperties)
        {
            InitializeComponent();

            this.imageProperties = imageProperties.Clone();
        }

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
        private void InitializeComponent()
        {
            this.groupBoxImageProperties = new Dratavex.Theme.GroupBox();
            this.groupBoxEditImage = new Dratavex.Theme.GroupBox();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.buttonOK = new Dratavex.Theme.Button();
            this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
            this.buttonBrowseImageFile = new Dratavex.Theme.Button();
            this.textBoxImageFile = new Dratavex.Theme.TextBox();
            this.textBoxHighlightImageFile = new Dratavex.Theme.TextBox();
            this.buttonBrowseHighlightImageFile = new Dratavex.Theme.Button();
            this.checkBoxHighlightImage = new Dratavex.Theme.CheckBox();
            this.buttonWidthsHeights = new Dratavex.Theme.Button();
            this.buttonTextureCoords = new Dratavex.Theme.Button();
            this.buttonDone = new Dratavex.Theme.Button();
            this.panelImagePaths = new Dratavex.Theme.Panel();
            this.buttonHighlightCoords = new Dratavex.Theme.Button();
            this.comboBoxMode = new Dratavex.Theme.ComboBox();
            this.panelPreview = new Dratavex.Theme.Panel();
            this.buttonReset = new Dratavex.Theme.Button();
            this.label1 = new Dratavex.Theme.Label();
            this.labelMode = new Dratavex.Theme.Label();
            this.labelImage = new Dratavex.Theme.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).BeginInit();
            this.panelImagePaths.SuspendLayout();
            this.panelPreview.SuspendLayout();
            this.groupBoxImageProperties.SuspendLayout();
            this.groupBoxEditImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxImageProperties
            // 
            this.groupBoxImageProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxImageProperties.Controls.Add(this.panelImagePaths);
            this.groupBoxImageProperties.Controls.Add(this.comboBoxMode);
            this.groupBoxImageProperties.Controls.Add(this.labelMode);
            this.groupBoxImageProperties.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.groupBoxImageProperties.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxImageProperties.Location = new System.Drawing.Point(12, 12);
            this.groupBoxImageProperties.Name = "groupBoxImageProperties";
            this.groupBoxImageProperties.Size = new System.Drawing.Size(740, 142);
            this.groupBoxImageProperties.TabIndex = 17;
            this.groupBoxImageProperties.TabStop = false;
            this.groupBoxImageProperties.Text = "Image Properties";
            // 
            // groupBoxEditImage
            // 
            this.groupBoxEditImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxEditImage.Controls.Add(this.panelPreview);
            this.groupBoxEditImage.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.groupBoxEditImage.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxEditImage.Location = new System.Drawing.Point(12, 160);
            this.groupBoxEditImage.Name = "groupBoxEditImage";
            this.groupBoxEditImage.Size = new System.Drawing.Size(740, 551);
            this.groupBoxEditImage.TabIndex = 18;
            this.groupBoxEditImage.TabStop = false;
            this.groupBoxEditImage.Text = "Edit Image";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.ForeColor = System.Drawing.Color.Ivory;
            this.buttonCancel.Location = new System.Drawing.Point(671, 717);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOK.ForeColor = System.Drawing.Color.Ivory;
            this.buttonOK.Location = new System.Drawing.Point(590, 717);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // pictureBoxPreview
            // 
            this.pictureBoxPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxPreview.Location = new System.Drawing.Point(3, 3);
            this.pictureBoxPreview.Name = "pictureBoxPreview";
            this.pictureBoxPreview.Size = new System.Drawing.Size(565, 520);
            this.pictureBoxPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxPreview.TabIndex = 2;
            this.pictureBoxPreview.TabStop = false;
            this.pictureBoxPreview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxPreview_MouseDown);
            this.pictureBoxPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxPreview_Paint);
            this.pictureBoxPreview.MouseLeave += new System.EventHandler(this.pictureBoxPreview_MouseLeave);
            this.pictureBoxPreview.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxPreview_MouseMove);
            this.pictureBoxPreview.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxPreview_MouseUp);
            // 
            // buttonBrowseImageFile
            // 
            this.buttonBrowseImageFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseImageFile.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonBrowseImageFile.ForeColor = System.Drawing.Color.Ivory;
            this.buttonBrowseImageFile.Location = new System.Drawing.Point(653, 0);
            this.buttonBrowseImageFile.Name = "buttonBrowseImageFile";
            this.buttonBrowseImageFile.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseImageFile.TabIndex = 3;
            this.buttonBrowseImageFile.Text = "Browse...";
            this.buttonBrowseImageFile.UseVisualStyleBackColor = true;
            this.buttonBrowseImageFile.Click += new System.EventHandler(this.buttonBrowseImageFile_Click);
            // 
            // textBoxImageFile
            // 
            this.textBoxImageFile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxImageFile.Location = new System.Drawing.Point(100, 2);
            this.textBoxImageFile.Name = "textBoxImageFile";
            this.textBoxImageFile.ReadOnly = true;
            this.textBoxImageFile.Size = new System.Drawing.Size(548, 20);
            this.textBoxImageFile.TabIndex = 4;
            this.textBoxImageFile.TextChanged += new System.EventHandler(this.textBoxImageFile_TextChanged);
            // 
            // textBoxHighlightImageFile
            // 
            this.textBoxHighlightImageFile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxHighlightImageFile.Location = new System.Drawing.Point(100, 51);
            this.textBoxHighlightImageFile.Name = "textBoxHighlightImageFile";
            this.textBoxHighlightImageFile.ReadOnly = true;
            this.textBoxHighlightImageFile.Size = new System.Drawing.Size(548, 20);
            this.textBoxHighlightImageFile.TabIndex = 6;
            this.textBoxHighlightImageFile.TextChanged += new System.EventHandler(this.textBoxHighlightImageFile_TextChanged);
            // 
            // buttonBrowseHighlightImageFile
            // 
            this.buttonBrowseHighlightImageFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseHighlightImageFile.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonBrowseHighlightImageFile.ForeColor = System.Drawing.Color.Ivory;
            this.buttonBrowseHighlightImageFile.Location = new System.Drawing.Point(654, 49);
            this.buttonBrowseHighlightImageFile.Name = "buttonBrowseHighlightImageFile";
            this.buttonBrowseHighlightImageFile.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseHighlightImageFile.TabIndex = 5;
            this.buttonBrowseHighlightImageFile.Text = "Browse...";
            this.buttonBrowseHighlightImageFile.UseVisualStyleBackColor = true;
            this.buttonBrowseHighlightImageFile.Click += new System.EventHandler(this.buttonBrowseHighlightImageFile_Click);
            // 
            // checkBoxHighlightImage
            // 
            this.checkBoxHighlightImage.AutoSize = true;
            this.checkBoxHighlightImage.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxHighlightImage.ForeColor = System.Drawing.Color.Ivory;
            this.checkBoxHighlightImage.Location = new System.Drawing.Point(100, 28);
            this.checkBoxHighlightImage.Name = "checkBoxHighlightImage";
            this.checkBoxHighlightImage.Size = new System.Drawing.Size(132, 17);
            this.checkBoxHighlightImage.TabIndex = 7;
            this.checkBoxHighlightImage.Text = "Include highlight image";
            this.checkBoxHighlightImage.UseVisualStyleBackColor = true;
            this.checkBoxHighlightImage.CheckedChanged += new System.EventHandler(this.checkBoxHighlightImage_CheckedChanged);
            // 
            // buttonWidthsHeights
            // 
            this.buttonWidthsHeights.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonWidthsHeights.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonWidthsHeights.ForeColor = System.Drawing.Color.Ivory;
            this.buttonWidthsHeights.Location = new System.Drawing.Point(571, 3);
            this.buttonWidthsHeights.Name = "buttonWidthsHeights";
            this.buttonWidthsHeights.Size = new System.Drawing.Size(157, 23);
            this.buttonWidthsHeights.TabIndex = 8;
            this.buttonWidthsHeights.Text = "Edit Widths/Heights";
            this.buttonWidthsHeights.UseVisualStyleBackColor = true;
            this.buttonWidthsHeights.Click += new System.EventHandler(this.buttonWidthsHeights_Click);
            // 
            // buttonTextureCoords
            // 
            this.buttonTextureCoords.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTextureCoords.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonTextureCoords.Location = new System.Drawing.Point(572, 3);
            this.buttonTextureCoords.Name = "buttonTextureCoords";
            this.buttonTextureCoords.Size = new System.Drawing.Size(157, 23);
            this.buttonTextureCoords.TabIndex = 9;
            this.buttonTextureCoords.Text = "Edit Texture Coordinates";
            this.buttonTextureCoords.UseVisualStyleBackColor = true;
            this.buttonTextureCoords.Click += new System.EventHandler(this.buttonTextureCoords_Click);
            // 
            // buttonDone
            // 
            this.buttonDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDone.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonDone.ForeColor = System.Drawing.Color.Ivory;
            this.buttonDone.Location = new System.Drawing.Point(572, 499);
            this.buttonDone.Name = "buttonDone";
            this.buttonDone.Size = new System.Drawing.Size(156, 23);
            this.buttonDone.TabIndex = 10;
            this.buttonDone.Text = "Done";
            this.buttonDone.UseVisualStyleBackColor = true;
            this.buttonDone.Click += new System.EventHandler(this.buttonDone_Click);
            // 
            // panelImagePaths
            // 
            this.panelImagePaths.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panelImagePaths.Controls.Add(this.buttonBrowseImageFile);
            this.panelImagePaths.Controls.Add(this.label1);
            this.panelImagePaths.Controls.Add(this.buttonBrowseHighlightImageFile);
            this.panelImagePaths.Controls.Add(this.labelImage);
            this.panelImagePaths.Controls.Add(this.textBoxHighlightImageFile);
            this.panelImagePaths.Controls.Add(this.textBoxImageFile);
            this.panelImagePaths.Controls.Add(this.checkBoxHighlightImage);
            this.panelImagePaths.Location = new System.Drawing.Point(6, 19);
            this.panelImagePaths.Name = "panelImagePaths";
            this.panelImagePaths.Size = new System.Drawing.Size(729, 81);
            this.panelImagePaths.TabIndex = 11;
            // 
            // buttonHighlightCoords
            // 
            this.buttonHighlightCoords.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHighlightCoords.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonHighlightCoords.ForeColor = System.Drawing.Color.Ivory;
            this.buttonHighlightCoords.Location = new System.Drawing.Point(572, 32);
            this.buttonHighlightCoords.Name = "buttonHighlightCoords";
            this.buttonHighlightCoords.Size = new System.Drawing.Size(157, 23);
            this.buttonHighlightCoords.TabIndex = 12;
            this.buttonHighlightCoords.Text = "Edit Highlight Coordinates";
            this.buttonHighlightCoords.UseVisualStyleBackColor = true;
            this.buttonHighlightCoords.Click += new System.EventHandler(this.buttonHighlightCoords_Click);
            // 
            // comboBoxMode
            // 
            this.comboBoxMode.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBoxMode.FormattingEnabled = true;
            this.comboBoxMode.Items.AddRange(new object[] {
            "Texture Coords",
            "Widths\\Heights"});
            this.comboBoxMode.Location = new System.Drawing.Point(106, 108);
            this.comboBoxMode.Name = "comboBoxMode";
            this.comboBoxMode.Size = new System.Drawing.Size(157, 21);
            this.comboBoxMode.TabIndex = 14;
            this.comboBoxMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxMode_SelectedIndexChanged);
            // 
            // panelPreview
            // 
            this.panelPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPreview.Controls.Add(this.buttonWidthsHeights);
            this.panelPreview.Controls.Add(this.pictureBoxPreview);
            this.panelPreview.Controls.Add(this.buttonReset);
            this.panelPreview.Controls.Add(this.buttonHighlightCoords);
            this.panelPreview.Controls.Add(this.buttonDone);
            this.panelPreview.Controls.Add(this.buttonTextureCoords);
            this.panelPreview.Location = new System.Drawing.Point(6, 19);
            this.panelPreview.Name = "panelPreview";
            this.panelPreview.Size = new System.Drawing.Size(728, 525);
            this.panelPreview.TabIndex = 15;
            // 
            // buttonReset
            // 
            this.buttonReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReset.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonReset.ForeColor = System.Drawing.Color.Ivory;
            this.buttonReset.Location = new System.Drawing.Point(572, 471);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(156, 23);
            this.buttonReset.TabIndex = 0;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Ivory;
            this.label1.Location = new System.Drawing.Point(3, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Highlight image:";
            // 
            // labelMode
            // 
            this.labelMode.AutoSize = true;
            this.labelMode.ForeColor = System.Drawing.Color.Ivory;
            this.labelMode.Location = new System.Drawing.Point(9, 111);
            this.labelMode.Name = "labelMode";
            this.labelMode.Size = new System.Drawing.Size(69, 13);
            this.labelMode.TabIndex = 16;
            this.labelMode.Text = "Image Mode:";
            // 
            // labelImage
            // 
            this.labelImage.AutoSize = true;
            this.labelImage.ForeColor = System.Drawing.Color.Ivory;
            this.labelImage.Location = new System.Drawing.Point(3, 5);
            this.labelImage.Name = "labelImage";
            this.labelImage.Size = new System.Drawing.Size(39, 13);
            this.labelImage.TabIndex = 8;
            this.labelImage.Text = "Image:";
            // 
            // AdvancedImagePropertyEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(59)))), ((int)(((byte)(59)))));
            this.ClientSize = new System.Drawing.Size(758, 742);
            this.ControlBox = false;
            this.Controls.Add(this.groupBoxEditImage);
            this.Controls.Add(this.groupBoxImageProperties);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "AdvancedImagePropertyEditor";
            this.ShowIcon = false;
            this.Text = "Advanced Image Properties";
            this.Load += new System.EventHandler(this.AdvancedImagePropertyEditor_Load);
            this.ResizeBegin += new System.EventHandler(this.AdvancedImagePropertyEditor_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.AdvancedImagePropertyEditor_ResizeEnd);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).EndInit();
            this.panelImagePaths.ResumeLayout(false);
            this.panelImagePaths.PerformLayout();
            this.panelPreview.ResumeLayout(false);
            this.groupBoxImageProperties.ResumeLayout(false);
            this.groupBoxImageProperties.PerformLayout();
            this.groupBoxEditImage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Fills the path boxes, loads both images, builds the gizmos, then places them from the
        /// stored fractions. UpdatePreview on the texture must run before the scale factors below,
        /// which divide by previewBounds; those bounds stay empty until an image has been fitted.
        /// </summary>
        private void AdvancedImagePropertyEditor_Load(object sender, EventArgs e)
        {
            textBoxImageFile.Text = imageProperties.ImagePathName;

            // An empty path skips loading, so textureImage stays null and ValidateForm keeps OK
            // disabled.
            if (textBoxImageFile.Text != "")
            {
                SetImage(textBoxImageFile.Text, ref textureImage, ref textureRequireConversion);

                UpdatePreview(textureImage);
            }

            textBoxHighlightImageFile.Text = imageProperties.HighlightImagePathName;
            if (textBoxHighlightImageFile.Text != "")
            {
                SetImage(textBoxHighlightImageFile.Text, ref highlightImage, ref highlightRequireConversion);

                // Checking the box raises CheckedChanged, which runs ValidateForm to enable the
                // highlight path controls.
                checkBoxHighlightImage.Checked = true;
            }

            // The bounds cover the whole picture box, so gizmo edges can be dragged into the
            // border margin and past the fitted preview.
            Rectangle gizmoBounds = new Rectangle(0, 0, pictureBoxPreview.Width, pictureBoxPreview.Height);

            // Both crops start as the picture box minus the border on each side; these defaults
            // stay when no texture loads.
            textureCrop = new CropGizmo(gizmoBounds, border, border, pictureBoxPreview.Width - border * 2, pictureBoxPreview.Height - border * 2);
            highlightTextureCrop = new CropGizmo(gizmoBounds, border, border, pictureBoxPreview.Width - border * 2, pictureBoxPreview.Height - border * 2);
            // Places the left and top lines at border and the right and bottom lines at the box
            // size minus border, so all four begin at the margins.
            widthsHeightsGizmo = new WidthsHeightsGizmo(gizmoBounds, border, pictureBoxPreview.Width - border, border, pictureBoxPreview.Height - border);

            if (textureImage != null)
            {
                // The stored values are relative to the texture size, scale them up to pixels.

                float scaleX = (float)textureImage.Width;
                float scaleY = (float)textureImage.Height;

                // Scales the clone in place; for example a TextureCoords[0] of 0.25 on a
                // 512-pixel-wide texture becomes 128. OK divides by the same texture size, so
                // untouched values round-trip.
                imageProperties.TextureCoords[0] *= scaleX;
                imageProperties.TextureCoords[1] *= scaleY;

                imageProperties.HighlightTextureCoords[0] *= scaleX;
                imageProperties.HighlightTextureCoords[1] *= scaleY;

                // Index 0 is the left or top slice, 1 the middle and 2 the right or bottom; the
                // middle slice also gives the crop size in texture-coordinate mode.
                imageProperties.Widths[0] *= scaleX;
                imageProperties.Widths[1] *= scaleX;
                imageProperties.Widths[2] *= scaleX;

                imageProperties.Heights[0] *= scaleY;
                imageProperties.Heights[1] *= scaleY;
                imageProperties.Heights[2] *= scaleY;

                // Preview pixels per texture pixel, the inverse of widthRatioPreviewImage; 555
                // preview pixels over a 512-pixel texture gives about 1.084.
                float scaleW = (float)previewBounds.Width / (float)textureImage.Width;
                float scaleH = (float)previewBounds.Height / (float)textureImage.Height;

                textureCrop.X = imageProperties.TextureCoords[0] * scaleW;
                textureCrop.Y = imageProperties.TextureCoords[1] * scaleH;
                // The crop size comes from the shared middle slice, so both modes read and write
                // Widths[1] and Heights[1].
                textureCrop.Width = imageProperties.Widths[1] * scaleW;
                textureCrop.Height = imageProperties.Heights[1] * scaleH;

                widthsHeightsGizmo.LeftWidth = imageProperties.Widths[0] * scaleW;
                widthsHeightsGizmo.RightWidth = imageProperties.Widths[2] * scaleW;
                widthsHeightsGizmo.TopHeight = imageProperties.Heights[0] * scaleH;
                widthsHeightsGizmo.BottomHeight = imageProperties.Heights[2] * scaleH;

                // Converts from preview space to picture-box space; a texture X of 64 becomes
                // about 69.4 and then 74.4.
                textureCrop.X += border;
                textureCrop.Y += border;

                widthsHeightsGizmo.LeftWidth += border;
                // Right and bottom gizmo values are line positions, so the slice size is taken
                // from the far edge: a right slice of 55.5 preview pixels in a 555-wide preview
                // gives 499.5, then 504.5 with the border.
                widthsHeightsGizmo.RightWidth = previewBounds.Width - widthsHeightsGizmo.RightWidth;
                widthsHeightsGizmo.RightWidth += border;
                widthsHeightsGizmo.TopHeight += border;
                widthsHeightsGizmo.BottomHeight = previewBounds.Height - widthsHeightsGizmo.BottomHeight;
                widthsHeightsGizmo.BottomHeight += border;
            }

            // The highlight crop takes the highlight coordinates already scaled by the texture
            // size, maps them with the highlight image's own preview ratio, and sizes itself from
            // the shared middle slice.
            if (highlightImage != null && checkBoxHighlightImage.Checked)
            {
                float scaleW = (float)previewBounds.Width / (float)highlightImage.Width;
                float scaleH = (float)previewBounds.Height / (float)highlightImage.Height;

                highlightTextureCrop.X = imageProperties.HighlightTextureCoords[0] * scaleW;
                highlightTextureCrop.Y = imageProperties.HighlightTextureCoords[1] * scaleH;
                highlightTextureCrop.Width = imageProperties.Widths[1] * scaleW;
                highlightTextureCrop.Height = imageProperties.Heights[1] * scaleH;

                highlightTextureCrop.X += border;
                highlightTextureCrop.Y += border;
            }

            // Setting SelectedIndex raises SelectedIndexChanged, which also runs ValidateForm, so
            // the mode buttons match before the final call.
            if (imageProperties.UseTextureCoords)
            {
                comboBoxMode.SelectedIndex = 0;
            }
            else
            {
                comboBoxMode.SelectedIndex = 1;
            }

            ValidateForm();
        }

        private void AdvancedImagePropertyEditor_ResizeBegin(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Refits the preview to the resized picture box, then rescales every gizmo by the ratio of
        /// new to old preview size about the border origin. From 555x277 to 455x227, sx is about
        /// 0.82, so a crop X of 105 becomes (105 - 5) * 0.82 + 5 = 87.
        /// </summary>
        private void AdvancedImagePropertyEditor_ResizeEnd(object sender, EventArgs e)
        {
            Rectangle gizmoBounds = new Rectangle(0, 0, pictureBoxPreview.Width, pictureBoxPreview.Height);

            // The gizmos clamp drags against these bounds, so they must follow the picture box
            // size.
            textureCrop.Bounds = gizmoBounds;
            highlightTextureCrop.Bounds = gizmoBounds;
            widthsHeightsGizmo.Bounds = gizmoBounds;

            // Perform the resize...

            Rectangle old = previewBounds;

            UpdatePreview(previewImage);

            // An empty old preview means no image was ever fitted; the ratios below would divide
            // by zero, so the handler only repaints.
            if (old.Width == 0 || old.Height == 0)
            {
                this.Refresh();
                return;
            }

            float sx = (float)previewBounds.Width / old.Width;
            float sy = (float)previewBounds.Height / old.Height;

            // Update the texture crop with scale factor...

            textureCrop.X -= border;
            textureCrop.Y -= border;
            // Removing the border first scales positions about the image's corner rather than the
            // picture box's; width and height need no offset and are scaled directly.
            textureCrop.X *= sx;
            textureCrop.Y *= sy;
            textureCrop.Width *= sx;
            textureCrop.Height *= sy;
            textureCrop.X += border;
            textureCrop.Y += border;

            // Update the highlight crop with scale factor...

            highlightTextureCrop.X -= border;
            // Same transform as the texture crop, so both crops stay aligned with the refitted
            // image.
            highlightTextureCrop.Y -= border;
            highlightTextureCrop.X *= sx;
            highlightTextureCrop.Y *= sy;
            highlightTextureCrop.Width *= sx;
            highlightTextureCrop.Height *= sy;
            highlightTextureCrop.X += border;
            highlightTextureCrop.Y += border;

            // Update the widths and heights gizmo with scale factor...

            widthsHeightsGizmo.LeftWidth -= border;
            // The right and bottom lines are positions, so they get the same offset and scale as
            // the left and top lines.
            widthsHeightsGizmo.RightWidth -= border;
            widthsHeightsGizmo.TopHeight -= border;
            widthsHeightsGizmo.BottomHeight -= border;
            widthsHeightsGizmo.LeftWidth *= sx;
            widthsHeightsGizmo.RightWidth *= sx;
            widthsHeightsGizmo.TopHeight *= sy;
            widthsHeightsGizmo.BottomHeight *= sy;
            widthsHeightsGizmo.LeftWidth += border;
            widthsHeightsGizmo.RightWidth += border;
            widthsHeightsGizmo.TopHeight += border;
            widthsHeightsGizmo.BottomHeight += border;

            this.Refresh();
        }

        /// <summary>
        /// Writes the gizmo state back into the working copy as fractions of the texture size,
        /// converting images first when needed, then closes with OK. ValidateForm enables this
        /// button only in Normal state with a loaded texture, so textureImage is non-null here.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Save the current image properties settings...
            
            if (textureRequireConversion)
            {
                // The chosen file name without extension becomes the base name of the converted
                // DDS file.
                imageProperties.ImagePathName = ConvertImageToDDS(ref textureImage, Path.GetFileNameWithoutExtension(textBoxImageFile.Text));
            }
            else
            {
                imageProperties.ImagePathName = textBoxImageFile.Text;
            }
            
            imageProperties.UseTextureCoords = comboBoxMode.SelectedIndex == 0;

            // Texture size in pixels; the final step divides every stored value by these.
            float s = textureImage.Width;
            float t = textureImage.Height;

            // Texture pixels per preview pixel from the last UpdatePreview, which Done and Load
            // leave fitted to the texture.
            float widthRatio = this.widthRatioPreviewImage;
            float heightRatio = this.heightRatioPreviewImage;

            // Reverses Load: removes the border and turns the right and bottom line positions back
            // into slice sizes. A right line at 504.5 gives 499.5, then a slice of 555 - 499.5 =
            // 55.5 preview pixels.
            textureCrop.X -= border;
            textureCrop.Y -= border;
            widthsHeightsGizmo.LeftWidth -= border;

            widthsHeightsGizmo.RightWidth -= border;
            widthsHeightsGizmo.RightWidth = previewBounds.Width - widthsHeightsGizmo.RightWidth;
            widthsHeightsGizmo.TopHeight -= border;
            widthsHeightsGizmo.BottomHeight -= border;
            widthsHeightsGizmo.BottomHeight = previewBounds.Height - widthsHeightsGizmo.BottomHeight;

            // Update our coordinates to the values the gizmos hold...

            imageProperties.TextureCoords[0] = textureCrop.X * widthRatio;
            // Converts crop position from preview pixels to texture pixels; 100 preview pixels
            // times 0.922 gives about 92.
            imageProperties.TextureCoords[1] = textureCrop.Y * heightRatio;

            // Update our width and heights to reflect the new settings...

            imageProperties.Widths[0] = Math.Max(0, widthsHeightsGizmo.LeftWidth * widthRatio);
            imageProperties.Widths[2] = Math.Max(0, widthsHeightsGizmo.RightWidth * widthRatio);

            imageProperties.Heights[0] = Math.Max(0, widthsHeightsGizmo.TopHeight * heightRatio);
            imageProperties.Heights[2] = Math.Max(0, widthsHeightsGizmo.BottomHeight * heightRatio);

            // Texture-coordinate mode keeps only the middle slice, sized from the crop, and zeroes
            // the outer slices computed above.
            if (imageProperties.UseTextureCoords)
            {
                imageProperties.Widths[0] = 0;
                imageProperties.Heights[0] = 0;

                imageProperties.Widths[1] = textureCrop.Width * widthRatio;

                imageProperties.Heights[1] = textureCrop.Height * heightRatio;

                imageProperties.Widths[2] = 0;
                imageProperties.Heights[2] = 0;
            }
            else
            {
                // Account for any remaining dimensions to meet the size of the texture...

                imageProperties.Widths[1] = textureImage.Width - imageProperties.Widths[0] - imageProperties.Widths[2];

                imageProperties.Heights[1] = textureImage.Height - imageProperties.Heights[0] - imageProperties.Heights[2];
            }

            // Save the highlight texture image settings if there is one.
            if (highlightImage != null && checkBoxHighlightImage.Checked)
            {
                if (highlightRequireConversion)
                {
                    imageProperties.HighlightImagePathName = ConvertImageToDDS(ref highlightImage, Path.GetFileNameWithoutExtension(textBoxHighlightImageFile.Text));
                }
                else
                {
                    imageProperties.HighlightImagePathName = textBoxHighlightImageFile.Text;
                }

                // Fitting the highlight changes previewBounds to its aspect ratio, and with it the
                // ratios, which are still computed from the texture size; the texture preview is
                // restored afterwards.
                this.UpdatePreview(highlightImage);

                widthRatio = widthRatioPreviewImage;
                heightRatio = heightRatioPreviewImage;

                highlightTextureCrop.X -= border;
                highlightTextureCrop.Y -= border;
                // Update our coordinates to the values the gizmos hold...
                imageProperties.HighlightTextureCoords[0] = highlightTextureCrop.X * widthRatio;
                // The highlight crop's size is not read back; the highlight area shares the middle
                // slice with the texture.
                imageProperties.HighlightTextureCoords[1] = highlightTextureCrop.Y * heightRatio;

                this.UpdatePreview(textureImage);
            }

            // Store the values relative to the texture size...

            imageProperties.TextureCoords[0] /= s;
            imageProperties.TextureCoords[1] /= t;
            // Highlight coordinates are divided by the texture size, not the highlight's, matching
            // the multiply in Load.
            imageProperties.HighlightTextureCoords[0] /= s;
            imageProperties.HighlightTextureCoords[1] /= t;

            // Slices of 64, 384 and 64 on a 512-pixel texture become 0.125, 0.75 and 0.125.
            imageProperties.Widths[0] /= s;

            imageProperties.Widths[1] /= s;

            imageProperties.Widths[2] /= s;

            imageProperties.Heights[0] /= t;

            imageProperties.Heights[1] /= t;

            imageProperties.Heights[2] /= t;

            // Setting DialogResult closes the modal dialog and returns OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closes without writing anything back.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Lets the user choose the texture. A DDS file outside the startup folder is copied into
        /// its Textures folder after confirmation; the chosen file is then loaded and the crop
        /// reset to cover the whole fitted preview.
        /// </summary>
        private void buttonBrowseImageFile_Click(object sender, EventArgs e)
        {
            string path = "";
            string directory = "";

            // With no current path, the browser receives an empty directory.
            if (textBoxImageFile.Text != "")
                directory = System.IO.Path.GetDirectoryName(textBoxImageFile.Text);

            if (FileBrowser.OpenBrowseForImageFile(directory, ref path))
            {
                // Verify (for the dds filetype) that the path is valid.
                if (Path.GetExtension(path) == ".dds")
                {
                    // This is a substring test on the full path text, not a check of folder
                    // ancestry.
                    if (!path.Contains(Application.StartupPath))
                    {
                        DialogResult result = MessageBox.Show("Image path must be below root folder, when image format is dds. Would you like to copy it there?", "Image path invalid", MessageBoxButtons.YesNo);

                        // Answering No leaves the previous path and image as they were.
                        if (result != DialogResult.Yes)
                        {
                            return;
                        }

                        // Get a new file name (to prevent collision / overwrite)
                        string path2 = FileName.GetFreeFilePath(Path.Combine(Application.StartupPath, "Textures", Path.GetFileName(path)));

                        // Copy the path file into the new destination path, using the new file name.
                        File.Copy(path, path2);

                        // Later steps load the copy, so the stored path points inside the Textures
                        // folder.
                        path = path2;
                    }
                }

                textBoxImageFile.Text = path;

                // If the file exists but fails to load, SetImage shows the error and leaves the
                // previous textureImage, while the box shows the new path.
                SetImage(textBoxImageFile.Text, ref textureImage, ref textureRequireConversion);

                UpdatePreview(textureImage);

                // The crop starts at the image's top-left corner and spans the full fitted
                // preview.
                textureCrop.X = previewBounds.Left;
                textureCrop.Y = previewBounds.Top;
                textureCrop.Width = previewBounds.Width;
                textureCrop.Height = previewBounds.Height;

                // The path panel is enabled only in Normal state, so ResetFunction only repaints
                // here; ValidateForm then enables OK if the image loaded.
                this.ResetFunction();
                this.ValidateForm();
            }
        }

        /// <summary>
        /// Same selection and DDS copy as the texture browse, but the preview is not refitted and
        /// the highlight crop keeps its previous position.
        /// </summary>
        private void buttonBrowseHighlightImageFile_Click(object sender, EventArgs e)
        {
            string path = "";
            string directory = "";

            if (textBoxHighlightImageFile.Text != "")
                directory = System.IO.Path.GetDirectoryName(textBoxHighlightImageFile.Text);

            if (FileBrowser.OpenBrowseForImageFile(directory, ref path))
            {
                // Verify (for the dds filetype) that the path is valid.
                if (Path.GetExtension(path) == ".dds" && !path.Contains(Application.StartupPath))
                {
                    DialogResult result = MessageBox.Show("Image path must be below root folder, when image format is dds. Would you like to copy it there?", "Image path invalid", MessageBoxButtons.YesNo);

                    if (result != DialogResult.Yes)
                    {
                        return;
                    }

                    // Get a new file name (to prevent collision / overwrite)
                    string path2 = FileName.GetFreeFilePath(Path.Combine(Application.StartupPath, "Textures", Path.GetFileName(path)));

                    // Copy the path file into the new destination path, using the new file name.
                    File.Copy(path, path2);

                    path = path2;
                }

                // The highlight crop is only drawn over this image after Edit Highlight
                // Coordinates refits the preview to it.
                textBoxHighlightImageFile.Text = path;

                SetImage(textBoxHighlightImageFile.Text, ref highlightImage, ref highlightRequireConversion);

                this.ResetFunction();
                this.ValidateForm();
            }
        }

        private void buttonWidthsHeights_Click(object sender, EventArgs e)
        {
            if (formState != FormState.WidthHeights)
            {
                // Enters slice editing; ValidateForm then hides the mode buttons and shows Reset
                // and Done.
                formState = FormState.WidthHeights;
            }

            this.ValidateForm();
            this.Refresh();
        }

        private void buttonTextureCoords_Click(object sender, EventArgs e)
        {
            // Enters crop editing on the texture; Load and Done leave the preview fitted to the
            // texture.
            formState = FormState.TextureCoords;

            this.ValidateForm();
            this.Refresh();

        }

        private void buttonHighlightCoords_Click(object sender, EventArgs e)
        {
            // Fits the highlight image so its crop is drawn over it; a null image leaves the
            // texture preview in place.
            UpdatePreview(highlightImage);

            formState = FormState.HighlightTextureCoords;

            this.ValidateForm();
            this.Refresh();
        }

        private void buttonDone_Click(object sender, EventArgs e)
        {
            // Refits the texture and ends any drag, so a press still held when Done is clicked
            // does not keep moving an edge.
            UpdatePreview(textureImage);

            formState = FormState.Normal;
            mouseDown = false;

            this.ValidateForm();
            this.Refresh();
        }

        /// <summary>
        /// Resets only the gizmo of the current state to span the whole fitted preview; in Normal
        /// state it only repaints.
        /// </summary>
        private void ResetFunction()
        {
            if (formState == FormState.TextureCoords)
            {
                // The top-left corner goes to the image origin inside the border.
                textureCrop.X = border;
                textureCrop.Y = border;
                textureCrop.Width = previewBounds.Width;
                textureCrop.Height = previewBounds.Height;
            }
            else if (formState == FormState.HighlightTextureCoords)
            {
                highlightTextureCrop.X = border;
                highlightTextureCrop.Y = border;
                highlightTextureCrop.Width = previewBounds.Width;
                highlightTextureCrop.Height = previewBounds.Height;
            }
            else if (formState == FormState.WidthHeights)
            {
                widthsHeightsGizmo.LeftWidth = border;
                // The right and bottom lines go to the image's far edges, making every outer slice
                // zero; a 555-wide preview puts the right line at 560.
                widthsHeightsGizmo.RightWidth = border + previewBounds.Width;
                widthsHeightsGizmo.TopHeight = border;
                widthsHeightsGizmo.BottomHeight = border + previewBounds.Height;
            }

            this.Refresh();
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            this.ResetFunction();
        }

        private void checkBoxHighlightImage_CheckedChanged(object sender, EventArgs e)
        {
            // Re-evaluates the highlight path controls, which are enabled only while this box is
            // checked and a texture path is set.
            ValidateForm();
        }

        private void textBoxImageFile_TextChanged(object sender, EventArgs e)
        {
            textBoxImageFile.SelectionLength = textBoxImageFile.Text.Length;
        }

        private void textBoxHighlightImageFile_TextChanged(object sender, EventArgs e)
        {
            textBoxHighlightImageFile.SelectionLength = textBoxHighlightImageFile.Text.Length;
        }

        private void comboBoxMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching mode swaps which edit buttons ValidateForm shows.
            ValidateForm();
        }

        /// <summary>
        /// Starts a drag only on a left press within the edge margin of the active gizmo; the edge
        /// chosen stays selected for the following moves. Other buttons return before any repaint.
        /// </summary>
        private void pictureBoxPreview_MouseDown(object sender, MouseEventArgs e)
        {
            int mouseX = e.X;
            int mouseY = e.Y;

            if (formState == FormState.TextureCoords)
            {
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }

                // A press away from every edge leaves mouseDown false, so later moves only update
                // the cursor.
                if (textureCrop.IsNearEdge(mouseX, mouseY))
                {
                    textureCrop.SelectClosetEdge(mouseX, mouseY);

                    this.mouseDownPoint.X = mouseX;
                    this.mouseDownPoint.Y = mouseY;

                    this.mouseDown = true;
                }

                this.Refresh();

            }
            else if (formState == FormState.HighlightTextureCoords)
            {
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }
                if (highlightTextureCrop.IsNearEdge(mouseX, mouseY))
                {
                    highlightTextureCrop.SelectClosetEdge(mouseX, mouseY);

                    this.mouseDownPoint.X = mouseX;
                    this.mouseDownPoint.Y = mouseY;

                    this.mouseDown = true;
                }

                this.Refresh();

            }
            else if (formState == FormState.WidthHeights)
            {
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }

                if (widthsHeightsGizmo.IsNearEdge(mouseX, mouseY))
                {
                    widthsHeightsGizmo.SelectClosestEdge(mouseX, mouseY);

                    this.mouseDownPoint.X = mouseX;
                    this.mouseDownPoint.Y = mouseY;

                    this.mouseDown = true;
                }

                this.Refresh();

            }
        }

        /// <summary>
        /// During a drag the sizing cursor stays even after the pointer leaves the preview.
        /// </summary>
        private void pictureBoxPreview_MouseLeave(object sender, EventArgs e)
        {
            if (!this.mouseDown)
            {
                this.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Only a left release ends the drag, but any release restores the cursor.
        /// </summary>
        private void pictureBoxPreview_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.mouseDown = false;
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Updates the sizing cursor for the active gizmo and, while a drag is active, moves the
        /// selected edge and repaints.
        /// </summary>
        private void pictureBoxPreview_MouseMove(object sender, MouseEventArgs e)
        {
            int mouseX;
            int mouseY;

            mouseX = e.X;
            mouseY = e.Y;

            if (formState == FormState.TextureCoords)
            {
                this.Cursor = Cursors.Default;

                // Left and right are checked first, as in SelectClosetEdge, so at a corner the
                // cursor matches the edge a press would grab.
                if (textureCrop.IsNearLeftOrRightEdge(mouseX, mouseY))
                {
                    this.Cursor = Cursors.SizeWE;
                }
                else if (textureCrop.IsNearTopOrBottomEdge(mouseX, mouseY))
                {
                    this.Cursor = Cursors.SizeNS;
                }

                if (mouseDown)
                {
                    // The gizmo clamps the new edge position to its bounds and minimum size.
                    this.textureCrop.SetEdgePosition(mouseX, mouseY);
                    this.Refresh();
                }
            }
            else if (formState == FormState.HighlightTextureCoords)
            {
                this.Cursor = Cursors.Default;

                if (highlightTextureCrop.IsNearLeftOrRightEdge(mouseX, mouseY))
                {
                    this.Cursor = Cursors.SizeWE;
                }
                else if (highlightTextureCrop.IsNearTopOrBottomEdge(mouseX, mouseY))
                {
                    this.Cursor = Cursors.SizeNS;
                }

                if (mouseDown)
                {
                    this.highlightTextureCrop.SetEdgePosition(mouseX, mouseY);
                    this.Refresh();
                }
            }
            else if (formState == FormState.WidthHeights)
            {
                this.Cursor = Cursors.Default;

                // Only x is tested for the vertical lines and only y for the horizontal ones, so
                // wherever a vertical line is near, the horizontal cursor wins, matching the order
                // SelectClosestEdge uses.
                if (widthsHeightsGizmo.IsNearWidthEdge(mouseX))
                {
                    this.Cursor = Cursors.SizeWE;
                }
                else if (widthsHeightsGizmo.IsNearHeightEdge(mouseY))
                {
                    this.Cursor = Cursors.SizeNS;
                }

                if (mouseDown)
                {
                    this.widthsHeightsGizmo.SetEdgePosition(mouseX, mouseY);
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Draws the fitted preview, then the active gizmo and a readout of its values converted to
        /// texture pixels.
        /// </summary>
        private void pictureBoxPreview_Paint(object sender, PaintEventArgs e)
        {
            Font font = new Font("Arial", 10);

            if (previewImage != null)
            {
                e.Graphics.DrawImage(previewImage, previewBounds);
            }

            if (formState == FormState.TextureCoords)
            {
                textureCrop.Draw(e.Graphics);

                // The readout removes the border and applies the texture ratio: a crop X of 105
                // with ratio 0.922 shows 92.
                e.Graphics.DrawString(string.Format("x: {0} y: {1} w: {2} h: {3}", (int)System.Math.Round((textureCrop.X - border) * widthRatioPreviewImage),
                                                                                   (int)System.Math.Round((textureCrop.Y - border) * heightRatioPreviewImage),
                                                                                   (int)System.Math.Round(textureCrop.Width * widthRatioPreviewImage),
                                                                                   (int)System.Math.Round(textureCrop.Height * heightRatioPreviewImage)),
                                      font, Brushes.Black, 0, 0);
            }
            else if (formState == FormState.HighlightTextureCoords)
            {
                highlightTextureCrop.Draw(e.Graphics);

                e.Graphics.DrawString(string.Format("x: {0} y: {1} w: {2} h: {3}", (int)System.Math.Round((highlightTextureCrop.X - border) * widthRatioPreviewImage),
                                                                                   (int)System.Math.Round((highlightTextureCrop.Y - border) * heightRatioPreviewImage),
                                                                                   (int)System.Math.Round(highlightTextureCrop.Width * widthRatioPreviewImage),
                                                                                   (int)System.Math.Round(highlightTextureCrop.Height * heightRatioPreviewImage)),
                                      font, Brushes.Black, 0, 0);
            }
            else if (formState == FormState.WidthHeights)
            {
                widthsHeightsGizmo.Draw(e.Graphics);

                // Right and bottom values are turned back into slice sizes: a right line at 504.5
                // in a 555-wide preview gives (555 - 499.5) * 0.922, shown as 51.
                e.Graphics.DrawString(string.Format("widths: {0}, {1}  heights: {2}, {3}", (int)System.Math.Round((widthsHeightsGizmo.LeftWidth - border) * widthRatioPreviewImage),
                                                                                                (int)System.Math.Round((previewBounds.Width - (widthsHeightsGizmo.RightWidth - border)) * widthRatioPreviewImage),
                                                                                                (int)System.Math.Round((widthsHeightsGizmo.TopHeight - border) * heightRatioPreviewImage),
                                                                                                (int)System.Math.Round((previewBounds.Height - (widthsHeightsGizmo.BottomHeight - border)) * heightRatioPreviewImage)),
                                      font, Brushes.Black, 0, 0);
            }
        }

        /// <summary>
        /// DDS files load through the engine converter and need no later conversion; any other
        /// format loads through Image.FromFile and is flagged for conversion on OK.
        /// </summary>
        private void SetImage(string filePath, ref Image image, ref bool requriesConversion)
        {
            // A missing file leaves both the image and the flag unchanged.
            if (File.Exists(filePath))
            {
                try
                {
                    string ext = Path.GetExtension(filePath);

                    if (ext == ".dds")
                    {
                        image = Dratavex.Textures.ImageConverter.ConvertDDSToBitmap(filePath);

                        requriesConversion = false;
                    }
                    else
                    {
                        image = Image.FromFile(filePath);

                        requriesConversion = true;
                    }
                }
                catch (Exception ex)
                {
                    // A load failure is only reported, so the ref values keep what they held
                    // before.
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Fits the image into the picture box minus the border, keeping its aspect ratio and
        /// anchoring it at the top-left margin, then recomputes the preview-to-texture ratios. A
        /// null image leaves everything as it was.
        /// </summary>
        private void UpdatePreview(Image preview)
        {
            if (preview != null)
            {
                previewImage = preview;

                aspectRatio = (float)previewImage.Width / (float)previewImage.Height;

                int width = pictureBoxPreview.Width - border * 2;

                int height = pictureBoxPreview.Height - border * 2;

                previewBounds.X = border;
                previewBounds.Y = border;
                previewBounds.Width = width;
                previewBounds.Height = height;

                if (aspectRatio > (float)width / (float)height)
                {
                    // An image wider than the area keeps the full width and shrinks the height to match, e.g.
                    // a 512x256 image in a 555x510 area gives 555x277.
                    previewBounds.Height = (int)(width / aspectRatio);
                }
                else
                {
                    // Any other image keeps the full height and shrinks the width, e.g.
                    // a 256x512 image in a 555x510 area gives 255x510.
                    previewBounds.Width = (int)(height * aspectRatio);
                }

                // Both ratios divide the texture size by the fitted bounds, so preview pixels of
                // whichever image is shown map to texture pixels: 512 over 555 gives about 0.922.
                widthRatioPreviewImage = (float)textureImage.Width / (float)previewBounds.Width;
                heightRatioPreviewImage = (float)textureImage.Height / (float)previewBounds.Height;

                this.Refresh();
            }
        }

        /// <summary>
        /// Writes the image as a new DDS file under Textures/ConvertedTextures, padded or cut to
        /// the sizes MathsHelper.GetHighestPowTwo returns, and returns the new file's full path.
        /// </summary>
        private string ConvertImageToDDS(ref Image image, string sourceFileName)
        {
            string destinationFile;
            string imageDirectory;

            // The trailing separator lets the format string below append the file name directly.
            imageDirectory = Path.Combine(Application.StartupPath, "Textures", "ConvertedTextures") + Path.DirectorySeparatorChar;

            if (!Directory.Exists(imageDirectory))
            {
                DirectoryInfo l_oDirInfo = Directory.CreateDirectory(imageDirectory);
            }

            // Collects the names, without extension, of files already in the folder for
            // GetUniqueString to compare the new name against.
            StringBank duplicateChecker;

            duplicateChecker = new StringBank();

            string[] filesList;

            filesList = Directory.GetFiles(imageDirectory);

            foreach (string file in filesList)
            {
                string fileName;

                fileName = Path.GetFileNameWithoutExtension(file);

                duplicateChecker.AddString(fileName);
            }

            destinationFile = string.Format("{0}{1}.dds", imageDirectory, duplicateChecker.GetUniqueString(sourceFileName));

            // Need to resize the texture to power of two dimensions.

            int newWidth = 0;
            int newHeight = 0;

            newWidth = (int)MathsHelper.GetHighestPowTwo((uint)image.Width);
            newHeight = (int)MathsHelper.GetHighestPowTwo((uint)image.Height);

            Rectangle cloneRectangle = new Rectangle(0, 0, image.Width, image.Height);

            Bitmap bitmap = (Bitmap)image;

            // Locking as 32bppArgb gives four bytes per pixel in blue, green, red, alpha order,
            // which the copy loop relies on.
            System.Drawing.Imaging.BitmapData bitmapData = bitmap.LockBits(cloneRectangle, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            // Create the output data buffers.

            Bitmap newBitmap = new Bitmap(newWidth, newHeight);

            System.Drawing.Imaging.BitmapData newBitmapData = newBitmap.LockBits(new Rectangle(0, 0, newWidth, newHeight), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            IntPtr pixelData = bitmapData.Scan0;
            // The source buffer holds Stride bytes for each row of the original image.
            int bufferSize = bitmapData.Stride * image.Height;
            byte[] originalData = new byte[bufferSize];
            System.Runtime.InteropServices.Marshal.Copy(pixelData, originalData, 0, bufferSize);

            IntPtr newPixelData = newBitmapData.Scan0;
            int newBufferSize = newBitmapData.Stride * newHeight;
            byte[] newData = new byte[newBufferSize];

            int originalIndex;
            int newIndex = 0;

            for (int y = 0; y < newHeight; y++)
            {
                for (int x = 0; x < newWidth; x++)
                {
                    // Both indexes treat a row as width times four bytes; pixel (3, 2) of a
                    // 256-wide target starts at (3 + 512) * 4 = 2060.
                    newIndex = (x + (y * newWidth)) * 4;

                    // Check if out of bounds...
                    if (x >= image.Width || y >= image.Height)
                    {
                        newData[newIndex] = 0;
                        newData[newIndex + 1] = 0;
                        newData[newIndex + 2] = 0;
                        newData[newIndex + 3] = 0;
                    }
                    else
                    {
                        originalIndex = (x + (y * image.Width)) * 4;

                        newData[newIndex] = originalData[originalIndex]; // b
                        newData[newIndex + 1] = originalData[originalIndex + 1]; // g
                        newData[newIndex + 2] = originalData[originalIndex + 2]; // r
                        newData[newIndex + 3] = originalData[originalIndex + 3]; // a
                    }
                }
            }

            // The pixel buffer must be copied into the locked target before UnlockBits commits it.
            System.Runtime.InteropServices.Marshal.Copy(newData, 0, newPixelData, newBufferSize);

            newBitmap.UnlockBits(newBitmapData);

            bitmap.UnlockBits(bitmapData);

            // Save our new image...
            MemoryStream ms = new MemoryStream();
            // The padded bitmap is encoded as BMP in memory, the input format passed to the engine
            // converter, which writes the DDS to destinationFile.
            newBitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);

            Dratavex.Textures.ImageConverter.ConvertImage(ms, Dratavex.Textures.ImageConverter.ImageFormat.DDS, destinationFile, Dratavex.Textures.ImageConverter.ImageFormat.BMP);

            ms.Close();

            return destinationFile;
        }

        /// <summary>
        /// Derives every button's enabled and visible state from formState, the mode combo and the
        /// two path boxes. In Normal state with mode 0 and a texture path, the texture and
        /// highlight coordinate buttons show; while editing, only Reset and Done show and OK,
        /// Cancel, the mode and the paths are locked.
        /// </summary>
        private void ValidateForm()
        {
            buttonTextureCoords.Visible = (formState == FormState.Normal) && (comboBoxMode.SelectedIndex == 0);
            buttonTextureCoords.Enabled = (formState == FormState.Normal) && (textBoxImageFile.Text != "");
            buttonHighlightCoords.Enabled = (textBoxHighlightImageFile.Text != "");
            buttonHighlightCoords.Visible = (formState == FormState.Normal) && (comboBoxMode.SelectedIndex == 0);
            buttonWidthsHeights.Enabled = (textBoxImageFile.Text != "");
            buttonWidthsHeights.Visible = (formState == FormState.Normal) && (comboBoxMode.SelectedIndex == 1);

            buttonReset.Visible = (formState != FormState.Normal);
            buttonDone.Visible = (formState != FormState.Normal);

            // OK also needs a loaded texture, because its handler divides by the texture size.
            buttonOK.Enabled = (formState == FormState.Normal)  && (textBoxImageFile.Text != "") && (textureImage != null);
            buttonCancel.Enabled = (formState == FormState.Normal);

            comboBoxMode.Enabled = (formState == FormState.Normal);
            panelImagePaths.Enabled = (formState == FormState.Normal);
            // Highlight path controls follow both the checkbox and the texture path, so a
            // highlight can be chosen only after a texture.
            textBoxHighlightImageFile.Enabled = (checkBoxHighlightImage.Checked) && (textBoxImageFile.Text != "");
            buttonBrowseHighlightImageFile.Enabled = (checkBoxHighlightImage.Checked) && (textBoxImageFile.Text != "");
        }

        #region Other Properties

        /// <summary>
        /// After OK, this holds fractions of the texture size; after Cancel with a loaded texture,
        /// it holds the pixel values Load scaled it to.
        /// </summary>
        public AdvancedImageProperties ImageProperties
        {
            get { return imageProperties; }
        }

        #endregion

        #region Sub-Classes

        private partial class CropGizmo
        {
            /// <summary>
            /// All values are picture-box pixels; the bounds limit how far SetEdgePosition can move
            /// an edge.
            /// </summary>
            public CropGizmo(Rectangle bounds, float x, float y, float width, float height)
            {
                this.bounds = bounds;
                this.x = x;
                this.y = y;
                this.width = width;
                this.height = height;

                // Drawn over a solid black outline, so the box shows on light and dark images.
                dashPen = new Pen(Color.White);
                dashPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            }

            #region Fields

            /// <summary>
            /// Top-left corner and size of the crop; the right edge is x + width and the bottom
            /// edge is y + height.
            /// </summary>
            private float x, y, width, height;

            private Rectangle bounds;

            /// <summary>
            /// Edge moved by SetEdgePosition; it defaults to Top and keeps its value until a press
            /// selects another.
            /// </summary>
            private Edge currentEdge;
            private Pen dashPen;

            /// <summary>
            /// A point counts as near an edge when it is strictly less than this many pixels away.
            /// </summary>
            private int edgeMargin = 4;

            /// <summary>
            /// Smallest size a drag of any edge enforces; the right and bottom bounds clamp is
            /// applied after it.
            /// </summary>
            private int minSize = 10;

            #endregion // Fields

            #region Operations

            /// <summary>
            /// A solid black rectangle under a dashed white one, so the dashes always show.
            /// </summary>
            public void Draw(Graphics g)
            {
                g.DrawRectangle(Pens.Black, x, y, width, height);
                g.DrawRectangle(dashPen, x, y, width, height);
            }

            /// <summary>
            /// Moving the top or left edge keeps the opposite edge fixed by adjusting the size;
            /// moving the bottom or right edge changes only the size.
            /// </summary>
            public void SetEdgePosition(int pointX, int pointY)
            {
                switch (currentEdge)
                {
                    // We are moving the top edge, but we can't move beyond the height.
                    case Edge.Top:
                        float oldY = y;

                        y = pointY;

                        if (y < bounds.Top)
                        {
                            y = bounds.Top;
                        }

                        if (y > bounds.Bottom)
                        {
                            y = bounds.Bottom;
                        }

                        // Stops the top edge at minSize above the fixed bottom: with y 50 and
                        // height 100, dragging to 145 stops at 140 and height becomes 10.
                        if (y > oldY + height - minSize)
                        {
                            y = oldY + height - minSize;
                        }
                      
                        height += oldY - y;

                        break;

                    // We are moving the bottom edge, but we can't move under the top.
                    case Edge.Bottom:
                        // With y at 20, a pointer at 25 gives 5, raised to 10; with y at 500,
                        // bounds bottom at 530 and the pointer at 560, the height becomes 30.
                        height = pointY - y;

                        if (height < minSize)
                        {
                            height = minSize;
                        }

                        if (height + y > bounds.Bottom)
                        {
                            height = bounds.Bottom - y;
                        }

                        break;

                    case Edge.Left:
                        float oldX = x;

                        x = pointX;

                        if (x < bounds.Left)
                        {
                            x = bounds.Left;
                        }

                        if (x > bounds.Right)
                        {
                            x = bounds.Right;
                        }

                        // Same rule as the top edge: the left edge stops minSize short of the
                        // fixed right edge.
                        if (x > oldX + width - minSize)
                        {
                            x = oldX + width - minSize;
                        }

                        width += oldX - x;
                        break;

                    case Edge.Right:
                        width = pointX - x;

                        if (width < minSize)
                        {
                            width = minSize;
                        }

                        if (width + x > bounds.Right)
                        {
                            width = bounds.Right - x;
                        }
                        break;
                }
            }

            /// <summary>
            /// Select the closest edge to the point provided and set it for future changes.
            /// </summary>
            /// <param name="pointX"></param>
            /// <param name="pointY"></param>
            public void SelectClosetEdge(int pointX, int pointY)
            {
                // Tests left, right, top and bottom in that order and takes the first match, not
                // the nearest; when none matches, the previous edge stays selected.
                if (IsNearLeftEdge(pointX, pointY))
                {
                    currentEdge = Edge.Left;
                }
                else if (IsNearRightEdge(pointX, pointY))
                {
                    currentEdge = Edge.Right;
                }
                else if (IsNearTopEdge(pointX, pointY))
                {
                    currentEdge = Edge.Top;
                }
                else if (IsNearBottomEdge(pointX, pointY))
                {
                    currentEdge = Edge.Bottom;
                }
            }

            public bool IsNearEdge(int pointX, int pointY)
            {
                // True when the point is near either the vertical or the horizontal edges.
                return IsNearLeftOrRightEdge(pointX, pointY) || IsNearTopOrBottomEdge(pointX, pointY);
            }

            public bool IsNearLeftOrRightEdge(int pointX, int pointY)
            {
                return IsNearLeftEdge(pointX, pointY) || IsNearRightEdge(pointX, pointY);
            }

            public bool IsNearTopOrBottomEdge(int pointX, int pointY)
            {
                return IsNearTopEdge(pointX, pointY) || IsNearBottomEdge(pointX, pointY);
            }

            public bool IsNearLeftEdge(int pointX, int pointY)
            {
                // Only x is compared, so any point within the margin of the left edge's vertical
                // line counts, at any height.
                return Math.Abs(pointX - X) < edgeMargin;
            }

            public bool IsNearRightEdge(int pointX, int pointY)
            {
                return Math.Abs(pointX - (X + Width)) < edgeMargin;
            }

            public bool IsNearTopEdge(int pointX, int pointY)
            {
                // Only y is compared, so a point level with the top edge counts even far to its
                // side.
                return Math.Abs(pointY - Y) < edgeMargin;
            }

            public bool IsNearBottomEdge(int pointX, int pointY)
            {
                return Math.Abs(pointY - (Y + Height)) < edgeMargin;
            }


            #endregion // Operations


            #region Other Properties

            public float X
            {
                get { return x; }
                set { x = value; }
            }

            public float Y
            {
                get { return y; }
                set { y = value; }
            }

            public float Width
            {
                get { return width; }
                set { width = value; }
            }

            public float Height
            {
                get { return height; }
                set { height = value; }
            }
            public Rectangle Bounds
            {
                get { return bounds; }
                set { bounds = value; }
            }

            /// <summary>
            /// Edge of the crop that SetEdgePosition moves.
            /// </summary>
            private enum Edge
            {
                Top, Left, Right, Bottom
            }

            #endregion // Other Properties
        }

        private partial class WidthsHeightsGizmo
        {
            /// <summary>
            /// Despite the parameter names, all four values are line positions in picture-box
            /// pixels.
            /// </summary>
            public WidthsHeightsGizmo(Rectangle bounds, float leftWidth, float rightWidth, float topHeight, float bottomHeight)
            {
                this.bounds = bounds;
                this.leftWidth = leftWidth;
                this.rightWidth = rightWidth;
                this.topHeight = topHeight;
                this.bottomHeight = bottomHeight;

                dashPen = new Pen(Color.White);
                dashPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            }
            #region Fields

            private Pen dashPen;

            private float leftWidth;
            private float rightWidth;
            private float topHeight;
            private float bottomHeight;

            /// <summary>
            /// Unlike CropGizmo, nearness here includes a distance of exactly this many pixels.
            /// </summary>
            private int edgeMargin = 4;

            private Edge currentEdge;

            private Rectangle bounds;

            #endregion // Fields

            #region Operations

            /// <summary>
            /// Each line spans the full bounds, black under dashed white, so the grid shows on any
            /// image.
            /// </summary>
            public void Draw(Graphics g)
            {
                g.DrawLine(Pens.Black, leftWidth, bounds.Y, leftWidth, bounds.Bottom);
                g.DrawLine(dashPen, leftWidth, bounds.Y, leftWidth, bounds.Bottom);
                g.DrawLine(Pens.Black, rightWidth, bounds.Y, rightWidth, bounds.Bottom);
                g.DrawLine(dashPen, rightWidth, bounds.Y, rightWidth, bounds.Bottom);
                g.DrawLine(Pens.Black, bounds.X, topHeight, bounds.Right, topHeight);
                g.DrawLine(dashPen, bounds.X, topHeight, bounds.Right, topHeight);
                g.DrawLine(Pens.Black, bounds.X, bottomHeight, bounds.Right, bottomHeight);
                g.DrawLine(dashPen, bounds.X, bottomHeight, bounds.Right, bottomHeight);
            }

            /// <summary>
            /// Each line is first kept from crossing its partner, then clamped into the bounds.
            /// With the right line at 504.5 and the bounds ending at 565, dragging the left line to
            /// 600 leaves it at 504.5.
            /// </summary>
            public void SetEdgePosition(int pointX, int pointY)
            {
                switch (currentEdge)
                {
                    case Edge.LeftWidth:
                        leftWidth = pointX;
                        if (leftWidth > rightWidth)
                        {
                            leftWidth = rightWidth;
                        }

                        if (leftWidth < bounds.Left)
                        {
                            leftWidth = bounds.Left;
                        }

                        if (leftWidth > bounds.Right)
                        {
                            leftWidth = bounds.Right;
                        }
                        break;

                    case Edge.RightWidth:
                        rightWidth = pointX;
                        if (rightWidth < leftWidth)
                        {
                            rightWidth = leftWidth;
                        }

                        if (rightWidth < bounds.Left)
                        {
                            rightWidth = bounds.Left;
                        }

                        if (rightWidth > bounds.Right)
                        {
                            rightWidth = bounds.Right;
                        }
                        break;

                    case Edge.TopHeight:
                        topHeight = pointY;
                        if (topHeight > bottomHeight)
                        {
                            topHeight = bottomHeight;
                        }

                        if (topHeight < bounds.Top)
                        {
                            topHeight = bounds.Top;
                        }

                        if (topHeight > bounds.Bottom)
                        {
                            topHeight = bounds.Bottom;
                        }
                        break;
                    case Edge.BottomHeight:
                        bottomHeight = pointY;
                        if (bottomHeight < topHeight)
                        {
                            bottomHeight = topHeight;
                        }

                        if (bottomHeight < bounds.Top)
                        {
                            bottomHeight = bounds.Top;
                        }

                        if (bottomHeight > bounds.Bottom)
                        {
                            bottomHeight = bounds.Bottom;
                        }
                        break;
                }
            }

            /// <summary>
            /// Selects the closest edge to the mouse cursor.
            /// </summary>
            /// <param name="pointX"></param>
            /// <param name="pointY"></param>
            public void SelectClosestEdge(int pointX, int pointY)
            {
                // Checks left, right, top and bottom in that order and returns on the first match;
                // when none matches, the previous edge stays selected.
                if (IsNearLeftWidthEdge(pointX))
                {
                    currentEdge = Edge.LeftWidth;
                    return;
                }
                else if (IsNearRightWidthEdge(pointX))
                {
                    currentEdge = Edge.RightWidth;
                    return;
                }
                else if (IsNearTopHeightEdge(pointY))
                {
                    currentEdge = Edge.TopHeight;
                    return;
                }
                else if (IsNearBottomHeightEdge(pointY))
                {
                    currentEdge = Edge.BottomHeight;
                    return;
                }
            }

            public bool IsNearEdge(int pointX, int pointY)
            { 
                // Vertical lines test only x and horizontal lines only y, so a point near any
                // line's axis counts across the whole box.
                return IsNearWidthEdge(pointX) || IsNearHeightEdge(pointY); 
            }

            public bool IsNearWidthEdge(int pointX)
            {
                return IsNearLeftWidthEdge(pointX) || IsNearRightWidthEdge(pointX);
            }

            public bool IsNearHeightEdge(int pointY)
            {
                return IsNearTopHeightEdge(pointY) || IsNearBottomHeightEdge(pointY);
            }

            public bool IsNearLeftWidthEdge(int pointX)
            {
                return Math.Abs(pointX - leftWidth) <= edgeMargin; 
            }

            public bool IsNearRightWidthEdge(int pointX)
            {
                return Math.Abs(pointX - rightWidth) <= edgeMargin;
            }

            public bool IsNearTopHeightEdge(int pointY)
            { 
                return Math.Abs(pointY - topHeight) <= edgeMargin;
            }

            public bool IsNearBottomHeightEdge(int pointY)
            {
                return Math.Abs(pointY - bottomHeight) <= edgeMargin; 
            }


            #endregion // Operations

            #region Other Properties

            public float LeftWidth
            {
                get { return leftWidth; }
                set { leftWidth = value; }
            }

            public float RightWidth
            {
                get { return rightWidth; }
                set { rightWidth = value; }
            }

            public float TopHeight
            {
                get { return topHeight; }
                set { topHeight = value; }
            }

            public float BottomHeight
            {
                get { return bottomHeight; }
                set { bottomHeight = value; }
            }

            public Rectangle Bounds
            {
                get { return bounds; }
                set { bounds = value; }
            }

            #endregion // Other Properties

            #region Other Sub-Classes

            /// <summary>
            /// Line of the gizmo that SetEdgePosition moves.
            /// </summary>
            private enum Edge
            {
                LeftWidth, RightWidth, TopHeight, BottomHeight
            }

            #endregion // Other Sub-Classes
        }

        /// <summary>
        /// Normal is the idle state; each of the others selects which gizmo draws, takes mouse
        /// input and is reset by Reset.
        /// </summary>
        private enum FormState { Normal, WidthHeights, TextureCoords, HighlightTextureCoords }

        #endregion // Other Sub-Classes

        #region Fields

        private Dratavex.Theme.Label label1;
        private Dratavex.Theme.Label labelImage;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.Button buttonOK;
        private PictureBox pictureBoxPreview;
        private Dratavex.Theme.Button buttonBrowseImageFile;
        private Dratavex.Theme.TextBox textBoxImageFile;
        private Dratavex.Theme.TextBox textBoxHighlightImageFile;
        private Dratavex.Theme.Button buttonBrowseHighlightImageFile;
        private Dratavex.Theme.CheckBox checkBoxHighlightImage;
        private Dratavex.Theme.Button buttonWidthsHeights;
        private Dratavex.Theme.Button buttonTextureCoords;
        private Dratavex.Theme.Button buttonDone;
        private Dratavex.Theme.GroupBox groupBoxImageProperties;
        private Dratavex.Theme.GroupBox groupBoxEditImage;
        private Dratavex.Theme.Panel panelImagePaths;
        private Dratavex.Theme.Button buttonHighlightCoords;
        private Dratavex.Theme.ComboBox comboBoxMode;
        private Dratavex.Theme.Panel panelPreview;
        private Dratavex.Theme.Label labelMode;
        private Dratavex.Theme.Button buttonReset;

        #endregion // Fields
    }
}
