/*
 * Shows the standard Windows Forms open, save and folder dialogs with a fixed title and extension
 * filter for each kind of asset or media file the tools handle, and passes the chosen path back to
 * the caller. Each public method is a thin wrapper that picks a title and a filter string and
 * forwards to one of four private helpers: single-file open, multi-file open, save, or folder
 * pick. Every helper returns false when the dialog is cancelled and true otherwise, writing the
 * selection into a ref or out parameter only on success. Every helper also resets the process
 * working directory to the application's startup folder after the dialog closes. The p3d-specific
 * methods add a check through P3DHelper.CheckForBoneData that sorts .p3d files into characters
 * (bone data present) and objects (none), and reject the wrong kind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Dratavex.Utils;

namespace Dratavex.IO
{
    #region FileBrowser
    /// <summary>
    /// Static-only dialog helpers with no fields, so calls share no state beyond the process
    /// working directory that each helper resets. Every member is marked NoInlining, so the JIT
    /// keeps each one as its own call frame.
    /// </summary>
    public class FileBrowser
    {
        #region Open
        #region Any
        /// <summary>
        /// The "*.*" pattern matches every file name. On cancel filePath is left untouched, so the
        /// caller's previous value survives and only the return value tells the two cases apart.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForAnyFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open File", @"all files (*.*)|*.*");
        }

        /// <summary>
        /// Multi-select variant of the any-file browser; filePaths is null when the user cancels,
        /// so check the return value before enumerating.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForAnyFiles(string initialDir, out IEnumerable<string> filePaths)
        {
            return FileBrowser.OpenBrowseForFiles(initialDir, out filePaths, "Open File", @"all files (*.*)|*.*");
        }
        #endregion

        /// <summary>
        /// Resolves to the four-argument private overload by argument count; that overload shows a
        /// folder picker rather than a file dialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForDirectory(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForDirectory(initialDir, ref filePath, "Open Directory", @"all files (*.*)|*.*");
        }

        #region Resource Package
        /// <summary>
        /// Filter strings follow the Windows Forms format "description|pattern": the text before
        /// the bar is what the user sees, the part after it is what the dialog actually matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForResourcePackageIndexFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Resource Package Index File", @"resource package index files (*.resindex)|*.resindex");
        }
        #endregion

        #region Environment
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForEnvironmentFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Environment File", @"environment files (*.environment)|*.environment");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForCompiledEnvironmentFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Compiled Environment File", @"compiled environment files (*.compiledenvironment)|*.compiledenvironment");
        }

        /// <summary>
        /// allowTerrains widens the accepted types from the two environment formats to also include
        /// *.cpp and *.bin, the same pair offered by OpenBrowseForTerrainConfigFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForAnyEnvironmentFile(string initialDir, bool allowTerrains, ref string filePath)
        {
            // Assigned on both branches of the if, so it is always set before use.
            string filter;
            if (allowTerrains == true)
                filter = @"environment files (*.compiledenvironment;*.environment;*.cpp;*.bin)|*.compiledenvironment;*.environment;*.cpp;*.bin";
            else
                filter = @"environment files (*.compiledenvironment;*.environment)|*.compiledenvironment;*.environment";

            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Environment File", filter);
        }
        #endregion

        #region Character
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForCharacterFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Character File", @"character files (*.character)|*.character");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForCompiledCharacterFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Compiled Character File", @"compiled character files (*.compiledcharacter)|*.compiledcharacter");
        }

        /// <summary>
        /// Lets the user pick a source or compiled character, and with allowP3D also a .p3d, but
        /// then rejects a .p3d that carries no bone data because that is a static object rather
        /// than a character.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForAnyCharacterFile(string initialDir, bool allowP3D, ref string filePath)
        {
            bool opened = false;
            string filter;

            if (allowP3D == true)
                filter = @"character files (*.character;*.compiledcharacter;*.p3d)|*.character;*.compiledcharacter;*.p3d";
            else
                filter = @"character files (*.character;*.compiledcharacter)|*.character;*.compiledcharacter";

            // The dialog result is kept rather than returned so the p3d check below can still
            // override it.
            opened = FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Character File", filter);
            // The check reads filePath after the dialog call, so it sees the new selection on
            // success and the caller's earlier value on cancel. The extension comparison is
            // case-sensitive: a file named "x.P3D" yields ".P3D" and skips the bone-data check.
            if ( (Path.GetExtension(filePath) == @".p3d") && (P3DHelper.CheckForBoneData(filePath) == false) )
            {
                // On rejection the method returns false but filePath still holds the rejected .p3d
                // path, so callers must go by the return value and not by whether the path
                // changed.
                opened = false;
                MessageBox.Show("This is a p3d object, not a character", "Wrong p3d type");
            }

            return opened;
        }
        #endregion

        #region Object
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForObjectFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Object File", @"object files (*.object)|*.object");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForCompiledObjectFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Compiled Object File", @"compiled object files (*.compiledobject)|*.compiledobject");
        }

        /// <summary>
        /// Unlike the character variant, no bone-data check runs here, so with allowP3D a .p3d that
        /// is really a character is accepted as an object; OpenBrowseForP3DObject is the variant
        /// that rejects those.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForAnyObjectFile(string initialDir, bool allowP3D, ref string filePath)
        {
            string filter;

            if (allowP3D == true)
                filter = @"object files (*.object;*.compiledobject;*.p3d)|*.object;*.compiledobject;*.p3d";
            else
                filter = @"object files (*.object;*.compiledobject)|*.object;*.compiledobject";

            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Object File", filter);
        }
        #endregion

        #region Billboard
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForBillboardFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Billboard File", @"billboard files (*.compiledbillboard)|*.compiledbillboard");
        }
        #endregion

        #region Asset
        /// <summary>
        /// Accepts asset packages plus the three compiled formats in one filter so any of them can
        /// be loaded from a single dialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForAssetFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Asset File", @"asset files (*.assets;*.compiledenvironment;*.compiledobject;*.compiledcharacter)|*.assets;*.compiledenvironment;*.compiledobject;*.compiledcharacter");
        }

        /// <summary>
        /// Same as OpenBrowseForAssetFile with *.pbo and *.p3d added to the accepted patterns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForVBSWAssetFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Asset File", @"asset files (*.pbo;*.p3d;*.assets;*.compiledenvironment;*.compiledobject;*.compiledcharacter)|*.pbo;*.p3d;*.assets;*.compiledenvironment;*.compiledobject;*.compiledcharacter");
        }
        #endregion

        #region Pak
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForPackFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Pak File", @"pak files (*.pak)|*.pak");
        }
        #endregion

        #region Geometry
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForGeometryFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Geometry File", @"geometry files (*.geom)|*.geom");
        }
        #endregion

        #region Animation
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForAnimationFile(string initialDir, ref string filePath)
        {
            // One filter entry with two patterns, so .anim and .rtm files are listed together
            // rather than as separate choices in the type drop-down.
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Animation File", @"animation files (*.anim;*.rtm)|*.anim;*.rtm");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForAnimationFiles(string initialDir, out IEnumerable<string> filePaths)
        {
            return FileBrowser.OpenBrowseForFiles(initialDir, out filePaths, "Open Animation File", @"animation files (*.anim;*.rtm)|*.anim;*.rtm");
        }
        #endregion

        #region Layout
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForLayoutFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Layout File", @"layout files (*.layout)|*.layout");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForLayoutFiles(string initialDir, out IEnumerable<string> filePaths)
        {
            return FileBrowser.OpenBrowseForFiles(initialDir, out filePaths, "Open Layout File", @"layout files (*.layout)|*.layout");
        }
        #endregion

        #region HUD
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForHUDFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open HUD File", @"hud files (*.hud)|*.hud");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForHUDFiles(string initialDir, out IEnumerable<string> filePaths)
        {
            return FileBrowser.OpenBrowseForFiles(initialDir, out filePaths, "Open HUD File", @"hud files (*.hud)|*.hud");
        }
        #endregion

        #region Loading Screen
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForLoadingScreenFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Loading Screen File", @"loading screen files (*.ls)|*.ls");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForLoadingScreenFiles(string initialDir, out IEnumerable<string> filePaths)
        {
            return FileBrowser.OpenBrowseForFiles(initialDir, out filePaths, "Open Loading Screen File", @"loading screen files (*.ls)|*.ls");
        }
        #endregion

        #region Learning Journey
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForLearningJourneyFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Learning Journey File", @"learning journey files (*.journey)|*.journey");
        }
        #endregion

        #region Model
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForModelFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Model File", @"model files (*.model)|*.model");
        }
        #endregion

        #region Material
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForMaterialFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Material File", @"material files (*.mtrl)|*.mtrl");
        }
        #endregion

        #region Scene
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForSceneFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Scene File", @"scene files (*.scene)|*.scene");
        }
        #endregion

        #region Thumbnail
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForThumbnailFile(string initialDir, ref string filePath)
        {
            // Accepts only .bmp, .jpg and .png for thumbnails; the DDS thumbnail variant below
            // covers the .dds case.
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Thumbnail File", @"image files (*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.png");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForDDSFile(string initialDir, ref string filePath)
        {
            // Same filter as OpenBrowseForDDSThumbnailFile; the two differ only in the dialog
            // title.
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Image File", @"image files (*.dds)|*.dds");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForDDSThumbnailFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Thumbnail File", @"image files (*.dds)|*.dds");
        }
        #endregion

        #region Image
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForImageFile(string initialDir, ref string filePath)
        {
            // The description text lists eight patterns while the matching part after the bar
            // lists nine, adding *.pac; the dialog filters by the part after the bar, so .pac
            // files are shown too.
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open Image File", @"image files (*.bmp;*.jpg;*.png;*.dds;*.gif;*.tif;*.paa;*.ico)|*.bmp;*.jpg;*.png;*.dds;*.gif;*.tif;*.paa;*.pac;*.ico");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForMultipleImageFiles(string initialDir, out IEnumerable<string> pathNames)
        {
            // Same image filter as the single-file variant; pathNames is null on cancel.
            return FileBrowser.OpenBrowseForFiles(initialDir, out pathNames, "Open Image File", @"image files (*.bmp;*.jpg;*.png;*.dds;*.gif;*.tif;*.paa;*.ico)|*.bmp;*.jpg;*.png;*.dds;*.gif;*.tif;*.paa;*.pac;*.ico");
        }
        #endregion

        #region Flash
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForFlashFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Select Flash File", @"flash files (*.swf)|*.swf");
        }
        #endregion

        #region Sound
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForSoundFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Select Sound File", @"sound files (*.ogg)|*.ogg");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForSoundFiles(string initialDir, out IEnumerable<string> filePaths)
        {
            return FileBrowser.OpenBrowseForFiles(initialDir, out filePaths, "Select Sound File", @"sound files (*.ogg)|*.ogg");
        }
        #endregion

        #region Video
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForVideoFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Select Video File", @"video files (*.avi;*.flv;*.mpg;*.mp4;*.wmv)|*.avi;*.flv;*.mpg;*.mp4;*.wmv");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForVideoFiles(string initialDir, out IEnumerable<string> filePaths)
        {
            return FileBrowser.OpenBrowseForFiles(initialDir, out filePaths, "Select Video File", @"video files (*.avi;*.flv;*.mpg;*.mp4;*.wmv)|*.avi;*.flv;*.mpg;*.mp4;*.wmv");
        }
        #endregion

        #region VertexAnimation
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForVertexAnimationFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Select Vertex Animation File", @"vertex animation files (*.vertanim)|*.vertanim");
        }
        #endregion

        #region CSV
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForCSVFile(string initialDir, ref string filePath)
        {
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Select CSV File", @"comma separated values files (*.csv)|*.csv");
        }
        #endregion

        #region BombSquad
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForAssetFiles(string initialDir, out IEnumerable<string> pathNames)
        {
            // Multi-select counterpart of OpenBrowseForAssetFile with the identical filter string.
            return FileBrowser.OpenBrowseForFiles(initialDir, out pathNames, "Select Asset File(s)", @"asset files (*.assets;*.compiledenvironment;*.compiledobject;*.compiledcharacter)|*.assets;*.compiledenvironment;*.compiledobject;*.compiledcharacter");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForVBSWAssetFiles(string initialDir, out IEnumerable<string> pathNames)
        {
            // Multi-select counterpart of OpenBrowseForVBSWAssetFile, again adding *.pbo and
            // *.p3d.
            return FileBrowser.OpenBrowseForFiles(initialDir, out pathNames, "Select Asset File(s)", @"asset files (*.pbo;*.p3d;*.assets;*.compiledenvironment;*.compiledobject;*.compiledcharacter)|*.pbo;*.p3d;*.assets;*.compiledenvironment;*.compiledobject;*.compiledcharacter");
        }
        #endregion
        #endregion Open

        #region Save
        #region Resource Package
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveBrowseForResourcePackageIndexFile(string initialDir, ref string filePath)
        {
            // Save wrappers follow the same contract as the open ones: false on cancel with
            // filePath unchanged, true with the chosen path otherwise.
            return FileBrowser.SaveBrowseForFile(initialDir, ref filePath, "Save Resource Package Index File", @"resource package index files (*.resindex)|*.resindex");
        }
        #endregion

        #region Environment
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveBrowseForEnvironmentFile(string initialDir, ref string filePath)
        {
            return FileBrowser.SaveBrowseForFile(initialDir, ref filePath, "Save Environment File", @"environment files (*.environment)|*.environment");
        }
        #endregion

        #region wrp File
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForWRPFile(string initialDir, ref string filePath)
        {
            // An open dialog, despite being grouped among the save methods; it forwards to the
            // single-file open helper.
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open wrp File", @"wrp files (*.wrp)|*.wrp");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForTerrainConfigFile(string initialDir, ref string filePath)
        {
            // Offers the same two patterns, *.cpp and *.bin, that OpenBrowseForAnyEnvironmentFile
            // adds when allowTerrains is true.
            return FileBrowser.OpenBrowseForFile(initialDir, ref filePath, "Open config File", @"config files (*.cpp;*.bin)|*.cpp;*.bin");
        }
        #endregion

        #region Compiled Environment
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveBrowseForCompiledEnvironmentFile(string initialDir, ref string filePath)
        {
            return FileBrowser.SaveBrowseForFile(initialDir, ref filePath, "Save Compiled Environment File", @"compiled environment files (*.compiledenvironment)|*.compiledenvironment");
        }
        #endregion

        #region Compiled Character
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveBrowseForCompiledCharacterFile(string initialDir, ref string filePath)
        {
            return FileBrowser.SaveBrowseForFile(initialDir, ref filePath, "Save Compiled Character File", @"compiled character files (*.compiledcharacter)|*.compiledcharacter");
        }
        #endregion

        #region Character
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveBrowseForCharacterFile(string initialDir, ref string filePath)
        {
            return FileBrowser.SaveBrowseForFile(initialDir, ref filePath, "Save Character File", @"character files (*.character)|*.character");
        }
        #endregion

        #region Billboard
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveBrowseForBillboardFile(string initialDir, ref string filePath)
        {
            return FileBrowser.SaveBrowseForFile(initialDir, ref filePath, "Save Billboard File", @"billboard files (*.compiledbillboard)|*.compiledbillboard");
        }
        #endregion

        #region Geometry
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveBrowseForGeometryFile(string initialDir, ref string filePath)
        {
            // With a single filter entry, the save dialog's default extension handling can only
            // ever apply the .geom pattern.
            return FileBrowser.SaveBrowseForFile(initialDir, ref filePath, "Save Geometry File", @"geometry files (*.geom)|*.geom");
        }
        #endregion

        #region Layout
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveBrowseForLayoutFile(string initialDir, ref string filePath)
        {
            return FileBrowser.SaveBrowseForFile(initialDir, ref filePath, "Save Layout File", @"layout files (*.layout)|*.layout");
        }
        #endregion

        #region HUD
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveBrowseForHUDFile(string initialDir, ref string filePath)
        {
            return FileBrowser.SaveBrowseForFile(initialDir, ref filePath, "Save HUD File", @"hud files (*.hud)|*.hud");
        }
        #endregion

        #region Loading Screen
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveBrowseForLoadingScreenFile(string initialDir, ref string filePath)
        {
            return FileBrowser.SaveBrowseForFile(initialDir, ref filePath, "Save Laoding Screen File", @"loading screen files (*.ls)|*.ls");
        }
        #endregion

        #region Object
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveBrowseForObjectFile(string initialDir, ref string filePath)
        {
            return FileBrowser.SaveBrowseForFile(initialDir, ref filePath, "Save Object File", @"object files (*.object)|*.object");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveBrowseForCompiledObjectFile(string initialDir, ref string filePath)
        {
            return FileBrowser.SaveBrowseForFile(initialDir, ref filePath, "Save Compiled Object File", @"compiled object files (*.compiledobject)|*.compiledobject");
        }
        #endregion

        #region CSV
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveBrowseForCSVFile(string initialDir, ref string filePath)
        {
            return FileBrowser.SaveBrowseForFile(initialDir, ref filePath, "Save CSV File", @"comma separated values files (*.csv)|*.csv");
        }
        #endregion

        #region Asset
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveBrowseForAssetPackageFile(string initialDir, ref string filePath)
        {
            // Saves only .assets packages, whereas the asset open dialogs also accept compiled
            // environment, object and character files.
            return FileBrowser.SaveBrowseForFile(initialDir, ref filePath, "Save Asset package File", @"asset package files (*.assets)|*.assets");
        }
        #endregion

        #region LearningJourney
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveBrowseForLearningJourneyFile(string initialDir, ref string filePath)
        {
            return FileBrowser.SaveBrowseForFile(initialDir, ref filePath, "Save Learning Journey File", @"learning journey files (*.journey)|*.journey");
        }
        #endregion
        
        #region Pak
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveBrowseForPackFile(string initialDir, ref string filePath)
        {
            // Counterpart of OpenBrowseForPackFile; both use the *.pak pattern even though the
            // visible descriptions differ.
            return FileBrowser.SaveBrowseForFile(initialDir, ref filePath, "Save Pack File", @"pack files (*.pak)|*.pak");
        }
        #endregion
        #endregion

        #region Find
        /// <summary>
        /// Builds its own dialog instead of using the shared helper so that it can inspect the
        /// chosen file before accepting it: a .p3d with bone data is a character and is refused,
        /// and the dialog is shown again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForP3DObject(string initialDir, ref string filePath)
        {
            // The dialog is disposed when the using block exits, including the early returns
            // inside it.
            using (OpenFileDialog m = new OpenFileDialog())
            {
                m.Title = "Find p3d object";

                // An empty string leaves InitialDirectory at the dialog's default; any other
                // value, including one that does not exist, is handed to the dialog as is.
                if (initialDir != "")
                    m.InitialDirectory = initialDir;
                m.Filter = "p3d files (*.p3d)|*.p3d";
                DialogResult res = m.ShowDialog();

                // Only Cancel counts as a refusal; any other dialog result is treated as a
                // selection.
                if (res == DialogResult.Cancel)
                {
                    // The working directory is reset on the cancel path as well as on success, so
                    // relative paths resolve against the startup folder whichever way the dialog
                    // closes.
                    Directory.SetCurrentDirectory(Application.StartupPath);
                    return false;
                }

                // A file with bone data is a character. The user sees a message and is then
                // offered the dialog again.
                if (P3DHelper.CheckForBoneData(m.FileName) == true)
                {
                    MessageBox.Show("This is a p3d character, not an object", "Wrong p3d type");
                    // Re-prompting works by recursion: each rejected pick adds a stack frame and
                    // keeps the current dialog undisposed until the inner call returns, and the
                    // inner call's result, including a later cancel, becomes this call's result.
                    return FileBrowser.OpenBrowseForP3DObject(initialDir, ref filePath);
                }
                // Written only after the bone-data check passes, so a rejected character path
                // never reaches the caller.
                filePath = m.FileName;
            }
            Directory.SetCurrentDirectory(Application.StartupPath);
            return true;
        }

        /// <summary>
        /// Mirror image of OpenBrowseForP3DObject: here a .p3d without bone data is refused as an
        /// object and the dialog is reopened through recursion until the user picks a character or
        /// cancels.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OpenBrowseForP3DCharacter(string initialDir, ref string filePath)
        {
            // Declared outside the using block but only read inside it.
            DialogResult res;
            using (OpenFileDialog m = new OpenFileDialog())
            {
                m.Title = "Find p3d character";

                if (initialDir != "")
                    m.InitialDirectory = initialDir;
                m.Filter = "p3d files (*.p3d)|*.p3d";
                res = m.ShowDialog();

                if (res == DialogResult.Cancel)
                {
                    Directory.SetCurrentDirectory(Application.StartupPath);
                    return false;
                }

                // CheckForBoneData returning false marks the file as an object, the reverse of the
                // test in OpenBrowseForP3DObject.
                if (P3DHelper.CheckForBoneData(m.FileName) == false)
                {
                    MessageBox.Show("This is a p3d object, not a character", "Wrong p3d type");
                    // As in the object variant, the recursive call's return value, true on a later
                    // valid pick or false on cancel, is passed straight back and filePath is set
                    // only by that inner call.
                    return FileBrowser.OpenBrowseForP3DCharacter(initialDir, ref filePath);
                }
                else
                    filePath = m.FileName;
            }
            Directory.SetCurrentDirectory(Application.StartupPath);
            return true;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Shared single-file open path used by most public wrappers. It sets title, optional start
        /// folder and filter, shows the dialog modally, and copies FileName into filePath only when
        /// the result is not Cancel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool OpenBrowseForFile(string initialDir, ref string filePath, string dialogTitle, string filter)
        {
            using (OpenFileDialog m = new OpenFileDialog())
            {
                // Set on every call because each wrapper passes its own title and filter, and a
                // new dialog is built each time.
                m.Title = dialogTitle;
                if (initialDir != "")
                    m.InitialDirectory = initialDir;
                m.Filter = filter;
                DialogResult res = m.ShowDialog();

                // Returning here leaves filePath at whatever the caller passed in.
                if (res == DialogResult.Cancel)
                {
                    Directory.SetCurrentDirectory(Application.StartupPath);
                    return false;
                }

                // Copied inside the using block, before the dialog is disposed.
                filePath = m.FileName;
            }
            // File dialogs can move the process working directory to the folder the user browsed,
            // so it is set back to the startup folder after each successful pick.
            Directory.SetCurrentDirectory(Application.StartupPath);
            return true;
        }

        /// <summary>
        /// Multi-select version of the open helper. On success pathNames receives the dialog's
        /// FileNames array, holding one full path per selected file; on cancel it is set to null,
        /// since an out parameter must be assigned on every return path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool OpenBrowseForFiles(string initialDir, out IEnumerable<string> pathNames, string dialogTitle, string filter)
        {
            // Disposal is done in the finally block rather than a using statement, which has the
            // same effect: the dialog is released on both the cancel return and the success path.
            OpenFileDialog m = new OpenFileDialog();
            try
            {
                m.Title = dialogTitle;
                if (initialDir != "")
                    m.InitialDirectory = initialDir;
                m.Filter = filter;
                // Without this the dialog would let the user pick just one file and FileNames
                // would hold a single entry.
                m.Multiselect = true;
                DialogResult res = m.ShowDialog();

                if (res == DialogResult.Cancel)
                {
                    Directory.SetCurrentDirectory(Application.StartupPath);
                    // Assigned before the return because the compiler requires out parameters to
                    // be set on every exit path.
                    pathNames = null;
                    return false;
                }

                // FileNames is read before the finally block disposes the dialog.
                pathNames = m.FileNames;
            }
            finally { m.Dispose(); }
            // Runs after the finally block, so the working directory is reset only after the
            // dialog has been disposed.
            Directory.SetCurrentDirectory(Application.StartupPath);
            return true;
        }

        /// <summary>
        /// Save counterpart of OpenBrowseForFile with the same contract. Overwrite confirmation and
        /// adding the filter's extension are left to the SaveFileDialog defaults, since neither is
        /// set here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool SaveBrowseForFile(string initialDir, ref string filePath, string dialogTitle, string filter)
        {
            // A SaveFileDialog lets the user type a name for a file that does not exist yet,
            // unlike the open helpers.
            using (SaveFileDialog m = new SaveFileDialog())
            {
                m.Title = dialogTitle;
                if (initialDir != "")
                    m.InitialDirectory = initialDir;
                m.Filter = filter;
                // Shown modally, so the calling thread stays blocked here until the user confirms
                // or cancels.
                DialogResult res = m.ShowDialog();

                if (res == DialogResult.Cancel)
                {
                    Directory.SetCurrentDirectory(Application.StartupPath);
                    return false;
                }

                // The path is passed back only; no file is created or opened here, and writing to
                // it is left to the caller.
                filePath = m.FileName;
            }
            Directory.SetCurrentDirectory(Application.StartupPath);
            return true;
        }

        /// <summary>
        /// Folder-pick helper behind the public OpenBrowseForDirectory. It shows a
        /// FolderBrowserDialog with the given description and copies SelectedPath into folderPath
        /// when the result is not Cancel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool OpenBrowseForDirectory(string initialDir, ref string folderPath, string description, string filter)
        {
            using (FolderBrowserDialog m = new FolderBrowserDialog())
            {
                // Hiding the new-folder button means the user can only choose among folders that
                // already exist.
                m.ShowNewFolderButton = false;
                // A folder browser has no title property like the file dialogs, so the text passed
                // as the title is shown as its description instead.
                m.Description = description;
                DialogResult res = m.ShowDialog();

                if (res == DialogResult.Cancel)
                {
                    Directory.SetCurrentDirectory(Application.StartupPath);
                    return false;
                }

                // On cancel folderPath keeps the caller's value, matching the file helpers.
                folderPath = m.SelectedPath;
            }
            // Reset for consistency with the other helpers, so every dialog in the class leaves
            // the working directory at the startup folder.
            Directory.SetCurrentDirectory(Application.StartupPath);
            return true;
        }
        #endregion
    }
    #endregion
}
