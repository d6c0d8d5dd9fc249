using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace Dratavex.IO
{
    /// <summary>
    /// A collection of LocalisedStrings, keyed by Guid.
    /// 
    /// Since the localisation system takes into account that localised strings can be shared amongst Comms pages, Logic Controls, Renderers, etc.,
    /// The task of figuring out which strings are used where is delegated to a higher authority--the callers of the LocalisedStringTable functions.
    /// </summary>
    [Serializable]
    public class LocalisedStringTable : ISerializable
    {
        private static UInt32 currentVersion = 1;
        /// <summary>
        /// Keys are generated with Guid.NewGuid in every Add path here, so duplicate-key exceptions
        /// from Add are not expected. Enumeration follows Guid sort order, not insertion order.
        /// </summary>
        private SortedDictionary<Guid, LocalisedString> strings = new SortedDictionary<Guid, LocalisedString>();

        public LocalisedStringTable() { }


        #region ISerializable Members


        /// <summary>
        /// The version key is "currentVersion" and is stored as UInt32, unlike the "version"/int
        /// pattern used by the other save classes. Readers must match this exactly.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("currentVersion", currentVersion);
            info.AddValue("strings", strings);
        }

        private LocalisedStringTable(SerializationInfo info, StreamingContext context)
        {
            strings = (SortedDictionary<Guid, LocalisedString>)info.GetValue("strings", typeof(SortedDictionary<Guid, LocalisedString>));
        }

        #endregion ISerializable Members

        /// <summary>
        /// Records the supplied text for the supplied localeGuid
        /// </summary>
        /// <param name="localeGuid">the Guid identifying the current Locale</param>
        /// <param name="text">the text to set</param>
        public Guid AddLocaleString(Guid localeGuid, String text)
        {
            Guid stringGuid;//the string Guid
            LocalisedString ls;//the LocalisedString

            stringGuid = Guid.NewGuid();
            ls = new LocalisedString();
            ls.SetLocaleString(localeGuid, text);

            strings.Add(stringGuid, ls);
            return stringGuid;
        }

        /// <summary>
        /// Clones the supplied LocalisedString and stores it - the Guid of the
        /// new clone is returned.
        /// </summary>
        /// <param name="stringGuid"></param>
        /// <returns></returns>
        public Guid CloneLocalisedString(Guid stringGuid)
        {
            Guid cloneGuid;
            LocalisedString localisedStringClone;
            cloneGuid = Guid.NewGuid();
            // An unknown stringGuid throws KeyNotFoundException from the indexer here, not the
            // ApplicationException thrown by GetLocalisedString.
            localisedStringClone = strings[stringGuid].Clone();
            strings.Add(cloneGuid, localisedStringClone);

            return cloneGuid;
        }

        /// <summary>
        /// Modify the contents of supplied stringGuid to reflect newText for
        /// the language identified by the localeGuid.
        /// </summary>
        /// <param name="stringGuid">Guid of the string to edit</param>
        /// <param name="localeGuid">Guid of the language to edit</param>
        /// <param name="newText">The new string for the localeGuid language.</param>
        public void EditLocaleString(Guid localeGuid, Guid stringGuid, String newText)
        {

            // Edits the stored object in place, so everything holding this LocalisedString sees
            // the change.
            LocalisedString ls = strings[stringGuid];
            ls.SetLocaleString(localeGuid, newText);
        }

        /// <summary>
        /// Removes the LocalisedString identified by the supplied stringGuid
        /// </summary>
        /// <param name="stringGuid"></param>
        public void RemoveLocalisedString(Guid stringGuid)
        {
            // Removing an absent key is a silent no-op. Callers decide when a string is no longer
            // referenced by any page or control.
            strings.Remove(stringGuid);
        }

        /// <summary>
        /// Modify the contents of supplied stringGuid to reflect newText for
        /// the language identified by the localeGuid.
        /// </summary>
        /// <param name="stringGuid"></param>
        /// <param name="localeGuid"></param>
        /// <param name="text"></param>
        public void SetLocaleString(Guid stringGuid, Guid localeGuid, string text)
        {
            GetLocalisedString(stringGuid).SetLocaleString(localeGuid, text);
        }
        
        /// <summary>
        /// Retrieves the LocalisedString identified by the stringGuid,
        /// then retrieves the text for the supplied localeGuid.
        /// </summary>
        /// <param name="stringGuid"></param>
        /// <param name="localeGuid"></param>
        /// <returns></returns>
        public String GetLocaleString(Guid stringGuid, Guid localeGuid)
        {
            return GetLocalisedString(stringGuid).GetLocaleString(localeGuid);
        }

        /// <summary>
        /// Retrieves the LocalisedString identified by the stringGuid.
        /// </summary>
        /// <param name="stringGuid"></param>
        /// <returns></returns>
        public LocalisedString GetLocalisedString(Guid stringGuid)
        {
          // Turns a missing key into ApplicationException("string not found") for every path that
          // goes through this method.
          if (!strings.ContainsKey(stringGuid))
            throw new ApplicationException("string not found");

          return strings[stringGuid];
        }

        /// <summary>
        /// Add a LocalisedString to the internal collection.  This is to support loading.
        /// </summary>
        /// <param name="localisedString"></param>
        /// <returns>The new LocalisedString's guid.</returns>
        public Guid AddLocalisedString(LocalisedString localisedString)
        {
            // The caller's object is stored by reference, not copied, under a fresh Guid.
            Guid guid = Guid.NewGuid();
            strings.Add(guid, localisedString);
            return guid;
        }

        /// <summary>
        /// Use LocalisedString.SwapLocale to swap the given
        /// locales in all the Localised Strings in the table.
        /// </summary>
        /// <param name="originalLocaleGuid"></param>
        /// <param name="newLocaleGuid"></param>
        public void SwapLocales(Guid originalLocaleGuid, Guid newLocaleGuid)
        {
            // Only the values are changed, never the keys, so modifying them while enumerating the
            // dictionary is allowed.
            foreach (KeyValuePair<Guid, LocalisedString> kvp in strings)
                kvp.Value.SwapLocale(originalLocaleGuid, newLocaleGuid);
        }

        /// <summary>
        /// Exposes the live dictionary, so callers' edits bypass the methods above.
        /// </summary>
        public SortedDictionary<Guid, LocalisedString> LocalisedStrings
        {
            get { return strings; }
        }
    }
}
