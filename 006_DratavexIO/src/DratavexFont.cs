using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

namespace Dratavex.IO
{
	/// <summary>
	/// A font choice for published text, along with its anti-alias flag, the publish location and
	/// the list of string guids that use it.
	/// </summary>
	[Serializable]
	public class DratavexFont
	{
		private Font font;
		private bool antiAlias;
		private string publishLocation;
		private List<Guid> usedStrings;

		private static int currentVersionNumber = 3;

		/// <summary>
		/// These fonts are created once and shared. Every instance of the same Type holds the same
		/// Font object, so disposing it affects them all.
		/// </summary>
		private static Font fontCourier8;
		private static Font fontCourier10;
		private static Font fontArial12;
		private static Font fontArial14;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static DratavexFont()
		{
			fontCourier8 = new Font("Courier New", 8.0f);
			fontCourier10 = new Font("Courier New", 10.0f);
			fontArial12 = new Font("Arial", 12.0f, FontStyle.Bold);
			fontArial14 = new Font("Arial", 14.0f, FontStyle.Bold);
		}

		public enum Type
		{
			Arial12,
			Arial14,
            Courier8,
            Courier10
		}
		
		///
		/// Given the Font.Type, returns the Font.
		///
		/// <param name="dratavexFont">The Font.Type enum - one of Arial12, Arial14, Courier8, Courier10</param>
		/// <returns>A Font class</returns>
		///
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Font DratavexFontToSystemFont(Type dratavexFont)
		{
			// Any value outside the four enum members falls back to Courier 8.
			switch (dratavexFont)
			{
				case Type.Courier8: return fontCourier8;
				case Type.Courier10: return fontCourier10;
				case Type.Arial12: return fontArial12;
				case Type.Arial14: return fontArial14;
			}

			return fontCourier8;

		}
        
		///
		/// Constructor.  Sets the Font to the one matching the type passed.
		///
		/// <param name="type">The Font.Type of the font</param>
		///
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DratavexFont(Type type)
		{
			usedStrings = new List<Guid>();

			this.font = DratavexFontToSystemFont(type);
			this.antiAlias = true;
			// The default publish location is the same whatever type is passed.
			this.publishLocation = "Arial/Arial_14";
		}

		///
		/// Constructor.  Wraps the given Font, with the same defaults as the Type constructor.
		///
		/// <param name="font">The Font to use</param>
		///
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DratavexFont(Font font)
		{
			usedStrings = new List<Guid>();

			this.font = font;
			this.antiAlias = true;
			this.publishLocation = "Arial/Arial_14";
		}

		///
		/// Writes the version number, font and anti-alias setting to the serialization stream.
		///
		/// <param name="info">A SerializationInfo class receiving the serialized data</param>
		/// <param name="context">A StreamingContext class containing the destination of the serialized stream</param>
		///
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Only the version, font and anti-alias flag are written. The publish location and the
			// used strings are not part of this data.
			info.AddValue ("versionNumber", currentVersionNumber);
			info.AddValue ("font", font);
			info.AddValue ("antiAlias", antiAlias);
		}

		///
		/// Overrides the default object.ToString() to return the Font.Name + Font.Size. E.g. "Courier New 8".
		/// Used by the PropertyGrid to display the Font
		///
		/// <returns>A string containing the formatted string of the Font</returns>
		///
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			// The size is truncated to a whole number, so 8.5 pt displays as "8".
			return font.Name + " " + (int) font.SizeInPoints;
		}

		///
		/// Compares fonts - if they are equal, return true.
		///
		/// <param name="obj">An object reference</param>
		/// <returns>A bool containing true if the fonts are equal</returns>
		///
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool Equals(object obj)
		{
			if (obj is DratavexFont)
			{
				DratavexFont reference = (DratavexFont) obj;

				// Only the Font is compared. The publish location, the anti-alias flag and the
				// used strings are ignored.
				return (this.font.Equals(reference.Font));
			}

			return false;
		}

		///
		/// Returns the hash code for the Font
		///
		/// <returns>The hash code of the Font</returns>
		///
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetHashCode()
		{
			// Only the Font is hashed, matching what Equals compares.
			return (font.GetHashCode());
		}

		public Font Font
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return font; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { font = value; }
		}

		public bool AntiAlias
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return antiAlias; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { antiAlias = value; }
		}

		public string Location
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return publishLocation; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { publishLocation = value; }
		}

		public List<Guid> UsedStrings
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return usedStrings; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { usedStrings = value; }
		}
	}
}
