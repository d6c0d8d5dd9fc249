/*
 * Static pass-throughs to the native render target manager. Begin always sends a fixed 0 argument
 * and returns the native result, End takes no arguments, and SetCamera hands over a free camera's
 * pointer as a plain camera.
 */
using static Dratavex.Engine.NativeMethods;

namespace Dratavex.Engine
{
    public class RenderTargetManager
    {
        unsafe public static bool Begin()
        {
            return RenderTargetManager_Begin(GetRenderTargetManager(), 0);
        }

        unsafe public static void End()
        {
            RenderTargetManager_End(GetRenderTargetManager());
        }

        unsafe public static void SetCamera(FreeCamera freeCamera)
        {
            RenderTargetManager_SetCamera(GetRenderTargetManager(), (dratavex.Camera *)freeCamera.GetRawCamera());
        }
    }
}
