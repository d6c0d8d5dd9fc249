// Plain stand-in for PAAToPVR.exe, an outside converter that cannot be had. 006's PAAToPVRJob and 009's
// BatchTextureConverter start it as: PAAToPVR.exe "source.paa" "target.pvr" numMipMaps quality
// PAA textures cannot be decoded here (no decoder is available), so it converts nothing: it writes no
// file, says so, and returns non-zero, which the callers report as a failed conversion.
using System;

namespace PAAToPVR
{
    class Program
    {
        static int Main(string[] args)
        {
            Console.WriteLine("Error!  PAAToPVR is a stand-in: PAA textures cannot be converted here, no PVR written");
            return -2;
        }
    }
}
