/*
 * A small dialog that shows one entity's name and a "Hide Entity" checkbox bound to whether the
 * main form renders that entity. The checkbox is the inverse of the render flag. Load reads the
 * flag from the shared main form, and later checkbox changes write it straight back, so the change
 * takes effect without waiting for Done.
 */
using System;
using System.Windows.Forms;

using Dratavex.Engine;
using Dratavex.IO;
using Dratavex.Utils;
using Dratavex.Maths;

namespace JalleNix
{
	/// <summary>
	/// Summary description for EntityDisplayOptionsForm.
	/// </summary>
	public partial class EntityDisplayOptionsForm : Dratavex.Theme.Form
    {
        MainForm mainForm;
        LearningJourneyFile journeyFile;
        SceneFile currentSceneFile;
		string entityName;

		public EntityDisplayOptionsForm(LearningJourneyFile journeyFile, SceneFile currentSceneFile, string entityName)
		{
			InitializeComponent();
			this.journeyFile = journeyFile;
			this.currentSceneFile = currentSceneFile;
			this.entityName = entityName;
		}

		#region Designer generated code
		#endregion

		private void EntityDisplayOptionsForm_Load(object sender, System.EventArgs e)
		{
            // Entity name.	
            labelName.Text = String.Format("Name: {0}", entityName);

            // The main form must be assigned before Checked is set below, because setting it can
            // raise CheckedChanged, and that handler uses mainForm.
            mainForm = MainForm.TheMainForm;

            // Is it hidden.
            checkBoxHide.Checked = !mainForm.GetEntityRender(entityName);
		}
		
		/// <summary>
		/// Handler for check box.
		/// </summary>
		private void checkBoxHide_CheckedChanged(object sender, System.EventArgs e)
		{
            // Checked means hidden, so the render flag is its negation. Ticking the box passes
            // false and the entity stops rendering.
            mainForm.SetEntityRender(entityName, !checkBoxHide.Checked);
		}

		/// <summary>
		/// Done with the form - handler.
		/// </summary>
		private void buttonDone_Click(object sender, System.EventArgs e)
		{
            // Setting DialogResult on a form shown modally closes it and returns OK to the caller.
            DialogResult = DialogResult.OK;
		}
	}
}
