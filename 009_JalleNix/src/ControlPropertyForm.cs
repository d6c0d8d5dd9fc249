namespace JalleNix
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

	using Dratavex.IO;
	using Dratavex.Resource;
	using Dratavex.Theme;

	/// <summary>
	/// Provides control property functionality.
	/// </summary>
	public class ControlPropertyForm : Dratavex.Theme.Form
	{
		/// <summary>
		/// Holds form control data.
		/// </summary>
		private struct TagData
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="TagData"/> struct.
			/// </summary>
			/// <param name="type">The type of tag.</param>
			/// <param name="name">The name of the tag.</param>
			public TagData(TagData.DataType type, string name)
			{
				this.Type = type;
				this.Name = name;
				this.Font = null;
			}

			/// <summary>
			/// Identifies the type of data in tag.
			/// </summary>
			public enum DataType
			{
				/// <summary>
				/// Data is a type of control.
				/// </summary>
				ControlType,

				/// <summary>
				/// Data is a control.
				/// </summary>
				Control,
			}

			/// <summary>
			/// Gets or sets the type of data in tag.
			/// </summary>
			public DataType Type;

			/// <summary>
			/// Gets or sets the name of the data in tag.
			/// </summary>
			public string Name;

			/// <summary>
			/// Gets or sets the font for text display.
			/// </summary>
			public DratavexFont Font;
		}

		/// <summary>
		/// Represents the control property.
		/// </summary>
		private ControlProperty property;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The cancel button.
		/// </summary>
		private Dratavex.Theme.Button buttonCancel;

		/// <summary>
		/// The tree listing the available controls.
		/// </summary>
		private System.Windows.Forms.TreeView treeViewEntities;

		/// <summary>
		/// The OK button.
		/// </summary>
		private Dratavex.Theme.Button buttonOK;

		/// <summary>
		/// Initializes a new instance of the <see cref="ControlPropertyForm"/> class.
		/// </summary>
		/// <param name="property">The control property.</param>
		public ControlPropertyForm(ControlProperty property)
		{
			// The property has to be set before the form loads, since OnForm_Load reads its
			// HudName, ControlName and AllowedTypes.
			this.property = property;
			this.InitializeComponent();
		}

		private void OnForm_Load(object sender, EventArgs e)
		{
			this.BringToFront();

			string resourcesFolder = System.IO.Path.Combine(Application.StartupPath, "Resources") + System.IO.Path.DirectorySeparatorChar;
			Guid hudGuid;

			// "DefaultHUD" is looked up among the system resources, a null name falls back to the
			// HUD of the current journey and scene, and any other name is looked up among the user
			// resources with ".hud" appended.
			if (this.property.HudName == "DefaultHUD")
			{
				hudGuid = MainForm.HUDPackagePair.LookupSystemResourceGuid("DefaultHUD.hud");
			}
			else if (this.property.HudName == null)
			{
				// Ask controller for HUD
				hudGuid = ThemeGuidController.GetSafeHUDGuid(MainForm.CurrentJourneyFile, MainForm.CurrentSceneFile);
			}
			else
			{
				hudGuid = MainForm.HUDPackagePair.LookupUserResourceGuid(this.property.HudName + ".hud");
			}

			// The extracted file is named after its GUID, so different HUDs never share a path in
			// the Resources folder.
			string hudName = resourcesFolder + hudGuid + ".hud";

			// We have to extract the HUD file query the existing controls.
			MainForm.HUDPackagePair.ExtractResource(hudGuid, hudName, true);

			// Loading must come after extraction, because HUDFile.Load reads the file just written
			// to disk.
			HUDFile hudFile = HUDFile.Load(hudName);

			// Contains dictionary of control type and names
			SortedDictionary<string, System.Collections.Generic.List<LayoutControlFileData>> controlMap = new SortedDictionary<string, System.Collections.Generic.List<LayoutControlFileData>>();
			// Each populate call adds its group only when its kind is in AllowedTypes and at least
			// one matching control exists, so a HUD with no allowed controls leaves the tree empty
			// and OK stays disabled.
			this.PopulateControlMapWithImages(controlMap, hudFile);
			this.PopulateControlMapWithButtons(controlMap, hudFile);
			this.PopulateControlMapWithMandatoryButtons(controlMap, hudFile);
			this.PopulateControlMapWithTextBoxes(controlMap, hudFile);
			this.PopulateControlMapWithProgressBars(controlMap, hudFile);

			// SortedDictionary yields the groups in ordinal key order, so the tree lists them
			// alphabetically whatever order the populate calls run in.
			foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<LayoutControlFileData>> kvp in controlMap)
			{
				TreeNode parent = this.treeViewEntities.Nodes.Add(kvp.Key, kvp.Key);
				parent.Tag = new TagData(TagData.DataType.ControlType, kvp.Key);

				// Populate the entity into its place.
				foreach (LayoutControlFileData child in kvp.Value)
				{
					string name = child.Name;
					// The control name doubles as the node key, so duplicate names in one group
					// give nodes with the same key.
					TreeNode n = parent.Nodes.Add(name, name);
					TagData tag = new TagData(TagData.DataType.Control, name);
					// This key must match the literal used in PopulateControlMapWithTextBoxes;
					// otherwise no text box carries a font into the property.
					if (kvp.Key == "TextBoxes")
					{
						if (child is LayoutHudTextBoxFileData)
						{
							LayoutHudTextBoxFileData htbfd = (LayoutHudTextBoxFileData)child;
							tag.Font = htbfd.Font;
						}
						else if (child is LayoutTextBoxFileData)
						{
							LayoutTextBoxFileData tbfd = (LayoutTextBoxFileData)child;
							tag.Font = tbfd.Font;
						}
					}

					n.Tag = tag;
					// Names are compared exactly; if the same name appears in more than one group,
					// the last match in tree order ends up selected.
					if (this.property.ControlName == name)
					{
						this.treeViewEntities.SelectedNode = n;
					}
				}
			}

			this.treeViewEntities.ExpandAll();

			// Puts keyboard focus on the tree so the author can pick a control with the arrow keys
			// right away.
			this.treeViewEntities.Select();
			// Called after the tree is filled so OK starts enabled only when a previously stored
			// control was found and selected.
			this.ValidateForm();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Only reachable with a Control node selected, because ValidateForm enables OK just
			// for DataType.Control tags; group nodes hold DataType.ControlType and are never
			// stored as the chosen control.
			TagData tag = (TagData)this.treeViewEntities.SelectedNode.Tag;
			this.property.ControlName = tag.Name;
			// The parent's node key is the group name ("Images", "Buttons", "MandatoryButtons",
			// "TextBoxes" or "ProgressBars"), so the control type saved is the group the control
			// was listed under.
			this.property.ControlType = this.treeViewEntities.SelectedNode.Parent.Name;
			// Font is set only for text boxes; for any other kind this stores null, which clears a
			// font left over from a previous text box choice.
			this.property.UsedFont = tag.Font;
			// Setting DialogResult closes a modal dialog and returns OK to whoever called
			// ShowDialog.
			this.DialogResult = DialogResult.OK;
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Loads the controls from the hud into the control map.
		/// </summary>
		/// <param name="controlMap">The control map to be populated.</param>
		/// <param name="hudFile">The hudfile being parsed.</param>
		private void PopulateControlMapWithImages(SortedDictionary<string, System.Collections.Generic.List<LayoutControlFileData>> controlMap, HUDFile hudFile)
		{
			System.Collections.Generic.List<LayoutControlFileData> images = new System.Collections.Generic.List<LayoutControlFileData>();

			if (this.property.AllowedTypes.Contains(ControlProperty.AllowedType.Image))
			{
				foreach (LayoutControlFileData controlData in hudFile.Data.LayoutControls)
				{
					if (controlData is LayoutHudImageFileData || controlData is LayoutImageFileData)
					{
						// This is an Image control
						images.Add(controlData);
					}
				}
			}

			// Add the image controls to control map.
			if (images.Count > 0)
			{
				controlMap["Images"] = images;
			}
		}

		/// <summary>
		/// Loads the controls from the hud into the control map.
		/// </summary>
		/// <param name="controlMap">The control map to be populated.</param>
		/// <param name="hudFile">The hudfile being parsed.</param>
		private void PopulateControlMapWithButtons(SortedDictionary<string, System.Collections.Generic.List<LayoutControlFileData>> controlMap, HUDFile hudFile)
		{
			System.Collections.Generic.List<LayoutControlFileData> buttons = new System.Collections.Generic.List<LayoutControlFileData>();

			if (this.property.AllowedTypes.Contains(ControlProperty.AllowedType.Button))
			{
				foreach (LayoutControlFileData controlData in hudFile.Data.LayoutControls)
				{
					// Non-mandatory buttons are listed here and mandatory ones under
					// "MandatoryButtons", so a button always lands in exactly one of the two
					// groups.
					if (controlData is LayoutButtonFileData && !controlData.Mandatory)
					{
						// This is a non mandatory button control
						buttons.Add(controlData);
					}
				}
			}

			// Add the buttons to control map.
			if (buttons.Count > 0)
			{
				controlMap["Buttons"] = buttons;
			}
		}

		/// <summary>
		/// Loads the controls from the hud into the control map.
		/// </summary>
		/// <param name="controlMap">The control map to be populated.</param>
		/// <param name="hudFile">The hudfile being parsed.</param>
		private void PopulateControlMapWithMandatoryButtons(SortedDictionary<string, System.Collections.Generic.List<LayoutControlFileData>> controlMap, HUDFile hudFile)
		{
			System.Collections.Generic.List<LayoutControlFileData> mandatoryButtons = new System.Collections.Generic.List<LayoutControlFileData>();

			if (this.property.AllowedTypes.Contains(ControlProperty.AllowedType.MandatoryButton))
			{
				foreach (LayoutControlFileData controlData in hudFile.Data.LayoutControls)
				{
					// Mandatory buttons whose names contain "ActionButton" are left out, so they
					// can never be chosen in this dialog.
					if (controlData is LayoutButtonFileData && controlData.Mandatory && !controlData.Name.Contains("ActionButton"))
					{
						// This is a mandatory button control
						mandatoryButtons.Add(controlData);
					}
				}
			}

			// Add the mandatory buttons to control map.
			if (mandatoryButtons.Count > 0)
			{
				controlMap["MandatoryButtons"] = mandatoryButtons;
			}
		}

		/// <summary>
		/// Loads the controls from the hud into the control map.
		/// </summary>
		/// <param name="controlMap">The control map to be populated.</param>
		/// <param name="hudFile">The hudfile being parsed.</param>
		private void PopulateControlMapWithTextBoxes(SortedDictionary<string, System.Collections.Generic.List<LayoutControlFileData>> controlMap, HUDFile hudFile)
		{
			System.Collections.Generic.List<LayoutControlFileData> textBoxes = new System.Collections.Generic.List<LayoutControlFileData>();

			if (this.property.AllowedTypes.Contains(ControlProperty.AllowedType.TextBox))
			{
				foreach (LayoutControlFileData controlData in hudFile.Data.LayoutControls)
				{
					if (controlData is LayoutHudTextBoxFileData || controlData is LayoutTextBoxFileData)
					{
						// This is a text box control
						textBoxes.Add(controlData);
					}
				}
			}

			// Add the text box controls to control map.
			if (textBoxes.Count > 0)
			{
				controlMap["TextBoxes"] = textBoxes;
			}
		}

		/// <summary>
		/// Loads the controls from the hud into the control map.
		/// </summary>
		/// <param name="controlMap">The control map to be populated.</param>
		/// <param name="hudFile">The hudfile being parsed.</param>
		private void PopulateControlMapWithProgressBars(SortedDictionary<string, System.Collections.Generic.List<LayoutControlFileData>> controlMap, HUDFile hudFile)
		{
			System.Collections.Generic.List<LayoutControlFileData> progressBars = new System.Collections.Generic.List<LayoutControlFileData>();

			if (this.property.AllowedTypes.Contains(ControlProperty.AllowedType.ProgressBar))
			{
				foreach (LayoutControlFileData controlData in hudFile.Data.LayoutControls)
				{
					if (controlData is LayoutHudProgressBarFileData || controlData is LayoutProgressBarFileData)
					{
						// This is an progress bar control
						progressBars.Add(controlData);
					}
				}
			}

			// Add the progress bar controls to control map.
			if (progressBars.Count > 0)
			{
				controlMap["ProgressBars"] = progressBars;
			}
		}

		private void treeViewEntities_AfterSelect(object sender, TreeViewEventArgs e)
		{
			this.ValidateForm();
		}

		private void ValidateForm()
		{
			bool enable = false;

			if (this.treeViewEntities.SelectedNode != null)
			{
				// Every node is given a TagData tag when it is created, so this unboxing cast
				// holds for any node in the tree.
				TagData tag = (TagData)this.treeViewEntities.SelectedNode.Tag;

				if (tag.Type == TagData.DataType.Control)
				{
					enable = true;
				}
			}

			this.buttonOK.Enabled = enable;
		}

		/// <summary>
		/// Clean up the resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Initializes the design of the form controls.
		/// </summary>
		private void InitializeComponent()
		{
			this.treeViewEntities = new System.Windows.Forms.TreeView();
			this.buttonOK = new Dratavex.Theme.Button();
			this.buttonCancel = new Dratavex.Theme.Button();
			this.SuspendLayout();

			//
			// treeViewEntities
			//
			this.treeViewEntities.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
				| System.Windows.Forms.AnchorStyles.Left
				| System.Windows.Forms.AnchorStyles.Right;
			this.treeViewEntities.Location = new System.Drawing.Point(12, 12);
			this.treeViewEntities.Name = "treeViewEntities";
			this.treeViewEntities.Size = new System.Drawing.Size(302, 222);
			this.treeViewEntities.TabIndex = 6;
			this.treeViewEntities.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewEntities_AfterSelect);

			//
			// buttonOK
			//
			this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonOK.ForeColor = System.Drawing.Color.Ivory;
			this.buttonOK.Location = new System.Drawing.Point(158, 252);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 7;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

			//
			// buttonCancel
			//
			this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonCancel.ForeColor = System.Drawing.Color.Ivory;
			this.buttonCancel.Location = new System.Drawing.Point(239, 252);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);

			//
			// ControlPropertyForm
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.FromArgb(59, 59, 59);
			this.ClientSize = new System.Drawing.Size(326, 292);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.treeViewEntities);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(332, 319);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(332, 319);
			this.Name = "ControlPropertyForm";
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Select Control Property";
			this.Load += new System.EventHandler(this.OnForm_Load);
			this.ResumeLayout(false);
		}
	}
}
