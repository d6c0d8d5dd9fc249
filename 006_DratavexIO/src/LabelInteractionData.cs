using System;
using System.Collections.Generic;

using Dratavex.Maths;
using System.Runtime.Serialization;
using Dratavex.Error;

namespace Dratavex.IO
{
    #region LabelInteractionData

    /// <summary>
    /// Stores all data needed to define a label interaction
    /// </summary>
    [Serializable()]
    public class LabelInteractionData : InteractionData, ISerializable
    {
        /// <summary>
        /// Written into every serialised instance under the key "version"; the deserialising
        /// constructor reads only "layoutData".
        /// </summary>
        private static Int32 currentVersion = 1;
        private LayoutFileData layoutData = new LayoutFileData();

        /// <summary>
        /// Constructor for use by adding interaction method
        /// </summary>
        public LabelInteractionData()
            : base()
        {
        }

        /// <summary>
        /// Get the data ready for serialisation
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("version", currentVersion);
            info.AddValue("layoutData", layoutData);
        }

        /// <summary>
        /// Called by the formatter through ISerializable. The "layoutData" key must match the one
        /// written in GetObjectData, or loading throws.
        /// </summary>
        private LabelInteractionData(SerializationInfo info, StreamingContext context)
        {
            layoutData = (LayoutFileData)info.GetValue("layoutData", typeof(LayoutFileData));
        }

        /// <summary>
        /// Inform the label interaction information that the interaction is being removed from the owner
        /// </summary>
        public override void OnRemove(LocalisedStringTable localisedStringTable)
        {
            // Only localised text boxes own entries in the string table. Each one's string is
            // removed so the table keeps no text for a removed interaction.
            foreach (LayoutControlFileData layoutControl in layoutData.LayoutControls)
            {
                if (layoutControl is LayoutLocalisedTextBoxFileData)
                {
                    LayoutLocalisedTextBoxFileData layoutLocalisedTextBoxFileData = (LayoutLocalisedTextBoxFileData)layoutControl;
                    localisedStringTable.RemoveLocalisedString(layoutLocalisedTextBoxFileData.TextGuid);
                }
            }
        }

        /// <summary>
        /// Inform the label interaction information that the interaction has been cloned, so
        /// it may need to update any data in tables in the case of a shallow clone.
        /// </summary>
        public override void OnShallowClone(LocalisedStringTable localisedStringTable)
        {
            foreach (LayoutControlFileData layoutControl in layoutData.LayoutControls)
            {
                if (layoutControl is LayoutLocalisedTextBoxFileData)
                {
                    LayoutLocalisedTextBoxFileData layoutLocalisedTextBoxFileData = (LayoutLocalisedTextBoxFileData)layoutControl;
                    // Each text box gets the Guid of a fresh copy of its string. Removing one
                    // interaction then does not remove text that the other still uses.
                    layoutLocalisedTextBoxFileData.TextGuid = localisedStringTable.CloneLocalisedString(layoutLocalisedTextBoxFileData.TextGuid);
                }
            }
        }

        /// <summary>
        /// Get the type of this interaction
        /// </summary>
        public override Interaction.Type GetInteractionType()
        {
            return Interaction.Type.Label;
        }

        /// <summary>
        /// Check that the data is valid
        /// </summary>
        /// <param name="sceneName">The name of the scene containing the interaction, used for reporting errors</param>
        /// <param name="interactionName">The name of the interaction, used for reporting errors</param>
        /// <param name="counterNames">Valid counter names, used for reporting errors</param>
        /// <param name="report">Report to append error messages to</param>
        /// <returns>TRUE if valid, FALSE if not or on error</returns>
        public override Boolean Validate(String sceneName, String interactionName, List<String> counterNames, IReport report)
        {
            // Checks are combined with &= rather than returning early, so every validator runs and
            // adds all of its errors to the report.
            Boolean Result = true;

            // Ensure the items, etc are themselves valid
            Result &= InteractionValidator.ValidateLabelItemControls(sceneName, "Label interaction", interactionName, layoutData.LayoutControls, report);
            Result &= InteractionValidator.ValidateImageControls(sceneName, "Label interaction", interactionName, layoutData.LayoutControls, report);

            // Despite its name, slotReferenceCount is keyed by label item UID and counts the slots
            // that item accepts. itemsReferencingSlot is keyed by slot UID and lists the items
            // that accept that slot.
            Dictionary<Guid, UInt32> slotReferenceCount = new Dictionary<Guid, uint>();
            Dictionary<Guid, List<Guid>> itemsReferencingSlot = new Dictionary<Guid, List<Guid>>();

            foreach (LayoutControlFileData controlFileData in layoutData.LayoutControls)
            {
                if (controlFileData is LayoutLabelItemFileData)
                {
                    LayoutLabelItemFileData labelItemFileData = (LayoutLabelItemFileData)controlFileData;
                    // Every item is seeded with zero so the increment below always finds its key,
                    // even for items that accept no slots.
                    slotReferenceCount[labelItemFileData.UID] = 0;
                }
                else if (controlFileData is LayoutLabelSlotFileData)
                {
                    LayoutLabelSlotFileData labelSlotFileData = (LayoutLabelSlotFileData)controlFileData;
                    itemsReferencingSlot[labelSlotFileData.UID] = new List<Guid>();
                }
            }

            // At this point we should have a list of slotReferenceCount populated with label items.

            // We also have an itemsReferencingSlot dictionary with entries per label slot.  These are initially empty but will store a list of item Guids.

            foreach (LayoutControlFileData controlFileData in layoutData.LayoutControls)
            {
                if (controlFileData is LayoutLabelItemFileData)
                {
                    LayoutLabelItemFileData labelItemFileData = (LayoutLabelItemFileData)controlFileData;
                    foreach (Guid id in labelItemFileData.ValidSlotUIDs)
                    {
                        if (itemsReferencingSlot.ContainsKey(id)) // May be a dead "related" UID.
                        {
                            // A slot UID listed twice by the same item is counted twice here.
                            slotReferenceCount[labelItemFileData.UID]++;
                            itemsReferencingSlot[id].Add(labelItemFileData.UID);
                        }
                    }
                }
            }

            // At this point slotReferenceCount has an entry of the number of "references" that item have to a slot
            // The itemsReferencingSlot Guid keyed dictionary has a list of items that reference that Guid for each entry.

            Boolean labelConnectionsSatisfactory = true;

            foreach (KeyValuePair<Guid, List<Guid>> pair in itemsReferencingSlot)
            {
                foreach (Guid itemGuid in pair.Value)
                {
                    // A slot fails when more items accept it than the number of slots some
                    // accepting item can go into. With slots A and B, and items X, Y and Z that
                    // each accept both, slot A has 3 references against a count of 2, so it fails.
                    // With only X and Y, 2 > 2 is false and it passes.
                    if (pair.Value.Count > slotReferenceCount[itemGuid])
                    {
                        labelConnectionsSatisfactory = false;
                    }
                }
            }

            // Test the count to see if they can be satisfied.
            if (labelConnectionsSatisfactory == false)
            {
                // The error is reported once, however many slots fail the check.
                String s1 = String.Format("Scene \"{0}\" contains invalid label interaction", sceneName);
                String s2 = String.Format("Label interaction \"{0}\" is invalid as there is at least one label slot with more potential references than it can satisfy.  As a result it may be impossible to pass this interaciton.", interactionName);
                report.AddError(s1, s2);
                Result = false;
            }
                           
            return Result;
        }

        /// <summary>
        /// Get or Set the hud layout data
        /// </summary>
        public LayoutFileData LayoutData
        {
            get { return layoutData; }
            // The setter accepts null, but OnRemove and Validate then throw when they read
            // LayoutControls.
            set { layoutData = value; }
        }
    }

    #endregion
}
