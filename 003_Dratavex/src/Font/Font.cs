using System;
using System.IO;

namespace Dratavex.Font {
	/// <summary>
	/// Reads and Writes Dratavex Font files
	/// </summary>
	public class Font {
		/// <summary>
		/// Header data
		/// </summary>
		public struct FontHeader {
			/// <summary>
			/// Version string stored in the file
			/// </summary>
			public string VersionString;
			/// <summary>
			/// Width of a given text block
			/// </summary>
			public float Width;
			/// <summary>
			/// Height of the text box
			/// </summary>
			public float Height;
			/// <summary>
			/// Vertical space before the text
			/// </summary>
			public float TopPadding;
			/// <summary>
			/// Vertical space after the text
			/// </summary>
			public float BottomPadding;
			/// <summary>
			/// Vertical space between lines of text
			/// </summary>
			public float YAdvance;
			/// <summary>
			/// The highest character code in the key translation table
			/// </summary>
			public uint MaxGlyph;
			/// <summary>
			/// The number of Glyphs in the file
			/// </summary>
			public uint GlyphCount;
		}

		/// <summary>
		/// A specific texture coordinate for each letter
		/// </summary>
		public struct Glyph {
			/// <summary>
			/// upper left X coordinate
			/// </summary>
			public float U;
			/// <summary>
			/// upper left Y coordinate
			/// </summary>
			public float V;
			/// <summary>
			/// Width coordinate
			/// </summary>
			public float USize;
			/// <summary>
			/// Height coordinate
			/// </summary>
			public float VSize;
			/// <summary>
			/// Starting horizontal position of the character
			/// </summary>
			public float Offset;
			/// <summary>
			/// Character width
			/// </summary>
			public float Width;
			/// <summary>
			/// Horizontal advance amount for the next character
			/// </summary>
			public float Advance;
		}

		private Font.FontHeader header;
		/// <summary>
		/// Converts the string index to a glyph index.
		/// This is done because of the massive possible character space.
		/// </summary>
		private ushort[] keyTranslationTable;
		/// <summary>
		/// Characters in raw format.
		/// </summary>
		private Font.Glyph[] characters;

		/// <summary>
		/// <para>
		/// WARNING: Do not attempt to initialize this type without using <see cref="Font.Load(string)"/>
		/// </para>
		/// <para>
		/// The Font type maintains the header data and a raw
		/// key for each character we can render.
		/// </para>
		/// <para>
		/// You can manage load and save Font types using
		/// <see cref="Font.LoadHeader(string)"/> and
		/// <see cref="Font.Save(string, ref Font)"/>,
		/// </para>
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private
		Font() {
		}

		/// <summary>
		/// Returns a character from the font at specified character [index]
		/// </summary>
		/// <returns><c>true</c>, if glyph was gotten, <c>false</c> otherwise.</returns>
		/// <param name="character">Character.</param>
		/// <param name="glyph">Glyph.</param>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public
		bool GetGlyph(char character, ref Font.Glyph glyph) {
			// Codes at or beyond the table length have no entry. In that case, and when the table
			// points past the glyph array, false is returned and glyph is left as the caller
			// passed it.
			if (character < keyTranslationTable.Length) {
				var glIndex = keyTranslationTable[character];
				if (glIndex >= characters.Length) {
					return false;
				}
				glyph = characters[glIndex];
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns the width of the character
		/// </summary>
		/// <returns>The character width.</returns>
		/// <param name="character">Char.</param>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public
		float GetCharacterWidth(char character) {
			// Unlike GetGlyph this does no bounds checks, so an unmapped code throws
			// IndexOutOfRangeException. The width used is Advance plus Offset, not the glyph's
			// Width field.
			var glIndex = keyTranslationTable[character];
			return characters[glIndex].Advance + characters[glIndex].Offset;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Dratavex.Font.Font"/> class
		/// from a given file location.
		/// </summary>
		/// <returns>The font.</returns>
		/// <param name="filename">Filename.</param>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public
		static Font Load(string filename) {
			if (!File.Exists(filename)) {
				throw new FileNotFoundException(string.Format("File \"{0}\" could not be found", filename));
			}

			// The private constructor leaves both arrays null, so every instance is meant to come
			// through Load, which fills them.
			Font newFont = new Font();
			FontHeader newHeader = default(FontHeader);
			using (var o = File.Open(filename, FileMode.Open)) {
				var binReader = new BinaryReader(o);
				// The header must be read first because LoadBody sizes both arrays from MaxGlyph
				// and GlyphCount.
				LoadHeader(binReader, ref newHeader);
				newFont.header = newHeader;
				LoadBody(binReader, ref newFont);
				o.Close();
			}

			return newFont;
		}

		/// <summary>
		/// Save the specified filename and font to a Dratavex Font file
		/// </summary>
		/// <param name="filename">Filename.</param>
		/// <param name="font">Font.</param>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static
		Font Save(string filename, ref Font font) {
			// FileMode.Create truncates any existing file, so a failed write leaves a partial file
			// behind.
			using (FileStream o = (FileStream)File.Open(filename, FileMode.Create)) {
				BinaryWriter binWriter = new BinaryWriter(o);
				// The write order here must mirror the read order in Load, header then body, field
				// by field.
				SaveHeader(binWriter, ref font.header);
				SaveBody(binWriter, ref font);
				o.Close();
			}

			return font;
		}

		/// <summary>
		/// Loads the header only.
		/// </summary>
		/// <returns>The header.</returns>
		/// <param name="filename">Filename.</param>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Font.FontHeader LoadHeader(string filename) {
			if (!File.Exists(filename)) {
				throw new FileNotFoundException(string.Format("File \"{0}\" could not be found", filename));
			}

			FontHeader output = default(FontHeader);
			using (var o = File.Open(filename, FileMode.Open)) {
				var binReader = new BinaryReader(o);
				// Only the header bytes are consumed; the rest of the file is never read.
				LoadHeader(binReader, ref output);
				o.Close();
			}

			return output;
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static
		void LoadHeader(BinaryReader binReader, ref FontHeader header) {
			char[] c = new char[16];
			c = binReader.ReadChars(16);
			// Sixteen chars are consumed to keep the layout fixed, but only the first seven become
			// the version string. ReadChars counts characters, not bytes, under the reader's
			// encoding.
			header.VersionString = new string(c, 0, 7);
			header.Width = binReader.ReadSingle();
			header.Height = binReader.ReadSingle();
			header.TopPadding = binReader.ReadSingle();
			header.BottomPadding = binReader.ReadSingle();
			header.YAdvance = binReader.ReadSingle();
			header.MaxGlyph = binReader.ReadUInt32();
			header.GlyphCount = binReader.ReadUInt32();
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static
		void SaveHeader(BinaryWriter binWriter, ref FontHeader header) {
			// Unused slots stay '\0' so the field is always sixteen chars. A version string longer
			// than sixteen throws IndexOutOfRangeException.
			char[] c = new char[16];
			for (int cdi = 0; cdi < header.VersionString.Length; cdi++) {
				c[cdi] = header.VersionString[cdi];
			}
			binWriter.Write(c);
			binWriter.Write(header.Width);
			binWriter.Write(header.Height);
			binWriter.Write(header.TopPadding);
			binWriter.Write(header.BottomPadding);
			binWriter.Write(header.YAdvance);
			binWriter.Write(header.MaxGlyph);
			binWriter.Write(header.GlyphCount);
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static
		void LoadBody(BinaryReader binReader, ref Font font) {
			// Computed in uint, so a MaxGlyph of uint.MaxValue wraps glen to 0. The table then
			// comes out empty and every lookup misses.
			var glen = font.header.MaxGlyph + 1;
			var stream = binReader.BaseStream;
			// Byte count the body must still hold: two bytes per table entry plus seven floats (28
			// bytes) per glyph. With MaxGlyph 255 and GlyphCount 96 that is 256 * 2 + 96 * 28 =
			// 3200 bytes. The casts to long keep the product from overflowing uint. The check runs
			// only on seekable streams, so on any other stream a short file fails partway through
			// the reads instead.
			long required = (long)glen * sizeof(ushort) + (long)font.header.GlyphCount * 7 * sizeof(float);
			if (stream.CanSeek && required > stream.Length - stream.Position) {
				throw new EndOfStreamException("Font data is shorter than the glyph counts in its header");
			}
			font.keyTranslationTable = new ushort[glen];
			for (uint i = 0; i < glen; i++) {
				font.keyTranslationTable[i] = binReader.ReadUInt16();
			}

			uint count = font.header.GlyphCount;
			font.characters = new Glyph[count];
			for (uint currentGlyph = 0; currentGlyph < count; currentGlyph++) {
				// Fields are read in the fixed on-disk order, matching SaveBody.
				Glyph glyph = new Glyph();
				glyph.U = binReader.ReadSingle();
				glyph.V = binReader.ReadSingle();
				glyph.USize = binReader.ReadSingle();
				glyph.VSize = binReader.ReadSingle();
				glyph.Offset = binReader.ReadSingle();
				glyph.Width = binReader.ReadSingle();
				glyph.Advance = binReader.ReadSingle();

				font.characters[currentGlyph] = glyph;
			}
		}

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static
		void SaveBody(BinaryWriter binWriter, ref Font font) {
			// The arrays are written at their current lengths and the header counts are not
			// recomputed. The table length must equal MaxGlyph + 1 and the glyph count must equal
			// GlyphCount, or the saved file will not read back in step.
			var c = font.keyTranslationTable;
			for (int i = 0; i < c.Length; i++) {
				binWriter.Write(c[i]);
			}

			var characters = font.characters;
			for (int i = 0; i < characters.Length; i++) {
				Glyph glyph = characters[i];
				binWriter.Write(glyph.U);
				binWriter.Write(glyph.V);
				binWriter.Write(glyph.USize);
				binWriter.Write(glyph.VSize);
				binWriter.Write(glyph.Offset);
				binWriter.Write(glyph.Width);
				binWriter.Write(glyph.Advance);
			}
		}

		/// <summary>
		/// Gets the header.
		/// </summary>
		/// <value>The header.</value>
		public Font.FontHeader Header {
			get {
				// FontHeader is a struct, so callers get a copy and cannot change the stored
				// header through it.
				return header;
			}
		}


		/// <summary>
		/// Gets the glyphs.
		/// </summary>
		/// <value>The glyphs.</value>
		public Font.Glyph[] Glyphs {
			get {
				// The internal array itself is returned, so changes made by callers alter this
				// font and what Save writes.
				return characters;
			}
		}
	}
}
