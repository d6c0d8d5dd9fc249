using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace Dratavex.IO
{
	/// <summary>
	/// Dratavex class CheckListInteractionData
	/// </summary>
	[Serializable()]
	public class CheckListInteractionData : InteractionData, ISerializable
	{
		/// <summary>
		/// Key names here must match the names used when this object is read back; renaming one
		/// breaks existing content.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("version", currentVersion);

			info.AddValue("titleTextGuid", titleTextGuid);
			info.AddValue("descriptionTextGuid", descriptionTextGuid);
			info.AddValue("incorrectAnswersAllowed", incorrectAnswersAllowed);
			info.AddValue("headingTextGuid", headingTextGuid);
			info.AddValue("itemData", itemData);
			info.AddValue("layoutData", layoutData);
			// The deprecated title, description and heading fields are never written, so saving
			// drops them.
			info.AddValue("controlIDs", controlIDs);
		}

		public CheckListInteractionData()
		{
			itemData = new List<CheckListItemData>();
			controlIDs = new Dictionary<string, System.Guid>();
		}

		private CheckListInteractionData(SerializationInfo info, StreamingContext context)
		{
			titleTextGuid = (System.Guid)info.GetValue("titleTextGuid", typeof(System.Guid));
			descriptionTextGuid = (System.Guid)info.GetValue("descriptionTextGuid", typeof(System.Guid));
			incorrectAnswersAllowed = info.GetInt32("incorrectAnswersAllowed");
			headingTextGuid = (System.Guid)info.GetValue("headingTextGuid", typeof(System.Guid));
			itemData = (List<CheckListItemData>)info.GetValue("itemData", typeof(List<CheckListItemData>));
			layoutData = (LayoutFileData)info.GetValue("layoutData", typeof(LayoutFileData));
			controlIDs = (Dictionary<string, System.Guid>)info.GetValue("controlIDs", typeof(Dictionary<string, System.Guid>));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnRemove(LocalisedStringTable localisedStringTable)
		{
			// Removes every string this interaction owns from the shared table; anything left
			// would stay orphaned in it.
			localisedStringTable.RemoveLocalisedString(titleTextGuid);
			localisedStringTable.RemoveLocalisedString(descriptionTextGuid);
			localisedStringTable.RemoveLocalisedString(headingTextGuid);

			// Throws if itemData is null.
			foreach(CheckListItemData cli in itemData)
				localisedStringTable.RemoveLocalisedString(cli.TextGuid);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnShallowClone(LocalisedStringTable localisedStringTable)
		{
			// After a shallow clone both copies point at the same strings; each guid is replaced
			// with a fresh copy so editing one copy's text leaves the other alone.
			titleTextGuid = localisedStringTable.CloneLocalisedString(titleTextGuid);
			descriptionTextGuid = localisedStringTable.CloneLocalisedString(descriptionTextGuid);
			headingTextGuid = localisedStringTable.CloneLocalisedString(headingTextGuid);

			// The items are edited in place, so this is only sound when the clone holds its own
			// item objects, not a list shared with the source.
			foreach(CheckListItemData cli in itemData)
				cli.TextGuid = localisedStringTable.CloneLocalisedString(cli.TextGuid);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Interaction.Type GetInteractionType()
		{
			return Interaction.Type.CheckList;
		}

		/// <summary>
		/// Accessor for the title text guid
		/// </summary>
		/// <returns></returns>
		public System.Guid TitleTextGuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return titleTextGuid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				titleTextGuid = value;
			}
		}

		/// <summary>
		/// Accessor for the description text guid
		/// </summary>
		/// <returns></returns>
		public System.Guid DescriptionTextGuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return descriptionTextGuid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				descriptionTextGuid = value;
			}
		}

		/// <summary>
		/// Accessor for the heading text guid
		/// </summary>
		/// <returns></returns>
		public System.Guid HeadingTextGuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return headingTextGuid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				headingTextGuid = value;
			}
		}

		/// <summary>
		/// Accessor for the max incorrect answers allowed
		/// </summary>
		/// <returns></returns>
		public int IncorrectAnswersAllowed
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return incorrectAnswersAllowed;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				incorrectAnswersAllowed = value;
			}
		}

		/// <summary>
		/// Accessor for whether the check list may be taken again; not saved with the interaction
		/// </summary>
		public bool AllowRepeats
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return allowRepeats;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				allowRepeats = value;
			}
		}
		private bool allowRepeats;

		/// <summary>
		/// Deprecated accessor for the heading
		/// </summary>
		/// <returns></returns>
		public string DeprecatedNonLocalisedHeading
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return heading;
			}
		}

		/// <summary>
		/// Accessor for the check list items
		/// </summary>
		/// <returns></returns>
		public List<CheckListItemData> ItemData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return itemData;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				itemData = value;
			}
		}

		/// <summary>
		/// Deprecated accessor for the title
		/// </summary>
		/// <returns></returns>
		public string DeprecatedNonLocalisedTitle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return title;
			}
		}

		/// <summary>
		/// Deprecated accessor for the description
		/// </summary>
		/// <returns></returns>
		public string DeprecatedNonLocalisedDescription
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return description;
			}
		}

		/// <summary>
		/// Accessor for editing layout data
		/// </summary>
		/// <returns></returns>
		public LayoutFileData LayoutData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return layoutData;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				layoutData = value;
			}
		}

		/// <summary>
		/// Access to edit controlIDs
		/// <para/>
		/// The control ID's are for run-time.
		/// They govern the relationship between the layout file and the PlayerEditableData.
		/// </summary>
		/// <returns></returns>
		public Dictionary<string, System.Guid> ControlIDs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return controlIDs;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				controlIDs = value;
			}
		}

		/// <summary>
		/// The title text guid
		/// </summary>
		private System.Guid titleTextGuid;

		/// <summary>
		/// The description text guid
		/// </summary>
		private System.Guid descriptionTextGuid;

		/// <summary>
		/// The incorrect answers allowed (the pass mark)
		/// </summary>
		private int incorrectAnswersAllowed;

		/// <summary>
		/// The heading text guid
		/// </summary>
		private System.Guid headingTextGuid;

		/// <summary>
		/// The list item check list items
		/// </summary>
		private List<CheckListItemData> itemData;

		/// <summary>
		/// The layout file data
		/// </summary>
		private LayoutFileData layoutData;
		
		/// <summary>
		/// The control Ids in a layout file
		/// </summary>
		private Dictionary<string, System.Guid> controlIDs;
		/// <summary>
		/// The title - note, this is deprecated, only for backwards compatibility!
		/// </summary>
		private string title;

		/// <summary>
		/// The description - note, this is deprecated, only for backwards compatibility!
		/// </summary>
		private string description;

		/// <summary>
		/// The heading - note, this is deprecated, only for backwards compatibility!
		/// </summary>
		private string heading;

		/// <summary>
		/// Raise this when the set of serialized fields changes.
		/// </summary>
		private static int currentVersion = 2;
	}
}
