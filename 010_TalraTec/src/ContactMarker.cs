/*
 * A marker that ties one wire end to a node border, recording the wire and its contact type. Its
 * image comes from a lookup keyed by the border. Wire finds its endpoints by scanning node markers
 * for the ContactMarker whose Wire field refers to it.
 */
namespace TalraTec
{
    public class ContactMarker : NodeMarker
    {
        public Wire Wire;
        public WireContactType Contact;

        public ContactMarker(Node node, NodeBorder border, int position_index, int type_index,
            CanvasPoint point_on_border, Wire wire, WireContactType contact) :
            base(node, border, position_index, type_index, Resources.ContactMarkerImage[border], point_on_border)
        {
            Wire = wire;
            Contact = contact;
        }
    }
}
