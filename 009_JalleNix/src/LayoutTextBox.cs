/*
 * Represents a text label on a layout: it holds the display text, font, colour, alignment and
 * justification, draws itself as a black outline with the text inside its bounds, and answers hit
 * tests for clicks and rectangle selection. Setting Font, Color, XAlignment, YAlignment or
 * TextJustification stores the value first and then raises the matching change callback, so
 * listeners read the new value. Color keeps textBrush in step and TextJustification keeps
 * stringFormat in step, and Draw reads both, so the constructor must set Color before anything
 * draws. GetPropertyData and GetFileData hand the current state to editing and saving objects.
 */
using Dratavex.IO;
using System;
using System.Drawing;

namespace JalleNix
{
	class LayoutTextBox : LayoutControl
	{
		public delegate void FontChanged();

		public delegate void ColorChanged();

		public delegate void AlignmentChanged();

		public delegate void JustificationChanged();

		/// <summary>
		/// Private delegate fields behind the custom events below; each stays null until a handler
		/// is added, which is why every setter checks for null before invoking.
		/// </summary>
		private FontChanged onFontChanged;

		private ColorChanged onColorChanged;

		private AlignmentChanged onAlignmentChanged;

		private JustificationChanged onJustificationChanged;

		/// <summary>
		/// These fonts are created once for all instances by the static constructor; Draw uses the
		/// assigned DratavexFont instead of them.
		/// </summary>
		private static Font fontCourier8;

		private static Font fontCourier10;

		private static Font fontArial12;

		private static Font fontArial14;

		public LayoutTextBox( Guid uid, string name, bool mandatory, string displayText )
			: base( uid, name, mandatory )
		{
			this.displayText = displayText;
			// New text gets the font and colour of the default layouts' text.
			Font = new DratavexFont( DratavexFont.Type.Arial14 );
			// Passing the field's own white default through the setter is what creates textBrush;
			// without this line Draw would be given a null brush.
			Color = color;
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		public override void Dispose()
		{
		}

		/// <param name="graphics"></param>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		public override void Draw( Graphics graphics )
		{
			// draw a perimeter
			graphics.DrawRectangle( Pens.Black, X, Y, Width, Height );

			// draw the actual label
			graphics.DrawString( DisplayText, Font.Font, textBrush, (RectangleF)Bounds, stringFormat );
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		public override bool Pick( Point pos )
		{
			// Rectangle.Contains includes the left and top edges but not the right and bottom, so
			// with Bounds at (10,10) of size 100x20 the point (109,15) hits and (110,15) misses.
			return Bounds.Contains( pos );
		}
        [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
        public override bool Pick( Rectangle rect )
        {
            // Any overlap with the selection rectangle picks the box, so a drag that only clips
            // one corner still selects it.
            return Bounds.IntersectsWith( rect );
        }

        [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
        public override BaseControlPropertyData GetPropertyData()
		{
            if( Mandatory )
            {
                return new MandatoryLayoutTextBoxPropertyData(this);
            }

			return new LayoutTextBoxPropertyData( this );
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		public override LayoutControlFileData GetFileData()
		{
			// Arguments bind by position, base fields first and then derived ones; xAlignment and
			// yAlignment share a type, so swapping them would still compile and silently exchange
			// the saved values.
			return new LayoutTextBoxFileData(
					// base members
					UID, Name, Mandatory, Bounds,
					// derived members
					DisplayText, Shadow, Font, Color,
					xAlignment, yAlignment, justification );
		}

		private string displayText = null;

		private bool shadow = false;

		private DratavexFont font;

		private Color color = Color.White;

		private Brush textBrush;

		public event FontChanged OnFontChanged
		{
			add		{ onFontChanged += value; }
			remove	{ onFontChanged -= value; }
		}

		public DratavexFont Font
		{
			get
			{
				return font;
			}
			set
			{
                font = value;
                if( onFontChanged != null )
                {
                    onFontChanged();
                }

            }
		}

		public event ColorChanged OnColorChanged
		{
			add		{ onColorChanged += value; }
			remove	{ onColorChanged -= value; }
		}

		public Color Color
		{
			get
			{
				return color;
			}
			set
			{
				color = value;
				// A new brush is built on every assignment so that Draw always paints with the
				// current colour.
				textBrush = new SolidBrush(color);

				if( onColorChanged != null )
				{
					onColorChanged();
				}
			}
		}

		public string DisplayText
		{
			get
			{
				return displayText;
			}
			set
			{
				displayText = value;
            }
		}

		public bool Shadow
		{
			get
			{
				return shadow;
			}
			set
			{
				shadow = value;
			}
		}

		public event AlignmentChanged OnAlignmentChanged
		{
			add
			{
				onAlignmentChanged += value;
			}
			remove
			{
				onAlignmentChanged -= value;
			}
		}

        private Alignment.Type xAlignment = Alignment.Type.Left;

		public Alignment.Type XAlignment
		{
			get
			{
				return xAlignment;
			}
			set
			{
				xAlignment = value;

				// X and Y alignment raise the same callback, so a listener cannot tell which axis
				// changed, and it fires even when the value is unchanged.
				if( onAlignmentChanged != null )
				{
					onAlignmentChanged();
				}
            }
		}

        private Alignment.Type yAlignment = Alignment.Type.Top;

		public Alignment.Type YAlignment
		{
			get
			{
				return yAlignment;
			}
			set
			{
				yAlignment = value;

				if( onAlignmentChanged != null )
				{
					onAlignmentChanged();
				}
			}
		}

		public event JustificationChanged OnTextJustificationChanged
		{
			add { onJustificationChanged += value; }
			remove { onJustificationChanged -= value; }
		}

        private Justification.Type justification = Justification.Type.Left;

		public Justification.Type TextJustification
		{
			get
			{
				return justification;
			}
			set
			{
                justification = value;

                // Maps justification onto the horizontal alignment of stringFormat, which Draw
                // passes to DrawString; a value outside these three cases leaves the previous
                // alignment in place.
                switch( justification )
                {
                    case Justification.Type.Left:
                        stringFormat.Alignment = StringAlignment.Near;
                        break;
                    case Justification.Type.Right:
                        stringFormat.Alignment = StringAlignment.Far;
                        break;
                    case Justification.Type.Centre:
                        stringFormat.Alignment = StringAlignment.Center;
                        break;
                }

				if( onJustificationChanged != null )
				{
					onJustificationChanged();
				}
			}
		}

        /// <summary>
        /// Starts with the default Near alignment, which matches the Left justification default,
        /// and exists before the constructor body runs.
        /// </summary>
        private StringFormat stringFormat = new StringFormat();

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		static LayoutTextBox()
		{
			// Runs once, before the first instance is created or any static member is used.
			fontCourier8 = new Font( "Courier New", 8.0f );
			fontCourier10 = new Font( "Courier New", 10.0f );
			fontArial12 = new Font( "Arial", 12.0f );
			fontArial14 = new Font("Arial", 14.0f);
		}
	}
}
