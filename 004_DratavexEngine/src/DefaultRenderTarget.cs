/*
 * Sets the clear colour of the render target that the native render target container reports as
 * active.
 */
using System;
using static Dratavex.Engine.NativeMethods;

namespace Dratavex.Engine
{
    public class DefaultRenderTarget
    {
        public static void SetClearColour(UInt32 colour)
        {
            unsafe
            {
                NativeMethods.SetClearColour(GetActiveRenderTarget(GetRenderTargetContainer()), colour);
            }
        }
    }
}
