/*
 * Converts float angles between degrees and radians by scaling with a fixed float approximation of
 * pi.
 */
namespace Dratavex.Conversion
{
    public static class Angle
    {
        public static float DegreesToRadians(float degrees)
        {
            return degrees * 3.14159265f / 180f;
        }

        public static float RadiansToDegrees(float radians)
        {
            return radians * 180 / 3.14159265f;
        }
    }
}
