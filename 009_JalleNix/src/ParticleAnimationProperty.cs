/*
 * Stores a particle animation's file path, animation name and publish name as a node property,
 * edited through a modal form. RemoveDeadReferences clears the reference when the file is gone,
 * and ToString shows only the animation name.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;

using Dratavex.IO;

namespace JalleNix
{
	/// <summary>Represents an animation component 
	/// that contains the file path, particle 
	/// animation name and publish name</summary>
	[Serializable]
	public class ParticleAnimationProperty : NodeProperty
	{
		private string filepath;
		private string particleAnimationName;
		private string publishName;

		/// <summary>Default constructor</summary>
		public ParticleAnimationProperty(string name, string defaultParticleAnimation)
			: base(name, "ParticleAnimation", false)
		{
			particleAnimationName = defaultParticleAnimation;
			filepath = "";
			publishName = "";
		}

		/// <summary>Particle animation name</summary>
		public string ParticleAnimation
		{
			get { return particleAnimationName; }
			set { particleAnimationName = value; }
		}

		/// <summary>FIlepath of the particle 
		/// component</summary>
		public string Filepath
		{
			get { return filepath; }
			set { filepath = value; }
		}

		/// <summary>Publishable name of the animation</summary>
		public string PublishName
		{
			get { return publishName; }
			set { publishName = value; }
		}

		public override DialogResult Edit()
		{
			using (ParticleAnimationPropertyForm f = new ParticleAnimationPropertyForm(this))
			{
				return f.ShowDialog();
			}
		}

		public override void RemoveDeadReferences()
		{
			// The file path is relative to a "Particles" folder under the application's startup
			// directory.
			string longPath = Path.Combine(Application.StartupPath, "Particles", filepath);

			// An empty file path combines to the folder itself, and File.Exists returns false for
			// a directory, so the reference is cleared here too.
			if (!File.Exists(longPath))
			{
				// "{None}" is written to both the path and the name, while the publish name goes
				// back to empty.
				filepath = "{None}";
				particleAnimationName = "{None}";
				publishName = "";
			}
		}

		public override string ToString()
		{
			return particleAnimationName;
		}
    }
}
