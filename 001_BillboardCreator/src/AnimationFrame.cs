using System.Runtime.CompilerServices;

namespace BillboardCreator
{
    // The rest of the frame class nested in Animation (Animation.cs).
    internal partial class Animation
    {
    internal partial class AnimationFrame
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public AnimationFrame()
        {
            // Initial field values are set in SetDefaults, declared in the other part of this
            // class.
            SetDefaults();
        }
    }
    }
}
