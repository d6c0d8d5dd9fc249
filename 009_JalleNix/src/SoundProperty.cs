using System;
using System.IO;
using System.Windows.Forms;
using Dratavex.IO;


namespace JalleNix
{
	/// <summary>
	/// Class that holds all properties used in all sound nodes.
	/// </summary>
	[Serializable]
	public class SoundProperty : NodeProperty
	{
		string soundID;
		string filepath;
		string soundName;
		int maxPolyphony;

		public string Sound
		{
			get
			{
				return soundName;
			}
			set
			{
				soundName = value;
			}
		}

		public string Filepath
		{
			get
			{
				return filepath;
			}
			set
			{
				filepath = value;
			}
		}

		public string SoundID
		{
			get
			{
				return soundID;
			}
			set
			{
				soundID = value;
			}
		}
		

		public int MaxPolyphony
		{
			get
			{
				return maxPolyphony;
			}
			set
			{
				maxPolyphony = value;
			}
		}

	
		/// <summary>
		/// Called when property is double clicked to show a dialog,
		/// we create a form that can edit this property
		/// </summary>
		/// <returns>Ok if user double clicks ok else Cancel</returns>
		public override DialogResult Edit()
		{
			// The form is disposed once the modal dialog closes, and its result is passed back to
			// the caller.
			using (SoundPropertyForm form = new SoundPropertyForm(this))
				return form.ShowDialog();
		}

		public override void RemoveDeadReferences()
		{
			string assetPath;

			// The stored filepath is relative to a Sounds folder beside the executable and has no
			// extension; ".ogg" is always appended.
			assetPath = Path.Combine(Application.StartupPath, "Sounds", filepath + ".ogg");

			// When the file is missing, the ID is emptied and both name fields are set to
			// "{None}", which is also the text ToString then shows.
			if (!File.Exists(assetPath))
			{
				soundID = "";
				filepath = "{None}";
				soundName = "{None}";
			}
		}

		public override string ToString()
		{
			return soundName;
		}
	}
}
