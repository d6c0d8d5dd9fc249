/*
 * A NodeMarker that takes its image from Resources.CreationMarkerImage, indexed by the given
 * border; other arguments pass through.
 */
namespace TalraTec
{
    public class CreationMarker : NodeMarker
    {
        public CreationMarker(Node node,NodeBorder border,int position_index, int type_index,
            CanvasPoint point_on_border) :
            base(node, border, position_index, type_index, Resources.CreationMarkerImage[border],point_on_border)
        { }
    }
}
