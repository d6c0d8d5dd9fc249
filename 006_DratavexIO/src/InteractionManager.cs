/*
 * Keeps interactions in a dictionary keyed by name and offers add, lookup, existence test and
 * delete over it. Lookup and delete of an unknown name throw ApplicationException instead of
 * returning null, so callers can guard with InteractionExists. The InteractionData property
 * exposes the dictionary itself and can replace it, so changes made through it are seen by the
 * other methods.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;

namespace Dratavex.IO
{
    public partial class InteractionManager
    {
        /// <summary>
        /// Keys use the dictionary's default string comparison, which is case-sensitive; a null
        /// name throws ArgumentNullException.
        /// </summary>
        private Dictionary<string, InteractionData> interactionData;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddInteraction(string interactionName, InteractionData newInteractionData)
        {
            // Indexer assignment, so adding a name that already exists replaces the earlier entry
            // without error.
            interactionData[interactionName] = newInteractionData;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		public bool InteractionExists(string interactionName)
        {
            return interactionData.ContainsKey(interactionName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		public InteractionData GetInteraction(string interactionName)
        {
            if (interactionData.ContainsKey(interactionName))
            {
                return interactionData[interactionName];
            }

            throw new ApplicationException("Interaction doesn't exist");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		public void DeleteInteraction(string interactionName, LocalisedStringTable localisedStringTable)
        {
            if (interactionData.ContainsKey(interactionName))
            {
                // A null table skips the OnRemove call, but the entry is still removed below.
                if (localisedStringTable != null)
                {
                    // Runs while the entry is still in the dictionary, before it is removed.
                    interactionData[interactionName].OnRemove(localisedStringTable);
                }

                interactionData.Remove(interactionName);
                return;
            }

            throw new ApplicationException("Interaction doesn't exist");
        }

        public Dictionary<string, InteractionData> InteractionData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
            {
                return interactionData;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
            {
                // Replaces the whole collection; any reference a caller kept from the getter no
                // longer affects this manager.
                interactionData = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		public InteractionManager()
        {
            interactionData = new Dictionary<string, InteractionData>();
        }
    }
}
