/*
 * Represents a layout control that draws sample display-name text inside a black outline, and
 * stores a font, colour, shadow flag and justification that go into its file data. Setting Color
 * rebuilds the brush that Draw uses. Setting TextJustification updates the StringFormat alignment.
 * The Font, Color and TextJustification setters each raise their change event after storing the
 * value. The constructor must create the StringFormat before any justification is set, and it
 * assigns Font and Color so that Draw has a font and a brush.
 */
using System;
using System.Drawing;
using Dratavex.IO;
using Dratavex.Engine;

namespace JalleNix
{
  class LayoutThumbnailName : LayoutControl
  {
    public delegate void FontChanged();
    public delegate void ColorChanged();
    public delegate void JustificationChanged();

    public event FontChanged OnFontChanged;
    public event ColorChanged OnColorChanged;
    public event JustificationChanged OnTextJustificationChanged;
    
    private bool shadow;
    private DratavexFont font;
    private Color color;
    private Brush textBrush;
    private Justification.Type justification;
    private StringFormat stringFormat;

    public LayoutThumbnailName(Guid uid, string name, bool mandatory)
      : base(uid, name, mandatory)
    {
      // Created first because the TextJustification setter writes its alignment into this object.
      stringFormat = new StringFormat();
      // The display name uses the smaller of the default layouts' two fonts.
      Font = new DratavexFont(DratavexFont.Type.Arial12);
      // Going through the property builds textBrush; without it textBrush stays null when Draw
      // runs.
      Color = Color.White;
    }

    public override void Dispose()
    {
    }

    public override void Draw(System.Drawing.Graphics graphics)
    {
      graphics.DrawRectangle(Pens.Black, this.X, this.Y, this.Width, this.Height);
      graphics.DrawString("Display Name", font.Font, textBrush, this.Bounds, this.stringFormat);
    }

    public override bool Pick(System.Drawing.Point pos)
    {
      return this.Bounds.Contains(pos);
    }

    public override bool Pick(System.Drawing.Rectangle rect)
    {
      return this.Bounds.IntersectsWith(rect);
    }

    public override BaseControlPropertyData GetPropertyData()
    {
      if (Mandatory)
        return new MandatoryLayoutThumbnailNamePropertyData(this);

      return new LayoutThumbnailNamePropertyData(this);
    }

    public override LayoutControlFileData GetFileData()
    {
      return new LayoutThumbnailNameFileData(UID, Name, Mandatory, Bounds, Shadow, Font, Color, TextJustification);
    }

    public DratavexFont Font
    {
      get { return font; }
      set
      {
        font = value;

        if (this.OnFontChanged != null)
          this.OnFontChanged();
      }
    }

    public Color Color
    {
      get { return color; }
      set
      {
        color = value;
        // A new brush is made on each assignment, so Draw always paints with the current colour.
        this.textBrush = new SolidBrush(color);

        if (this.OnColorChanged != null)
          this.OnColorChanged();
      }
    }

    public bool Shadow
    {
      get { return shadow; }
      set { shadow = value; }
    }

    public Justification.Type TextJustification
    {
      get { return justification; }
      set
      {
        justification = value;
        // Only Left, Right and Centre change the alignment; any other value keeps the previous
        // alignment, although the value is still stored and the event still raised.
        switch (justification)
        {
          case Justification.Type.Left: stringFormat.Alignment = StringAlignment.Near; break;
          case Justification.Type.Right: stringFormat.Alignment = StringAlignment.Far; break;
          case Justification.Type.Centre: stringFormat.Alignment = StringAlignment.Center; break;
        }

        if (this.OnTextJustificationChanged != null)
          this.OnTextJustificationChanged();
      }
    }
  }
}
