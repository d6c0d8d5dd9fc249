/*
 * Represents a rectangular layout control that is drawn as a plain black outline and hit-tested
 * against its bounds, by point or by overlapping rectangle. It produces property data for editing
 * and file data for saving.
 */
using System;
using Dratavex.IO;

namespace JalleNix
{
  class LayoutThumbnail : LayoutControl
  {
    public LayoutThumbnail(Guid uid, string name, bool mandatory)
      : base(uid, name, mandatory)
    {
    }

    public override void Dispose()
    {
    }

    public override void Draw(System.Drawing.Graphics graphics)
    {
      graphics.DrawRectangle(System.Drawing.Pens.Black, X, Y, Width, Height);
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
      // Mandatory controls get their own property-data type.
      if (this.Mandatory)
        return new MandatoryLayoutThumbnailPropertyData(this);

      return new LayoutThumbnailPropertyData(this);
    }

    public override LayoutControlFileData GetFileData() 
    {
      return new LayoutThumbnailFileData(this.UID, this.Name, this.Mandatory, this.Bounds);
    }
  }
}
