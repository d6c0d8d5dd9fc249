/*
 * Maps generated string IDs to text. IDs are the constructor's prefix plus a counter starting at
 * 0, so the prefix "S" gives "S0", "S1" and so on. GetStringID reuses the key of an existing equal
 * value.
 */
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using System.Xml.Serialization;

namespace JalleNix
{
	public class StringTable
	{
		public StringTable( string stringIDPrefix )
		{
			this.stringIDPrefix = stringIDPrefix;
			map = new Dictionary<string, string>();
		}

		public Dictionary<string, string> StringMap { get { return map; } }

		public void UpdateValue( string key, string value )
		{
			map[ key ] = value;
		}

		public string GetStringIDNoMatch( string value )
		{
			string key = stringIDPrefix + nextStringID;
			nextStringID++;
			// Dictionary.Add throws if this key was already inserted, for example through
			// UpdateValue.
			map.Add( key, value );
			return key;
		}

		public string GetStringID( string value )
		{
			// Empty text is stored as a single space. A null value throws here.
			if ( value.Length == 0 )
			{
				value = " ";
			}

			// A linear scan over all entries, which returns the first key whose value matches.
			foreach ( KeyValuePair<string, string> entry in map )
			{
				if ( entry.Value == value )
				{
					return entry.Key;
				}
			}

			string key = GetStringIDNoMatch( value );

			return key;
		}

		string stringIDPrefix;
		int nextStringID;
		Dictionary<string, string> map;
	}
}
