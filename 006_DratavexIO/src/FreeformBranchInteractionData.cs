/*
 * Holds the data of a freeform branch interaction: a layout of controls and a map from strings to
 * GUIDs, both saved through custom serialization under fixed keys. Validate checks the layout's
 * image controls. OnRemove and OnShallowClone keep the LocalisedStringTable in step with the
 * layout's localised text boxes when the interaction is deleted or copied.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Dratavex.Error;
using Dratavex;

namespace Dratavex.IO
{
    /// <summary>
    /// Summary description for FreeformBranchInteractionData.
    /// </summary>
    [Serializable]
    public class FreeformBranchInteractionData
        : InteractionData, ISerializable
    {
        private LayoutFileData layoutData = new LayoutFileData();
        /// <summary>
        /// Left null by the public constructor; it only gets a value through the setter or when
        /// deserialized.
        /// </summary>
        private Dictionary<String, Guid> controlIDs;

        public FreeformBranchInteractionData()
            : base()
        {
        }

        private static int currentVersion = 2;

        /// <summary>
        /// Writes the version number alongside the fields; the keys here must match those read by
        /// the private constructor, or loading fails.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("version", currentVersion);
            info.AddValue("layoutData", layoutData);

            info.AddValue("controlIDs", controlIDs);
        }

        /// <summary>
        /// Called by the formatter on load; restores the layout and the control map by their keys.
        /// </summary>
        private FreeformBranchInteractionData(SerializationInfo info, StreamingContext context)
        {
            layoutData = (LayoutFileData)info.GetValue("layoutData", typeof(LayoutFileData));
            controlIDs = (Dictionary<String, Guid>)info.GetValue("controlIDs", typeof(Dictionary<String, Guid>));
        }

        public LayoutFileData LayoutData
        {
            get { return layoutData; }
            set { layoutData = value; }
        }

        public Dictionary<String, Guid> ControlIDs
        {
            get { return controlIDs; }
            set { controlIDs = value; }
        }

        public override Interaction.Type GetInteractionType()
        {
            return Interaction.Type.FreeformBranch;
        }

        /// <summary>
        /// The result is that of the image-control check on the layout's controls, labelled
        /// "Freeform branch interaction" in reports; ret starts true, so the &amp;= passes that
        /// result straight through.
        /// </summary>
        public override bool Validate(String sceneName, String interactionName, List<String> counterNames, IReport report)
        {
            bool ret = true;

            ret &= InteractionValidator.ValidateImageControls(sceneName, "Freeform branch interaction", interactionName, layoutData.LayoutControls, report);

            return ret;
        }

        /// <summary>
        /// Removes the table entry of every localised text box in the layout; other control types
        /// are skipped.
        /// </summary>
        public override void OnRemove(LocalisedStringTable localisedStringTable)
        {
            foreach (LayoutControlFileData control in this.layoutData.LayoutControls)
            {
                if (control is LayoutLocalisedTextBoxFileData)
                {
                    LayoutLocalisedTextBoxFileData localisedText =
                        (LayoutLocalisedTextBoxFileData)control;

                    localisedStringTable.RemoveLocalisedString(localisedText.TextGuid);
                }
            }
        }

        /// <summary>
        /// Points each localised text box at the GUID returned by CloneLocalisedString in place of
        /// the one it held.
        /// </summary>
        public override void OnShallowClone(LocalisedStringTable localisedStringTable)
        {
            foreach (LayoutControlFileData control in this.layoutData.LayoutControls)
            {
                if (control is LayoutLocalisedTextBoxFileData)
                {
                    LayoutLocalisedTextBoxFileData localisedText =
                        (LayoutLocalisedTextBoxFileData)control;

                    localisedText.TextGuid = localisedStringTable.CloneLocalisedString(localisedText.TextGuid);
                }
            }
        }
    }
}
