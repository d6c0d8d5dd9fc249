/*
 * Turns one chosen picture into a flat, textured, two-triangle model and a compiled object file,
 * inside a small fixed-size window. Browsing converts the picture to DDS when needed, stores its
 * bytes in imageModelData, and writes them into a per-instance temp folder that feeds the
 * stretched preview. Create checks for a target root folder with the expected subfolders, or asks
 * for one. CreateModel then writes the .model into the temp tree, and CreateObjectFile writes the
 * thumbnail and saves the .compiledobject under the root. imageModelData, ddsFilePath and
 * tempDirectory carry state between these steps, and the temp folder is deleted when the form
 * closes.
 */
using Dratavex.Error;
using Dratavex.Geometry;
using Dratavex.IO;
using Dratavex.Maths;
using Dratavex.Progress;
using Dratavex.Textures;
using ImageModelBuilder;
using ImageModelBuilder.Properties;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using ImageConverter = Dratavex.Textures.ImageConverter;

namespace ImageModelBuilder
{
    public class MainForm : Form
    {
        private IContainer components;

        private MenuStrip menuStripMain;

        private ToolStripMenuItem menuFile;

        private ToolStripMenuItem menuNew;

        private ToolStripMenuItem menuExit;

        private ToolStripSeparator toolStripSeparator1;

        private Button buttonBrowse;

        private PictureBox pictureBoxPreview;

        private Button buttonCreateModel;

        private Panel panelMain;

        private TextBox textBoxName;

        private Label label1;

        private GroupBox groupBoxImage;

        private ToolStripMenuItem eToolStripMenuItem;

        private ToolStripMenuItem settingsToolStripMenuItem;        

        /// <summary>
        /// Current object's name and DDS bytes; replaced on New, and ImageData stays null until an
        /// image is loaded.
        /// </summary>
        private ImageModelData imageModelData;

        /// <summary>
        /// Designer width of the square preview box (281), captured in Load and used as the bound
        /// when fitting the preview to an image's aspect ratio.
        /// </summary>
        private int imagePreviewOriginalSize;

        private string tempDirectory;

        private IReport errorReport;

        /// <summary>
        /// Texture file used by the model: the user's own .dds, or the converted copy in the temp
        /// folder; set by SetImageData and read by CreateModel and CreateObjectFile.
        /// </summary>
        private string ddsFilePath;

        public MainForm()
        {
            InitializeComponent();

            // A GUID folder name keeps each running instance apart, and the trailing separator
            // lets later code build paths by plain concatenation, such as tempDirectory +
            // "temp.dds".
            tempDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(tempDirectory);

            // The report window opens by itself whenever a message is added, so errors from saving
            // and the success note appear without extra calls.
            errorReport = ReportFactory.CreateReportForm();
            errorReport.AutoShowOnNewMessage(true);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            string rootLocation = "";

            // The "install" value of this key, when present, seeds both remembered folders;
            // otherwise they fall back to the startup folder below.
            RegistryKey thinkingWorldsKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\DratavexLearning\\ThinkingWorlds");

            if (thinkingWorldsKey != null)
            {
                foreach (string valueName in thinkingWorldsKey.GetValueNames())
                {
                    if (valueName == "install")
                        rootLocation = (string)thinkingWorldsKey.GetValue("install");
                }

                if (rootLocation != null)
                {
                    // Only empty settings are filled, so folders the user already chose are kept.
                    if (Settings.Default.LastImageLocation == "")
                        Settings.Default.LastImageLocation = rootLocation;

                    if (Settings.Default.LastCreateLocation == "")
                        Settings.Default.LastCreateLocation = rootLocation;
                }
            }

            if (Settings.Default.LastImageLocation == "")
                Settings.Default.LastImageLocation = Application.StartupPath;

            if (Settings.Default.LastCreateLocation == "")
                Settings.Default.LastCreateLocation = Application.StartupPath;

            // The box starts square, so its width serves as both bounds.
            imagePreviewOriginalSize = pictureBoxPreview.Width;

            this.ValidateMain();
            this.ValidateMenu();

            // Runs after the defaults above because SetupNewImageModel reads LastCreateLocation.
            this.SetupNewImageModel();
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // A recursive delete removes everything written there: converted DDS, preview
                // copy, model tree and thumbnail.
                if (Directory.Exists(this.tempDirectory))
                    Directory.Delete(this.tempDirectory, true);
            }
            catch (UnauthorizedAccessException ex)
            {
                MessageBox.Show(String.Format("Could not delete temp files. {0}", ex.Message), "Clean up failed");
            }
            catch (PathTooLongException ex)
            {
                MessageBox.Show(string.Format("Could not delete temp files. {0}", ex.Message), "Clean up failed");
            }
        }

        private void menuNew_Click(object sender, EventArgs e)
        {
            SetupNewImageModel();
        }

        private void menuExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (SettingsForm settingsForm = new SettingsForm())
                settingsForm.ShowDialog();
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            // The name is stored exactly as typed; spaces are stripped only when file names are
            // built.
            imageModelData.Name = textBoxName.Text;
            ValidateMain();
            ValidateMenu();
        }

        /// <summary>
        /// Writes imageModelData binary-serialized through a Deflate stream; FileMode.Create
        /// replaces any existing file, and the listed failures become message boxes instead of
        /// exceptions.
        /// </summary>
        private void SaveImageModelData(string saveLocation)
        {
            try
            {
                using (Stream stream = File.Open(saveLocation, FileMode.Create))
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();

                    // The inner using closes the Deflate stream first, flushing its compressed
                    // tail before the file stream closes.
                    using (DeflateStream compressStream = new DeflateStream(stream, CompressionMode.Compress))
                    {
                        binaryFormatter.Serialize(compressStream, imageModelData);
                    }
                }
            }
            catch (ApplicationException exception)
            {
                MessageBox.Show(String.Format("Unable to save: {0}", exception.Message));
            }
            catch (SerializationException)
            {
                MessageBox.Show("Unable to save settings, possible file currption");
            }
            catch (PathTooLongException e)
            {
                MessageBox.Show(string.Format("Unable to save settings, possible file currption: {0}", e.Message));
            }
            catch (IOException e)
            {
                MessageBox.Show(string.Format("Unable to save settings: {0}", e.Message));
            }
            catch (UnauthorizedAccessException e)
            {
                MessageBox.Show(string.Format("Unable to save settings: {0}", e.Message));
            }
        }

        private void CreateModel()
        {
            // "My Picture" becomes "MyPicture", which names the folder, the model file and the
            // material.
            string objectName = imageModelData.Name.Replace(" ", "");
            string directoryPath = Path.Combine(tempDirectory, "Models", "Objects", objectName);
            string materialName = objectName + "Material";

            if (!Directory.Exists(directoryPath))
                Directory.CreateDirectory(directoryPath);

            ModelBuilder meshBuilder = new ModelBuilder(VertexFormat.Coloured);
            // The material points at ddsFilePath, so an image must have been loaded before this
            // runs.
            RenderCommandBuilder renderCommandBuilder = meshBuilder.CreateRenderCommandBuilder(materialName, ddsFilePath, Transparentcy.Opaque);

            // Half-extents: vertices run from -width to width, so the longer side spans 100 units.
            float length = 50;
            float width = length;
            float height = length;

            // Width and height come from the header of the stored DDS bytes.
            DDSurfaceDesc2 header = DDSFile.LoadHeader(imageModelData.ImageData);
            float aspect = (float)header.Width / (float)header.Height;

            // Example: 512x256 gives aspect 2, so height = (int)(50 / 2) = 25 and the quad is
            // 100x50; 300x200 gives 50 / 1.5 = 33.3, truncated to 33; a square image keeps 50 both
            // ways.
            if (aspect > 1)
                height = (int)((float)length / aspect);
            else if (aspect < 1)
                width = (int)((float)length * aspect);

            // All four corners lie at z = 0; the two 0/1 values follow the corners, (0,0) top-left
            // to (1,1) bottom-right, and the four 255s are the same for every corner.
            ColouredVertex topLeft = new ColouredVertex(-width, height, 0, 0, 0, 255, 255, 255, 255);
            ColouredVertex bottomLeft = new ColouredVertex(-width, -height, 0, 0, 1, 255, 255, 255, 255);
            ColouredVertex bottomRight = new ColouredVertex(width, -height, 0, 1, 1, 255, 255, 255, 255);
            ColouredVertex topRight = new ColouredVertex(width, height, 0, 1, 0, 255, 255, 255, 255);

            // Both triangles share the bottomLeft–topRight diagonal and run clockwise seen from
            // positive z, so they face the same way.
            renderCommandBuilder.AddTriangle(bottomLeft, topLeft, topRight);
            renderCommandBuilder.AddTriangle(bottomLeft, topRight, bottomRight);

            // Produces tempDirectory/Models/Objects/<name>/<name>.model, the path CreateObjectFile
            // rebuilds.
            meshBuilder.Build(Path.Combine(directoryPath, objectName + ".model"));
        }

        private void CreateObjectFile()
        {
            string objectName = imageModelData.Name.Replace(" ", "");

            // Relative path that, combined with tempDirectory and "Models" below, matches the file
            // CreateModel just wrote.
            string entryFilePath =  Path.Combine("Objects", objectName, objectName + ".model");
            // BMP bytes of the preview picture become the icon; Create is enabled only while a
            // preview exists.
            byte[] iconData = GetPreviewImageData();

            Directory.CreateDirectory(Path.Combine(tempDirectory, "Textures", "Thumbnails", "Objects"));
            string thumbnailLocation = Path.Combine(tempDirectory, "Textures", "Thumbnails", "Objects", objectName + ".dds");
            // The thumbnail is a byte copy of the stored DDS, not a resized version.
            CreateFromImageData(thumbnailLocation);

            // Output lands in the root's Objects folder, whose presence IsPathAThinkingWolrdsRoot
            // checked.
            string objectSaveFullPath = Path.Combine(Settings.Default.LastCreateLocation, "Objects", String.Format("{0}.compiledobject", objectName));
            List<string> renderCommandFilePaths = new List<string>();
            renderCommandFilePaths.Add(ddsFilePath);

            CompiledObjectFile compiledObjectFile = new CompiledObjectFile(
                imageModelData.Name,
                Path.Combine(tempDirectory, "Models", entryFilePath),
                renderCommandFilePaths,
                "",
                "",
                iconData,
                thumbnailLocation,
                "",
                new Dictionary<string, string>());

            // Problems go into errorReport, which the Create handler inspects with HasErrors
            // afterwards.
            compiledObjectFile.Save(errorReport, objectSaveFullPath);
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            string filePath = Settings.Default.LastImageLocation;

            // filePath goes in as the last-used location and comes back as the chosen file when
            // the dialog succeeds.
            if (FileBrowser.OpenBrowseForImageFile("", ref filePath))
            {
                IProgressReport progress = null;

                try
                {
                    // Five steps: three inside SetImageData and one after the preview refresh.
                    progress = ProgressTask.Start("Loading Image...", 5);

                    Settings.Default.LastImageLocation = filePath;

                    SetImageData(filePath, progress);

                    progress.UpdateStatus("Generating Preview...");

                    RefreshMain();

                    progress.Step();
                }
                finally
                {
                    progress.End();
                }
            }
        }

        private void buttonCreateModel_Click(object sender, EventArgs e)
        {
            // Clearing first means HasErrors later reflects only this run.
            errorReport.Clear();

            // The root is asked for again whenever the stored folder lacks any of the three
            // expected subfolders.
            bool invalidSettings = !IsPathAThinkingWolrdsRoot(Settings.Default.LastCreateLocation) || Settings.Default.LastCreateLocation == "";

            if (invalidSettings)
            {
                FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                folderBrowserDialog.SelectedPath = Settings.Default.LastCreateLocation;
                folderBrowserDialog.ShowNewFolderButton = false;
                folderBrowserDialog.Description = "Please select Thinking Worlds root directory";

                bool foundFolder = false;

                // Cancelling leaves without writing anything.
                if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
                    return;

                string path = folderBrowserDialog.SelectedPath;

                foundFolder = IsPathAThinkingWolrdsRoot(path);

                if (foundFolder)
                {
                    // Path.Combine works with or without this trailing separator.
                    Settings.Default.LastCreateLocation = path + Path.DirectorySeparatorChar;
                }
                else
                {
                    errorReport.AddError("Thinking Worlds root directory not found", "Directory must be a Thinking Worlds root directory");
                    return;
                }
            }

            IProgressReport progress = null;

            try
            {
                progress = ProgressTask.Start("Loading Image...", 5);

                // Order matters: CreateModel writes the .model file that CreateObjectFile
                // references.
                CreateModel();

                progress.Step();

                progress.UpdateStatus("Creating Object");

                CreateObjectFile();

                progress.Step();

                // The success note is added only when saving reported no errors.
                if (!errorReport.HasErrors())
                    errorReport.AddInfo("Success", String.Format("Image object model created at \"{0}\"", Settings.Default.LastCreateLocation));

                ValidateMenu();

                progress.Step();

                progress.End();
            }
            finally
            {
                progress.End();
            }
        }

        /// <summary>
        /// True when each dimension equals what MathsHelper.GetHighestPowTwo returns for it.
        /// </summary>
        private bool IsImagePowerTwoDimensions(Image image)
        {
            return MathsHelper.GetHighestPowTwo((uint)image.Width) == image.Width &&
                    MathsHelper.GetHighestPowTwo((uint)image.Height) == image.Height;
        }

        private bool AreImageDimensionsSixteenMultiple(Image image)
        {
            int sixteen = 16;
            // Float and integer division agree only when there is no remainder: 48/16 gives 3 both
            // ways, while 50/16 gives 3.125 against 3.
            return (float)image.Width / (float)sixteen == image.Width / sixteen &&
                    (float)image.Height / (float)sixteen == image.Height / sixteen;
        }

        private void SetupNewImageModel()
        {
            string imagePath = Settings.Default.LastCreateLocation;

            // ImageData starts null, so RefreshMain clears the preview and ValidateMain disables
            // Create.
            imageModelData = new ImageModelData(imagePath, "New");

            RefreshMain();
            ValidateMain();
            ValidateMenu();
        }

        private void SetPreviewImage(string filePath)
        {
            Image previewImage = null;

            // An empty path skips conversion and clears the preview.
            if (filePath.Length > 0)
                previewImage = ImageConverter.ConvertDDSToBitmap(filePath);

            if (previewImage == null)
            {
                pictureBoxPreview.Image = null;
                return;
            }


            // Both checks only warn; the image is still shown and used.
            if (!AreImageDimensionsSixteenMultiple(previewImage))
            {
                MessageBox.Show("The specified image dimensions are not a mulitple of 16, this may cause the image to be displayed incorrectly.", "Image dimensions recommended");
            }

            if (!IsImagePowerTwoDimensions(previewImage))
            {
                MessageBox.Show("The specified image dimensions are not power of 2, this may cause the image to be displayed incorrectly.", "Image dimensions recommended");
            }

            // Resetting to square first stops a previous image's shape from carrying over.
            pictureBoxPreview.Height = imagePreviewOriginalSize;
            pictureBoxPreview.Width = imagePreviewOriginalSize;

            float aspect = (float)previewImage.Width / (float)previewImage.Height;

            // Example: 512x256 keeps width 281 and sets height to (int)(281 / 2) = 140; 256x512
            // gives width 140.
            if (aspect > 1)
                pictureBoxPreview.Height = (int)((float)imagePreviewOriginalSize / aspect);
            else if (aspect < 1)
                pictureBoxPreview.Width = (int)((float)imagePreviewOriginalSize * aspect);

            pictureBoxPreview.Image = previewImage;
            pictureBoxPreview.SizeMode = PictureBoxSizeMode.StretchImage;
        }

        /// <summary>
        /// Encodes the current preview picture as BMP bytes for the object's icon.
        /// </summary>
        private byte[] GetPreviewImageData()
        {
            Image image = null;
            if (this.pictureBoxPreview.Image != null)
                image = this.pictureBoxPreview.Image;

            byte[] data;

            MemoryStream stream = new MemoryStream();

            image.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);

            data = stream.ToArray();

            stream.Close();

            return data;
        }

        private void SetImageData(string filePath, IProgressReport progress)
        {
            string extension = Path.GetExtension(filePath);

            // The comparison is exact, so ".DDS" or ".Dds" files also go through conversion.
            if (extension != ".dds")
            {
                // Fixed name, so each converted load overwrites the previous one.
                ddsFilePath = tempDirectory + "ddsImage.dds";

                ImageConverter.ConvertImage(filePath, ddsFilePath, ImageConverter.ImageFormat.DDS);
            }
            else
                ddsFilePath = filePath;

            progress.Step();

            // The bytes are kept in the model data; RefreshMain later writes them back out for the
            // preview.
            byte[] data = File.ReadAllBytes(ddsFilePath);

            imageModelData.ImageData = data;

            progress.Step();

            ValidateMenu();

            progress.Step();
        }

        private void CreateFromImageData(string location)
        {
            byte[] data;

            // With no image data nothing is written.
            if (imageModelData.ImageData != null)
            {
                data = imageModelData.ImageData;

                File.WriteAllBytes(location, data);
            }
        }

        /// <summary>
        /// True only when all three subfolders exist; an empty path turns them into paths relative
        /// to the current directory.
        /// </summary>
        private bool IsPathAThinkingWolrdsRoot(string filePath)
        {
            bool result = true;

            string objectsDirectory = Path.Combine(filePath, "Objects");
            string textureDirectory = Path.Combine(filePath, "Textures", "Thumbnails", "Objects");
            string modelDirectory = Path.Combine(filePath, "Models", "Objects");

            result &= Directory.Exists(textureDirectory);
            result &= Directory.Exists(modelDirectory);
            result &= Directory.Exists(objectsDirectory);

            return result;
        }

        private void RefreshMain()
        {
            if (imageModelData.ImageData != null)
            {
                // The preview is decoded from a fresh copy of the stored bytes, so it shows
                // exactly what will be packaged.
                string textureLocation = this.tempDirectory + "temp.dds";

                this.CreateFromImageData(textureLocation);

                this.SetPreviewImage(textureLocation);
            }
            else
            {
                SetPreviewImage("");
            }

            // Setting Text fires TextChanged, which writes the name back into imageModelData and
            // revalidates.
            textBoxName.Text = imageModelData.Name;

            ValidateMain();
        }

        private void ValidateMain()
        {
            // Create needs both model data and a preview picture; the panel only needs model data.
            bool enable = (imageModelData != null);

            enable &= (this.pictureBoxPreview.Image != null);

            buttonCreateModel.Enabled = enable;

            panelMain.Enabled = (imageModelData != null);
        }

        private void ValidateMenu()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: a File/Edit menu and a panel holding the name box, image group
        /// and Create button, in a window fixed at 324x476.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            menuStripMain = new MenuStrip();
            menuFile = new ToolStripMenuItem();
            menuNew = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            menuExit = new ToolStripMenuItem();
            eToolStripMenuItem = new ToolStripMenuItem();
            settingsToolStripMenuItem = new ToolStripMenuItem();
            buttonBrowse = new Button();
            pictureBoxPreview = new PictureBox();
            buttonCreateModel = new Button();
            panelMain = new Panel();
            groupBoxImage = new GroupBox();
            textBoxName = new TextBox();
            label1 = new Label();
            menuStripMain.SuspendLayout();
            ((ISupportInitialize)(pictureBoxPreview)).BeginInit();
            panelMain.SuspendLayout();
            groupBoxImage.SuspendLayout();
            SuspendLayout();
            // 
            // menuStripMain
            // 
            menuStripMain.Items.AddRange(new ToolStripItem[] {
            menuFile,
            eToolStripMenuItem});
            menuStripMain.Location = new System.Drawing.Point(0, 0);
            menuStripMain.Name = "menuStripMain";
            menuStripMain.Size = new System.Drawing.Size(318, 24);
            menuStripMain.TabIndex = 0;
            menuStripMain.Text = "menu";
            // 
            // menuFile
            // 
            menuFile.DropDownItems.AddRange(new ToolStripItem[] {
            menuNew,
            toolStripSeparator1,
            menuExit});
            menuFile.Name = "menuFile";
            menuFile.Size = new System.Drawing.Size(35, 20);
            menuFile.Text = "File";
            // 
            // menuNew
            // 
            menuNew.Name = "menuNew";
            menuNew.Size = new System.Drawing.Size(106, 22);
            menuNew.Text = "New";
            menuNew.Click += new EventHandler(menuNew_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(103, 6);
            // 
            // menuExit
            // 
            menuExit.Name = "menuExit";
            menuExit.Size = new System.Drawing.Size(106, 22);
            menuExit.Text = "Exit";
            menuExit.Click += new EventHandler(menuExit_Click);
            // 
            // eToolStripMenuItem
            // 
            eToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            settingsToolStripMenuItem});
            eToolStripMenuItem.Name = "eToolStripMenuItem";
            eToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            eToolStripMenuItem.Text = "Edit";
            // 
            // settingsToolStripMenuItem
            // 
            settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            settingsToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            settingsToolStripMenuItem.Text = "Settings...";
            settingsToolStripMenuItem.Click += new EventHandler(settingsToolStripMenuItem_Click);
            // 
            // buttonBrowse
            // 
            buttonBrowse.Location = new System.Drawing.Point(212, 306);
            buttonBrowse.Name = "buttonBrowse";
            buttonBrowse.Size = new System.Drawing.Size(75, 23);
            buttonBrowse.TabIndex = 1;
            buttonBrowse.Text = "Change...";
            buttonBrowse.UseVisualStyleBackColor = true;
            buttonBrowse.Click += new EventHandler(buttonBrowse_Click);
            // 
            // pictureBoxPreview
            // 
            pictureBoxPreview.BorderStyle = BorderStyle.FixedSingle;
            pictureBoxPreview.Location = new System.Drawing.Point(6, 19);
            pictureBoxPreview.Name = "pictureBoxPreview";
            pictureBoxPreview.Size = new System.Drawing.Size(281, 281);
            pictureBoxPreview.TabIndex = 3;
            pictureBoxPreview.TabStop = false;
            // 
            // buttonCreateModel
            // 
            buttonCreateModel.Location = new System.Drawing.Point(227, 388);
            buttonCreateModel.Name = "buttonCreateModel";
            buttonCreateModel.Size = new System.Drawing.Size(75, 23);
            buttonCreateModel.TabIndex = 4;
            buttonCreateModel.Text = "Create";
            buttonCreateModel.UseVisualStyleBackColor = true;
            buttonCreateModel.Click += new EventHandler(buttonCreateModel_Click);
            // 
            // panelMain
            // 
            panelMain.Controls.Add(groupBoxImage);
            panelMain.Controls.Add(textBoxName);
            panelMain.Controls.Add(label1);
            panelMain.Controls.Add(buttonCreateModel);
            panelMain.Enabled = false;
            panelMain.Location = new System.Drawing.Point(0, 24);
            panelMain.Name = "panelMain";
            panelMain.Size = new System.Drawing.Size(316, 418);
            panelMain.TabIndex = 5;
            // 
            // groupBoxImage
            // 
            groupBoxImage.Controls.Add(pictureBoxPreview);
            groupBoxImage.Controls.Add(buttonBrowse);
            groupBoxImage.Location = new System.Drawing.Point(15, 45);
            groupBoxImage.Name = "groupBoxImage";
            groupBoxImage.Size = new System.Drawing.Size(293, 337);
            groupBoxImage.TabIndex = 7;
            groupBoxImage.TabStop = false;
            groupBoxImage.Text = "Image";
            // 
            // textBoxName
            // 
            textBoxName.Location = new System.Drawing.Point(56, 19);
            textBoxName.Name = "textBoxName";
            textBoxName.Size = new System.Drawing.Size(252, 20);
            textBoxName.TabIndex = 6;
            textBoxName.TextChanged += new EventHandler(textBoxName_TextChanged);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 22);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(38, 13);
            label1.TabIndex = 5;
            label1.Text = "Name:";
            // 
            // MainForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(318, 444);
            Controls.Add(panelMain);
            Controls.Add(menuStripMain);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = menuStripMain;
            MaximumSize = new System.Drawing.Size(324, 476);
            MinimumSize = new System.Drawing.Size(324, 476);
            Name = "MainForm";
            Text = "Image Model Builder";
            Load += new EventHandler(this.MainForm_Load);
            FormClosed += new FormClosedEventHandler(this.MainForm_FormClosed);
            menuStripMain.ResumeLayout(false);
            menuStripMain.PerformLayout();
            ((ISupportInitialize)(pictureBoxPreview)).EndInit();
            panelMain.ResumeLayout(false);
            panelMain.PerformLayout();
            groupBoxImage.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
