namespace TalraTec
{
    /// <summary>
    /// Attaches one wire end to a node; Contact records which end it is.
    /// </summary>
    public class ContactMarker : NodeMarker
    {
        public Wire Wire;
        public WireContactType Contact;
    }
}
