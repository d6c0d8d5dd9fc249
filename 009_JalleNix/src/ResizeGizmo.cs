using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace JalleNix
{
    /// <summary>
    /// Draws a dashed border with eight round resize grips around a LayoutControl. It also maps
    /// mouse positions to the grip under them and to a matching cursor.
    /// </summary>
    class ResizeGizmo
    {
        /// <summary>
        /// The pen is static and shared by every gizmo. Each constructor call sets its dash style
        /// again, which affects all instances.
        /// </summary>
        private static Pen borderDashPen = new Pen(Color.White, 1.0f);
        
        private LayoutControl control;
        private bool controlPointsEnable;
        private static int controlPointRadius = 4;

        public ResizeGizmo()
        {
            // The control is always null at this point, so grips start enabled.
            controlPointsEnable = control == null;

            borderDashPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
        }

        public void Draw(Graphics graphics)
        {
            if ( control != null )
            {
                // A solid black rectangle is drawn first and then white dashes over it. The result
                // is an alternating black and white border that shows on light and dark
                // backgrounds alike.
                graphics.DrawRectangle( System.Drawing.Pens.Black ,control.X, control.Y, control.Width , control.Height);
                graphics.DrawRectangle(borderDashPen, control.X, control.Y, control.Width, control.Height);

                if (controlPointsEnable == true)
                {
                    DrawControlPoint(graphics, TopLeft);
                    DrawControlPoint(graphics, Top);
                    DrawControlPoint(graphics, TopRight);
                    DrawControlPoint(graphics, Right);
                    DrawControlPoint(graphics, BottomRight);
                    DrawControlPoint(graphics, Bottom);
                    DrawControlPoint(graphics, BottomLeft);
                    DrawControlPoint(graphics, Left);
                }
            }
        }

        /// <summary>
        /// Grip positions clockwise from the top-left corner. None means the point is near no grip.
        /// </summary>
        public enum Edge
        {
            TopLeft,
            Top,
            TopRight,
            Right,
            BottomRight,
            Bottom,
            BottomLeft,
            Left,
            None
        }

        public bool AnyResizeGripAtPoint(Point pt)
        {
            return GetEdgeUnderPoint(pt) != Edge.None;
        }

        /// <summary>
        /// While grips are disabled, every edge maps to the default cursor.
        /// </summary>
        public Cursor GetCursorFromEdge(Edge edge)
        {
            if (controlPointsEnable == false)
            {
                return Cursors.Default;
            }

            if (edge == Edge.TopLeft)
            {
                return Cursors.PanNW;
            }
            else if (edge == Edge.Top)
            {
                return Cursors.PanNorth;
            }
            else if (edge == Edge.TopRight)
            {
                return Cursors.PanNE;
            }
            else if (edge == Edge.Right)
            {
                return Cursors.PanEast;
            }
            else if (edge == Edge.BottomRight)
            {
                return Cursors.PanSE;
            }
            else if (edge == Edge.Bottom)
            {
                return Cursors.PanSouth;
            }
            else if (edge == Edge.BottomLeft)
            {
                return Cursors.PanSW;
            }
            else if (edge == Edge.Left)
            {
                return Cursors.PanWest;
            }
            return Cursors.Default;
        }

        /// <summary>
        /// Gets the appropriate cursor for the mouse being over a particular point; it must be known that there is a
        /// resize grip at this particular point.
        /// </summary>
        /// <param name="pt">Point to get the cursor for</param>
        /// <returns> Cursor that should be displayed. </returns>
        public Cursor GetResizeGripCursorAtPoint(Point pt)
        {
            Edge edge = GetEdgeUnderPoint(pt);

            return GetCursorFromEdge(edge);
        }



        /// <summary>
        /// Gets the distance between two points in 2d space.
        /// </summary>
        /// <param name="pt1"> The first point. </param>
        /// <param name="pt2"> The second point. </param>
        /// <returns>the distance between the input points.</returns>
        private static double Distance(System.Drawing.Point pt1, System.Drawing.Point pt2)
        {
            double a = pt1.X - pt2.X;
            double b = pt1.Y - pt2.Y;

            return Math.Sqrt(Math.Pow(a, 2) + Math.Pow(b, 2));
        }

        /// <summary>
        /// Gets the closest edge to the input point.
        /// </summary>
        /// <param name="pt">The point to check distance from.</param>
        /// <returns> Edge that is the closest to the input point. </returns>
        public Edge GetEdgeUnderPoint(Point pt)
        {
            // With no control or with grips disabled, no grip can be hit.
            if (control == null || controlPointsEnable == false)
            {
                return Edge.None;
            }

            Dictionary<Edge, double> edgeDistanceDictionary = new Dictionary<Edge, double>();
            
            edgeDistanceDictionary[Edge.TopLeft] = Distance(pt, TopLeft);
            edgeDistanceDictionary[Edge.Top] = Distance(pt, Top);
            edgeDistanceDictionary[Edge.TopRight] = Distance(pt, TopRight);
            edgeDistanceDictionary[Edge.Right] = Distance(pt, Right);
            edgeDistanceDictionary[Edge.BottomRight] = Distance(pt, BottomRight);
            edgeDistanceDictionary[Edge.Bottom] = Distance(pt, Bottom);
            edgeDistanceDictionary[Edge.BottomLeft] = Distance(pt, BottomLeft);
            edgeDistanceDictionary[Edge.Left] = Distance(pt, Left);

            //find Edge that is closest to input
            
            Edge smallestKey = Edge.None;
            // A grip counts only if the point is strictly closer than the radius of 4 pixels. For
            // a control at (10,10) with width 100, Top is at (60,10). The point (62,12) is about
            // 2.83 away, so it hits Top. A point exactly 4 away hits nothing.
            double smallestValue = controlPointRadius; //must be atleast this close.

            foreach (KeyValuePair<Edge, double> pair in edgeDistanceDictionary)
            {
                // The comparison is strict, so a later grip at an equal distance does not replace
                // the current nearest one.
                if (pair.Value < smallestValue)
                {
                    smallestValue = pair.Value;
                    smallestKey = pair.Key;
                }
            }
            return smallestKey; //Edge or else none
        }

        #region Properties

        /// <summary>
        /// These grip points read the control directly, so Control must be set before they are
        /// used.
        /// </summary>
        public Point TopLeft
        {
            get
            {
                return new Point(control.X, control.Y);
            }
        }

        public Point Top
        {

            get
            {
                // Integer division rounds the midpoint down. A width of 101 puts the midpoint 50
                // pixels from the left edge.
                return new Point(control.X + control.Width/2, control.Y);
            }
        }

        public Point TopRight
        {
            get
            {
                return new Point(control.X + control.Width, control.Y);
            }
        }

        public Point Right
        {

            get
            {
                return new Point(control.X + control.Width, control.Y + control.Height / 2);
            }
        }

        public Point BottomRight
        {

            get
            {
                return new Point(control.X + control.Width, control.Y + control.Height);
            }
        }

        public Point Bottom
        {

            get
            {
                return new Point(control.X + control.Width/2, control.Y + control.Height);
            }
        }

        public Point BottomLeft
        {
            get
            {
                return new Point(control.X, control.Y + control.Height);
            }
        }

        public Point Left
        { 
            get
            {
                return new Point(control.X , control.Y + control.Height / 2);
            }

        }

        /// <summary>
        /// Gets or sets a reference to the control that this gizmo is attached to.
        /// </summary>
        public LayoutControl Control 
        { 
            get { return control; }
            set { control = value; }    
        }

        /// <summary>
        /// Gets or sets the flag that dictates whether the control points on this gizmo are enabled for user manipulation
        /// </summary>
        public bool EnableControlPoints
        { 
            get { return controlPointsEnable; }
            set { controlPointsEnable = value; }     
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Draws an individual control point
        /// </summary>
        /// <param name="graphics">Graphics to be drawn in</param>
        /// <param name="pt">Point to be drawn at</param>
        private void DrawControlPoint(Graphics graphics, Point pt)
        {
            // The circle's bounding box is 8 by 8 pixels centred on the grip. This matches the 4
            // pixel radius used for hit testing.
            graphics.FillEllipse(Brushes.White, pt.X - controlPointRadius, pt.Y - controlPointRadius, controlPointRadius * 2, controlPointRadius * 2);
            graphics.DrawEllipse(Pens.Black, pt.X - controlPointRadius, pt.Y - controlPointRadius, controlPointRadius *2, controlPointRadius *2);
        }

        #endregion
    }
}
