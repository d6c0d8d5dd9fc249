/*
 * Gives the partial FrameEventArgs class a public constructor that takes no arguments and does
 * nothing.
 */
namespace BillboardCreator
{
    public partial class FrameEventArgs
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FrameEventArgs()
        {
        }
    }

}
