/*
 * Defines a HUD text layout control that draws its text inside a black outline, plus a
 * property-grid wrapper that edits it. The font, colour and justification setters update the
 * render state that Draw reads, which is the brush and the StringFormat, and then raise their
 * change events. GetFileData packs every setting into one object for saving. The wrapper reads
 * values straight from the control but sends each change through the editor form's command system
 * instead of assigning it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using Dratavex.IO;
using Dratavex.Utils;

namespace JalleNix
{
	class LayoutHudTextBox : LayoutControl
	{
		public delegate void FontChanged();
		public event FontChanged OnFontChanged;
		public delegate void ColorChanged();
		public event ColorChanged OnColorChanged;
		public delegate void AlignmentChanged(); //Delegate to handle when alignment values are set
		public delegate void JustificationChanged();
 
		public override void Dispose()
		{
		}

		private string displayText;
		private bool shadow;

		private DratavexFont font;
		private Color color;
		/// <summary>
		/// Built from color in the Color setter; Draw paints with it, so Color must be assigned
		/// before the first draw.
		/// </summary>
		private Brush textBrush;

		private Alignment.Type xAlignment;
		private Alignment.Type yAlignment; //Text below, on or above the line. Bottom, middle, top.

		private Justification.Type justification;
		private bool hideDuringInteraction;

		//And finally the text format for rendering
		private StringFormat stringFormat;

		public LayoutHudTextBox(Guid uid, string name, bool mandatory, string displayText)
			: base(uid, name, mandatory)
		{
			this.displayText = displayText;
			// Created before any property setter runs because the TextJustification setter writes
			// into it; until that setter is called its Alignment stays at the StringFormat
			// default, Near.
			stringFormat = new StringFormat();
			// Assigned through the properties rather than the fields so that the Color setter
			// builds textBrush.
			Font = new DratavexFont(DratavexFont.Type.Arial14);
			Color = Color.White;
		}

		public override void Draw(Graphics graphics)
		{
			graphics.DrawRectangle(Pens.Black, X, Y, Width, Height);
			// The text is laid out within Bounds using stringFormat, so TextJustification chooses
			// left, right or centred placement inside the box.
			graphics.DrawString(DisplayText, font.Font, textBrush, Bounds, stringFormat);
		}

		public override bool Pick(Point pos)
		{
			// Rectangle.Contains excludes the right and bottom edges: with X=10 and Width=5, x
			// values 10 to 14 hit and 15 misses.
			return Bounds.Contains(pos);
		}

		public override bool Pick(Rectangle rect)
		{
			// Any overlap with the selection rectangle counts, not only full containment.
			return Bounds.IntersectsWith(rect);
		}

		public override BaseControlPropertyData GetPropertyData()
		{
			// Mandatory controls get a separate wrapper type; otherwise
			// LayoutHudTextBoxPropertyData is used.
			if (Mandatory == true)
			{
				return new MandatoryLayoutHudTextBoxPropertyData(this);
			}
			else
			{
				return new LayoutHudTextBoxPropertyData(this);
			}
		}

		public override LayoutControlFileData GetFileData()
		{
			// Alignment is passed from the fields and the other settings through the properties,
			// in the order LayoutHudTextBoxFileData's constructor takes them.
			return new LayoutHudTextBoxFileData(UID, Name, Mandatory, Bounds, DisplayText, Shadow, Font, Color, xAlignment, yAlignment, HideDuringInteraction, TextJustification);
		}

		static LayoutHudTextBox()
		{
			fontCourier8 = new Font("Courier New", 8.0f);
			fontCourier10 = new Font("Courier New", 10.0f);
			fontArial12 = new Font("Arial", 12.0f);
			fontArial14 = new Font("Arial", 14.0f);
		}

		private static Font fontCourier8;
		private static Font fontCourier10;
		private static Font fontArial12;
		private static Font fontArial14;

		//Delegates to handle when alignment values are set
		public event AlignmentChanged OnAlignmentChanged;
		
		/// <summary>
		/// The font to be used.
		/// </summary>
		public DratavexFont Font
		{
			get
			{
				return font;
			}
			set
			{
				font = value;
				if (OnFontChanged != null)
				{
					OnFontChanged();
				}
			}
		}


		/// <summary>
		/// The color of the text.
		/// </summary>
		public Color Color
		{
			get
			{
				return color;
			}
			set
			{
				color = value;
				// A new brush is built on each change so Draw paints with the current colour.
				textBrush = new SolidBrush(color);
				if (OnColorChanged != null)
				{
					OnColorChanged();
				}
			}
		}


		//The text that will be displayed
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

		/// <summary>
		/// True if a drop shadow should be applied to the text, false otherwise.
		/// </summary>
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

		/// <summary>
		/// The xAlignment of the text
		/// </summary>
		public Alignment.Type XAlignment
		{
			get
			{
				return xAlignment;
			}
			set
			{
				xAlignment = value;
				if (OnAlignmentChanged != null)
				{
					OnAlignmentChanged();
				}
			}
		}


		public Alignment.Type YAlignment
		{
			get
			{
				return yAlignment;
			}
			set
			{
				yAlignment = value;
				if (OnAlignmentChanged != null)
				{
					OnAlignmentChanged();
				}
			}
		}


		/// <summary>
		/// True if hide this text when during cammera movement or rotation, false otherwise.
		/// </summary>
		public bool HideDuringInteraction
		{
			get
			{
				return hideDuringInteraction;
			}
			set
			{
				hideDuringInteraction = value;
			}
		}

		//Events
		public event JustificationChanged OnTextJustificationChanged;
		public Justification.Type TextJustification
		{
			get
			{
				return justification;
			}
			set
			{
				justification = value;
				// Maps the justification onto the horizontal StringFormat alignment that Draw
				// uses; a value other than these three leaves the previous alignment in place.
				switch (justification)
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
				if (OnTextJustificationChanged != null)
				{
					OnTextJustificationChanged();
				}
			}
		}
	}

	/// <summary>
	/// Property-grid view of a non-mandatory text box: each getter reads the control directly, and
	/// each setter wraps the new value in a SetObjectPropertyCommand run by the editor form rather
	/// than assigning it.
	/// </summary>
	class LayoutHudTextBoxPropertyData : NonMandatoryControlData
	{
		private LayoutHudTextBox control;

		public LayoutHudTextBoxPropertyData(LayoutHudTextBox control) : base(control)
		{
			this.control = control;
		}

		[Category("Appearance")]
		public string DisplayText
		{
			get
			{
				return control.DisplayText;
			}
			set
			{
				// The property name is passed as a string, so it must stay equal to the
				// LayoutHudTextBox property it targets; the same holds for every setter below.
				LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutHudTextBox), "DisplayText", value));
			}
		}

		/// <summary>
		/// Category groups the properties in the grid, and FontRefEditor is the UI editor the grid
		/// opens for this value.
		/// </summary>
		[Category("Appearance")]
		[Editor(typeof(FontRefEditor), typeof(UITypeEditor))]
		public DratavexFont Font
		{
			get
			{
				return control.Font;
			}
			set
			{
				LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutHudTextBox), "Font", value));
			}
		}

		[Category("Appearance")]
		public Justification.Type TextJustification
		{
			get
			{
				return control.TextJustification;
			}
			set
			{
				LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutHudTextBox), "TextJustification", value));
			}
		}


		[Category("Appearance")]
		public Color Color
		{
			get
			{
				return control.Color;
			}
			set
			{
				LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutHudTextBox), "Color", value));
			}
		}

		[Category("Appearance")]
		public bool Shadow
		{
			get
			{
				return control.Shadow;
			}
			set
			{
				LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutHudTextBox), "Shadow", value));
			}
		}

		[Category("Behaviour")]
		public bool HideDuringInteraction
		{
			get
			{
				return control.HideDuringInteraction;
			}
			set
			{
				LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutHudTextBox), "HideDuringInteraction", value));
			}
		}
	}
}
