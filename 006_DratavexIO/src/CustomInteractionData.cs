using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Dratavex.Error;
namespace Dratavex.IO
{
	/// <summary>
	/// Represents an interaction of the custom interaction type.
	/// </summary>
	[Serializable]
	public class CustomInteractionData : InteractionData, ISerializable
	{
		/// <summary>
		/// The current version of this class.
		/// Increment this value whenever you change any of the member variables.
		/// </summary>
		private static int currentVersion = 1;
		/// <summary>
		/// The data defining the layout of the custom interaction.
		/// </summary>
		private LayoutFileData layoutData = new LayoutFileData();
		/// <summary>
		/// Called when the interaction is being removed from a scene.
		/// </summary>
		/// <param name="localisedStringTable">The table containing the localised
		/// strings for the current scene.</param>
		public override void OnRemove(LocalisedStringTable localisedStringTable)
		{
			// Only localised text boxes own entries in the string table. Every other control type
			// is skipped.
			foreach (LayoutControlFileData layoutControl in layoutData.LayoutControls)
			{
				if (layoutControl is LayoutLocalisedTextBoxFileData)
				{
					LayoutLocalisedTextBoxFileData textBoxData = (LayoutLocalisedTextBoxFileData)layoutControl;
					localisedStringTable.RemoveLocalisedString(textBoxData.TextGuid);
				}
			}
		}
		/// <summary>
		/// Called when the interaction is being cloned.
		/// </summary>
		/// <param name="localisedStringTable">The table containing the localised
		/// strings for the current scene.</param>
		public override void OnShallowClone(LocalisedStringTable localisedStringTable)
		{
			foreach (LayoutControlFileData layoutControl in layoutData.LayoutControls)
			{
				if (layoutControl is LayoutLocalisedTextBoxFileData)
				{
					LayoutLocalisedTextBoxFileData textBoxData = (LayoutLocalisedTextBoxFileData)layoutControl;
					// Each text box is pointed at a copied entry, so the clone's text can change
					// without altering the source interaction.
					textBoxData.TextGuid = localisedStringTable.CloneLocalisedString(textBoxData.TextGuid);
				}
			}
		}
		/// <summary>
		/// Gets the type of this interaction.
		/// </summary>
		/// <returns>The type of this interaction.</returns>
		public override Interaction.Type GetInteractionType()
		{
			return Interaction.Type.Custom;
		}
		/// <summary>
		/// Validates this interaction.
		/// </summary>
		/// <param name="sceneName">The name of the scene this interaction occurs in.</param>
		/// <param name="interactionName">The name of this interaction.</param>
		/// <param name="counterNames">The list of application state counters for this data set.</param>
		/// <param name="report">The report to add messages to.</param>
		/// <returns><see langword="true"/> if the interaction is valid.</returns>
		public override bool Validate(string sceneName, string interactionName,
			List<string> counterNames, IReport report)
		{
			bool valid = true;
			
			// valid is placed after the call so the image check always runs and reports its own
			// errors, even when an earlier check has failed.
			valid = InteractionValidator.ValidateImageControls(sceneName,
				"Custom interaction", interactionName, this.layoutData.LayoutControls, report) && valid;
			List<string> errors = new List<string>();
			// Layout errors are collected first, then each is reported as a separate error that
			// names the scene and the interaction. Any error at all makes the result false. An
			// empty list leaves it unchanged.
			layoutData.Validate(counterNames, errors);
			foreach (string error in errors)
			{
				string errorDetails = String.Format("Scene \"{0}\" contains invalid custom interaction", sceneName);
				string errorSummary = String.Format("Custom interaction \"{0}\" has the error \"{1}\"", interactionName, error);
				report.AddError(errorDetails, errorSummary);
				valid = false;
			}

			return valid;
		}
		
		/// <summary>
		/// Gets or sets the data defining the layout of the custom interaction.
		/// </summary>
		public LayoutFileData LayoutData
		{
			get { return layoutData; }
			set { layoutData = value; }
		}
		/// <summary>
		/// Sets the <see cref="SerializationInfo"/> with information about the object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination for this serialisation.</param>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("version", currentVersion);
			info.AddValue("layoutData", layoutData);
		}

		public CustomInteractionData()
		{
		}

		private CustomInteractionData(SerializationInfo info, StreamingContext context)
		{
			layoutData = (LayoutFileData)info.GetValue("layoutData", typeof(LayoutFileData));
		}
	}
}
