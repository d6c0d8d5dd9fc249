namespace BillboardCreator
{
    public partial class FrameEventArgs
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FrameEventArgs()
        {
            // Runs the shared frame setup on every newly built instance before it is used.
            InitializeFrame(this);
        }
    }

}
