/*
 * Provides a do-nothing layout control with an empty GUID and the name {None}: it draws nothing,
 * no point or rectangle ever picks it, it has nothing to dispose, and it returns null for both
 * property data and file data.
 */
using System;
using System.Drawing;
using Dratavex.IO;

namespace JalleNix
{
    class LayoutNullControl : LayoutControl
    {
        public LayoutNullControl()
            : base(Guid.Empty, "{None}", false)
        {
        }

        public override void Dispose()
        {
        }

        public override void Draw(System.Drawing.Graphics graphics)
        {
        }

        public override bool Pick(Point pos)
        {
            return false;
        }

        public override bool Pick(Rectangle rect)
        {
            return false;
        }

        public override BaseControlPropertyData GetPropertyData()
        {
            return null;
        }

        public override LayoutControlFileData GetFileData()
        {
            return null;
        }
    }
}
