/*
 * Writes a sprite entity as a named SpriteEntity2D block. The name-only constructor makes an
 * overlay-highlight entity, which writes only a marker comment; the other constructor writes its
 * translation, size and child entities.
 */
using System.Windows.Forms;
using System.Drawing;
using Dratavex.Utils;

namespace JalleNix
{
	#region SpriteEntityData
	internal class SpriteEntityData : LayoutEntityData
	{
		bool isOverlayHighlight;

		/// <summary>
		/// Zero translation and size, since an overlay highlight writes neither.
		/// </summary>
		public SpriteEntityData( string name ) : base( name, new Point( 0, 0 ), new Size( 0, 0 ) )
		{
			isOverlayHighlight = true;
		}

		public SpriteEntityData( string name, Point translation, Size size )
			: base( name, translation, size )
		{
			isOverlayHighlight = false;
		}

		public override void WriteData( Dratavex.Utils.HierarchicalTextWriter writer )
		{
			writer.WriteLine( "SpriteEntity2D \"{0}\"", Name );
			writer.WriteLine( "{" );
			// Raised for the block body and lowered before the closing brace, keeping indentation
			// balanced.
			writer.NestedLevel = writer.NestedLevel + 1;
			if ( isOverlayHighlight )
			{
				writer.WriteLine( "//OverlayHighlight" );
			}
			else
			{
				writer.WriteLine( "Translation {0} {1}", Translation.X, Translation.Y );
				writer.WriteLine( "Size {0} {1}", Size.Width, Size.Height );
				writer.WriteLine( "" );
				//Write any embedded entities.
				foreach ( LayoutEntityData entity in Children )
				{
					// Children are written only for non-highlight entities and nest inside this
					// block.
					entity.WriteData( writer );
				}
			}
			writer.NestedLevel--;
			writer.WriteLine( "}" );
			writer.WriteLine( "" );
		}
	}
	#endregion
}
