using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Dratavex.IO
{
	/// <summary>
	/// Dratavex class LocalisedString
	/// </summary>
	[Serializable()]
	public class LocalisedString : ISerializable
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LocalisedString()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			// The key is "currentVersion" here, unlike "version" in the other data classes.
			info.AddValue("currentVersion", currentVersion);
			info.AddValue("localisedStrings", localisedStrings);
		}

		private LocalisedString(SerializationInfo info, StreamingContext context)
		{
			localisedStrings = (SortedDictionary<Guid, string>)info.GetValue("localisedStrings", typeof(SortedDictionary<Guid, string>));
		}

		/// <summary>
		/// Retrieve a deep copy of this LocalisedString
		/// </summary>
		/// <returns>A new LocalisedString, with all of the locale mappings copies of these locale mappings</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LocalisedString Clone()
		{
			// The new instance starts with an empty dictionary from the field initializer, so Add
			// cannot hit a duplicate key.
			LocalisedString localisedString = new LocalisedString();			

			foreach(KeyValuePair<Guid, string> kvp in localisedStrings)
			{
				// Strings are immutable, so copying references gives an independent copy.
				localisedString.localisedStrings.Add(kvp.Key, kvp.Value);
			}			

			return localisedString;
		}

		/// <summary>
		/// Set the localised string for a given localeGuid
		/// </summary>
		/// <param name="localeGuid">The locale to set a string for</param>
		/// <param name="text">The string for the given locale</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetLocaleString(Guid localeGuid, string text)
		{
			// The indexer adds a missing locale or overwrites an existing one.
			localisedStrings[localeGuid] = text;
		}

		/// <summary>
		/// Swap the locale string stored against one locale guid for another
		/// </summary>
		/// <param name="originalLocaleGuid">The locale id that has the locale string you want to swap to</param>
		/// <param name="newLocaleGuid">The locale id whose string should be swapping</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SwapLocale(Guid originalLocaleGuid, Guid newLocaleGuid)
		{
			// Does nothing if the original locale has no string.
			if(localisedStrings.ContainsKey(originalLocaleGuid) == true)
			{
				string localeString = localisedStrings[originalLocaleGuid];
				localisedStrings.Remove(originalLocaleGuid);
				// The indexer overwrites any string newLocaleGuid already has. Swapping a locale
				// onto itself works, since it is removed first.
				localisedStrings[newLocaleGuid] = localeString;
			}
		}

		/// <summary>
		/// Accessor to get a locale string from a locale Guid
		/// </summary>
		/// <param name="localeGuid">The Guid to get a string for</param>
		/// <returns>The string correspdonding to the localeGuid or an empty string, if the localeGuid doesn't exist</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetLocaleString(Guid localeGuid)
		{
			if(localisedStrings.ContainsKey(localeGuid) == true)
			{
				return localisedStrings[localeGuid];
			}

			// A missing locale gives an empty string rather than null, so callers cannot tell it
			// apart from a stored empty string.
			return "";
		}

		/// <summary>
		/// A simple dictionary mapping locale Guids to localised strings
		/// </summary>
		private SortedDictionary<Guid, string> localisedStrings = new SortedDictionary<Guid, string>();

		private static uint currentVersion = 1;
	}
}
