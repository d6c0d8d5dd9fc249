/*
 * A particle event naming a billboard, which reports each real change of that name through
 * OnMemberChanged and then to any subscribers.
 */
namespace Dratavex.Particles
{
    public class Event_Billboard : Event
    {
        public delegate void BillboardNameChangedEventHandler();

        public Event_Billboard(TalraTec.CanvasPoint centre)
            : base(centre)
        {

        }

        public string BillboardName
        {
            get
            {
                return billboardName_;
            }

            set
            {
                // Assigning the same name again changes nothing, so neither notification fires.
                if (value != billboardName_)
                {
                    billboardName_ = value;
                    OnMemberChanged();
                    // With no subscribers the delegate is null, so it is checked before the call;
                    // OnMemberChanged has already run by then.
                    if(BillboardNameChanged != null)
                    {
                        BillboardNameChanged();
                    }
                }
            }
        }

        public override void Accept(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }

        public event BillboardNameChangedEventHandler BillboardNameChanged;

        private string billboardName_;
    }
}
