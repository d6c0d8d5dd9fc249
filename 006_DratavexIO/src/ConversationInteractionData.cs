using System;
using System.Collections.Generic;
using Dratavex.IO;

namespace Dratavex.IO
{
    /// <summary>
    /// Stores data describing the state of a conversation interaction
    /// </summary>
    [Serializable()]
    public class ConversationInteractionData : Dratavex.IO.InteractionData, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Starts empty so a new interaction can be iterated at once. The deserialisation
        /// constructor replaces this list.
        /// </summary>
        private List<ConversationPageData> pages = new List<ConversationPageData>();

        /// <summary>
        /// Initialises a new, empty conversation interaction
        /// </summary>
        public ConversationInteractionData()
        {
        }

        /// <summary>
        /// Serialises object data
        /// </summary>
        /// <param name="info">The serialisation information into which the data is serialised</param>
        /// <param name="context">The serialisation context</param>
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // These keys must match what the deserialisation constructor reads. Renaming "pages"
            // stops existing files from loading.
            info.AddValue("version", currentVersion);
            info.AddValue("pages", pages);
        }

        /// <summary>
        /// The formatter calls this through ISerializable during deserialisation. It reads only the
        /// "pages" entry.
        /// </summary>
        private ConversationInteractionData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            pages = (List<ConversationPageData>)info.GetValue("pages", typeof(List<ConversationPageData>));
        }

        //! The current version of the serialised state
        private static int currentVersion = 1;

        /// <summary>
        /// Invoked when this interaction is being completely removed from the project
        /// </summary>
        /// <param name="localisedStringTable">The localised string table from which to remove the strings associated with this interaction</param>
        public override void OnRemove(Dratavex.IO.LocalisedStringTable localisedStringTable)
        {
            // Removes each page's localised text from the table. The pages themselves stay in this
            // list.
            foreach (ConversationPageData page in this.pages)
            {
                localisedStringTable.RemoveLocalisedString(page.TextGuid);
            }
        }

        /// <summary>
        /// Invoked when this interaction is being shallow cloned. Modifies the state of the object to refer to data
        /// within a new localised string table, cloning the relevant strings from the source localised string table. 
        /// </summary>
        /// <param name="localisedStringTable">The localised string table to be modified by this object</param>
        public override void OnShallowClone(Dratavex.IO.LocalisedStringTable localisedStringTable)
        {
            // Each page is changed in place, so any other holder of these same page instances also
            // sees the cloned guids.
            foreach (ConversationPageData page in this.pages)
            {
                page.TextGuid = localisedStringTable.CloneLocalisedString(page.TextGuid);
            }
        }

        /// <summary>
        /// Gets the type identifier associated with this interaction
        /// </summary>
        /// <returns>The conversation interaction type</returns>
        public override Dratavex.IO.Interaction.Type GetInteractionType()
        {
            return (Interaction.Type.Conversation);
        }

        /// <summary>
        /// Gets or sets the list of conversation pages
        /// </summary>
        /// <value>The list of conversation pages.</value>
        public List<ConversationPageData> Pages
        {
            get { return (this.pages); }
            // A null list is accepted here, but OnRemove and OnShallowClone then throw
            // NullReferenceException when they iterate.
            set { this.pages = value; }
        }
    }
}
