/*
 * Holds the 2D placement data of a sprite entity together with the name of its sprite definition,
 * and writes them as a block of text. WriteData writes a header line, then the properties inside
 * braces at one deeper nesting level. It then calls WriteData on each child, so nested entities
 * appear inside their parent's braces.
 */
using System.Drawing;
using System.Windows.Forms;
using Dratavex.Resource;
using Dratavex.Utils;
using Forms = System.Windows.Forms;

namespace JalleNix
{
	class SpriteEntity2DData : Entity2DData
	{
		public SpriteEntity2DData(
			string name, 
			Point translation, 
			Size size, 
			bool render, 
			float transparency, 
			Alignment xAlignment, 
			Alignment yAlignment,
			string spriteDefinition) 

			: base(name, translation, size, render, transparency, xAlignment, yAlignment)
		{
			this.spriteDefinition = spriteDefinition;
		}
		
		public override void WriteData(HierarchicalTextWriter writer)
		{
			writer.WriteLine("SpriteEntity2D \"{0}\"", Name);
			writer.WriteLine("{");
			writer.NestedLevel += 1;

			writer.WriteLine("Render {0} ", Render ? 1 : 0);
			writer.WriteLine("Sprite2D \"{0}\"", spriteDefinition);
			writer.WriteLine("Translation {0} {1}", Translation.X, Translation.Y);
			writer.WriteLine("Size {0} {1}", Size.Width, Size.Height);
			
			// Transparency is written only when it is below 1.0, with two decimals. For example,
			// 0.5 is written as "Transparency\t0.50", and a value of 1.0 leaves the line out.
			if (Transparency < 1.0f)
			{
				writer.WriteLine("Transparency\t{0:F2}", Transparency);
			}
			
			writer.WriteLine("XAlignment\t{0}", Entity2DData.GetAlignmentText(XAlignment));
			writer.WriteLine("YAlignment\t{0}", Entity2DData.GetAlignmentText(YAlignment));
			
			writer.WriteLine("");
			
			foreach (Entity2DData child in Children)
			{
				child.WriteData(writer);
			}
			
			// This decrement pairs with the increment made after the opening brace. Without it,
			// the closing brace and every later sibling would stay one level too deep.
			writer.NestedLevel -= 1;
			writer.WriteLine("}");
			
			writer.WriteLine("");
		}

		public string SpriteDefinition
		{
			get { return spriteDefinition; }
			set { spriteDefinition = value; }
		}

		private string spriteDefinition;
	}
}
