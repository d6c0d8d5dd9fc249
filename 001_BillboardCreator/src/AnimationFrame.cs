using System.Runtime.CompilerServices;

namespace BillboardCreator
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
