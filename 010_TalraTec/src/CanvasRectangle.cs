/*
 * A value type holding a rectangle in canvas coordinates as a single System.Drawing.Rectangle,
 * which every member reads or rebuilds. It converts from and to a control's client coordinates by
 * scaling with the canvas zoom and offsetting by the control's top-left corner. It also offers hit
 * tests, drawing onto a Graphics, growth, union and translation by a CanvasDirection, each
 * returning a new value.
 */
using System;
using System.Diagnostics;
using System.Drawing;

namespace TalraTec
{
    [Serializable]
    [System.Diagnostics.DebuggerDisplay(@"\{Left = {Left} Top = {Top} Width = {Width} Height = {Height}\}")]
    public struct CanvasRectangle
    {
        [DebuggerStepThrough]
        public CanvasRectangle(Control control, Rectangle client)
        {
            // Client to canvas is control top-left plus client times zoom, and sizes are scaled by
            // zoom alone: top-left (100, 50), zoom 2 and client (3, 4, 10, 5) give (106, 58, 20,
            // 10).
            CanvasPoint top_left = control.TopLeft;
            int zoom = ((Canvas)control.Canvas).Zoom;
            rect_ = new Rectangle(top_left.X + client.X * zoom, top_left.Y + client.Y * zoom, client.Width * zoom, client.Height * zoom);
        }

        [DebuggerStepThrough]
        public CanvasRectangle(int left, int top, int width, int height)
        {
            rect_ = new Rectangle(left, top, width, height);
        }

        [DebuggerStepThrough]
        public CanvasRectangle(CanvasPoint top_left, int width, int height)
        {
            rect_ = new Rectangle(top_left.X, top_left.Y, width, height);
        }

        [DebuggerStepThrough]
        public CanvasRectangle(CanvasPoint p1, CanvasPoint p2)
        {
            // The corners are normalised, so argument order does not matter: (10, 5) and (2, 8)
            // give Left 2, Top 5, Width 8, Height 3. Right and Bottom are exclusive, so the larger
            // corner itself is not inside by Contains.
            rect_ = Rectangle.FromLTRB(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), Math.Max(p1.X, p2.X), Math.Max(p1.Y, p2.Y));
        }

        public CanvasPoint TopLeft { [DebuggerStepThrough] get { return new CanvasPoint(rect_.Left, rect_.Top); } }
        public CanvasPoint BottomLeft { [DebuggerStepThrough] get { return new CanvasPoint(rect_.Left, rect_.Bottom); } }
        public CanvasPoint TopRight { [DebuggerStepThrough] get { return new CanvasPoint(rect_.Right, rect_.Top); } }
        public CanvasPoint BottomRight { [DebuggerStepThrough] get { return new CanvasPoint(rect_.Right, rect_.Bottom); } }
        public CanvasPoint Centre { [DebuggerStepThrough] get { return new CanvasPoint(rect_.Left + rect_.Width/2, rect_.Top + rect_.Height/2); } }

        public int Left { [DebuggerStepThrough] get { return rect_.Left; } }
        public int Right { [DebuggerStepThrough] get { return rect_.Right; } }
        public int Top { [DebuggerStepThrough] get { return rect_.Top; } }
        public int Bottom { [DebuggerStepThrough] get { return rect_.Bottom; } }
        public int Width { [DebuggerStepThrough] get { return rect_.Width; } }
        public int Height { [DebuggerStepThrough] get { return rect_.Height; } }

        /// <summary>
        /// Rectangle.IsEmpty is true only when position and size are all zero, so a zero-sized
        /// rectangle away from the origin is not empty.
        /// </summary>
        public bool IsEmpty { [DebuggerStepThrough] get { return rect_.IsEmpty; } }

        [DebuggerStepThrough]
        public Rectangle ToClient(Control control)
        {
            CanvasPoint top_left = control.TopLeft;
            int zoom = control.Canvas.Zoom;
            // This is the inverse of the control constructor, using integer division that
            // truncates toward zero: top-left (100, 50) and zoom 2 turn canvas (107, 58, 21, 10)
            // into (3, 4, 10, 5), losing the remainders. A zoom of 0 throws DivideByZeroException.
            return new Rectangle((rect_.X - top_left.X) / zoom, (rect_.Y - top_left.Y) / zoom, Width / zoom, Height / zoom);
        }
        
        [DebuggerStepThrough]
        public bool Contains(CanvasPoint point)
        {
            // The test is half-open: the Left and Top edges are inside, the Right and Bottom edges
            // are not.
            return rect_.Contains(point.X, point.Y);
        }

        [DebuggerStepThrough]
        public bool Contains(int x, int y)
        {
            return rect_.Contains(x, y);
        }

        [DebuggerStepThrough]
        public bool IntersectsWith(CanvasRectangle rect)
        {
            return rect_.IntersectsWith(rect.rect_);
        }

        [DebuggerStepThrough]
        public void DrawRectangle(Graphics graphics, Pen pen)
        {
            graphics.DrawRectangle(pen, rect_);
        }

        [DebuggerStepThrough]
        public void FillRectangle(Graphics graphics, Brush brush)
        {
            graphics.FillRectangle(brush, rect_);
        }

        [DebuggerStepThrough]
        public static CanvasRectangle Inflate(CanvasRectangle rect, int width, int height)
        {
            // Each side grows by the given amounts, so Width rises by 2*width and Height by
            // 2*height; negative amounts shrink it.
            return new CanvasRectangle(rect.TopLeft - new CanvasDirection(width, height), rect.Width + width * 2, rect.Height + height * 2);
        }

        [DebuggerStepThrough]
        public static CanvasRectangle Union(CanvasRectangle a, CanvasRectangle b)
        {
            // This is the smallest rectangle covering both. System.Drawing does not skip empty
            // inputs, so a default (0, 0, 0, 0) argument stretches the result to the origin.
            var result = Rectangle.Union(a.rect_, b.rect_);
            return new CanvasRectangle(result.Left, result.Top, result.Width, result.Height);
        }

        [DebuggerStepThrough]
        public static CanvasRectangle operator +(CanvasDirection lhs, CanvasRectangle rhs)
        {
            return new CanvasRectangle(rhs.TopLeft + lhs, rhs.Width, rhs.Height);
        }

        [DebuggerStepThrough]
        public static CanvasRectangle operator +(CanvasRectangle lhs, CanvasDirection rhs)
        {
            return new CanvasRectangle(lhs.TopLeft + rhs, lhs.Width, lhs.Height);
        }

        [DebuggerStepThrough]
        public static CanvasRectangle operator -(CanvasRectangle lhs, CanvasDirection rhs)
        {
            return new CanvasRectangle(lhs.TopLeft - rhs, lhs.Width, lhs.Height);
        }

        private Rectangle rect_;
    }
}
