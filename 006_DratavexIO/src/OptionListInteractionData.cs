using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Dratavex.Error;
namespace Dratavex.IO
{
	/// <summary>
	/// Represents an interaction of the option list type.
	/// </summary>
	[Serializable]
	public class OptionListInteractionData : InteractionData, ISerializable
	{
		/// <summary>
		/// The current version of this class.
		/// Increment this value whenever you change any of the member variables.
		/// </summary>
		private static int currentVersion = 2;
		/// <summary>
		/// The GUID of the option list title.
		/// </summary>
		private Guid titleTextGuid;
		/// <summary>
		/// The GUID of the option list description.
		/// </summary>
		private Guid descriptionTextGuid;
		/// <summary>
		/// The GUIDs of the localised column headings.
		/// </summary>
		private List<Guid> columnHeadingTextGuids;
		/// <summary>
		/// List of sets of option lists.
		/// </summary>
		private List<OptionListSetData> sets;
		/// <summary>
		/// Flag indicating whether it's possible to uncheck an already correct answer.
		/// </summary>
		private bool allowUncheck;
		/// <summary>
		/// The number of extra wrong answers allowed before it is "failed". (0 means no extra
		/// answers allowed, -1 means unlimited wrong answers allowed)
		/// </summary>
		private int wrongAllowed;
		/// <summary>
		/// The data defining the layout of the option list.
		/// </summary>
		private LayoutFileData layoutData;
		/// <summary>
		/// The IDs to be used by the layout controls.
		/// </summary>
		private Dictionary<string, Guid> controlIDs;
		
		/// <summary>
		/// These plain-text fields are not written by GetObjectData. Only the GUID-based fields and
		/// the settings are saved.
		/// </summary>
		string title;

		string description;

		List<string> columnHeadings;

		/// <summary>
		/// Sets the <see cref="SerializationInfo"/> with information about the object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination for this serialisation.</param>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The version is written alongside the fields so loading code can tell which keys to
			// expect. The key strings must stay as they are, because stored data is matched by
			// name.
			info.AddValue("version", currentVersion);
			info.AddValue("titleTextGuid", titleTextGuid);
			info.AddValue("descriptionTextGuid", descriptionTextGuid);
			info.AddValue("columnHeadingTextGuids", columnHeadingTextGuids);
			info.AddValue("sets", sets);
			info.AddValue("allowUncheck", allowUncheck);
			info.AddValue("wrongAllowed", wrongAllowed);
			info.AddValue("layoutData", layoutData);
			info.AddValue("controlIDs", controlIDs);
		}

		public OptionListInteractionData()
		{
			columnHeadingTextGuids = new List<Guid>();
			sets = new List<OptionListSetData>();
			controlIDs = new Dictionary<string, Guid>();
		}

		private OptionListInteractionData(SerializationInfo info, StreamingContext context)
		{
			titleTextGuid = (Guid)info.GetValue("titleTextGuid", typeof(Guid));
			descriptionTextGuid = (Guid)info.GetValue("descriptionTextGuid", typeof(Guid));
			columnHeadingTextGuids = (List<Guid>)info.GetValue("columnHeadingTextGuids", typeof(List<Guid>));
			sets = (List<OptionListSetData>)info.GetValue("sets", typeof(List<OptionListSetData>));
			allowUncheck = info.GetBoolean("allowUncheck");
			wrongAllowed = info.GetInt32("wrongAllowed");
			layoutData = (LayoutFileData)info.GetValue("layoutData", typeof(LayoutFileData));
			controlIDs = (Dictionary<string, Guid>)info.GetValue("controlIDs", typeof(Dictionary<string, Guid>));
		}
		/// <summary>
		/// Called when the interaction is being removed from a scene.
		/// </summary>
		/// <param name="localisedStringTable">The table containing the localised
		/// strings for the current scene.</param>
		public override void OnRemove(LocalisedStringTable localisedStringTable)
		{
			// Each localised entry this interaction refers to is removed, so no text is left in
			// the table after the interaction goes.
			localisedStringTable.RemoveLocalisedString(titleTextGuid);
			localisedStringTable.RemoveLocalisedString(descriptionTextGuid);
			// columnHeadingTextGuids and sets must not be null here, or the foreach loops throw.
			foreach (Guid stringGuid in columnHeadingTextGuids)
			{
				localisedStringTable.RemoveLocalisedString(stringGuid);
			}
			// Only each set's option text is a localised entry. Nothing else in a set is touched.
			foreach (OptionListSetData col in sets)
			{
				localisedStringTable.RemoveLocalisedString(col.OptionTextGuid);
			}
		}


		/// <summary>
		/// Called when the interaction is being cloned.
		/// </summary>
		/// <param name="localisedStringTable">The table containing the localised
		/// strings for the current scene.</param>
		public override void OnShallowClone(LocalisedStringTable localisedStringTable)
		{
			// Every GUID is replaced with the one the table returns for the copied entry. After
			// this, the clone and the source no longer point at the same text, so editing or
			// removing one leaves the other's text unchanged.
			titleTextGuid = localisedStringTable.CloneLocalisedString(titleTextGuid);
			descriptionTextGuid = localisedStringTable.CloneLocalisedString(descriptionTextGuid);
			// An index loop is used because a foreach cannot assign back into the list elements.
			for (int i = 0; i < columnHeadingTextGuids.Count; i++)
			{
				columnHeadingTextGuids[i] = localisedStringTable.CloneLocalisedString(columnHeadingTextGuids[i]);
			}
			// A foreach works here because only a property of each set is changed, not the list
			// itself.
			foreach (OptionListSetData col in sets)
			{
				col.OptionTextGuid = localisedStringTable.CloneLocalisedString(col.OptionTextGuid);
			}
		}
		/// <summary>
		/// Gets the type of this interaction.
		/// </summary>
		/// <returns>The type of this interaction.</returns>
		public override Interaction.Type GetInteractionType()
		{
			return Interaction.Type.OptionList;
		}
		/// <summary>
		/// Gets or sets the GUID of the option list title.
		/// </summary>
		public Guid TitleTextGuid
		{
			get { return titleTextGuid; }
			set { titleTextGuid = value; }
		}
		/// <summary>
		/// Gets or sets the GUID of the option list description.
		/// </summary>
		public Guid DescriptionTextGuid
		{
			get { return descriptionTextGuid; }
			set { descriptionTextGuid = value; }
		}
		/// <summary>
		/// Gets the GUIDs of the localised column headings.
		/// </summary>
		public List<Guid> ColumnHeadingTextGuids
		{
			// Returns the stored list itself, so callers add or edit headings in place.
			get { return columnHeadingTextGuids; }
		}
		/// <summary>
		/// Gets or sets the values of options
		/// </summary>
		public List<OptionListSetData> Sets
		{
			get { return sets; }
			set { sets = value; }
		}
		/// <summary>
		/// Gets or sets a value indicating whether it is possible to uncheck an already correct answer.
		/// </summary>
		public bool AllowUncheck
		{
			get { return allowUncheck; }
			set { allowUncheck = value; }
		}
		/// <summary>
		/// Gets or sets value indicating the number of extra wrong answers allowed before it
		/// is "failed". (0 means no extra answers allowed, -1 means unlimited wrong answers allowed)
		/// </summary>
		public int NumberAllowedWrong
		{
			get { return wrongAllowed; }
			set { wrongAllowed = value; }
		}
		/// <summary>
		/// Gets or sets a value indicating whether the option list may be taken again. It is not
		/// saved with the interaction.
		/// </summary>
		public bool AllowRepeats
		{
			get { return allowRepeats; }
			set { allowRepeats = value; }
		}
		private bool allowRepeats;
		/// <summary>
		/// Gets or sets the data defining the layout of the option list.
		/// </summary>
		public LayoutFileData LayoutData
		{
			get { return layoutData; }
			set { layoutData = value; }
		}
		/// <summary>
		/// Gets or sets the IDs to be used by the layout controls.
		/// </summary>
		public Dictionary<string, Guid> ControlIDs
		{
			get { return controlIDs; }
			set { controlIDs = value; }
		}
		/// <summary>
		/// Gets the option list title.
		/// </summary>
		/// <remarks>
		/// This property is for subclasses only. It will always return
		/// <see langword="null"/> if the class version is &gt;= 1.
		/// </remarks>
		public string DeprecatedNonLocalisedTitle
		{
			get { return title; }
		}
		/// <summary>
		/// Gets the option list description.
		/// </summary>
		/// <remarks>
		/// This property is for subclasses only. It will always return
		/// <see langword="null"/> if the class version is &gt;= 1.
		/// </remarks>
		public string DeprecatedNonLocalisedDescription
		{
			get { return description; }
		}
		/// <summary>
		/// Gets the column headings of the option list.
		/// </summary>
		/// <remarks>
		/// This property is for subclasses only. It will always return
		/// <see langword="null"/> if the class version is &gt;= 1.
		/// </remarks>
		public List<string> DeprecatedNonLocalisedColumnHeadings
		{
			get { return columnHeadings; }
		}
	}
}
