/*
 * A canvas position held as whole numbers. It converts to and from a control's client coordinates
 * and does arithmetic with CanvasDirection offsets. Subtracting one point from another gives a
 * direction, and adding or subtracting a direction gives a point, so displacements and positions
 * stay separate types. Equality and hashing compare only the wrapped Point.
 */
using System.Drawing;

namespace TalraTec
{
    [System.Serializable]
    [System.Diagnostics.DebuggerDisplay("\\{X = {X} Y = {Y}\\}")]
    public struct CanvasPoint
    {
        private Point canvas_point_;
        public CanvasPoint(int x, int y)
        {
            canvas_point_ = new Point(x, y);
        }

        /// <summary>
        /// Client coordinates are multiplied by the canvas zoom and then shifted by the control's
        /// canvas top-left. For example, top-left (100, 50) with zoom 2 and client (3, 4) gives
        /// (106, 58).
        /// </summary>
        public CanvasPoint(Control control, Point client)
        {
            CanvasPoint control_top_left = control.TopLeft;
            int zoom = control.Canvas.Zoom;
            canvas_point_ = new Point(control_top_left.X + client.X * zoom,
                                      control_top_left.Y + client.Y * zoom);
        }

        public int X { get { return canvas_point_.X; } }

        public int Y { get { return canvas_point_.Y; } }

        /// <summary>
        /// Reverses the client constructor: subtract the top-left, then divide by zoom using
        /// integer division, which truncates toward zero. For example, (107, 58) with top-left
        /// (100, 50) and zoom 2 gives (3, 4), the same as (106, 58). A zoom of zero throws
        /// DivideByZeroException.
        /// </summary>
        public Point ToClient(Control control)
        {
            CanvasPoint control_top_left = control.TopLeft;
            int zoom = control.Canvas.Zoom;
            return new Point((X - control_top_left.X) / zoom,
                             (Y - control_top_left.Y) / zoom);
        }

        public override bool Equals(object obj)
        {
            return obj is CanvasPoint && ((CanvasPoint)obj).canvas_point_ == canvas_point_;
        }

        public override int GetHashCode()
        {
            return canvas_point_.GetHashCode();
        }

        public static CanvasDirection operator -(CanvasPoint lhs, CanvasPoint rhs)
        {
            return new CanvasDirection(lhs.X - rhs.X, lhs.Y - rhs.Y);
        }

        public static CanvasPoint operator +(CanvasPoint lhs, CanvasDirection rhs)
        {
            return new CanvasPoint(lhs.X + rhs.X, lhs.Y + rhs.Y);
        }

        public static CanvasPoint operator +(CanvasDirection lhs, CanvasPoint rhs)
        {
            return new CanvasPoint(lhs.X + rhs.X, lhs.Y + rhs.Y);
        }

        public static CanvasPoint operator -(CanvasPoint lhs, CanvasDirection rhs)
        {
            return new CanvasPoint(lhs.X - rhs.X, lhs.Y - rhs.Y);
        }

        public static bool operator ==(CanvasPoint lhs, CanvasPoint rhs)
        {
            return lhs.canvas_point_ == rhs.canvas_point_;
        }

        public static bool operator !=(CanvasPoint lhs, CanvasPoint rhs)
        {
            return lhs.canvas_point_ != rhs.canvas_point_;
        }

        public static CanvasPoint Origin = new CanvasPoint(0, 0);
    };

}
