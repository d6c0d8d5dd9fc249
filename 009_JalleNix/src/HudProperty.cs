/*
 * Serializable node property that tracks a chosen HUD resource by guid, along with its display
 * name without the ".hud" extension and its one-based position in the HUD package. The constructor
 * starts from the safe HUD guid for the current journey and scene, or from a default name when no
 * scene is open. Edit and CheckResourceExists both funnel through UpdateHUDEntry, which refreshes
 * the name and index and then raises the name-changed event.
 */
using System;
using System.Windows.Forms;
using Dratavex.IO;
using Dratavex.Resource;

namespace JalleNix
{
	[Serializable]
	public class HudProperty : NodeProperty
	{
		/// <summary>
		/// Not serialized, so subscribers are not saved with the property and the field is null
		/// after deserialization until something subscribes again.
		/// </summary>
		[NonSerialized]
		private HudNameChanged onHudNameChanged;

		private Guid selectedHudGuid;
		private string hudName;
		/// <summary>
		/// One-based position of selectedHudGuid in HUDPackagePair.ResourceGuids; it keeps its old
		/// value when the guid is not found.
		/// </summary>
		private int hudIndex;

		public delegate void HudNameChanged(string newHudName);

		public event HudNameChanged OnHudNameChanged
		{
			add
			{
				onHudNameChanged += value;
			}
			remove
			{
				onHudNameChanged -= value;
			}
		}

		#region Properties

		public string HudName
		{
			get
			{
				return this.hudName;
			}
			set
			{
				this.hudName = value;
			}
		}

		public int HudIndex
		{
			get
			{
				return hudIndex;
			}
			set
			{
				hudIndex = value;
			}
		}

		#endregion

		#region Constructor/Destructor/Dispose

		public HudProperty(string name) : base(name, "Resource", false)
		{
			// With no scene open, only the name is set; the guid stays at its default and
			// SetHudIndex is not called.
			if (MainForm.CurrentSceneFile == null)
			{
				hudName = "DefaultHUD";
				return;
			}

			this.selectedHudGuid = ThemeGuidController.GetSafeHUDGuid(MainForm.CurrentJourneyFile, MainForm.CurrentSceneFile);

			ResourcePackageEntry entryHUD = MainForm.HUDPackagePair.GetResourceEntry(selectedHudGuid);
			// Strips the ".hud" extension when present, as SetHudIndex does.
			this.hudName = entryHUD.Name.Contains(".hud") ? entryHUD.Name.Remove(entryHUD.Name.LastIndexOf(".hud")) : entryHUD.Name;

			SetHudIndex();
		}

		#endregion Constructor/Destructor/Dispose

		/// <summary>
		/// With a scene open, a guid missing from the package is looked up again by hudName plus
		/// ".hud", while an existing guid refreshes hudName from its entry; the index is then found
		/// by counting.
		/// </summary>
		public void SetHudIndex()
		{
			if (MainForm.CurrentSceneFile != null)
			{
				if (!MainForm.HUDPackagePair.ResourceExists(selectedHudGuid))
				{
					if(!string.IsNullOrEmpty(hudName))
					{
						selectedHudGuid = MainForm.HUDPackagePair.LookupUserResourceGuid(hudName + ".hud");
					}
				}
				else
				{
					ResourcePackageEntry entryHUD = MainForm.HUDPackagePair.GetResourceEntry(selectedHudGuid);
					if(entryHUD.Name.Contains(".hud"))
					{
						hudName = entryHUD.Name.Remove(entryHUD.Name.LastIndexOf(".hud"));
					}
					else
					{
						hudName = entryHUD.Name;
					}
				}
			}

			// i is incremented before the compare, so a match on the third guid gives 3; if a guid
			// appeared twice, the last match would win.
			int i = 0;
			foreach (Guid guid in MainForm.HUDPackagePair.ResourceGuids)
			{
				i++;
				if (guid == selectedHudGuid)
				{
					hudIndex = i;
				}
			}
		}

		#region Edit Menu

		/// <summary>
		/// Returns OK whether or not the dialog was accepted; only an OK choice changes the guid
		/// and raises the name-changed event.
		/// </summary>
		public override DialogResult Edit()
		{
			using (ThemeResourceSelectionForm themeResourceSelectionForm = new ThemeResourceSelectionForm(ThemeResourceSelectionForm.ThemeResource.HUD, this.selectedHudGuid))
			{
				if (themeResourceSelectionForm.ShowDialog() == DialogResult.OK)
				{
					this.selectedHudGuid = themeResourceSelectionForm.SelectedResourceGuid;
					UpdateHUDEntry();
				}
			}
			return DialogResult.OK;
		}

		private void UpdateHUDEntry()
		{
			ResourcePackageEntry entry = MainForm.HUDPackagePair.GetResourceEntry(this.selectedHudGuid);

			this.hudName = entry.Name;
			SetHudIndex();

			// Strips from the last ".hud" onward, so an entry named "Main.hud" reaches listeners
			// as "Main".
			if (entry.Name.Contains(".hud"))
			{
				this.hudName = entry.Name.Remove(entry.Name.LastIndexOf(".hud"));
			}
			else
			{
				this.hudName = entry.Name;
			}
			onHudNameChanged(this.hudName);
		}

		private void RefreshResourceTextBox(TextBox textBox, ResourcePackagePair resourcePackagePair, Guid resourceGuid)
		{
			ResourcePackageEntry entry = resourcePackagePair.GetResourceEntry(resourceGuid);

			textBox.Text = entry.Name;
			textBox.Tag = resourceGuid;
		}

		#endregion

		public override void RemoveDeadReferences()
		{
			CheckResourceExists();
		}

		/// <summary>
		/// Returns false after swapping a missing HUD for the safe guid of the current journey and
		/// scene and refreshing the name and index; true means nothing changed.
		/// </summary>
		public bool CheckResourceExists()
		{
			if (!MainForm.HUDPackagePair.ResourceExists(selectedHudGuid))
			{
				this.selectedHudGuid = ThemeGuidController.GetSafeHUDGuid(MainForm.CurrentJourneyFile, MainForm.CurrentSceneFile);
				UpdateHUDEntry();
				return false;
			}
			return true;
		}

		public override string ToString()
		{
			return hudName;
		}
	}
}
