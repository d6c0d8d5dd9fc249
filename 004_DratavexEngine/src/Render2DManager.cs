/*
 * Turns virtual coordinates on or off in the native 2D render manager.
 */
using static Dratavex.Engine.NativeMethods;

namespace Dratavex.Engine
{
    public class Render2DManager
    {
        public static void SetVirtualCoordinates(bool virtualCoords)
        {
            unsafe
            {
                Render2DManager_SetVirtualCoordinates(GetRender2DManager(), virtualCoords);
            }
        }
    }
}
