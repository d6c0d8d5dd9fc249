/*
 * A Camera wrapper for a native free camera. It keeps the free-camera pointer so that
 * RenderTargetManager.SetCamera can pass it to the native render target manager, and Create builds
 * a new native instance.
 */
namespace Dratavex.Engine
{
    using Dratavex.Maths;
    using static Dratavex.Engine.NativeMethods;

    public class FreeCamera : Camera
    {
        unsafe public FreeCamera(dratavex.FreeCamera *rawCamera) :
            base((dratavex.Camera *)rawCamera)
        {
            _rawCamera = rawCamera;
        }
        
        /// <summary>
        /// Creates a new free camera at the origin.
        /// </summary>
        unsafe public static FreeCamera Create()
        {
            return new FreeCamera(FreeCamera_Create());
        }

        unsafe public dratavex.FreeCamera *GetRawCamera()
        {
            return _rawCamera;
        }

        unsafe private dratavex.FreeCamera *_rawCamera;
    }
}
