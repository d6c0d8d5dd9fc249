/*
 * A serializable node property that refers to a scene by name and file path, with "{None}" and an
 * empty path meaning no scene. Edit shows a modal ScenePropertyForm bound to this instance, and
 * ToString displays the scene name. RemoveDeadReferences resets both fields when the current
 * journey file no longer lists the name.
 */
using System;
using System.Xml.Serialization;
using Dratavex.IO;
using Dratavex.Resource;

namespace JalleNix
{
	/// <summary>
	/// Summary description for SceneProperty.
	/// </summary>
	/// 
	[Serializable]	
	public class SceneProperty : NodeProperty
	{
		private string sceneName = "{None}";
		private string sceneFilePath = "";

		public SceneProperty(string name)
			: base(name, "Scene", false)
		{
			sceneName = "{None}";
			sceneFilePath = "";
		}

		public string SceneName
		{
			get
			{
				return sceneName;
			}
			set
			{
				sceneName = value;
			}
		}

		public string SceneFilePath
		{
			get
			{
				return sceneFilePath;
			}
			set
			{
				sceneFilePath = value;
			}
		}

		public override System.Windows.Forms.DialogResult Edit()
		{
			using (ScenePropertyForm newForm = new ScenePropertyForm(this))
			{
				return newForm.ShowDialog();
			}
		}

		public override void RemoveDeadReferences()
		{
			if (MainForm.CurrentJourneyFile.SceneNames.Contains(sceneName) == false)
			{
				// The path is cleared together with the name, so a stale file path is not kept
				// beside "{None}".
				sceneName = "{None}";
				sceneFilePath = "";
			}
		}
		
		public override string ToString()
		{
			return sceneName;
		}
	}
}
