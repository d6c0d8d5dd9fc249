/*
 * Converts a hue, saturation and brightness triple into an opaque System.Drawing.Color by picking
 * a sixty-degree sector of the hue and mixing three derived levels into red, green and blue.
 */
using System;
using System.Runtime.CompilerServices;

namespace Dratavex.Utils
{
    public static class ColorConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Drawing.Color BuildColorFromHueSaturationBrightness(
            double hue,
            double saturation,
            double brightness)
        {
            double red = 0;
            double green = 0;
            double blue = 0;

            // A saturation of zero gives a grey at the given brightness.
            if (saturation != 0)
            {
                // Hue is read in degrees, and only values from 0 up to but not including 360 map
                // to cases 0 to 5; any other hue leaves all three channels at 0.
                double huebysixty = hue / 60;

                int whole = (int)Math.Floor(huebysixty);
                double partialpart = huebysixty - whole;

                // m is the lowest channel, z falls and y rises across the sector; for hue 90,
                // saturation 1 and brightness 1, the fraction is 0.5, so m is 0 and z and y are
                // both 0.5.
                double m = brightness * (1 - saturation);
                double z = brightness * (1 - (saturation * partialpart));
                double y = brightness * (1 - (saturation * (1 - partialpart)));

                switch (whole)
                {
                    case 0:
                        red = brightness;
                        green = y;
                        blue = m;
                        break;
                    case 1:
                        red = z;
                        green = brightness;
                        blue = m;
                        break;
                    case 2:
                        red = m;
                        green = brightness;
                        blue = y;
                        break;
                    case 3:
                        red = m;
                        green = z;
                        blue = brightness;
                        break;
                    case 4:
                        red = y;
                        green = m;
                        blue = brightness;
                        break;
                    case 5:
                        red = brightness;
                        green = m;
                        blue = z;
                        break;
                }
            }
            else
            {
                red = brightness;
                green = brightness;
                blue = brightness;
            }
            // Channels are expected in the range 0 to 1, and scaling truncates, so 0.5 gives 127;
            // a value above 1 makes FromArgb throw.
            return System.Drawing.Color.FromArgb((int)(red * 255), (int)(green * 255), (int)(blue * 255));
        }
    }
}
