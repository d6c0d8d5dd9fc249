/*
 * Runs the main window of a billboard editor, which holds one billboard as a name, description,
 * thumbnail path, frame bank and animations bank. Menu items and buttons call private methods, and
 * edits made in the child dialogs replace the bank fields before UpdateCountLabels and
 * ValidateForm refresh the count label and the Compile menu. CompileBillboard turns each frame
 * image into a DDS texture and material, maps animations onto those materials and saves a
 * .compiledbillboard file under the ATRoot setting. LoadBillboard goes the other way and rebuilds
 * both banks from a compiled file. The Load handler calls CreateNewBillboard, so the banks are
 * non-null before any other handler runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dratavex.Error;
using Dratavex.Progress;
using Dratavex.Textures;
using Microsoft.Win32;
using Dratavex.Materials;
using BillboardCreator.Properties;
using Dratavex.IO;

namespace BillboardCreator
{
    public class MainForm : Form
    {
        /// <summary>
        /// Set by every edit, by a new billboard, and by a successful compile (which clears it);
        /// only the Exit menu item reads it.
        /// </summary>
        bool dirty = false;

        /// <summary>
        /// Replaced on each compile or load; the success message in CompileBillboard reads its Name
        /// after the try block.
        /// </summary>
        CompiledBillboardFile billboardFile = null;
        /// <summary>
        /// Both banks are replaced wholesale by dialog results and cleared in place by
        /// LoadBillboard; other methods index into them without null checks.
        /// </summary>
        AnimationsBank animationsBank = null;
        FrameBank frameBank = null;
        IReport errorReport;

        public MainForm()
        {
            InitializeComponent();

            // Compile messages are collected here and shown in the report window.
            errorReport = ReportFactory.CreateReportForm();
        }

        /// <summary>
        /// When the ATRoot setting is empty or names a folder that does not exist, the install path
        /// is read from the registry; the key is opened for reading only.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            if(string.IsNullOrEmpty(Settings.Default.ATRoot) || !Directory.Exists(Settings.Default.ATRoot))
            {
                var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DalsaLio\ThinkingWorlds",
                        RegistryKeyPermissionCheck.ReadSubTree,
                        System.Security.AccessControl.RegistryRights.ExecuteKey);
                if (key != null)
                {
                    string installPath = "";
                    // Enumerating the value names first means GetValue is only called when an
                    // "install" value exists.
                    var names = key.GetValueNames();
                    foreach(var name in names)
                    {
                        if (name == "install")
                            installPath = (string)key.GetValue("install");
                    }
                    if (installPath != null)
                        Settings.Default.ATRoot = installPath;
                }
            }

            // Creating the default billboard here is what gives the bank fields their first
            // non-null values.
            CreateNewBillboard();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Persists LastTextureDir, LastAssetDir and any ATRoot found at load.
            Settings.Default.Save();
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateNewBillboard();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenBillboard();
        }

        private void compileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CompileBillboard();
        }

        private void compileToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CompileToBillboard();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(dirty)
            {
                var result = MessageBox.Show(
                    "There are unsaved changes, are you sure you want to exit?",
                    "Lose unsaved changes?",
                    MessageBoxButtons.YesNo);

                if (result == DialogResult.Yes)
                    Application.Exit();
            }
            else
                Application.Exit();
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (SettingsForm sf = new SettingsForm())
                sf.ShowDialog();
        }

        private void buttonCreate_Click(object sender, EventArgs e)
        {

        }

        private void buttonAnimations_Click(object sender, EventArgs e)
        {
            // The dialog works on the current banks and may return new ones; they are taken only
            // on OK, but the count label and the Compile menu are refreshed either way.
            using (AnimationsForm af = new AnimationsForm(animationsBank, frameBank))
            {
                if (af.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    animationsBank = af.AnimationsBank;
                    frameBank = af.FrameBank;
                    dirty = true;
                }
            }

            UpdateCountLabels();
            ValidateForm();
        }

        /// <summary>
        /// The button for this handler sits in a panel the designer hides. Removing frames here can
        /// leave animations pointing at missing frame IDs, and ValidateForm then disables Compile.
        /// </summary>
        private void buttonFrameBank_Click(object sender, EventArgs e)
        {
            using (FrameBankForm ff = new FrameBankForm(frameBank,
                FrameBankForm.FormMode.Browse))
            {
                if (ff.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    frameBank = ff.FrameBank;
                    dirty = true;
                }
            }

            UpdateCountLabels();
            ValidateForm();
        }

        private void buttonThumbnail_Click(object sender, EventArgs e)
        {
            string path = "";

            // Returns false on cancel, leaving the thumbnail, LastTextureDir and dirty unchanged.
            if(Dratavex.IO.FileBrowser.OpenBrowseForThumbnailFile(
                Settings.Default.LastTextureDir, ref path))
            {
                Settings.Default.LastTextureDir = Path.GetDirectoryName(path);
                textBoxThumbnail.Text = path;
                // Moving the caret to the end keeps the file name, not the start of a long path,
                // in view in the read-only box.
                textBoxThumbnail.SelectionStart = path.Length;
                pictureBoxPreview.ImageLocation = path;
                dirty = true;
            }

            ValidateForm();
        }

        /// <summary>
        /// Resets the form to a default billboard whose thumbnail comes from data\AssetCompilation
        /// beside the executable. The empty banks fail ValidateAnimations, so Compile starts
        /// disabled.
        /// </summary>
        void CreateNewBillboard()
        {
            string searchPath = "";

            while (true)
            {
                searchPath = Path.Combine(Application.StartupPath, "data", "AssetCompilation");

                textBoxName.Text = "NewBillboard";
                textBoxDescription.Text = "Description of your new billboard.";

                textBoxThumbnail.Text = Path.Combine(searchPath, "DefaultBillboardThumbnail.png");
                pictureBoxPreview.ImageLocation = textBoxThumbnail.Text;

                animationsBank = new AnimationsBank();
                frameBank = new FrameBank();

                dirty = true;
                UpdateCountLabels();
                ValidateForm();

                break;
            }
        }

        void CompileToBillboard()
        {
            string path = "";

            while (true)
            {
                // On cancel the loop ends and LastAssetDir keeps its old value.
                if (!Dratavex.IO.FileBrowser.SaveBrowseForBillboardFile(Settings.Default.LastAssetDir, ref path))
                    break;

                Settings.Default.LastAssetDir = Path.GetDirectoryName(path);

                break;
            }
        }

        /// <summary>
        /// Produces the billboard file in order: materials from frames, animations from the
        /// materials, the material script, then the saved file and temp cleanup. It is only
        /// reachable while ValidateForm has Compile enabled, so every animation frame's FrameID is
        /// a frame bank key.
        /// </summary>
        void CompileBillboard()
        {
            int numSteps = 0;
            bool noErrors = true;

            // One progress step per frame and per animation, plus one after saving and one for
            // temp cleanup; for example 3 frames and 2 animations give 3 + 2 + 2 = 7 steps.
            numSteps = frameBank.Frames.Count;
            numSteps += animationsBank.Animations.Count;
            numSteps += 2;

            // Earlier messages are cleared and automatic showing is held off, so messages collect
            // silently and are shown together at the end.
            errorReport.Clear();
            errorReport.AutoShowOnNewMessage(false);

            // The finally block below always ends this progress task, even when an exception
            // leaves the method.
            IProgressReport progress = ProgressTask.Start("Compiling Billboard", numSteps);
            try
            {
                List<string> tempFiles = new List<string>();
                billboardFile = new CompiledBillboardFile(textBoxName.Text, textBoxDescription.Text);
                // The thumbnail setter copies the image's bytes, so the image is disposed at once
                // and leaves its file free to be written again.
                if (File.Exists(pictureBoxPreview.ImageLocation))
                    using (Image thumbnail = Image.FromFile(pictureBoxPreview.ImageLocation))
                        billboardFile.ThumbnailImage = thumbnail;

                Dictionary<Guid, Material> materialBank = new Dictionary<Guid, Material>();

                progress.UpdateStatus("Creating materials");

                // Relative to the current working directory; the folder is named after the new
                // file's AssetGuid so each compile writes into its own folder.
                string searchPath = Path.Combine("Textures", "Billboards",
                    billboardFile.AssetGuid.ToString());

                if (!Directory.Exists(searchPath))
                    Directory.CreateDirectory(searchPath);

                // mc is the count of materials made so far; the file name uses mc + 1 before the
                // ++mc below, so file and material share one number. For the first frame, mc = 0
                // gives Material1.dds and the name Material1, and mc becomes 1.
                int mc = 0;
                foreach(var frames in frameBank.Frames)
                {
                    string name = Path.GetFileName(frames.Value.ImagePath);
                    string ext = Path.GetExtension(name);
                    ext = ext.ToLower();
                    if(ext != ".dds")
                    {
                        progress.UpdateStatus(string.Format("Creating materials: Converting image to dds \"{0}\"", name));
                        // The converted file is named after the frame's material, so two frames
                        // whose images share a base name do not write to the same file.
                        name = string.Format("Material{0}.dds", mc + 1);

                        name = Path.Combine(searchPath, name);
                        Dratavex.Textures.ImageConverter.ConvertImage(frames.Value.ImagePath, name, Dratavex.Textures.ImageConverter.ImageFormat.DDS);
                    }
                    else
                    {
                        // DDS images are copied rather than converted, and are still renamed to
                        // the numbered material file; overwrite is allowed if it already exists.
                        progress.UpdateStatus(string.Format("Creating materials: Copying image \"{0}\"", name));
                        name = Path.Combine(searchPath, string.Format("Material{0}.dds", mc + 1));
                        File.Copy(frames.Value.ImagePath, name, true);
                    }

                    progress.UpdateStatus("Creating materials");

                    // Every converted or copied texture is listed so it can be deleted after the
                    // billboard is saved.
                    tempFiles.Add(name);

                    Texture tex = new Texture();
                    tex.Guid = Guid.NewGuid();
                    // The texture's name is the relative path of the numbered DDS file just
                    // written.
                    tex.Name = name;

                    Material mat = new Material();
                    mat.Subclass = "BillboardAlpha";
                    mat.Name = string.Format("Material{0}", ++mc);
                    mat.TextureMap.Value = tex;

                    // Keyed by the frame bank key, so each frame gets its own material and the
                    // animation loop can look materials up by FrameID.
                    materialBank.Add(frames.Key, mat);

                    progress.Step();
                }

                progress.UpdateStatus("Creating animations");

                // Add the animations bank to the billboardFile
                foreach (var kvp in animationsBank.Animations)
                {
                    Animation anim = kvp.Value;
                    progress.UpdateStatus(string.Format("Creating animation \"{0}\"", anim.Name));

                    CompiledBillboardFile.BillboardAnimation cAnim = billboardFile.CreateAnimation(anim.Name);

                    int f = 0;
                    foreach (Animation.AnimationFrame aFrame in anim.Frames)
                    {
                        // Frames are named from the animation name and a 1-based count, e.g. an
                        // animation "Walk" with two frames gives Walk_Frame1 and Walk_Frame2.
                        cAnim.AddFrame(string.Format("{0}_Frame{1}",anim.Name,++f),
                            materialBank[aFrame.FrameID],
                            aFrame.Length);
                    }

                    progress.Step();
                }

                string materialScriptPath = string.Format("BillboardsMaterial.mtrl", billboardFile.Name);
                // Runs after both loops, so billboardFile already holds every material and
                // animation when the script is built; the script is then registered under a fresh
                // Guid.
                MaterialDefinitionPublisher.BuildBillboardMaterialScript(
                    billboardFile,
                    materialScriptPath,
                    true);
                billboardFile.SetBillboardMaterialScript(Guid.NewGuid(), materialScriptPath);

                // Save the batch file
                try
                {
                    string assetToolPath = Path.Combine(Settings.Default.ATRoot, "Billboards");
                    if (!Directory.Exists(assetToolPath))
                        Directory.CreateDirectory(assetToolPath);

                    // Saving to a .tmp file first and copying it over the output afterwards means
                    // an existing .compiledbillboard is replaced only once Save has returned.
                    string tempPath = Path.Combine(assetToolPath, billboardFile.Name + ".tmp");

                    billboardFile.Save(errorReport, tempPath);

                    string outPath = Path.Combine(assetToolPath,
                        billboardFile.Name + ".compiledbillboard");

                    File.Copy(tempPath, outPath, true);
                    File.Delete(tempPath);

                    progress.Step();
                    // dirty is cleared only on this path; a serialization failure leaves it set
                    // and skips this progress step.
                    dirty = false;
                }
                catch (System.Runtime.Serialization.SerializationException ser)
                {
                    errorReport.AddError("Error compiling billboard", ser.Message);
                    noErrors = false;
                }

                progress.Step("Deleting temp files");

                // Only the texture files are removed; the per-asset folder under
                // Textures\Billboards stays. A failed delete is a warning, but it still suppresses
                // the success message.
                foreach (var tempFile in tempFiles)
                    try { File.Delete(tempFile); }
                    catch (IOException ioe)
                    {
                        errorReport.AddWarning("Failed to delete temp file",
                            string.Format("Failed to delete temp file \"{0}\"", tempFile));
                        noErrors = false;
                    }
            }
            finally
            {
                progress.End();
            }



            if (noErrors)
            {
                // Rebuilds the same output path as the save block, so ATRoot must not change
                // between the two.
                string assetToolPath = Path.Combine(((Settings)Settings.Default).ATRoot, "Billboards");
                string outPath = Path.Combine(assetToolPath,
                    billboardFile.Name + ".compiledbillboard");
                errorReport.AddInfo("Billboard compiled successfully", string.Format("File saved to {0}", outPath));
            }
            
            // Showing only if messages exist means an empty report does not open a window.
            errorReport.AutoShowOnNewMessage(true);
            errorReport.ShowIfNotEmpty();
        }

        /// <summary>
        /// Cancelling the dialog changes nothing. After a load, Compile is enabled directly,
        /// without running ValidateAnimations.
        /// </summary>
        private void OpenBillboard()
        {
            string path = "";

            while(true)
            {
                if (!FileBrowser.OpenBrowseForBillboardFile(Settings.Default.LastAssetDir, ref path))
                    break;

                Settings.Default.LastAssetDir = Path.GetDirectoryName(path);

                LoadBillboard(path);
                dirty = false;
                compileToolStripMenuItem.Enabled = true;

                break;
            }
        }

        void LoadBillboard(string filePath)
        {
            // The banks are emptied in place rather than replaced, so the rebuilt frames and
            // animations go into the same objects.
            frameBank.Clear();
            animationsBank.Animations.Clear();

            // Textures and models are extracted to folders relative to the current working
            // directory.
            string texPath = Path.Combine("Textures", "Billboards");
            string modelPath = Path.Combine("Models", "Billboards");
            billboardFile = (CompiledBillboardFile)CompiledBillboardFile.LoadHeader(filePath);
            billboardFile.Extract(texPath, modelPath);
            textBoxName.Text = billboardFile.Name;
            textBoxDescription.Text = billboardFile.Description;

            // The thumbnail bytes are written to a fixed file in the working directory and loaded
            // synchronously into the preview, so each load overwrites the previous one.
            string thumbnailName = "Thumbnail.tmp";
            File.WriteAllBytes(thumbnailName, billboardFile.ThumbnailData);
            
            textBoxThumbnail.Text = thumbnailName;
            pictureBoxPreview.Load(thumbnailName);

            // Maps each material's position in billboardFile.Materials to the ID of the frame
            // created from its texture; compiled animation frames refer to materials by that
            // index.
            var materialBank = new Dictionary<int, Guid>();
            int materialIndex = 0;
            foreach(Material mat in billboardFile.Materials)
            {
                string texName = mat.TextureMap.Value.Name;
                var theFrame = (FrameBankFrame)frameBank.AddFrame(texName);
                // For example, the third material (index 2) becomes a new frame, and any animation
                // frame with MaterialIndex 2 is given that frame's ID.
                materialBank.Add(materialIndex,
                    theFrame.ID);

                materialIndex++;
            }

            foreach (CompiledBillboardFile.BillboardAnimation batchAnim in billboardFile.Animations)
            {
                var anim = new Animation(batchAnim.Name);
                animationsBank.AddAnimation(anim);

                foreach (var frame in batchAnim.Frames)
                {
                    // An index with no material throws KeyNotFoundException.
                    anim.AddFrame(materialBank[frame.MaterialIndex], frame.Time);
                }
            }

            UpdateCountLabels();
        }

        private void UpdateCountLabels()
        {
            labelAnimationCount.Text = string.Format("{0} Animations, {1} Frames",
                animationsBank.Animations.Count,
                frameBank.Frames.Count);

            // Says "Add" when there are no animations and "Edit" otherwise.
            buttonAnimations.Text = "Edit animations";
            if (animationsBank.Animations.Count == 0)
                buttonAnimations.Text = "Add animations";
        }

        /// <summary>
        /// Compile needs at least one animation, at least one frame, and every animation frame
        /// pointing at an existing frame ID; an animation with no frames passes.
        /// </summary>
        private bool ValidateAnimations()
        {
            if (animationsBank.Animations.Count == 0)
                return false;

            if (frameBank.Frames.Count == 0)
                return false;

            foreach(var anims in animationsBank.Animations)
            {
                Animation anim = anims.Value;
                foreach(var animFrame in anim.Frames)
                {
                    if(!frameBank.Frames.ContainsKey(animFrame.FrameID))
                        return false;
                }
            }

            return true;
        }

        private void ValidateForm()
        {
            // The result gates the Compile menu item; callers run it after every change to the
            // banks or thumbnail.
            bool success = ValidateAnimations();
            compileToolStripMenuItem.Enabled = success;
        }

        /// <summary>
        /// base.Dispose also releases the child controls added to this form.
        /// </summary>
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
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorOpenCompile = new System.Windows.Forms.ToolStripSeparator();
            this.compileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.compileToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorCompileExit = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.groupBoxThumbnail = new System.Windows.Forms.GroupBox();
            this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
            this.textBoxThumbnail = new System.Windows.Forms.TextBox();
            this.buttonThumbnail = new System.Windows.Forms.Button();
            this.buttonAnimations = new System.Windows.Forms.Button();
            this.buttonFrameBank = new System.Windows.Forms.Button();
            this.labelFrames = new System.Windows.Forms.Label();
            this.labelAnimations = new System.Windows.Forms.Label();
            this.labelAnimationCount = new System.Windows.Forms.Label();
            this.panelNotVisible = new System.Windows.Forms.Panel();
            this.groupBoxDetails = new Dratavex.Theme.GroupBox();
            this.menuStripMain.SuspendLayout();
            this.groupBoxThumbnail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).BeginInit();
            this.panelNotVisible.SuspendLayout();
            this.groupBoxDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStripMain
            // 
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem});
            this.menuStripMain.Location = new System.Drawing.Point(0, 0);
            this.menuStripMain.Name = "menuStripMain";
            this.menuStripMain.Size = new System.Drawing.Size(550, 24);
            this.menuStripMain.TabIndex = 0;
            this.menuStripMain.Text = "Main";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.toolStripSeparatorOpenCompile,
            this.compileToolStripMenuItem,
            this.compileToToolStripMenuItem,
            this.toolStripSeparatorCompileExit,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.newToolStripMenuItem.Text = "New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.openToolStripMenuItem.Text = "Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripSeparatorOpenCompile
            // 
            this.toolStripSeparatorOpenCompile.Name = "toolStripSeparatorOpenCompile";
            this.toolStripSeparatorOpenCompile.Size = new System.Drawing.Size(149, 6);
            // 
            // compileToolStripMenuItem
            // 
            this.compileToolStripMenuItem.Name = "compileToolStripMenuItem";
            this.compileToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.compileToolStripMenuItem.Text = "Compile...";
            this.compileToolStripMenuItem.Click += new System.EventHandler(this.compileToolStripMenuItem_Click);
            // 
            // compileToToolStripMenuItem
            // 
            this.compileToToolStripMenuItem.Name = "compileToToolStripMenuItem";
            this.compileToToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.compileToToolStripMenuItem.Text = "Compile to...";
            this.compileToToolStripMenuItem.Visible = false;
            this.compileToToolStripMenuItem.Click += new System.EventHandler(this.compileToToolStripMenuItem_Click);
            // 
            // toolStripSeparatorCompileExit
            // 
            this.toolStripSeparatorCompileExit.Name = "toolStripSeparatorCompileExit";
            this.toolStripSeparatorCompileExit.Size = new System.Drawing.Size(149, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.settingsToolStripMenuItem.Text = "Settings...";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(100, 19);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(222, 20);
            this.textBoxName.TabIndex = 1;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(16, 22);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(38, 13);
            this.labelName.TabIndex = 2;
            this.labelName.Text = "Name:";
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(16, 48);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(63, 13);
            this.labelDescription.TabIndex = 5;
            this.labelDescription.Text = "Description:";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(100, 45);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(222, 106);
            this.textBoxDescription.TabIndex = 4;
            // 
            // groupBoxThumbnail
            // 
            this.groupBoxThumbnail.Controls.Add(this.pictureBoxPreview);
            this.groupBoxThumbnail.Controls.Add(this.textBoxThumbnail);
            this.groupBoxThumbnail.Controls.Add(this.buttonThumbnail);
            this.groupBoxThumbnail.Location = new System.Drawing.Point(339, 27);
            this.groupBoxThumbnail.Name = "groupBoxThumbnail";
            this.groupBoxThumbnail.Size = new System.Drawing.Size(211, 242);
            this.groupBoxThumbnail.TabIndex = 6;
            this.groupBoxThumbnail.TabStop = false;
            this.groupBoxThumbnail.Text = "Thumbnail Preview";
            // 
            // pictureBoxPreview
            // 
            this.pictureBoxPreview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxPreview.Location = new System.Drawing.Point(6, 73);
            this.pictureBoxPreview.Name = "pictureBoxPreview";
            this.pictureBoxPreview.Size = new System.Drawing.Size(199, 160);
            this.pictureBoxPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxPreview.TabIndex = 7;
            this.pictureBoxPreview.TabStop = false;
            // 
            // textBoxThumbnail
            // 
            this.textBoxThumbnail.Location = new System.Drawing.Point(6, 19);
            this.textBoxThumbnail.Name = "textBoxThumbnail";
            this.textBoxThumbnail.ReadOnly = true;
            this.textBoxThumbnail.Size = new System.Drawing.Size(196, 20);
            this.textBoxThumbnail.TabIndex = 11;
            // 
            // buttonThumbnail
            // 
            this.buttonThumbnail.Location = new System.Drawing.Point(127, 44);
            this.buttonThumbnail.Name = "buttonThumbnail";
            this.buttonThumbnail.Size = new System.Drawing.Size(75, 23);
            this.buttonThumbnail.TabIndex = 13;
            this.buttonThumbnail.Text = "Browse...";
            this.buttonThumbnail.UseVisualStyleBackColor = true;
            this.buttonThumbnail.Click += new System.EventHandler(this.buttonThumbnail_Click);
            // 
            // buttonAnimations
            // 
            this.buttonAnimations.Location = new System.Drawing.Point(100, 157);
            this.buttonAnimations.Name = "buttonAnimations";
            this.buttonAnimations.Size = new System.Drawing.Size(95, 23);
            this.buttonAnimations.TabIndex = 7;
            this.buttonAnimations.Text = "Edit Animations";
            this.buttonAnimations.UseVisualStyleBackColor = true;
            this.buttonAnimations.Click += new System.EventHandler(this.buttonAnimations_Click);
            // 
            // buttonFrameBank
            // 
            this.buttonFrameBank.Location = new System.Drawing.Point(86, 11);
            this.buttonFrameBank.Name = "buttonFrameBank";
            this.buttonFrameBank.Size = new System.Drawing.Size(95, 23);
            this.buttonFrameBank.TabIndex = 8;
            this.buttonFrameBank.Text = "Edit Frames";
            this.buttonFrameBank.UseVisualStyleBackColor = true;
            this.buttonFrameBank.Click += new System.EventHandler(this.buttonFrameBank_Click);
            // 
            // labelFrames
            // 
            this.labelFrames.AutoSize = true;
            this.labelFrames.Location = new System.Drawing.Point(14, 16);
            this.labelFrames.Name = "labelFrames";
            this.labelFrames.Size = new System.Drawing.Size(66, 13);
            this.labelFrames.TabIndex = 9;
            this.labelFrames.Text = "Frame bank:";
            // 
            // labelAnimations
            // 
            this.labelAnimations.AutoSize = true;
            this.labelAnimations.Location = new System.Drawing.Point(18, 157);
            this.labelAnimations.Name = "labelAnimations";
            this.labelAnimations.Size = new System.Drawing.Size(61, 13);
            this.labelAnimations.TabIndex = 10;
            this.labelAnimations.Text = "Animations:";
            // 
            // labelAnimationCount
            // 
            this.labelAnimationCount.AutoSize = true;
            this.labelAnimationCount.Location = new System.Drawing.Point(102, 183);
            this.labelAnimationCount.Name = "labelAnimationCount";
            this.labelAnimationCount.Size = new System.Drawing.Size(58, 13);
            this.labelAnimationCount.TabIndex = 15;
            this.labelAnimationCount.Text = "Animations";
            // 
            // panelNotVisible
            // 
            this.panelNotVisible.Controls.Add(this.labelFrames);
            this.panelNotVisible.Controls.Add(this.buttonFrameBank);
            this.panelNotVisible.Location = new System.Drawing.Point(24, 266);
            this.panelNotVisible.Name = "panelNotVisible";
            this.panelNotVisible.Size = new System.Drawing.Size(441, 77);
            this.panelNotVisible.TabIndex = 16;
            this.panelNotVisible.Visible = false;
            // 
            // groupBoxDetails
            // 
            this.groupBoxDetails.Controls.Add(this.labelName);
            this.groupBoxDetails.Controls.Add(this.textBoxName);
            this.groupBoxDetails.Controls.Add(this.labelAnimationCount);
            this.groupBoxDetails.Controls.Add(this.textBoxDescription);
            this.groupBoxDetails.Controls.Add(this.labelAnimations);
            this.groupBoxDetails.Controls.Add(this.labelDescription);
            this.groupBoxDetails.Controls.Add(this.buttonAnimations);
            this.groupBoxDetails.Location = new System.Drawing.Point(5, 27);
            this.groupBoxDetails.Name = "groupBoxDetails";
            this.groupBoxDetails.Size = new System.Drawing.Size(328, 233);
            this.groupBoxDetails.TabIndex = 17;
            this.groupBoxDetails.TabStop = false;
            this.groupBoxDetails.Text = "Details";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(550, 326);
            this.Controls.Add(this.groupBoxDetails);
            this.Controls.Add(this.panelNotVisible);
            this.Controls.Add(this.groupBoxThumbnail);
            this.Controls.Add(this.menuStripMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "Billboard Creator";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.groupBoxThumbnail.ResumeLayout(false);
            this.groupBoxThumbnail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).EndInit();
            this.panelNotVisible.ResumeLayout(false);
            this.panelNotVisible.PerformLayout();
            this.groupBoxDetails.ResumeLayout(false);
            this.groupBoxDetails.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStripMain;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem compileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorOpenCompile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorCompileExit;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.GroupBox groupBoxThumbnail;
        private System.Windows.Forms.PictureBox pictureBoxPreview;
        private System.Windows.Forms.Button buttonAnimations;
        private System.Windows.Forms.Button buttonFrameBank;
        private System.Windows.Forms.Label labelFrames;
        private System.Windows.Forms.Label labelAnimations;
        private System.Windows.Forms.TextBox textBoxThumbnail;
        private System.Windows.Forms.Button buttonThumbnail;
        private System.Windows.Forms.Label labelAnimationCount;
        private System.Windows.Forms.Panel panelNotVisible;
        private System.Windows.Forms.ToolStripMenuItem compileToToolStripMenuItem;
        private Dratavex.Theme.GroupBox groupBoxDetails;
    }
}
