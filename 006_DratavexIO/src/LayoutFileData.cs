/*
 * Serializable description of a layout: an interaction type plus a list of control entries.
 * GetObjectData writes the type, a version number and the list. The private constructor accepts
 * only version 1 and reads the type and list back. Validate walks each control in order, handing
 * it the same counter names and one shared error list, so problems from all controls collect in a
 * single list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Dratavex.Maths;
using Dratavex.Resource;
using System.Runtime.CompilerServices;

namespace Dratavex.IO
{
    [Serializable]
    public partial class LayoutFileData : ISerializable
    {
        /// <summary>
        /// Written as versionNumber; the loader accepts only 1, so changing this value needs a
        /// matching change in the serialization constructor.
        /// </summary>
        private static int currentVersionNumber = 1;

        private Interaction.Type interactionType;

        private List<LayoutControlFileData> layoutControls;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LayoutFileData()
        {
            interactionType = Interaction.Type.Unknown;
            layoutControls = new List<LayoutControlFileData>();
        }

        /// <summary>
        /// Hook run before a saved layout is read; no part implements it.
        /// </summary>
        partial void OnDeserializing(LayoutFileData layoutFileData);

        [MethodImpl(MethodImplOptions.NoInlining)]
        private LayoutFileData(SerializationInfo info, StreamingContext context)
        {
            // Fields get the same starting values as in the public constructor before the hook
            // runs, so the hook sees a consistent object.
            interactionType = Interaction.Type.Unknown;
            layoutControls = new List<LayoutControlFileData>();
            OnDeserializing(this);
            uint versionNumber = info.GetUInt32("versionNumber");
            // The version is checked before any other value is read, so an unsupported stream
            // fails without touching the fields.
            if (versionNumber != 1)
            {
                throw new ApplicationException("encountered unsupported version when loading layout data");
            }

            interactionType = (Interaction.Type)info.GetValue("interactionType", typeof(Interaction.Type));
            // The stored list replaces the empty one created above.
            layoutControls = (List<LayoutControlFileData>)info.GetValue("layoutControls", typeof(List<LayoutControlFileData>));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("interactionType", interactionType);
            info.AddValue("versionNumber", currentVersionNumber);
            // The list is written whole, so every LayoutControlFileData in it must itself be
            // serializable for saving to succeed.
            info.AddValue("layoutControls", layoutControls);
        }

        public Interaction.Type InteractionType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return interactionType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { interactionType = value; }
        }

        public List<LayoutControlFileData> LayoutControls
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return layoutControls; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { layoutControls = value; }
        }

        /// <summary>
        /// Adds nothing to errors when the layout has no controls; errors appear in the order of
        /// the controls in the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Validate(List<string> counterNames, List<string> errors)
        {
            foreach (LayoutControlFileData layoutControl in layoutControls)
            {
                layoutControl.Validate(counterNames, errors);
            }
        }
    }
}
