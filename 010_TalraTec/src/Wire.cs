/*
 * A directed link between two nodes on a canvas; its WireType depends on which ends are set. To
 * paint, it finds the ContactMarker on each end node whose Wire refers back to this wire. It then
 * draws a black line between their contact points and fills an arrowhead at the target, so both
 * ends and their markers must exist before Paint is called.
 */
using System.Drawing;

namespace TalraTec
{
    public class Wire
    {
        public Canvas Canvas { get; internal set; }
        public Node Source { get; internal set; }
        public Node Target { get; internal set; }

        /// <summary>
        /// Derived from which ends are set.
        /// </summary>
        public WireType WireType
        {
            get
            {
                if (Source != null)
                {
                    return Target != null ? WireType.SourceToTarget : WireType.SourceToNowhere;
                }
                return Target != null ? WireType.NowhereToTarget : WireType.NowhereToNowhere;
            }
        }

        private static float arrow_head_height_ = 12f;
        private static float arrow_head_half_width_ = 6f;

        #region Drawing

        public virtual void Paint(Graphics graphics)
        {
            CanvasPoint source = SourceContactMarker.ContactPoint;
            CanvasPoint destination = TargetContactMarker.ContactPoint;
            graphics.DrawLine(Pens.Black, source.X, source.Y, destination.X, destination.Y);
            PointF line_normal = new PointF((float)(destination.X - source.X),
                                             (float)(destination.Y - source.Y));
            // The square root of this squared length is used to scale the direction to unit length
            // below. When both contact points coincide, the length is zero and the divisions give
            // NaN.
            double d = line_normal.X * line_normal.X + line_normal.Y * line_normal.Y;
            float line_length = (float)System.Math.Sqrt(d);

            {
                PointF arrow = new PointF((float)destination.X, (float)destination.Y);	// Arrow head.
                #region Normalize
                // For example, from (0, 0) to (30, 40) the length is 50, so the vector becomes
                // (0.6, 0.8).
                line_normal.X /= line_length;
                line_normal.Y /= line_length;
                #endregion Normalize
                // From the arrow tip, move back up the line by the arrow length.
                PointF arrow_base = new PointF(arrow.X - line_normal.X * arrow_head_height_,
                                               arrow.Y - line_normal.Y * arrow_head_height_);

                // There are two directions perpendicular to the line.  Move perpendicularly
                // from the arrow_base to find the sides of the arrow.
                PointF arrow_leg1 = new PointF(arrow_base.X + line_normal.Y * arrow_head_half_width_,
                                               arrow_base.Y + -line_normal.X * arrow_head_half_width_);
                // Continuing that example, with the tip at (30, 40): the base is (22.8, 30.4), and
                // the legs are (27.6, 26.8) and (18.0, 34.0), each 6 units either side of the
                // line.
                PointF arrow_leg2 = new PointF(arrow_base.X + -line_normal.Y * arrow_head_half_width_,
                                               arrow_base.Y + line_normal.X * arrow_head_half_width_);
                graphics.FillPolygon(Brushes.Black, new PointF[] { arrow, arrow_leg2, arrow_leg1 });
            }
        }

        public ContactMarker SourceContactMarker
        {
            get
            {
                // Returns the first matching marker, or null if the source node holds none. A null
                // Source makes this loop throw.
                foreach (NodeMarker marker in Source.Markers)
                {
                    if (marker is ContactMarker && ((ContactMarker)marker).Wire == this)
                    {
                        return (ContactMarker)marker;
                    }
                }
                return null;
            }
        }

        public ContactMarker TargetContactMarker
        {
            get
            {
                // Paint uses the result directly, so if the target has no matching marker,
                // painting throws.
                foreach (NodeMarker marker in Target.Markers)
                {
                    if (marker is ContactMarker && ((ContactMarker)marker).Wire == this)
                    {
                        return (ContactMarker)marker;
                    }
                }
                return null;
            }
        }
        #endregion Drawing
    }

}
