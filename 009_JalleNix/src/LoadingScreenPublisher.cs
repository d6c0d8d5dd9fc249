/*
 * Produces the export copy of the journey's loading screen. It extracts the selected .ls theme
 * file from the loading-screen resource package, loads it and walks its layout controls. The
 * bitmap image gives the background, the progress bar gives filled and empty bitmaps, and the text
 * box gives the font, size, caption and position. The images are copied to fixed names under
 * FilesForExport/images, and the positions are written to metadata.txt as a BEGIN_LAYOUT to
 * END_LAYOUT block. The writer is opened before the try block and disposed in finally, so
 * metadata.txt is closed whichever later step throws.
 */
using System;
using Dratavex.IO;
using System.IO;
using System.Windows.Forms;
using Dratavex.Utils;
using System.Drawing;
using Dratavex.Resource;

namespace JalleNix
{
    class LoadingScreenPublisher
    {
        public static void CreateLoadingScreen(LearningJourneyFile journeyFile)
        {
            string exportedFilesDirName = Path.Combine(Application.StartupPath, "AuthoringToolData", "FilesForExport");
            string metaDataFileName = Path.Combine(exportedFilesDirName, "metadata.txt");
            StreamWriter sw = WinLatinFile.CreateText(metaDataFileName);
            try
            {
                string backGroundImageFileName = Path.Combine(exportedFilesDirName, "images", "background.jpg");
                string progBarFilledImageFileName = Path.Combine(exportedFilesDirName, "images", "progbar_filled.jpg");
                string progBarEmptyImageFileName = Path.Combine(exportedFilesDirName, "images", "progbar_empty.jpg");
                string themeDataPath = Path.Combine(Application.StartupPath, "Theme data");
                Guid loadingScreenGuid = ThemeGuidController.GetSafeLoadingScreenGuid(journeyFile);
                // The theme file is named after the GUID, for example "<guid>.ls" under "Theme
                // data", and the extracted resource is written to exactly that path before Load
                // reads it.
                string loadingScreenFileName = Path.Combine(themeDataPath, loadingScreenGuid + ".ls");
                ResourcePackagePair lsPackagePair = MainForm.LoadingScreenPackagePair;
                lsPackagePair.ExtractResource(loadingScreenGuid,
                    loadingScreenFileName, true);
                LoadingScreenFile loadingScreenFile = LoadingScreenFile.Load(loadingScreenFileName);
                // These defaults apply when the layout lacks a control of that kind: the position
                // is 0,0 and the font and text are empty. In that case the matching image is not
                // copied, so any file already at that export name is left as it is.
                int bgImageX = 0;
                int bgImageY = 0;
                int barX = 0;
                int barY = 0;
                string font = "";
                int fontSize = 0;
                int textX = 0;
                int textY = 0;
                string text = "";
                // If a layout holds several controls of one kind, the last one wins: its position
                // overwrites the earlier values, and its image replaces the earlier copy because
                // File.Copy is called with overwrite set to true.
                foreach (LayoutControlFileData lcfd in loadingScreenFile.Data.LayoutControls)
                {
                    if (lcfd is LayoutBitmapImageFileData)
                    {
                        LayoutBitmapImageFileData lbifd = (LayoutBitmapImageFileData)lcfd;
                        bgImageX = lbifd.Bounds.X;
                        bgImageY = lbifd.Bounds.Y;
                        // The image path is appended to the startup path by plain concatenation
                        // rather than Path.Combine, so the stored path name must carry its own
                        // leading separator.
                        File.Copy(Application.StartupPath + lbifd.ImagePathName, 
                            backGroundImageFileName, true);
                    }
                    else if (lcfd is LayoutBitmapProgressBarFileData)
                    {
                        LayoutBitmapProgressBarFileData lbpfd = (LayoutBitmapProgressBarFileData)lcfd;
                        barX = lbpfd.Bounds.X;
                        barY = lbpfd.Bounds.Y;
                        File.Copy(Application.StartupPath + lbpfd.ImagePathName, 
                            progBarFilledImageFileName, true);
                        File.Copy(Application.StartupPath + lbpfd.EmptyPathName, 
                            progBarEmptyImageFileName, true);
                    }
                    else if (lcfd is LayoutTextBoxFileData)
                    {
                        LayoutTextBoxFileData ltbfd = (LayoutTextBoxFileData)lcfd;
                        textX = ltbfd.Bounds.X;
                        textY = ltbfd.Bounds.Y;
                        font = ltbfd.Font.Font.Name;
                        // The font size is truncated, so 10.5 becomes 10.
                        fontSize = (int)ltbfd.Font.Font.Size;
                        text = ltbfd.DisplayName;
                    }
                    else
                    {
                        // Any other control type aborts the export, and the finally block still
                        // closes the metadata file.
                        throw new ApplicationException("Unrecognised control");
                    }
                }
                sw.WriteLine("BEGIN_LAYOUT");
                sw.WriteLine(string.Format("BITMAP \"Background\" {0} {1}", bgImageX, bgImageY));
                // For example, a bar at 40,300 gives BITMAP_DOWNLOADING 0 "Empty" "Filled" 40 300,
                // where the two image names are fixed labels.
                sw.WriteLine(string.Format("BITMAP_DOWNLOADING 0 \"Empty\" \"Filled\" {0} {1}", barX, barY));
                sw.WriteLine(string.Format("TEXT_DOWNLOADING \"{0}\" {1} \"{2}\" {3} {4}", font, fontSize, text, textX, textY));
                // The loading text reuses the downloading text's font, size, caption and position.
                sw.WriteLine(string.Format("TEXT_LOADING \"{0}\" {1} \"{2}\" {3} {4}", font, fontSize, text, textX, textY));
                sw.WriteLine("END_LAYOUT");
            }
            finally
            {
                if (sw != null)
                {
                    sw.Dispose();
                }
            }
        }
    }
}
