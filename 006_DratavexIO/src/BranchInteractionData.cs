/*
 * Interaction data for a branch: it holds a list of branch items and serializes that list with a
 * version number. When the interaction is removed or cloned, it keeps each item's localised text
 * in step with a shared string table.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dratavex.IO
{
	[Serializable]
	public class BranchInteractionData : InteractionData, ISerializable
	{
		private static int currentVersion = 1;

		private List<BranchInteractionItemData> itemData = new List<BranchInteractionItemData>();

		public BranchInteractionData()
		{
		}

		/// <summary>
		/// The key "itemData" written here is read back under the same name by the private
		/// constructor below, so the two names must stay in step.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("version", currentVersion);
			info.AddValue("itemData", itemData);
		}

		private BranchInteractionData(SerializationInfo info, StreamingContext context)
		{
			itemData = (List<BranchInteractionItemData>)info.GetValue("itemData", typeof(List<BranchInteractionItemData>));
		}

		public override void OnRemove(LocalisedStringTable localisedStringTable)
		{
			foreach (BranchInteractionItemData itemData in ItemData)
			{
				localisedStringTable.RemoveLocalisedString(itemData.TextGuid);
			}
		}

		public override void OnShallowClone(LocalisedStringTable localisedStringTable)
		{
			foreach (BranchInteractionItemData itemData in ItemData)
			{
				// Each item's TextGuid is overwritten with the guid that CloneLocalisedString
				// returns for that item's current text.
				itemData.TextGuid = localisedStringTable.CloneLocalisedString(itemData.TextGuid);
			}
		}

		public override Interaction.Type GetInteractionType()
		{
			return Interaction.Type.Branch;
		}

		public List<BranchInteractionItemData> ItemData
		{
			get { return itemData; }
			set { itemData = value; }
		}
	}
}
