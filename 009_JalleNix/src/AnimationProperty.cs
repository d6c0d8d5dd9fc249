/*
 * Holds a serializable animation setting for a node: the animation's name, file path and ID. It is
 * edited through a modal dialog built around this instance, and is reset to "{None}" when neither
 * animation file exists on disk.
 */
using System;
using System.Windows.Forms;
using Dratavex.IO;

namespace JalleNix
{
	[System.SerializableAttribute()]

	public class AnimationProperty : NodeProperty
	{
		private string animationID;
		private string filepath;
		private string animationName;

		public AnimationProperty(string name, string defaultAnimation)
			: base(name, "Animation")
		{
		   animationName = defaultAnimation;		

		   // The path starts empty while the ID stays null until set.
		   filepath = ""; 
		}

		#region data members in
		
		public string Animation
		{
			get { return animationName; }
			set { animationName = value; }
		}
		public string Filepath
		{
			get { return filepath; }
			set { filepath = value; }
		}
		public string AnimationID
		{
			get { return animationID; }
			set { animationID = value; }
		}
		#endregion

		public override DialogResult Edit()
		{
			using (AnimationPropertyForm dialog = new AnimationPropertyForm(this))
			{
				return dialog.ShowDialog();
			}
		}

        public override void RemoveDeadReferences()
        {
            string path,path2;


            // Files are looked up in the "Animations" folder under the startup directory; for
            // filepath "walk" the two candidates are walk.anim and walk.rtm.
            path = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Animations", filepath + ".anim");
            path2 = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Animations", filepath + ".rtm");

            // If either file exists, nothing changes. Only when both are missing are all three
            // fields cleared.
            if (!System.IO.File.Exists(path) && !System.IO.File.Exists(path2))
            {
                animationID = ""; 
                filepath = "{None}";
                animationName = "{None}";
            }
        }

		/// <summary>
		/// The property's text form is its animation name.
		/// </summary>
		public override string ToString()
		{
			return animationName;
		}
	}
}
