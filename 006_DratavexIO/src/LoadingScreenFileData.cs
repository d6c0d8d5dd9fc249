/*
 * Stores the list of layout-control records that make up a loading screen and persists it through
 * custom serialization. GetObjectData writes a version tag and then the list. The private
 * deserialization constructor reads the tag back, throws an ApplicationException for any value but
 * 1, and then restores the list. Validate walks the controls so each one can append its own
 * messages to a caller-supplied error list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Dratavex.Maths;
using Dratavex.Utils;
using System.Runtime.CompilerServices;

namespace Dratavex.IO
{
    [Serializable]
    public class LoadingScreenFileData : ISerializable
    {
        private List<LayoutControlFileData> layoutControls = new List<LayoutControlFileData>();
        /// <summary>
        /// Written as the version tag by GetObjectData. The loading constructor accepts only the
        /// literal 1, so data saved with any other value here is refused on load.
        /// </summary>
        private static int currentVersionNumber = 1;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LoadingScreenFileData()
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private LoadingScreenFileData(SerializationInfo info, StreamingContext context)
        {
            uint versionNumber = info.GetUInt32("versionNumber");
            if (versionNumber != 1)
            {
                throw new ApplicationException("encountered unsupported version when loading LoadingScreen data");
            }
            else
            {
                layoutControls = (List<LayoutControlFileData>)info.GetValue("layoutControls", typeof(List<LayoutControlFileData>));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("versionNumber", currentVersionNumber);
            info.AddValue("layoutControls", layoutControls);
        }

        #region Validation

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Validate(List<string> counterNames, List<string> errors)
        {
            // Errors build up in the shared list in control order. Nothing is thrown or returned,
            // so the result is whatever the controls appended to errors.
            foreach (LayoutControlFileData lc in this.layoutControls)
            {
                lc.Validate(counterNames, errors);
            }
        }

        #endregion


        public List<LayoutControlFileData> LayoutControls
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return layoutControls;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                layoutControls = value;
            }
        }
    }
}
