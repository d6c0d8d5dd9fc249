using System;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Dratavex.IO;
using Dratavex.Resource;
using Dratavex.Asset;
using System.Drawing.Design;

namespace JalleNix
{
	/// <summary>
	/// Represents a node property containing a reference to a sound resource
	/// </summary>
    [Serializable]
    public class SoundResourceProperty : NodeProperty, ISerializable
    {
		/// <summary>
		/// The current version, used for loading and saving the file
		/// </summary>
		public const uint CurrentVersion = 1;

		/// <summary>
		/// The unique ID of the sound, used to load from resource file
		/// </summary>
		private Guid selectedSoundGuid;

		/// <summary>
		/// Create a new SoundResourceProperty, with a given name (shown in the
		/// user property view)
		/// </summary>
		/// <param name="name"></param>
        public SoundResourceProperty(string name)
            : base(name, "Sound Resource", false)
        {
			selectedSoundGuid = Guid.Empty;
        }

		/// <summary>
		/// Reads back what GetObjectData writes.
		/// </summary>
		protected SoundResourceProperty(SerializationInfo info, StreamingContext context)
		{
			name = info.GetString("name");
			propertyName = info.GetString("propertyName");
			selectedSoundGuid = (Guid)info.GetValue("selectedSoundGuid", typeof(Guid));
			customDraw = info.GetBoolean("customDraw");
		}

		/// <summary>
		/// Adds data so this node property is serializable
		/// </summary>
		/// <param name="info">Info</param>
		/// <param name="context">Context</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The version is written as a literal 1 rather than CurrentVersion, so bumping
			// CurrentVersion alone does not change what is saved.
			uint versionNumber = 1;
			info.AddValue("versionNumber", versionNumber);
			info.AddValue("name", name);
			info.AddValue("propertyName", propertyName);
			info.AddValue("selectedSoundGuid", selectedSoundGuid);
			info.AddValue("customDraw", customDraw);
		}

		/// <summary>
		/// Shows an editor to allow the user to select a sound
		/// </summary>
		/// <returns>The dialog return message</returns>
        public override DialogResult Edit()
		{
			DialogResult returnResult;

			SoundResourcePropertyForm form = new SoundResourcePropertyForm(this);
			DialogResult result = form.ShowDialog();

			returnResult = result;

			if (result == DialogResult.OK)
			{
				// Only an OK result takes the form's choice; any other result keeps the previous
				// sound.
				selectedSoundGuid = form.SelectedSoundGuid;
			}
			else
			{
				// On cancel the old reference is still checked, and if its sound has gone from the
				// audio package it is cleared and the scene marked dirty so the change gets saved.
				if (selectedSoundGuid != Guid.Empty)
				{
					if (!MainForm.AudioPackagePair.ResourceExists(selectedSoundGuid))
					{
						selectedSoundGuid = Guid.Empty;
						MainForm.TheMainForm.MarkCurrentSceneDirty(true);
					}
				}
			}

	        // Dispose the form
	        form.Dispose();

			return returnResult;
       }

		/// <summary>
		/// If the sound doesn't exist, remove the reference to it
		/// </summary>
		public override void RemoveDeadReferences()
		{
			if (selectedSoundGuid != Guid.Empty)
			{
				// Empty means no sound, so it is never looked up; any other GUID not found in the
				// audio package is reset to empty.
				if (!MainForm.AudioPackagePair.ResourceExists(selectedSoundGuid))
				{
					selectedSoundGuid = Guid.Empty;
				}
			}
		}

		/// <summary>
		/// Converts the sound resource reference to a string
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			if (selectedSoundGuid != Guid.Empty)
			{
				// Assumes the GUID still resolves to an entry; a reference to a removed sound
				// should be cleared by RemoveDeadReferences before this runs.
				return MainForm.AudioPackagePair.GetResourceEntry(selectedSoundGuid).Name;
			}
			else
			{
				// Shown in the property view when no sound is selected.
				return "{None}";
			}
		}

		/// <summary>
		/// GUID used to mark the selection
		/// </summary>
		public Guid SelectedSoundGuid
		{
			get
			{
				return selectedSoundGuid;
			}
			set
			{
				selectedSoundGuid = value;
			}
		}
    }
}
