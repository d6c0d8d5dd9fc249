/*
 * Describes a text-entry field on a layout, holding the VariableName and ErrorFlagName strings
 * alongside font, colour, alignment, shadow, maximum length and cursor flash settings. Draw
 * previews it as a black outline with the control's Name written inside in the chosen font and
 * colour. Font, Color and the two alignment setters store the value and then raise their change
 * callbacks; Color also rebuilds textBrush, which Draw depends on. Pick handles click and
 * rectangle hit tests, and GetPropertyData and GetFileData pass the state on for editing and
 * saving.
 */
using System;
using System.Drawing;
using Dratavex.IO;

namespace JalleNix
{
	class LayoutTextInput : LayoutControl
	{
		public delegate void FontChanged();

		public delegate void ColorChanged();

		public delegate void AlignmentChanged();

		private FontChanged onFontChanged;

		private ColorChanged onColorChanged;

		private AlignmentChanged onAlignmentChanged;

		public LayoutTextInput( Guid uid, string name, bool mandatory )
			: base( uid, name, mandatory )
		{
			Font = new DratavexFont( DratavexFont.Type.Arial14 );
			// Runs the field's white default through the setter so that textBrush exists before
			// the first Draw.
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

			// draw what the text will look like
			graphics.DrawString( Name, Font.Font, textBrush, (RectangleF)Bounds );
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		public override bool Pick( Point pos )
		{
			// Same hit rule as the text box: the right and bottom edges of Bounds count as
			// outside, so a point at X + Width misses.
			return Bounds.Contains( pos );
        }
        [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
        public override bool Pick( Rectangle rect )
        {
            return Bounds.IntersectsWith( rect );
        }

        [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
        public override BaseControlPropertyData GetPropertyData()
		{
			return new LayoutTextInputPropertyData( this );
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		public override LayoutControlFileData GetFileData()
		{
			// Arguments bind by position, with the base group first and then the derived values;
			// the raw fields for alignment, length and flash rate are passed, which match what the
			// properties return.
			return new LayoutTextInputFileData(
					// base members
					UID, Name, Mandatory, Bounds,
					// derived members
					VariableName, ErrorFlagName, Shadow, Font, Color,
					xAlignment, yAlignment, maxLength, cursorFlashFrequency );
		}

		/// <summary>
		/// Both names stay null until assigned and are written to the file data exactly as held.
		/// </summary>
		private string variableName = null;

		private string errorFlagName = null;

		private bool shadow = false;

		private DratavexFont font;

		private Color color = Color.White;

		private Brush textBrush;

		public string VariableName
		{
			get
			{
				return variableName;
			}
			set
			{
				variableName = value;
			}
		}

		public string ErrorFlagName
		{
			get
			{
				return errorFlagName;
			}
			set
			{
				errorFlagName = value;
			}
		}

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

                textBrush = new SolidBrush(color);

                if( onColorChanged != null )
                {
                    onColorChanged();
                }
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
			add		{ onAlignmentChanged += value; }
			remove	{ onAlignmentChanged -= value; }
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

                // Either axis raises the same callback, even when the new value equals the old
                // one.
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

        /// <summary>
        /// Default limit of 256; the setter stores any int, including zero or negative values,
        /// without checking it.
        /// </summary>
        private int maxLength = 256;

        public int MaxLength
        {
            get
            {
                return maxLength;
            }
            set
            {
                maxLength = value;
            }
        }

        /// <summary>
        /// Default of 2.0; as with MaxLength, the setter applies no range check, so zero or
        /// negative values are kept.
        /// </summary>
        private float cursorFlashFrequency = 2.0f;

        public float CursorFlashFrequency
        {
            get
            {
                return cursorFlashFrequency;
            }
            set
            {
                cursorFlashFrequency = value;
            }
        }
	}
}
