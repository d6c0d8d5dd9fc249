/*
 * Checks texture files and adds a warning to the shared error report for each supported texture
 * whose width or height is not a power of two. Unsupported formats are skipped. Any exception
 * while checking one path is swallowed, so the remaining paths are still checked.
 */
using System;
using System.Collections.Generic;
using Dratavex.Textures;
using Dratavex.Maths;

namespace JalleNix
{
    static class TextureValidator
    {
        internal static void ValidateTextureFiles(IEnumerable<string> texturePathNames)
        {
            foreach (string texturePathName in texturePathNames)
            {
                try
                {
                    if (!TextureLoader.IsTextureSupported(texturePathName)) continue;

                    TextureInfo textureInfo = TextureLoader.LoadTextureInfo(texturePathName);

                    // Both sides must pass, e.g. 512x256 is accepted while 300x256 triggers a
                    // warning.
                    if (!MathsHelper.IsPowerOfTwo(textureInfo.Width) ||
                        !MathsHelper.IsPowerOfTwo(textureInfo.Height))
                    {
                        string warningMessage = string.Format(
                            "Texture at '{0}' has invalid dimensions of {1}x{2}.  " +
                            "Texture dimensions must be 2^n, for example 32x32, 128x128, 512x256, etc.",
                            texturePathName, textureInfo.Width, textureInfo.Height);

                        MainForm.ErrorReport.AddWarning("Invalid texture dimensions", warningMessage);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
