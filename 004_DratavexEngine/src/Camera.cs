/*
 * Wraps a native camera as an Entity and keeps the camera-typed pointer so that the view and
 * projection matrices can be read. Each matrix getter copies sixteen floats from the native side
 * into a new Matrix4, in the same index order as the native array.
 */
namespace Dratavex.Engine
{
    using Dratavex.Maths;
    using static Dratavex.Engine.NativeMethods;

    public class Camera : Entity
    {
        unsafe public Camera(dratavex.Camera *rawCam) :
            base((dratavex.Entity *)rawCam)
        {
            _rawCam = rawCam;
        }

        unsafe public Matrix4 ViewMatrix
        {
            get
            {
                float *m = (float *)Camera_GetViewMatrix(_rawCam);
                return new Matrix4(m[0], m[1], m[2], m[3],
                                   m[4], m[5], m[6], m[7],
                                   m[8], m[9], m[10], m[11],
                                   m[12], m[13], m[14], m[15]);
            }
        }

        unsafe public Matrix4 ProjectionMatrix
        {
            get
            {
                float *m = (float *)Camera_GetProjectionMatrix(_rawCam);
                return new Matrix4(m[0], m[1], m[2], m[3],
                                   m[4], m[5], m[6], m[7],
                                   m[8], m[9], m[10], m[11],
                                   m[12], m[13], m[14], m[15]);
            }
        }

        /// <summary>
        /// Holds the same address as the base Entity pointer, kept with its camera type for the
        /// native camera calls.
        /// </summary>
        unsafe private dratavex.Camera *_rawCam;
    }
}
