/*
 * Markers placed on a node's borders, with hit testing and painting. The NodeMarker constructor
 * works out, once, where the image is drawn and where wires attach. Offset then moves the border
 * point, image corner and contact point together when the node moves. A CreationMarker is hidden
 * and ignores hits unless its node reports wire-creation markers. WireEndPoint has no image;
 * instead it derives a thin strip along its border from the node's current bounds and the number
 * of wires on that border.
 */
using System.Drawing;

namespace TalraTec
{

    public abstract class NodeMarker
    {
        /// <summary>
        /// Squared hit radius, compared against squared distances so no square root is needed; it
        /// corresponds to a radius of 12.
        /// </summary>
        private const int contact_squared_radius_ = 144;
        private CanvasPoint border_point_;
        private CanvasPoint image_top_left_;

        public Node Node { get; private set; }
        public NodeBorder Border { get; private set; }
        public Image Image { get; private set; }
        public int PositionIndex { get; private set; }
        public int TypeIndex { get; private set; }
        public CanvasPoint ContactPoint { get; private set; }

        /// <summary>
        /// The image sits just outside the node on its own border, centred along it, and the
        /// contact point is the middle of the image's outer edge. Without an image both are the
        /// border point.
        /// </summary>
        protected NodeMarker(Node node, NodeBorder border, int position_index, int type_index, Image image, CanvasPoint border_point)
        {
            Node = node;
            Border = border;
            PositionIndex = position_index;
            TypeIndex = type_index;
            Image = image;
            border_point_ = border_point;
            image_top_left_ = border_point;
            ContactPoint = border_point;

            if (image != null)
            {
                switch (border)
                {
                    case NodeBorder.Top:
                        // For example, a 10-by-8 image at border point (50, 20) gets top-left (45,
                        // 12) and contact point (50, 12), so the image sits above the edge,
                        // centred on it.
                        image_top_left_ = border_point - new CanvasDirection(image.Width / 2, image.Height);
                        ContactPoint = border_point - new CanvasDirection(0, image.Height);
                        break;
                    case NodeBorder.Bottom:
                        image_top_left_ = border_point - new CanvasDirection(image.Width / 2, 0);
                        ContactPoint = border_point + new CanvasDirection(0, image.Height);
                        break;
                    case NodeBorder.Left:
                        image_top_left_ = border_point - new CanvasDirection(image.Width, image.Height / 2);
                        ContactPoint = border_point - new CanvasDirection(image.Width, 0);
                        break;
                    case NodeBorder.Right:
                        image_top_left_ = border_point - new CanvasDirection(0, image.Height / 2);
                        ContactPoint = border_point + new CanvasDirection(image.Width, 0);
                        break;
                }
            }
        }

        public bool Contains(CanvasPoint point)
        {
            if (!ShowCreationMarkers)
            {
                return false;
            }

            // The hit circle is centred on the border point, not on the image or the contact
            // point.
            return (border_point_ - point).SquaredLength <= contact_squared_radius_;
        }

        public void Draw(Graphics graphics)
        {
            if (Image != null && ShowCreationMarkers)
            {
                graphics.DrawImage(Image, new Point(image_top_left_.X, image_top_left_.Y));
            }
        }

        /// <summary>
        /// All three stored positions shift by the same offset, so the image, the hit centre and
        /// the wire attachment stay aligned after a move. Border, indices and image do not change.
        /// </summary>
        internal void Offset(CanvasDirection offset)
        {
            ContactPoint += offset;

            image_top_left_ = image_top_left_ + offset;
            border_point_ += offset;
        }

        private bool ShowCreationMarkers
        {
            get
            {
                // Only a CreationMarker can be hidden; every other kind of marker is always drawn
                // and hit-tested.
                return !(this is CreationMarker && !Node.HasWireCreationMarkers());
            }
        }
    }

    public class WireEndPoint : NodeMarker
    {
        private const int rectangle_thickness_ = 5;

        public WireEndPoint(Node node,
                            NodeBorder border,
                            int position_index,
                            int type_index,
                            CanvasPoint border_point)
            : base(node, border, position_index, type_index, null, border_point)
        {
        }

        /// <summary>
        /// Recomputed on every access from the node's current bounds, so it follows moves and
        /// resizes without relying on Offset.
        /// </summary>
        public CanvasRectangle Rectangle
        {
            get
            {
                CanvasRectangle node_bounds = Node.Bounds;
                CanvasPoint top_left = node_bounds.TopLeft;
                CanvasPoint top_right = node_bounds.TopRight;
                CanvasPoint bottom_left = node_bounds.BottomLeft;
                CanvasDirection horizontal = new CanvasDirection(node_bounds.Width, 0);
                CanvasDirection vertical = new CanvasDirection(0, node_bounds.Height);
                // The border is split into wire count plus one slots, and PositionIndex picks one.
                // For example, width 90 with two wires on the top gives num 3. Index 1 then spans
                // x offsets 30 to 60 from the left corner and reaches 5 units into the node.
                int num = Node.Wires[Border].Count + 1;
                NodeBorder border = Border;
                if (border == NodeBorder.Top)
                {
                    return new CanvasRectangle(
                           top_left + horizontal * PositionIndex / num,
                           top_left + horizontal * (PositionIndex + 1) / num + new CanvasDirection(0, rectangle_thickness_));
                }
                else if (border == NodeBorder.Bottom)
                {
                    return new CanvasRectangle(
                           bottom_left + horizontal * PositionIndex / num,
                           bottom_left + horizontal * (PositionIndex + 1) / num - new CanvasDirection(0, rectangle_thickness_));
                }
                else if (border == NodeBorder.Left)
                {
                    return new CanvasRectangle(
                           top_left + vertical * PositionIndex / num,
                           top_left + vertical * (PositionIndex + 1) / num + new CanvasDirection(rectangle_thickness_, 0));
                }
                else if (border == NodeBorder.Right)
                {
                    return new CanvasRectangle(
                           top_right + vertical * PositionIndex / num,
                           top_right + vertical * (PositionIndex + 1) / num - new CanvasDirection(rectangle_thickness_, 0));
                }
                // Reached only when the border is not one of the four handled values; the result
                // is a default rectangle.
                return new CanvasRectangle();
            }
        }
    }
}
