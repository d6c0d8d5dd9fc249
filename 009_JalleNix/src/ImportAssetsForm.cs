/*
 * Runs a dialog that gathers compiled asset files and asset packages, lists them, and copies them
 * into typed folders under the application's startup directory. OnAddAssets reads only the header
 * of each picked file into the assets dictionary, keyed by asset GUID, and adds a list row whose
 * Tag holds that GUID, so rows and dictionary entries stay paired. OnImport copies every loose
 * entry through ImportAsset and SafeCopyFile, then loads each package once and extracts its
 * entries, asking before it replaces existing files. Failed GUIDs turn their rows red and messages
 * collect in errorReport. The Load handler must run first, because it creates the report and the
 * dictionary that the other handlers use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dratavex.Asset;
using Dratavex.Error;
using Dratavex.IO;
using Dratavex.Progress;

namespace JalleNix
{
	public class ImportAssetsForm : Dratavex.Theme.Form
	{
		/// <summary>
		/// Pairs a loose compiled file's path with its header; only the header is read when the
		/// file is added, and the file itself is copied from FilePath at import time.
		/// </summary>
		private struct ObjectData
		{
			public string FilePath;
			public CompiledObjectFile Header;

			public ObjectData(string filePath, CompiledObjectFile header)
			{
				FilePath = filePath;
				Header = header;
			}
		}

		private struct BillboardData
		{
			public string FilePath;
			public CompiledBillboardFile Header;

			public BillboardData(string filePath, CompiledBillboardFile header)
			{
				FilePath = filePath;
				Header = header;
			}
		}

		private struct CharacterData
		{
			public string FilePath;
			public CompiledCharacterFile Header;

			public CharacterData(string filePath, CompiledCharacterFile header)
			{
				FilePath = filePath;
				Header = header;
			}
		}

		private struct EnvironmentData
		{
			public string FilePath;
			public CompiledEnvironmentFile Header;

			public EnvironmentData(string filePath, CompiledEnvironmentFile header)
			{
				FilePath = filePath;
				Header = header;
			}
		}

		/// <summary>
		/// Refers to one entry inside an asset package; entries added from one package file share
		/// the same AssetPackageFile object, which OnImport uses to group them.
		/// </summary>
		private struct AssetPackageData
		{
			public AssetPackageFile AssetPackage;
			public Guid AssetGuid;
			public AssetHeader Header;

			public AssetPackageData(AssetPackageFile assetPackage, Guid assetGuid)
			{
				AssetPackage = assetPackage;
				AssetGuid = assetGuid;
				// Caches the entry's header from the package's header table; the GUID must be a
				// key of AssetHeaders or this lookup throws.
				Header = AssetPackage.AssetHeaders[AssetGuid];
			}
		}

		private IContainer components;

		private Dratavex.Theme.Button buttonAddAssets;

		private ListView listViewAssets;

		private ColumnHeader columnHeader1;

		private ColumnHeader columnHeader2;

		private Dratavex.Theme.Panel page1;

		private Dratavex.Theme.GroupBox groupBoxThumbnail;

		private PictureBox pictureBoxThumbnail;

		private Dratavex.Theme.GroupBox groupBoxDescription;

		private Dratavex.Theme.TextBox textBoxDescription;

		private Dratavex.Theme.Button buttonImport;

		private Dratavex.Theme.Button buttonRemoveAsset;

		private Dratavex.Theme.Button buttonDone;
		private ColumnHeader columnHeader3;
		private Dratavex.Theme.Button buttonSelectAll;
		private Dratavex.Theme.Button buttonSelectNotImported;
		private Dratavex.Theme.Button buttonSelectNone;
		private Dratavex.Theme.Label label1;

		/// <summary>
		/// True when at least one listed asset already has a library entry, or a package entry's
		/// original file already exists; it triggers the overwrite prompt and marks the open scene
		/// dirty after import.
		/// </summary>
		private bool hasExistingGuid;

		/// <summary>
		/// Values are one of the ObjectData, BillboardData, CharacterData, EnvironmentData or
		/// AssetPackageData structs, boxed; handlers tell them apart with type tests.
		/// </summary>
		private Dictionary<Guid, object> assets;

		/// <summary>
		/// Collects errors and info during import and is shown once at the end; it is created in
		/// the Load handler.
		/// </summary>
		private IReport errorReport;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the list, preview panel and buttons, and wires each button and the list's
		/// selection change to the handlers below.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonAddAssets = new Dratavex.Theme.Button();
			this.listViewAssets = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.page1 = new Dratavex.Theme.Panel();
			this.groupBoxThumbnail = new Dratavex.Theme.GroupBox();
			this.pictureBoxThumbnail = new System.Windows.Forms.PictureBox();
			this.groupBoxDescription = new Dratavex.Theme.GroupBox();
			this.textBoxDescription = new Dratavex.Theme.TextBox();
			this.buttonImport = new Dratavex.Theme.Button();
			this.buttonRemoveAsset = new Dratavex.Theme.Button();
			this.buttonDone = new Dratavex.Theme.Button();
			this.buttonSelectAll = new Dratavex.Theme.Button();
			this.buttonSelectNotImported = new Dratavex.Theme.Button();
			this.buttonSelectNone = new Dratavex.Theme.Button();
			this.label1 = new Dratavex.Theme.Label();
			this.page1.SuspendLayout();
			this.groupBoxThumbnail.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxThumbnail)).BeginInit();
			this.groupBoxDescription.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonAddAssets
			// 
			this.buttonAddAssets.ForeColor = System.Drawing.Color.Black;
			this.buttonAddAssets.Location = new System.Drawing.Point(436, 12);
			this.buttonAddAssets.Name = "buttonAddAssets";
			this.buttonAddAssets.Size = new System.Drawing.Size(75, 23);
			this.buttonAddAssets.TabIndex = 0;
			this.buttonAddAssets.Text = "Add...";
			this.buttonAddAssets.UseVisualStyleBackColor = true;
			this.buttonAddAssets.Click += new System.EventHandler(this.OnAddAssets);
			// 
			// listViewAssets
			// 
			this.listViewAssets.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
			this.listViewAssets.FullRowSelect = true;
			this.listViewAssets.Location = new System.Drawing.Point(12, 12);
			this.listViewAssets.Name = "listViewAssets";
			this.listViewAssets.Size = new System.Drawing.Size(418, 416);
			this.listViewAssets.TabIndex = 1;
			this.listViewAssets.UseCompatibleStateImageBehavior = false;
			this.listViewAssets.View = System.Windows.Forms.View.Details;
			this.listViewAssets.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 169;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Asset type";
			this.columnHeader2.Width = 118;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Already imported";
			this.columnHeader3.Width = 120;
			// 
			// page1
			// 
			this.page1.Controls.Add(this.groupBoxThumbnail);
			this.page1.Controls.Add(this.groupBoxDescription);
			this.page1.Location = new System.Drawing.Point(517, 12);
			this.page1.Name = "page1";
			this.page1.Size = new System.Drawing.Size(343, 416);
			this.page1.TabIndex = 2;
			// 
			// groupBoxThumbnail
			// 
			this.groupBoxThumbnail.ForeColor = System.Drawing.Color.Black;
			this.groupBoxThumbnail.Controls.Add(this.pictureBoxThumbnail);
			this.groupBoxThumbnail.Location = new System.Drawing.Point(3, 3);
			this.groupBoxThumbnail.Name = "groupBoxThumbnail";
			this.groupBoxThumbnail.Size = new System.Drawing.Size(332, 266);
			this.groupBoxThumbnail.TabIndex = 2;
			this.groupBoxThumbnail.TabStop = false;
			this.groupBoxThumbnail.Text = "Thumbnail";
			// 
			// pictureBoxThumbnail
			// 
			this.pictureBoxThumbnail.Location = new System.Drawing.Point(6, 19);
			this.pictureBoxThumbnail.Name = "pictureBoxThumbnail";
			this.pictureBoxThumbnail.Size = new System.Drawing.Size(320, 240);
			this.pictureBoxThumbnail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxThumbnail.TabIndex = 0;
			this.pictureBoxThumbnail.TabStop = false;
			// 
			// groupBoxDescription
			// 
			this.groupBoxDescription.ForeColor = System.Drawing.Color.Black;
			this.groupBoxDescription.Controls.Add(this.textBoxDescription);
			this.groupBoxDescription.Location = new System.Drawing.Point(3, 275);
			this.groupBoxDescription.Name = "groupBoxDescription";
			this.groupBoxDescription.Size = new System.Drawing.Size(332, 134);
			this.groupBoxDescription.TabIndex = 1;
			this.groupBoxDescription.TabStop = false;
			this.groupBoxDescription.Text = "Description";
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Location = new System.Drawing.Point(6, 19);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ReadOnly = true;
			this.textBoxDescription.Size = new System.Drawing.Size(320, 109);
			this.textBoxDescription.TabIndex = 103;
			this.textBoxDescription.TabStop = false;
			// 
			// buttonImport
			// 
			this.buttonImport.ForeColor = System.Drawing.Color.Black;
			this.buttonImport.Location = new System.Drawing.Point(436, 405);
			this.buttonImport.Name = "buttonImport";
			this.buttonImport.Size = new System.Drawing.Size(75, 23);
			this.buttonImport.TabIndex = 3;
			this.buttonImport.Text = "Import";
			this.buttonImport.UseVisualStyleBackColor = true;
			this.buttonImport.Click += new System.EventHandler(this.OnImport);
			// 
			// buttonRemoveAsset
			// 
			this.buttonRemoveAsset.ForeColor = System.Drawing.Color.Black;
			this.buttonRemoveAsset.Location = new System.Drawing.Point(436, 41);
			this.buttonRemoveAsset.Name = "buttonRemoveAsset";
			this.buttonRemoveAsset.Size = new System.Drawing.Size(75, 23);
			this.buttonRemoveAsset.TabIndex = 4;
			this.buttonRemoveAsset.Text = "Remove";
			this.buttonRemoveAsset.UseVisualStyleBackColor = true;
			this.buttonRemoveAsset.Click += new System.EventHandler(this.OnRemoveAssets);
			// 
			// buttonDone
			// 
			this.buttonDone.ForeColor = System.Drawing.Color.Black;
			this.buttonDone.Location = new System.Drawing.Point(785, 437);
			this.buttonDone.Name = "buttonDone";
			this.buttonDone.Size = new System.Drawing.Size(75, 23);
			this.buttonDone.TabIndex = 5;
			this.buttonDone.Text = "Done";
			this.buttonDone.UseVisualStyleBackColor = true;
			this.buttonDone.Click += new System.EventHandler(this.OnDone);
			// 
			// buttonSelectAll
			// 
			this.buttonSelectAll.Location = new System.Drawing.Point(193, 438);
			this.buttonSelectAll.Name = "buttonSelectAll";
			this.buttonSelectAll.Size = new System.Drawing.Size(75, 22);
			this.buttonSelectAll.TabIndex = 6;
			this.buttonSelectAll.Text = "All";
			this.buttonSelectAll.UseVisualStyleBackColor = true;
			this.buttonSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
			// 
			// buttonSelectNotImported
			// 
			this.buttonSelectNotImported.Location = new System.Drawing.Point(274, 438);
			this.buttonSelectNotImported.Name = "buttonSelectNotImported";
			this.buttonSelectNotImported.Size = new System.Drawing.Size(75, 22);
			this.buttonSelectNotImported.TabIndex = 6;
			this.buttonSelectNotImported.Text = "Not imported";
			this.buttonSelectNotImported.UseVisualStyleBackColor = true;
			this.buttonSelectNotImported.Click += new System.EventHandler(this.buttonSelectNotImported_Click);
			// 
			// buttonSelectNone
			// 
			this.buttonSelectNone.Location = new System.Drawing.Point(355, 438);
			this.buttonSelectNone.Name = "buttonSelectNone";
			this.buttonSelectNone.Size = new System.Drawing.Size(75, 22);
			this.buttonSelectNone.TabIndex = 6;
			this.buttonSelectNone.Text = "None";
			this.buttonSelectNone.UseVisualStyleBackColor = true;
			this.buttonSelectNone.Click += new System.EventHandler(this.buttonSelectNone_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(150, 443);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(37, 13);
			this.label1.TabIndex = 7;
			this.label1.Text = "Select";
			// 
			// ImportAssetsForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(868, 472);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonSelectNone);
			this.Controls.Add(this.buttonSelectNotImported);
			this.Controls.Add(this.buttonSelectAll);
			this.Controls.Add(this.buttonDone);
			this.Controls.Add(this.buttonRemoveAsset);
			this.Controls.Add(this.buttonImport);
			this.Controls.Add(this.page1);
			this.Controls.Add(this.listViewAssets);
			this.Controls.Add(this.buttonAddAssets);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(1725, 500);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(725, 500);
			this.Name = "ImportAssetsForm";
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Import Assets";
			this.Load += new System.EventHandler(this.ImportAssetsForm_Load);
			this.page1.ResumeLayout(false);
			this.groupBoxThumbnail.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxThumbnail)).EndInit();
			this.groupBoxDescription.ResumeLayout(false);
			this.groupBoxDescription.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public ImportAssetsForm()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Resets the per-dialog state; the buttons stay disabled until a row is selected.
		/// </summary>
		private void ImportAssetsForm_Load(object sender, EventArgs e)
		{
			this.errorReport = ReportFactory.CreateReportForm();
			this.hasExistingGuid = false;
			this.assets = new Dictionary<Guid, object>();
			this.ValidateForm();
		}

		/// <summary>
		/// Lets the user pick asset files and adds each new asset GUID as a list row and a
		/// dictionary entry, skipping GUIDs already listed.
		/// </summary>
		private void OnAddAssets(object sender, EventArgs e)
		{
			string path;
			// Falls back to the startup folder when the saved directory setting is null or has
			// zero length.
			if (Properties.Settings.Default.LastAssetDirectory == null)
			{
				path = Application.StartupPath;
			}
			else
			{
				path = ((Properties.Settings.Default.LastAssetDirectory.Length > 0) ? Properties.Settings.Default.LastAssetDirectory : Application.StartupPath);
			}
			IEnumerable<string> files = null;
			// Nothing changes if the browse dialog is cancelled.
			if (FileBrowser.OpenBrowseForAssetFiles(path, out files))
			{
				foreach (string assetPath in files)
				{
					Properties.Settings.Default.LastAssetDirectory = assetPath;
					string extension = Path.GetExtension(assetPath);
					// The type is chosen by an exact, case-sensitive extension match; files with
					// any other extension are skipped.
					if (extension == ".compiledenvironment")
					{
						CompiledEnvironmentFile compiledEnvironmentFile = CompiledEnvironmentFile.LoadHeader(assetPath);
						// A GUID already in the dictionary is ignored, so adding the same file
						// twice, or an asset also present in a package, yields one row.
						if (!this.assets.ContainsKey(compiledEnvironmentFile.AssetGuid))
						{
							// The library lookup fills the third column and sets the shared flag
							// that prompts for overwrite later.
							bool alreadyInLibrary = AssetManager.Instance.CompiledAssetPathNames.ContainsKey(compiledEnvironmentFile.AssetGuid);
							this.hasExistingGuid |= alreadyInLibrary;
							ListViewItem listViewItem = new ListViewItem(new string[]
							{
								compiledEnvironmentFile.Name, 
								"Environment", 
								alreadyInLibrary.ToString()
							});
							// The Tag GUID is the only link from a row back to its dictionary
							// entry, used by remove, preview and the import result pass.
							listViewItem.Tag = compiledEnvironmentFile.AssetGuid;
							this.listViewAssets.Items.Add(listViewItem);
							EnvironmentData value = new EnvironmentData(assetPath, compiledEnvironmentFile);
							this.assets.Add(compiledEnvironmentFile.AssetGuid, value);
						}
					}
					else if (extension == ".compiledobject")
					{
						CompiledObjectFile compiledObjectFile = (CompiledObjectFile)CompiledObjectFile.LoadHeader(assetPath);
						if (!this.assets.ContainsKey(compiledObjectFile.AssetGuid))
						{
							bool alreadyInLibrary = AssetManager.Instance.CompiledAssetPathNames.ContainsKey(compiledObjectFile.AssetGuid);
							this.hasExistingGuid |= alreadyInLibrary;
							ListViewItem listViewItem = new ListViewItem(new string[]
							{
								compiledObjectFile.Name, 
								"Object", 
								alreadyInLibrary.ToString()
							});
							listViewItem.Tag = compiledObjectFile.AssetGuid;
							this.listViewAssets.Items.Add(listViewItem);
							ObjectData value = new ObjectData(assetPath, compiledObjectFile);
							this.assets.Add(compiledObjectFile.AssetGuid, value);
						}
					}
					else if (extension == ".compiledbillboard")
					{
						CompiledBillboardFile compiledBillboardFile = (CompiledBillboardFile)CompiledBillboardFile.LoadHeader(assetPath);
						if (!this.assets.ContainsKey(compiledBillboardFile.AssetGuid))
						{
							bool alreadyInLibrary = AssetManager.Instance.CompiledAssetPathNames.ContainsKey(compiledBillboardFile.AssetGuid);
							this.hasExistingGuid |= alreadyInLibrary;
							ListViewItem listViewItem = new ListViewItem(new string[]
							{
								compiledBillboardFile.Name, 
								"Object", 
								alreadyInLibrary.ToString()
							});
							listViewItem.Tag = compiledBillboardFile.AssetGuid;
							this.listViewAssets.Items.Add(listViewItem);
							BillboardData value = new BillboardData(assetPath, compiledBillboardFile);
							this.assets.Add(compiledBillboardFile.AssetGuid, value);
						}
					}
					else if (extension == ".compiledcharacter")
					{
						CompiledCharacterFile compiledCharacterFile = CompiledCharacterFile.LoadHeader(assetPath);
						if (!this.assets.ContainsKey(compiledCharacterFile.AssetGuid))
						{
							bool alreadyInLibrary = AssetManager.Instance.CompiledAssetPathNames.ContainsKey(compiledCharacterFile.AssetGuid);
							this.hasExistingGuid |= alreadyInLibrary;
							ListViewItem listViewItem = new ListViewItem(new string[]
							{
								compiledCharacterFile.Name, 
								"Character", 
								alreadyInLibrary.ToString()
							});
							listViewItem.Tag = compiledCharacterFile.AssetGuid;
							this.listViewAssets.Items.Add(listViewItem);
							CharacterData value = new CharacterData(assetPath, compiledCharacterFile);
							this.assets.Add(compiledCharacterFile.AssetGuid, value);
						}
					}
					else if (extension == ".assets")
					{
						// Only the package headers are read here; the asset data is loaded later
						// in OnImport.
						AssetPackageFile assetPackageFile = AssetPackageFile.LoadHeaders(assetPath);
						// Each entry in the package becomes its own row, so one package can add
						// many assets.
						foreach (KeyValuePair<Guid, AssetHeader> header in assetPackageFile.AssetHeaders)
						{
							if (!this.assets.ContainsKey(header.Key))
							{
								AssetPackageData value = new AssetPackageData(assetPackageFile, header.Key);
								bool alreadyInLibrary = AssetManager.Instance.CompiledAssetPathNames.ContainsKey(header.Key);
								// A package entry with an original relative path also counts as
								// already imported when that file exists under the startup folder,
								// even if the library has no entry for its GUID.
								if (!alreadyInLibrary)
								{
									if (header.Value.OriginalRelativePathName != "")
									{
										string originalPath = Path.Combine(Application.StartupPath, header.Value.OriginalRelativePathName);
										if (File.Exists(originalPath))
										{
											alreadyInLibrary = true;
										}
									}
								}
								this.hasExistingGuid |= alreadyInLibrary;
								// Columns are name, type label and the already-imported flag; a
								// header type outside the four cases leaves the type column unset.
								string[] array = new string[3];
								array[0] = header.Value.Name;
								array[2] = alreadyInLibrary.ToString();
								switch (header.Value.Type)
								{
								case AssetHeader.AssetType.Character:
									array[1] = "Character";
									break;
								case AssetHeader.AssetType.Environment:
									array[1] = "Environment";
									break;
								case AssetHeader.AssetType.Object:
									array[1] = "Object";
									break;
								case AssetHeader.AssetType.Billboard:
									array[1] = "Billboard";
									break;
								}
								ListViewItem listViewItem = new ListViewItem(array)
								{
									Tag = header.Key
								};
								this.listViewAssets.Items.Add(listViewItem);
								this.assets.Add(header.Key, value);
							}
						}
					}
				}
				this.ValidateForm();
			}
		}

		/// <summary>
		/// Removes the selected rows and their dictionary entries, then recomputes the
		/// existing-asset flag from what remains.
		/// </summary>
		private void OnRemoveAssets(object sender, EventArgs e)
		{
			foreach (ListViewItem listViewItem in this.listViewAssets.SelectedItems)
			{
				Guid key = (Guid)listViewItem.Tag;
				this.assets.Remove(key);
				this.listViewAssets.Items.Remove(listViewItem);
			}
			// The flag is rebuilt from library membership only, stopping at the first match.
			this.hasExistingGuid = false;
			using (Dictionary<Guid, object>.Enumerator enumerator = this.assets.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<Guid, object> current = enumerator.Current;
					if (AssetManager.Instance.CompiledAssetPathNames.ContainsKey(current.Key))
					{
						this.hasExistingGuid = true;
						break;
					}
				}
			}
			this.ValidateForm();
		}

		/// <summary>
		/// Imports every entry in the assets dictionary, then colours each row by success and
		/// refreshes the library.
		/// </summary>
		private void OnImport(object sender, EventArgs e)
		{
			this.errorReport.Clear();
			this.errorReport.AutoShowOnNewMessage(false);
			Dratavex.Progress.IProgressReport progressReport = null;
			// The overwrite question is asked once for the whole batch, and only when some listed
			// asset is already imported.
			if (this.hasExistingGuid && MessageBox.Show("This will overwrite existing matching assets, do you still wish to proceed?", "Overwrite?", MessageBoxButtons.YesNo) == DialogResult.No)
			{
				return;
			}
			try
			{
				List<Guid> list = new List<Guid>();
				// The step total matches the Step calls below: one initial step, one per asset,
				// one interface step and one per row; for three rows and three assets that is 3 +
				// 3 + 2 = 8.
				progressReport = ProgressTask.Start("Importing Assets...", this.assets.Count + this.listViewAssets.Items.Count + 2);
				// Package entries are grouped by package so each package is fully loaded only
				// once.
				Dictionary<AssetPackageFile, List<Guid>> dictionary = new Dictionary<AssetPackageFile, List<Guid>>();
				progressReport.UpdateStatus("importing assets");
				progressReport.Step();
				// Loose files are copied right away; package entries are only grouped here and
				// extracted in the next loop.
				foreach (KeyValuePair<Guid, object> current in this.assets)
				{
					if (current.Value is AssetPackageData)
					{
						AssetPackageData assetPackageData = (AssetPackageData)current.Value;
						if (!dictionary.ContainsKey(assetPackageData.AssetPackage))
						{
							dictionary.Add(assetPackageData.AssetPackage, new List<Guid>());
						}
						dictionary[assetPackageData.AssetPackage].Add(current.Key);
					}
					else
					{
						if (!this.ImportAsset(current.Key, current.Value))
						{
							list.Add(current.Key);
						}
						progressReport.Step();
					}
				}
				// When a package fails to load, every GUID grouped under it is marked as failed
				// and its progress steps are skipped.
				foreach (KeyValuePair<AssetPackageFile, List<Guid>> package in dictionary)
				{
					try
					{
						package.Key.Load();
					}
					catch
					{
						this.errorReport.AddError("Failed to load asset package", string.Format("A problem occured while loading asset package \"{0}\".", package.Key.LoadedFilePath));
						list.AddRange(package.Value);
						continue;
					}
					// Each package entry gets a target path and a decision; import is cleared
					// whenever the entry is refused or fails, and its GUID is then added to the
					// failed list.
					foreach (Guid assetGuid in package.Value)
					{
						bool import = true;
						string targetPath = "";
						AssetPackageData assetPackageData = (AssetPackageData)this.assets[assetGuid];
						// With no original path, a new asset goes to "<type folder>\<Name>
						// <guid>.<ext>", while an asset already in the library overwrites its
						// existing library file.
						if (assetPackageData.Header.OriginalRelativePathName == "")
						{
							if (!AssetManager.Instance.CompiledAssetPathNames.ContainsKey(assetGuid))
							{
								AssetHeader.AssetType type = assetPackageData.Header.Type;
								if (type != AssetHeader.AssetType.Character)
								{
									if (type != AssetHeader.AssetType.Environment)
									{
										if (type != AssetHeader.AssetType.Object)
										{
											if (type == AssetHeader.AssetType.Billboard)
											{
												targetPath = Path.Combine(Application.StartupPath, "Billboards", string.Format("{0} {1}.compiledbillboard", assetPackageData.Header.Name, assetGuid));
											}
										}
										else
										{
											targetPath = Path.Combine(Application.StartupPath, "Objects", string.Format("{0} {1}.compiledobject", assetPackageData.Header.Name, assetGuid));
										}
									}
									else
									{
										targetPath = Path.Combine(Application.StartupPath, "Environments", string.Format("{0} {1}.compiledenvironment", assetPackageData.Header.Name, assetGuid));
									}
								}
								else
								{
									targetPath = Path.Combine(Application.StartupPath, "Characters", string.Format("{0} {1}.compiledcharacter", assetPackageData.Header.Name, assetGuid));
								}
								// The header name is joined into the path, so the result is
								// checked to still lie inside the startup folder before anything
								// is written.
								if (!SceneFile.IsInsideFolder(Application.StartupPath, targetPath))
								{
									import = false;
									list.Add(assetGuid);
									this.errorReport.AddError("Asset not imported", string.Format("Asset was not imported as its name \"{0}\" leads outside the program folder.", assetPackageData.Header.Name));
								}
								else if (File.Exists(targetPath))
								{
									// A file already at the generated path is replaced only if the
									// user agrees.
									DialogResult dialogResult = MessageBox.Show(string.Concat(new string[]
									{
										"A different asset with a matching filename exists, ",
										"replacing the asset will affect scenes using this asset. ",
										"Do you want to replace the asset with the imported asset?"
									}), "Replace asset?", MessageBoxButtons.YesNo);
									if (dialogResult == DialogResult.No)
									{
										import = false;
										list.Add(assetGuid);
										this.errorReport.AddError("Asset not Imported", string.Format("Asset was not imported due to asset with a matching filename \"{0}\".", Path.GetFileName(targetPath)));
									}
								}
							}
							else
							{
								// Reusing the library's own path keeps references to the existing
								// file valid.
								targetPath = AssetManager.Instance.CompiledAssetPathNames[assetGuid];
							}
						}
						else
						{
							// With an original relative path the entry is restored to that
							// location, after the same inside-folder check.
							targetPath = Path.Combine(Application.StartupPath, assetPackageData.Header.OriginalRelativePathName);
							if (!SceneFile.IsInsideFolder(Application.StartupPath, targetPath))
							{
								import = false;
								list.Add(assetGuid);
								this.errorReport.AddError("Asset not imported", string.Format("Asset was not imported as its path \"{0}\" leads outside the program folder.", assetPackageData.Header.OriginalRelativePathName));
							}
							else if (AssetManager.Instance.CompiledAssetPathNames.ContainsKey(assetGuid))
							{
								string existingPath = AssetManager.Instance.CompiledAssetPathNames[assetGuid];
								// The paths are compared without regard to case; when the library
								// already holds this GUID at the same path, the file is
								// overwritten without asking.
								if (targetPath.ToLower() != existingPath.ToLower())
								{
									// Both branches ask first; on Yes the old library file is
									// deleted so the GUID is not left in two places, and a failed
									// delete cancels this entry.
									if (File.Exists(targetPath))
									{
										DialogResult dialogResult = MessageBox.Show(string.Format("{0}{1}{2}", "A different asset with a matching filename exists, ", "replacing the asset will affect scenes using this asset. ", "Do you want to replace the asset with the imported asset?"), "Replace asset?", MessageBoxButtons.YesNo);
										if (dialogResult == DialogResult.Yes)
										{
											try
											{
												File.Delete(existingPath);
											}
											catch
											{
												import = false;
												list.Add(assetGuid);
												this.errorReport.AddError("Asset delete error", string.Format("An error occured while attempting to delete asset at \"{0}\".", Path.GetFileName(existingPath)));
											}
										}
										else
										{
											import = false;
											list.Add(assetGuid);
											this.errorReport.AddError("Asset not imported", string.Format("Asset was not imported due to existence of matching asset \"{0}\".", Path.GetFileName(existingPath)));
										}
									}
									else
									{
										DialogResult dialogResult = MessageBox.Show(string.Format("{0}{1}{2}", "A matching asset with a different file name exists, ", "replacing the matching asset may break Dependencies in some scenes. ", "Do you want to replace the matching asset with the imported asset?"), "Replace matching asset?", MessageBoxButtons.YesNo);
										if (dialogResult == DialogResult.Yes)
										{
											try
											{
												File.Delete(existingPath);
											}
											catch
											{
												import = false;
												list.Add(assetGuid);
												this.errorReport.AddError("Asset delete error", string.Format("An error occured while attempting to delete asset at \"{0}\".", Path.GetFileName(existingPath)));
											}
										}
										else
										{
											import = false;
											list.Add(assetGuid);
											this.errorReport.AddError("Asset not Imported", string.Format("Asset was not imported due to existence of matching asset \"{0}\".", Path.GetFileName(existingPath)));
										}
									}
								}
							}
							else if (File.Exists(targetPath))
							{
								// The GUID is new to the library but a file already sits at the
								// target path, so the user decides whether to overwrite it.
								DialogResult dialogResult = MessageBox.Show(string.Concat(new string[]
								{
									"A different asset with a matching filename exists, ",
									"replacing the asset will affect scenes using this asset. ",
									"Do you want to replace the asset with the imported asset?"
								}), "Replace asset?", MessageBoxButtons.YesNo);
								if (dialogResult == DialogResult.No)
								{
									import = false;
									list.Add(assetGuid);
									this.errorReport.AddError("Asset not Imported", string.Format("Asset was not imported due to asset with a matching filename \"{0}\".", Path.GetFileName(targetPath)));
								}
							}
						}
						// The entry's bytes are written straight from the loaded package,
						// replacing any file at the target path.
						if (import)
						{
							try
							{
								File.WriteAllBytes(targetPath, package.Key.GetAssetData(assetGuid));
							}
							catch
							{
								this.errorReport.AddError("Asset file created problem", string.Format("There was a problem extracting packaged asset \"{0}\", from asset package \"{1}\".", assetPackageData.Header.Name, package.Key.LoadedFilePath));
								list.Add(assetGuid);
							}
						}
						progressReport.Step();
					}
				}
				progressReport.Step("Updating interface...");
				// Any row whose GUID is not in the failed list turns green and shows True, and the
				// flag is set so that the open scene is marked dirty.
				foreach (ListViewItem listViewItem in this.listViewAssets.Items)
				{
					Guid item = (Guid)listViewItem.Tag;
					if (!list.Contains(item))
					{
						listViewItem.BackColor = Color.Green;
						listViewItem.SubItems[2] = new ListViewItem.ListViewSubItem(listViewItem, "True");
						this.hasExistingGuid = true;
					}
					else
					{
						listViewItem.BackColor = Color.Red;
					}
					progressReport.Step();
				}
				// A success message is added only when no error was recorded, so a partial import
				// shows just its errors.
				if (!this.errorReport.HasErrors())
				{
					this.errorReport.AddInfo("Success!", "Assets sucessfully imported.");
				}
				progressReport.End();
			}
			catch (Exception ex)
			{
				this.errorReport.AddError("Asset import failure", string.Format("The asset import failed unexpectedly - {0}", ex.Message));
				progressReport.End();
			}
			// The report is shown after progress has ended; unexpected exceptions from the import
			// steps end up in it through the catch above.
			this.errorReport.ShowIfNotEmpty();
			this.listViewAssets.SelectedItems.Clear();
			// The library refresh lets later checks and other views see the files written by this
			// import.
			AssetManager.Instance.Refresh();
			if (this.hasExistingGuid && MainForm.CurrentSceneFile != null)
			{
				MainForm.TheMainForm.MarkCurrentSceneDirty(true);
			}
		}

		private void OnDone(object sender, EventArgs e)
		{
			// Setting DialogResult closes the dialog when it is shown modally.
			base.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Both the preview and the button states follow the current selection.
		/// </summary>
		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			this.UpdatePreview();
			this.ValidateForm();
		}

		/// <summary>
		/// Copies one loose asset file into the library and returns false, with an error recorded,
		/// if it cannot be placed or copied.
		/// </summary>
		private bool ImportAsset(Guid assetGuid, object asset)
		{
			string destinationPath = "";
			string sourcePath = "";
			// An asset already in the library is copied over its existing file, whatever its
			// current name.
			if (AssetManager.Instance.CompiledAssetPathNames.ContainsKey(assetGuid))
			{
				destinationPath = AssetManager.Instance.CompiledAssetPathNames[assetGuid];
				if (asset is CharacterData)
				{
					sourcePath = ((CharacterData)asset).FilePath;
				}
				else if (asset is ObjectData)
				{
					sourcePath = ((ObjectData)asset).FilePath;
				}
				else if (asset is EnvironmentData)
				{
					sourcePath = ((EnvironmentData)asset).FilePath;
				}
				else if (asset is BillboardData)
				{
					sourcePath = ((BillboardData)asset).FilePath;
				}
			}
			else if (asset is CharacterData)
			{
				CharacterData characterData = (CharacterData)asset;
				// A new asset is named "<Name> <guid><source extension>" in its type folder; for a
				// Crate object the file becomes Objects\Crate <guid>.compiledobject.
				destinationPath = Path.Combine(Application.StartupPath, "Characters", string.Format("{1} {2}{3}", new object[]
				{
					Application.StartupPath,
					characterData.Header.Name,
					assetGuid,
					Path.GetExtension(characterData.FilePath)
				}));
				sourcePath = characterData.FilePath;
			}
			else if (asset is ObjectData)
			{
				ObjectData objectData = (ObjectData)asset;
				destinationPath = Path.Combine(Application.StartupPath, "Objects", string.Format("{1} {2}{3}", new object[]
				{
					Application.StartupPath,
					objectData.Header.Name,
					assetGuid,
					Path.GetExtension(objectData.FilePath)
				}));
				sourcePath = objectData.FilePath;
			}
			else if (asset is EnvironmentData)
			{
				EnvironmentData environmentData = (EnvironmentData)asset;
				destinationPath = Path.Combine(Application.StartupPath, "Environments", string.Format("{1} {2}{3}", new object[]
				{
					Application.StartupPath,
					environmentData.Header.Name,
					assetGuid,
					Path.GetExtension(environmentData.FilePath)
				}));
				sourcePath = environmentData.FilePath;
			}
			else if (asset is BillboardData)
			{
				BillboardData billboardData = (BillboardData)asset;
				destinationPath = Path.Combine(Application.StartupPath, "Billboards", string.Format("{1} {2}{3}", new object[]
				{
					Application.StartupPath,
					billboardData.Header.Name,
					assetGuid,
					Path.GetExtension(billboardData.FilePath)
				}));
				sourcePath = billboardData.FilePath;
			}
			// sourcePath keeps its initial value when none of the four loose types matched.
			if (sourcePath == "")
			{
				this.errorReport.AddError("Unrecognised asset type", string.Format("\"{0}\" was not a recognised asset type.", asset.ToString()));
				return false;
			}
			// The asset name is part of the path, so the destination is checked to stay inside the
			// startup folder.
			if (!SceneFile.IsInsideFolder(Application.StartupPath, destinationPath))
			{
				this.errorReport.AddError("Asset not imported", string.Format("\"{0}\" was not imported as its name leads outside the program folder.", Path.GetFileName(sourcePath)));
				return false;
			}
			return this.SafeCopyFile(sourcePath, destinationPath);
		}

		/// <summary>
		/// Copies with overwrite and returns false after recording an error if the copy throws.
		/// </summary>
		private bool SafeCopyFile(string source, string destination)
		{
			bool result;
			// An identical source and destination, compared by ordinal string equality, counts as
			// success with no copy, since the file is already in place.
			if (source != destination)
			{
				try
				{
					File.Copy(source, destination, true);
					result = true;
				}
				catch
				{
					MessageBox.Show(string.Format("", Path.GetFileName(source)), "Could Not Copy");
					this.errorReport.AddError("Could not copy file", string.Format("Could not copy file \"{0}\", another process may be using the file.", Path.GetFileName(source)));
					result = false;
				}
			}
			else
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Shows the thumbnail and description of the selected asset when exactly one row is
		/// selected; any other count clears the preview.
		/// </summary>
		private void UpdatePreview()
		{
			if (this.listViewAssets.SelectedItems.Count != 1)
			{
				this.pictureBoxThumbnail.Image = null;
				this.textBoxDescription.Text = "";
				return;
			}
			ListViewItem listViewItem = this.listViewAssets.SelectedItems[0];
			if (listViewItem.Text == "")
			{
				this.pictureBoxThumbnail.Image = null;
				this.textBoxDescription.Text = "";
				return;
			}
			// The row's Tag GUID is used to look up its header in the dictionary.
			Guid key = (Guid)listViewItem.Tag;
			byte[] array = null;
			if (this.assets[key] is ObjectData)
			{
				ObjectData objectData = (ObjectData)this.assets[key];
				array = objectData.Header.ThumbnailData;
				this.textBoxDescription.Text = objectData.Header.Description;
			}
			else if (this.assets[key] is CharacterData)
			{
				CharacterData characterData = (CharacterData)this.assets[key];
				array = characterData.Header.ThumbnailData;
				this.textBoxDescription.Text = characterData.Header.Description;
			}
			else if (this.assets[key] is EnvironmentData)
			{
				EnvironmentData environmentData = (EnvironmentData)this.assets[key];
				array = environmentData.Header.ThumbnailData;
				this.textBoxDescription.Text = environmentData.Header.Description;
			}
			else if (this.assets[key] is AssetPackageData)
			{
				AssetPackageData assetPackageData = (AssetPackageData)this.assets[key];
				array = assetPackageData.Header.Thumbnail;
				this.textBoxDescription.Text = assetPackageData.Header.Description;
			}
			// When an asset has no thumbnail bytes, only the description text is updated.
			if (array != null)
			{
				using (MemoryStream memoryStream = new MemoryStream(array))
				using (Image image = Image.FromStream(memoryStream))
				{
					// The picture is copied into a new Bitmap so that the stream and the decoded
					// image can be disposed; an Image made by FromStream needs its stream kept
					// open.
					this.pictureBoxThumbnail.Image = new Bitmap(image);
				}
			}
		}

		/// <summary>
		/// Remove and Import are enabled only while at least one row is selected.
		/// </summary>
		private void ValidateForm()
		{
			this.buttonRemoveAsset.Enabled = (this.listViewAssets.SelectedItems.Count > 0);
			this.buttonImport.Enabled = (this.listViewAssets.SelectedItems.Count > 0);
		}

		private void CopyContentsOfDirectory(string directoryPath, string assetName, int depth)
		{
			if (!Directory.Exists(directoryPath))
			{
				Directory.CreateDirectory(directoryPath);
			}
			string parentPath = directoryPath;
			int separatorIndex = 0;
			for (int i = 0; i < depth; i++)
			{
				separatorIndex = parentPath.LastIndexOf("\\");
				parentPath = parentPath.Substring(0, separatorIndex);
			}
			string relativeDirectory = directoryPath.Substring(separatorIndex + 1);
			string path = string.Concat(new string[]
			{
				Application.StartupPath,
				"\\VBS2\\importDir\\",
				Path.GetFileNameWithoutExtension(assetName),
				"\\",
				relativeDirectory
			});
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(string.Concat(new string[]
				{
					Application.StartupPath,
					"\\VBS2\\importDir\\",
					Path.GetFileNameWithoutExtension(assetName),
					"\\",
					relativeDirectory
				}));
			}
			string[] files = Directory.GetFiles(directoryPath);
			if (files.Length > 0)
			{
				foreach (string file in files)
				{
					string destination = string.Concat(new string[]
					{
						Application.StartupPath,
						"\\VBS2\\importDir\\",
						Path.GetFileNameWithoutExtension(assetName),
						"\\",
						relativeDirectory,
						"\\",
						Path.GetFileName(file)
					});
					this.SafeCopyFile(file, destination);
				}
			}
			string[] directories = Directory.GetDirectories(directoryPath);
			if (directories.Length > 0)
			{
				foreach (string subdirectory in directories)
				{
					this.CopyContentsOfDirectory(subdirectory, assetName, depth + 1);
				}
			}
		}

		private void CreateFoldersForPBOExtract(string assetName, string expandedPath)
		{
			int separatorIndex = assetName.IndexOf("\\");
			if (separatorIndex == -1)
			{
				return;
			}
			expandedPath = expandedPath + "\\" + assetName.Substring(0, separatorIndex);
			string path = Application.StartupPath + "\\VBS2\\importDir\\PBOExtract\\" + expandedPath;
			Directory.CreateDirectory(path);
			string assetName2 = assetName.Substring(separatorIndex + 1);
			this.CreateFoldersForPBOExtract(assetName2, expandedPath);
		}

		/// <summary>
		/// Clears the selection, then selects every row; focus returns to the list so the selection
		/// shows.
		/// </summary>
		private void buttonSelectAll_Click(object sender, EventArgs e)
		{
			this.listViewAssets.SelectedItems.Clear();
			foreach (ListViewItem listViewItem in this.listViewAssets.Items)
			{
				listViewItem.Selected = true;
			}
			this.listViewAssets.Focus();
		}

		private void buttonSelectNotImported_Click(object sender, EventArgs e)
		{
			this.listViewAssets.SelectedItems.Clear();
			foreach (ListViewItem listViewItem in this.listViewAssets.Items)
			{
				// Column three holds the Boolean text set when rows are added or imported, so
				// "False" marks rows not yet in the library.
				if (listViewItem.SubItems.Count >= 3 && listViewItem.SubItems[2].Text == "False")
				{
					listViewItem.Selected = true;
				}
			}
			this.listViewAssets.Focus();
		}

		/// <summary>
		/// Clearing the selection raises the selection-change handler, which disables Remove and
		/// Import.
		/// </summary>
		private void buttonSelectNone_Click(object sender, EventArgs e)
		{
			this.listViewAssets.SelectedItems.Clear();
			this.listViewAssets.Focus();
		}
	}
}
