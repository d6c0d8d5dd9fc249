/*
 * Holds on-screen text settings (font, colour, shadow, text) on top of the 2D entity base data,
 * and writes them as a named, brace-delimited block through a hierarchical text writer. WriteData
 * emits the block's properties, then calls WriteData on each child, so child blocks nest inside
 * this one.
 */
using System;
using System.Drawing;

using Dratavex.Utils;
using Dratavex.Maths;
using Dratavex.IO;


namespace JalleNix
{
	/// <summary>
	/// Represents 2D Screen Text.
	/// </summary>
	class TextEntity2DData : Entity2DData
	{
		private DratavexFont font;
		private Color color;
		private bool shadow;
		private string text;

		public TextEntity2DData(string name, Point translation, Size size, bool render, float transparency,
			Alignment xAlignment, Alignment yAlignment, string text, DratavexFont font, Color color, bool shadow)
			: base(name, translation, size, render, transparency, xAlignment, yAlignment)
		{
			this.text = text;
			this.font = font;
			this.color = color;
			this.shadow = shadow;
		}

		/// <summary>
		/// Writes out necessary data.
		/// </summary>
		/// <param name="writer"></param>
		public override void WriteData(HierarchicalTextWriter writer)
		{
			// Calculate X trans
			int x = Translation.X + Size.Width / 2;
			// X is the left edge plus half the width only under Left alignment; any other
			// alignment writes Translation.X as it is. With an X of 100 and a width of 40, Left
			// gives 120 and any other alignment gives 100.
			if (XAlignment != Alignment.Left)
				x = Translation.X;

			// Calculate Y Trans
			int y = Translation.Y + Size.Height / 2;
			// The same rule applies to Y, and the half-height is added only under Top alignment.
			if (YAlignment != Alignment.Top)
				y = Translation.Y;

			// Name
			writer.WriteLine("TextEntity2D \"{0}\"", Name);
			writer.WriteLine("{");
			// Properties and children are written one level deeper; the decrement before the
			// closing brace must match this increment.
			writer.NestedLevel++;

			// Indexer
			int i = 0;
			if (Render)
				i = 1;

			writer.WriteLine("Render {0} ", i);
			writer.WriteLine("Translation {0} {1}", x, y);
			// Backslashes in the font location become forward slashes, so a\b is written as a/b.
			writer.WriteLine("Font \"{0}\"", Font.Location.Replace("\\", "/"));
			// Channels are scaled from 0-255 to 0-1 (255 gives 1, 51 gives 0.2). Alpha is always
			// written as 1, and opacity is written separately as Transparency.
			writer.WriteLine("Colour {0} {1} {2} 1", Color.R / 255.0f, Color.G / 255.0f, Color.B / 255.0f);

			// Alignment.
			writer.WriteLine("XAlignment\t{0}", GetAlignmentText(XAlignment));
			writer.WriteLine("YAlignment\t{0}", GetAlignmentText(YAlignment));

			// Opacity
			if (Transparency < 1)
				writer.WriteLine("Transparency\t{0:F2}", Transparency);

			// Text
			if (text.Length > 0)
				writer.WriteLine("Text  \"{0}\"", text);

			// Shadow
			if (Shadow)
				writer.WriteLine("Shadow");

			writer.WriteLine("");

			// Children
			foreach (Entity2DData child in Children)
				child.WriteData(writer);

			// Closing Bracket
			writer.NestedLevel--;
			writer.WriteLine("}");
			writer.WriteLine("");
		}


		#region Functions And Members

		/// <summary>
		/// Font
		/// </summary>
		public DratavexFont Font
		{
			get { return font; }
			set { font = value; }
		}
		/// <summary>
		/// Text color.
		/// </summary>
		public Color Color
		{
			get { return color; }
			set { color = value; }
		}
		/// <summary>
		/// Drop Shadow.
		/// </summary>
		public bool Shadow
		{
			get { return shadow; }
			set { shadow = value; }
		}
		/// <summary>
		/// Text to display.
		/// </summary>
		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		#endregion Functions And Members
	}
}
