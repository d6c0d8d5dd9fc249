/*
 * Abstract base for interaction data: subclasses report their type and handle localised-string
 * cleanup on removal and copying, while validation passes unless overridden and the type name
 * comes from Interaction.TypeAsString.
 */
using System;
using System.Collections.Generic;
using Dratavex.Error;

namespace Dratavex.IO
{
    /// <summary>
    /// Summary description for InteractionData
    /// </summary>
    [Serializable]
    public abstract class InteractionData
    {
        public InteractionData()
        {
        }

        public abstract Interaction.Type GetInteractionType();

        /// <summary>
        /// The default accepts every interaction; subclasses override it to add checks.
        /// </summary>
        virtual public bool Validate(string sceneName, string interactionName, List<string> validCounterNames, IReport report)
        {
            return true;
        }

        public string GetInteractionTypeName()
        {
            return Interaction.TypeAsString(GetInteractionType());
        }

        public abstract void OnRemove(LocalisedStringTable localisedStringTable);

        public abstract void OnShallowClone(LocalisedStringTable localisedStringTable);
    }
}
