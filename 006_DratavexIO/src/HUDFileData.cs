/*
 * Holds a list of layout controls that is saved and loaded under a single key, and validates them
 * by handing each control the counter names and a shared error list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dratavex.IO
{
    [Serializable]
    public class HUDFileData : ISerializable
    {
        private List<LayoutControlFileData> layoutControls;

        private static int currentVersionNumber = 1;

        public HUDFileData()
        {
            this.layoutControls = new List<LayoutControlFileData>();
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("versionNumber", currentVersionNumber);
            info.AddValue("layoutControls", layoutControls);
        }

        private HUDFileData(SerializationInfo info, StreamingContext context)
        {
            layoutControls = (List<LayoutControlFileData>)info.GetValue("layoutControls", typeof(List<LayoutControlFileData>));
        }

        /// <summary>
        /// Each control appends its own messages to errors; an empty control list adds nothing, and
        /// this method never clears errors.
        /// </summary>
        public void Validate(List<string> counterNames, List<string> errors)
        {
            foreach (LayoutControlFileData layoutControl in layoutControls)
            {
                layoutControl.Validate(counterNames, errors);
            }
        }

        public List<LayoutControlFileData> LayoutControls
        {
            get { return layoutControls; }
            set { layoutControls = value; }
        }
    }
}
