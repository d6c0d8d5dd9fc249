/*
 * Defines the kinds of interaction and converts each kind to and from a display string.
 * TypeAsString and StringAsType use the same strings, so a value passed through one and then the
 * other comes back unchanged, Unknown included.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Dratavex.IO
{
    public class Interaction
    {
        #region Interaction types

        /// <summary>
        /// Members after Communication take implicit values counting up from 0, so Custom is 9 and
        /// Unknown is 10, which equals the number of members before it.
        /// </summary>
        public enum Type
        {
            Communication = 0,
            Conversation,
            Collection,
            MCQ,
            OptionList,
            CheckList,
            Branch,
            Label,
            FreeformBranch,
            Custom,
            Unknown // This must always be last!
        }

        #endregion

        #region Helper methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string TypeAsString(Type type)
        {
            switch (type)
            {
                case Type.Communication:
                    return "Communication";
                case Type.Conversation:
                    return "Conversation";
                case Type.Collection:
                    return "Collection";
                case Type.MCQ:
                    return "MCQ";
                case Type.OptionList:
                    return "Option List";
                case Type.CheckList:
                    return "Check List";
                // Branch is shown as "Simple Branch" rather than its member name, and StringAsType
                // must use the same text for the round trip to hold.
                case Type.Branch:
                    return "Simple Branch";
                case Type.Label:
                    return "Label";
                case Type.FreeformBranch:
                    return "Freeform Branch";
                case Type.Custom:
                    return "Custom";
                // Reached by Unknown and by any integer cast to Type that is outside the declared
                // members.
                default:
                    return "Unknown";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Type StringAsType(string typeString)
        {
            // Matching is exact and case-sensitive, so "mcq" or "Branch" matches no case, and
            // neither does a null string.
            switch (typeString)
            {
                case "Communication":
                    return Type.Communication;
                case "Conversation":
                    return Type.Conversation;
                case "Collection":
                    return Type.Collection;
                case "MCQ":
                    return Type.MCQ;
                case "Option List":
                    return Type.OptionList;
                case "Check List":
                    return Type.CheckList;
                case "Simple Branch":
                    return Type.Branch;
                case "Label":
                    return Type.Label;
                case "Freeform Branch":
                    return Type.FreeformBranch;
                case "Custom":
                    return Type.Custom;
            }

            // The string "Unknown" has no case of its own and ends here, which still maps it back
            // to Unknown.
            return Type.Unknown;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Interaction()
        {
        }

        #endregion
    }
}
