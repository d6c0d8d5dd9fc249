/*
 * Script variable that holds an interaction's ID. Its name is the interaction name plus
 * "_InteractionID", and its value comes from calling GetInteraction with that interaction name.
 */
using System.Runtime.CompilerServices;

namespace JalleNix
{
    internal class InteractionIDVariable : Variable
    {
        private string interactionName;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public InteractionIDVariable(string interactionName) :
            base(string.Format("{0}_InteractionID", interactionName))
        {
            this.interactionName = interactionName;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string GetDeclarationScript()
        {
            return string.Format("integer {0}", this.Name);
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string GetInitialisationScript()
        {
            // For interaction "Door", this returns Door_InteractionID := GetInteraction( "Door" ).
            return string.Format("{0} := GetInteraction( \"{1}\" )", this.Name, this.interactionName);
        }
    }
}
