/*
 * Exports a journey's dependent files for one target platform. Export first adds platform-specific
 * extras to the caller's file list and then hands off to a single per-platform routine. Each
 * routine creates the output folder and sorts the files into videos, Flash files and pack entries;
 * files outside the startup folder are staged into a user folder before packing. It then validates
 * textures, builds a pack file and copies fixed support files beside it. The iOS routine also
 * converts textures to PVR in a batch before packing and reports size totals, while the internet
 * routines zip their packfiles folder through CreateZipFile and WriteToZip.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Dratavex.Utils;
using Dratavex.IO;
using Dratavex.Progress;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace JalleNix
{
    /// <summary>
    /// Holds no instance state; besides the three size thresholds, data shared between calls lives
    /// in the startup folder, the current journey's config settings, the persisted
    /// LastExportQualityLevel setting and the main form's error report.
    /// </summary>
    public static class JourneyExporter
    {
        /// <summary>
        /// Journey size in MB above which the iOS export warns only about long loading; it is
        /// tested last, after both higher thresholds have failed to match.
        /// </summary>
        private const float slowLoadWarningThreshold = 50.0f;
        /// <summary>
        /// MB limit for the warning aimed at 256 MB-RAM devices; it applies when the total is above
        /// this value but not above the 170 MB limit, e.g. a 100 MB export.
        /// </summary>
        private const float potenialLoadFailureOn256iOSDeviceWarningThreshold = 85.0f;
        /// <summary>
        /// Highest MB limit and the first one tested; an export above it gets only the 512 MB-RAM
        /// device warning and none of the lower ones.
        /// </summary>
        private const float potenialLoadFailureOn512iOSDeviceWarningThreshold = 170.0f;

        /// <summary>
        /// Export dispatches on this value; Playstation2 has no case there and so reaches the
        /// branch that throws ApplicationException.
        /// </summary>
        public enum Platform
        {
            Standalone,
            iPhone,
            Internet_Shockwave,
            Internet_JavaApplet,
            Internet_JavaWebStart,
            Playstation2
        }

        /// <summary>
        /// Adds platform extras to dependantFiles and dispatches. For every platform except iPhone
        /// it appends all model textures and every top-level file in the startup folder's
        /// Shaders\DX directory, so the caller's list grows in place and calling again with the
        /// same list adds those entries a second time. Directory.GetFiles throws if that shader
        /// folder is missing. journeyName only names the iOS pack; isScormNodePresent and
        /// logicDatabase only reach the Shockwave and Java routines.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Export(string journeyName, string directory, Platform platform, List<string> dependantFiles, List<string> modelTextureFiles, Dictionary<string, string> fileAliases, bool isScormNodePresent, LogicDatabase logicDatabase)
        {
            // The list is left alone here because IPhoneExport receives the model textures as a
            // separate list, converts them to PVR itself and adds the GL shaders instead.
            if ( platform == Platform.iPhone)
            {
                //iPhone copies and converts paa textures itself
            }
            else
            {
                foreach (string modelTextureFile in modelTextureFiles)
                {
                    dependantFiles.Add(modelTextureFile);
                }
				// Only files directly in the DX folder are taken; subfolders are not searched.
				string[] shaderFiles = Directory.GetFiles(Path.Combine(System.Windows.Forms.Application.StartupPath, "Shaders", "DX"));
                foreach ( string shader in shaderFiles )
                    dependantFiles.Add(shader);
            }

            switch (platform)
            {	
                case Platform.Standalone:
                    StandaloneExport(directory, dependantFiles, fileAliases);
                    break;

                case Platform.iPhone:
                    IPhoneExport(journeyName, directory, dependantFiles, modelTextureFiles, fileAliases);
                    break;

                case Platform.Internet_Shockwave:
                    InternetExportShockwave(directory, dependantFiles, fileAliases, isScormNodePresent, logicDatabase);
                    break;

                case Platform.Internet_JavaApplet:
                    InternetExportJavaApplet(directory, dependantFiles, fileAliases, isScormNodePresent, logicDatabase);
                    break;

                case Platform.Internet_JavaWebStart:
                    InternetExportJavaWebStart(directory, dependantFiles, fileAliases, isScormNodePresent, logicDatabase);
                    break;			

                default:
                    throw new ApplicationException("Unrecognised platform type");
            }
        }

        /// <summary>
        /// Builds pakfiles\export.pak under directory and places the player executable, videos and
        /// Flash files next to it. Exceptions are not caught here and propagate to Export's caller,
        /// but the finally block ends the progress task on every exit, including the early return
        /// below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void StandaloneExport(string directory, List<string> dependantFiles, Dictionary<string, string> fileAliases)
        {
            // The progress budget is the file count plus one; the video and Flash loops each step
            // once per copied file, and Build receives the same report.
            IProgressReport progressReport = ProgressTask.Start("Exporting (standalone)...", dependantFiles.Count + 1);

            try
            {
                try
                {
                    // An empty or invalid path makes CreateDirectory throw, which is reported in a
                    // message box and ends the export before the last-character check below could
                    // index an empty string.
                    Directory.CreateDirectory(directory);
                }
                catch (Exception)
                {
                    MessageBox.Show(string.Format("Export failed, unable to export to directory at \"{0}\"", directory), "Export Error");
                    return;
                }

                // Guarantees a trailing separator so later names can be appended by plain
                // concatenation, e.g. D:\out becomes D:\out\ while D:\out\ is left as it is.
                if (directory[directory.Length - 1] != '\\' && directory[directory.Length - 1] != '/')
                    directory += Path.DirectorySeparatorChar;


                List<string> videoPaths = new List<string>();
                List<string> flashPaths = new List<string>();
                // Staging folder for files outside the startup folder; the pack builder is rooted
                // at the lowercased startup path, so such files are copied here before being
                // added.
                string userDir = Path.Combine(System.Windows.Forms.Application.StartupPath, "VBS2", "userDir") + Path.DirectorySeparatorChar;

                // Copy all non - video & flash files to the temp dir so PreLoadTextureToMemory can access them
                PackFileBuilder packFileBuilder = new PackFileBuilder(System.Windows.Forms.Application.StartupPath.ToLower());
                foreach (string pathAndFilename in dependantFiles)
                {
                    // Strips the lowercased startup prefix to test the top folder name, e.g.
                    // C:\App\Videos\Intro.wmv with startup C:\App becomes videos\intro.wmv and
                    // goes to the video list; a path outside the startup folder keeps its full
                    // text and so normally fails both prefix tests.
                    string filename = pathAndFilename.ToLower().Replace(System.Windows.Forms.Application.StartupPath.ToLower() + Path.DirectorySeparatorChar, "");

                    // The tests run in order: the video and Flash prefixes win over an alias, and
                    // an alias wins over the startup-folder test; the alias lookup uses the path
                    // in its original case.
                    if (filename.StartsWith("videos", true, null))
                        videoPaths.Add(pathAndFilename);
                    else if (filename.StartsWith("flash", true, null))
                        flashPaths.Add(pathAndFilename);
                    else if (fileAliases.ContainsKey(pathAndFilename))
                        packFileBuilder.AddFile(pathAndFilename, fileAliases[pathAndFilename]);
                    else if (pathAndFilename.Contains(System.Windows.Forms.Application.StartupPath))
                    {
                        // Contains is case-sensitive, unlike the lowercased prefix tests above, so
                        // a path whose startup part differs only in case falls through to the
                        // staging branch.
                        packFileBuilder.AddFile(pathAndFilename);
                    }
                    else
                    {
                        if (!Directory.Exists(userDir))
                            Directory.CreateDirectory(userDir);
                        // Only the file name is kept, so two sources with the same name in
                        // different folders map to one staged file and the one copied first is
                        // what gets packed.
                        string destPathName = userDir + Path.GetFileName(pathAndFilename);

                        // No point copying generated server files, just re-write them
                        if (!File.Exists(destPathName))
                            File.Copy(pathAndFilename, destPathName);

                        packFileBuilder.AddFile(destPathName);
                    }
                }

                // config.cfg from the startup folder is always packed, added after all dependant
                // files.
                string configSourcePath = Path.Combine(System.Windows.Forms.Application.StartupPath, "config.cfg");
                packFileBuilder.AddFile(configSourcePath);

                string packfilesPath = directory + "pakfiles";
                Directory.CreateDirectory(packfilesPath);

                if (packfilesPath[packfilesPath.Length - 1] != '\\' && packfilesPath[packfilesPath.Length - 1] != '/')
                    packfilesPath += Path.DirectorySeparatorChar;

                // Validation runs over the builder's full list, staged copies and config included,
                // before the pack is written.
                TextureValidator.ValidateTextureFiles(packFileBuilder.FilePathNames);
                // Build reads every staged file, so the cleanup of userDir below must stay after
                // this call.
                packFileBuilder.Build(progressReport, packfilesPath + "export.pak", false);

                // Staged copies are deleted once the pack exists; only files directly in userDir
                // are removed, and of all the exports only this standalone one does it.
                if (Directory.Exists(userDir))
                {
                    string[] userDirFiles = Directory.GetFiles(userDir);
                    foreach (string userDirFile in userDirFiles)
                    {
                        File.Delete(userDirFile);
                    }
                }

                // Copy exe across
                string sourcePlayerPathName = Path.Combine(System.Windows.Forms.Application.StartupPath, "AuthoringToolData", "Binaries", "ThinkingWorldsPlayer.exe");
                string targetPlayerPathName = Path.Combine(directory, "ThinkingWorldsPlayer.exe");
                // Overwrite is true, so exporting again to the same folder replaces the previous
                // executable.
                File.Copy(sourcePlayerPathName, targetPlayerPathName, true);

                // Videos are copied seperately as they can be a big hit on memory

                Directory.CreateDirectory(directory + "videos");
                foreach (string videoPath in videoPaths)
                {
                    string appStart = (System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar).ToLower();
                    string vidName = videoPath.ToLower();
                    // The destination mirrors the lowercased relative path, e.g.
                    // C:\App\Videos\Sub\A.wmv becomes directory + videos\sub\a.wmv.
                    string destination = directory + vidName.Replace(appStart, "");
                    string destinationDir = Path.GetDirectoryName(destination);

                    // File.Copy does not create folders, so each video's own subfolder is created
                    // first.
                    Directory.CreateDirectory(destinationDir);
                    File.Copy(videoPath, destination, true);
                    progressReport.Step();
                }

                // The flash folder is created even when no Flash files were found, as the videos
                // folder is above.
                Directory.CreateDirectory(directory + "flash");
                foreach (string flashPath in flashPaths)
                {
                    string appStart = (System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar).ToLower();
                    string flashName = flashPath.ToLower();
                    string destination = directory + flashName.Replace(appStart, "");
                    string destinationDir = Path.GetDirectoryName(destination);

                    Directory.CreateDirectory(destinationDir);
                    File.Copy(flashPath, destination, true);
                    progressReport.Step();
                }
            }
            finally
            {
                progressReport.End();
            }
        }

        /// <summary>
        /// Builds directory + journeyName.pak with every texture packed as PVR and then reports
        /// size totals. Any video or Flash file aborts the export. A texture is reconverted when
        /// its PVR is older than the source, or when the quality level (the journey's
        /// LodAttenuation) differs from the level saved by the last completed iOS export; a change
        /// of level therefore reconverts everything.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void IPhoneExport(string journeyName, string directory, List<string> dependantFiles, List<string> modelTextures, Dictionary<string, string> fileAliases)
        {
            // GL shaders are added here, because Export skipped the DX ones for this platform, and
            // they count toward the progress total below.
            string[] shaderFiles = Directory.GetFiles(Path.Combine(System.Windows.Forms.Application.StartupPath, "Shaders", "GL"));
            foreach (string shader in shaderFiles)
                dependantFiles.Add(shader);

            // Cast to uint so it can be compared with the saved LastExportQualityLevel and handed
            // to the conversion jobs.
            uint textureDownscale = (uint)MainForm.CurrentJourneyFile.ConfigSettings.LodAttenuation;

            // Two steps per file plus one, e.g. 10 dependant files (shaders included) and 5 model
            // textures give (10 + 5) * 2 + 1 = 31.
            int progressReportSteps = ((dependantFiles.Count + modelTextures.Count) * 2) + 1;

            IProgressReport progressReport = ProgressTask.Start("Exporting (iOS)...", progressReportSteps);

            try
            {
                try
                {
                    Directory.CreateDirectory(directory);
                }
                catch (Exception)
                {
                    MessageBox.Show(string.Format("Export failed, unable to export to directory at \"{0}\"", directory), "Export Error");
                    return;
                }

                if (directory[directory.Length - 1] != '\\' && directory[directory.Length - 1] != '/')
                    directory += Path.DirectorySeparatorChar;

                // convert any DDS files to PVR files in a batch process
                List<IBatchJob> batchJobs = new List<IBatchJob>();

                // Per-category counters and byte sums; sizes accumulate as float byte totals and
                // are scaled to MB only after the pack is built.
                int convertTextureCounter = 0;
                int textureCounter = 0;
                float textureBytes = 0f;
                float totalBytes = 0f;

                int modelCounter = 0;
                float modelBytes = 0;

                int animationCounter = 0;
                float animationBytes = 0;

                int soundCounter = 0;
                float soundBytes = 0;

                PackFileBuilder packFileBuilder = new PackFileBuilder(System.Windows.Forms.Application.StartupPath.ToLower());

                // Becomes true at the first queued DDS conversion and stays true for the rest of
                // the loop below.
                bool conversionNeeded = false;

                progressReport.UpdateStatus("Building pack file export list");
                foreach (string pathAndFilename in dependantFiles)
                {
                    string filename = pathAndFilename.ToLower().Replace(System.Windows.Forms.Application.StartupPath.ToLower() + Path.DirectorySeparatorChar, "");

                    // Video or Flash content stops the whole export; the return still passes
                    // through the finally block at the end of the method.
                    if (filename.StartsWith("videos", true, null))
                    {
                        MainForm.ErrorReport.AddError("Unable to export Journey", "iPhone/ iPad exports cannot display video files");

                        progressReport.End();

                        // Display any errors
                        MainForm.ErrorReport.ShowIfNotEmpty();
                        return;
                    }

                    if (filename.StartsWith("flash", true, null))
                    {
                        MainForm.ErrorReport.AddError("Unable to export Journey", "iPhone/ iPad exports cannot display Flash files");

                        progressReport.End();

                        // Display any errors
                        MainForm.ErrorReport.ShowIfNotEmpty();
                        return;
                    }

                    string fileExtension = Path.GetExtension(pathAndFilename);
                    fileExtension = fileExtension.ToLower();

                    // DDS sources are never packed themselves: their PVR path is added instead,
                    // and that file is produced by the batch run before the pack is built.
                    if (fileExtension == ".dds")
                    {
                        // get the target PVR filename
                        string targetPathName = Path.ChangeExtension(pathAndFilename, ".pvr");

                        // check to see if we need to add the conversion (or re-do an existing conversion)...
                        if (File.GetLastWriteTime(targetPathName) < File.GetLastWriteTime(pathAndFilename) ||
							textureDownscale != Properties.Settings.Default.LastExportQualityLevel)
                        {
                            // File.GetLastWriteTime returns an early default time for a missing
                            // file, so a PVR that does not exist yet always counts as stale and
                            // gets queued.
                            batchJobs.Add(new DDSToPVRJob(pathAndFilename, targetPathName, textureDownscale, 0));
                            conversionNeeded = true;

                            // Check that the texture has valid powers of two dimensions
                            try
                            {
                                // The dimension check only warns; a texture of 300x200 is still
                                // converted and packed, and a header that can't be read is
                                // silently skipped.
                                Dratavex.Textures.TextureInfo textureInfo = Dratavex.Textures.TextureLoader.LoadTextureInfo(pathAndFilename);

                                if (!(Dratavex.Maths.MathsHelper.IsPowerOfTwo(textureInfo.Width) && Dratavex.Maths.MathsHelper.IsPowerOfTwo(textureInfo.Height)))
                                {
                                    string message = string.Format("Texture at '{0}' has invalid dimensions of {1}x{2}.  Texture dimensions must be 2^n, for example 32x32, 128x128, 512x256, etc.  This texture will appear corrupted on iOS.", pathAndFilename, textureInfo.Width, textureInfo.Height);
                                    MainForm.ErrorReport.AddWarning("Invalid texture dimensions", message);
                                }
                            }
                            catch (Exception)
                            {
                                // Ignore, logging already produced during export so leave this graceful failure to be rectified later
                            }
                        }
                        else
                        {
                            // The PVR is up to date, so its size is counted now, since no job will
                            // report it later.
                            FileInfo textureSize = new FileInfo(targetPathName);
                            totalBytes += (ulong)textureSize.Length;
                            textureBytes += (ulong)textureSize.Length;
                        }

                        packFileBuilder.AddFile(targetPathName);

                        convertTextureCounter++;
                        textureCounter++;
                    }
                    else if (fileExtension == ".paa")
                    {
                        // A .paa file here only triggers a message box and is then skipped,
                        // neither packed nor counted.
                        MessageBox.Show("paa files shouldn't be in this list!!!", "Oops!");
                    }
                    else
                    {
                        FileInfo fileSize = new FileInfo(pathAndFilename);

                        // The extension decides the summary category; files of any other type,
                        // such as .ogg, still count toward totalBytes.
                        if (fileExtension == ".p3d" || fileExtension == ".model" || fileExtension == ".geom")
                        {
                            modelCounter++;
                            modelBytes += (ulong)fileSize.Length;
                        }
                        else if (fileExtension == ".rtm" || fileExtension == ".anim")
                        {
                            animationCounter++;
                            animationBytes += (ulong)fileSize.Length;
                        }
                        else if (fileExtension == ".wav")
                        {
                            soundCounter++;		
                            soundBytes += (ulong)fileSize.Length;
                        }

						convertTextureCounter++;
                        totalBytes += (ulong)fileSize.Length;
                        // Aliased files keep their alias; .ogg files are never packed from their
                        // original location, even inside the startup folder, and go through
                        // userDir instead.
                        if (fileAliases.ContainsKey(pathAndFilename))
                            packFileBuilder.AddFile(pathAndFilename, fileAliases[pathAndFilename]);
                        else if (pathAndFilename.Contains(System.Windows.Forms.Application.StartupPath) && Path.GetExtension(pathAndFilename).ToLower() != ".ogg")
                        {
                            packFileBuilder.AddFile(pathAndFilename);
                        }
                        else
                        {
                            string userDir = Path.Combine(System.Windows.Forms.Application.StartupPath, "VBS2", "userDir") + Path.DirectorySeparatorChar;
                            if (!Directory.Exists(userDir))
                                Directory.CreateDirectory(userDir);
                            // The staged copy keeps only the file name, and an existing staged
                            // file of that name is not replaced.
                            string destPathName = userDir + Path.GetFileName(pathAndFilename);

                            // No point copying generarted server files, just re-write them
                            if (!File.Exists(destPathName))
                                File.Copy(pathAndFilename, destPathName);
                            packFileBuilder.AddFile(destPathName);
                        }
                    }

                    // Steps only while no DDS conversion has been queued in this loop.
                    if (!conversionNeeded)
                        progressReport.Step();
                }

                // Model textures are only queued or measured here; they are added to the pack in a
                // later loop, once the conversion results are known.
                foreach (string modelTexture in modelTextures)
                {
                    string fileExtension = Path.GetExtension(modelTexture);
                    fileExtension = fileExtension.ToLower();

                    string targetPathName = Path.ChangeExtension(modelTexture, ".pvr");

                    if (File.GetLastWriteTime(targetPathName) < File.GetLastWriteTime(modelTexture) ||
						textureDownscale != Properties.Settings.Default.LastExportQualityLevel)
                    {
                        // Extensions other than .paa, .dds and .png queue nothing, yet their PVR
                        // path is still added to the pack further down.
                        if (fileExtension == ".paa")
                        {
                            // The last argument is 10 for model-texture jobs and 0 for the
                            // dependant DDS jobs above.
                            batchJobs.Add(new PAAToPVRJob(modelTexture, targetPathName, textureDownscale, 10));
                        }
                        else if (fileExtension == ".dds")
                        {
                            batchJobs.Add(new DDSToPVRJob(modelTexture, targetPathName, textureDownscale, 10));
                        }
                        else if (fileExtension == ".png")
                        {
                            batchJobs.Add(new PNGToPVRJob(modelTexture, targetPathName, textureDownscale, 10));
                        }

                        // PAA sources are not dimension-checked; only DDS and PNG headers are
                        // read.
                        if (fileExtension == ".dds" || fileExtension == ".png")
                        {
                            // Check that the texture has valid powers of two dimensions
                            try
                            {
                                Dratavex.Textures.TextureInfo textureInfo = Dratavex.Textures.TextureLoader.LoadTextureInfo(modelTexture);

                                if (!(Dratavex.Maths.MathsHelper.IsPowerOfTwo(textureInfo.Width) && Dratavex.Maths.MathsHelper.IsPowerOfTwo(textureInfo.Height)))
                                {
                                    string message = string.Format("Texture at '{0}' has invalid dimensions of {1}x{2}.  Texture dimensions must be 2^n, for example 32x32, 128x128, 512x256, etc.  This texture will appear corrupted on iOS.", modelTexture, textureInfo.Width, textureInfo.Height);
                                    MainForm.ErrorReport.AddWarning("Invalid texture dimensions", message);
                                }
                            }
                            catch (Exception)
                            {
                                // Ignore, logging already produced during export so leave this graceful failure to be rectified later
                            }
                        }
                    }
                    else
                    {
                        // No conversion is needed, so the existing PVR's size is counted
                        // immediately.
                        FileInfo textureSize = new FileInfo(targetPathName);
                        totalBytes += (ulong)textureSize.Length;
                        textureBytes += (ulong)textureSize.Length;                        
                    }
                }					

                // do the batch processing of any dds files
                progressReport.UpdateStatus("Converting model textures to iOS format.  This may take several minutes.");
                BatchProcessor batchProcessor = new BatchProcessor();
                // Process must finish before any job status is read, and the pack refers to PVR
                // files that exist only after it.
                batchProcessor.Process(batchJobs, progressReport);
                bool conversionSucceeded = true;
                // Successful DDS and PAA jobs add their PVR size to the texture and total sums;
                // failed or unexecuted ones add an error and a log line and clear
                // conversionSucceeded.
                foreach (IBatchJob batchJob in batchJobs)
                {
                    if (batchJob is DDSToPVRJob)
                    {
                        DDSToPVRJob ddsJob = (DDSToPVRJob)batchJob;

                        if (batchJob.Status == BatchProcessor.JobStatus.Success)
                        {
                            FileInfo textureSize = new FileInfo(ddsJob.TargetPathName);
                            textureBytes += (ulong)textureSize.Length;
                            totalBytes += (ulong)textureSize.Length;
                        }
                        else if (batchJob.Status == BatchProcessor.JobStatus.Failed)
                        {
                            string error = string.Format("Failed to convert texture {0} from DDS to PVR format.", ddsJob.SourcePathName);
                            MainForm.ErrorReport.AddError("Texture conversion failed", error);
                            LogFile.Add(string.Format("Texture conversion failed: {0}", error));
                            conversionSucceeded = false;
                        }
                        else if (batchJob.Status == BatchProcessor.JobStatus.NotExecuted)
                        {
                            string error = string.Format("Failed to convert texture {0} from DDS to PVR format.", ddsJob.SourcePathName);
                            MainForm.ErrorReport.AddError("Texture conversion didn't happen", error);
                            LogFile.Add(string.Format("Texture conversion didn't happen: {0}", error));
                            conversionSucceeded = false;
                        }
                    }
                    else if (batchJob is PAAToPVRJob)
                    {
                        PAAToPVRJob paaJob = (PAAToPVRJob)batchJob;

                        if (batchJob.Status == BatchProcessor.JobStatus.Success)
                        {
                            FileInfo textureSize = new FileInfo(paaJob.TargetPathName);
                            textureBytes += (ulong)textureSize.Length;
                            totalBytes += (ulong)textureSize.Length;
                        }
                        else if (batchJob.Status == BatchProcessor.JobStatus.Failed)
                        {
                            string error = string.Format("Failed to convert texture {0} from PAA to PVR format.", paaJob.SourcePathName);
                            MainForm.ErrorReport.AddError("Texture conversion failed", error);
                            LogFile.Add(string.Format("Texture conversion failed: {0}", error));
                            conversionSucceeded = false;
                        }
                        else if (batchJob.Status == BatchProcessor.JobStatus.NotExecuted)
                        {
                            string error = string.Format("Failed to convert texture {0} from PAA to PVR format.", paaJob.SourcePathName);
                            MainForm.ErrorReport.AddError("Texture conversion didn't happen", error);
                            LogFile.Add(string.Format("Texture conversion didn't happen: {0}", error));
                            conversionSucceeded = false;
                        }
                    }
                }

                // After any conversion error no pack is built and LastExportQualityLevel is left
                // unchanged, so the next export queues the conversions again; the finally block
                // still ends progress and shows the collected errors.
                if (!conversionSucceeded)
                    return;

				// Add files to the packfile - we need to process these seperately so we can always add the PVR version
                // iOS version only
                foreach (string modelTexture in modelTextures)
                {
                    // get the target PVR filename
                    string targetPVRPathName = Path.ChangeExtension(modelTexture, ".pvr");

					if (fileAliases.ContainsKey(modelTexture))
					{
						// Path.ChangeExtension supplies the dot itself, so an alias models\a.paa
						// becomes models\a.pvr.
						packFileBuilder.AddFile(targetPVRPathName, Path.ChangeExtension(fileAliases[modelTexture], "pvr"));
					}
					else
					{
                        string userDir = Path.Combine(System.Windows.Forms.Application.StartupPath, "VBS2", "userDir") + Path.DirectorySeparatorChar;
                        
                        // If it's already within the application startup folder (i.e. model didn't have an underscore) just add
                        // Is ok to use the startupfolder to terminate the relative path, as all paths should start with the dynamic path
                        if (targetPVRPathName.Contains(System.Windows.Forms.Application.StartupPath))
                        {
                            packFileBuilder.AddFile(targetPVRPathName);
                        }
                        else
                        {
                            if (!Directory.Exists(userDir))
                                Directory.CreateDirectory(userDir);

                            // The staged PVR keeps only its file name, and an existing staged file
                            // of the same name is not replaced.
                            string destPathName = userDir + Path.GetFileName(targetPVRPathName);

                            if (!File.Exists(destPathName))
                                File.Copy(targetPVRPathName, destPathName);

                            packFileBuilder.AddFile(destPathName);
                        }
					}
                    convertTextureCounter++;
                    textureCounter++;
                }

                string configSourcePath = Path.Combine(System.Windows.Forms.Application.StartupPath, "config.cfg");
                packFileBuilder.AddFile(configSourcePath);

                progressReport.UpdateStatus("Building pak file.");

                TextureValidator.ValidateTextureFiles(packFileBuilder.FilePathNames);
                // The pack is named after the journey and sits directly in directory, e.g.
                // journeyName Harbour gives directory + Harbour.pak.
                packFileBuilder.Build(progressReport, directory + journeyName + ".pak", false);

                // Save the texture scale settings, as we use these settings to determine whether we need to convert textures or not for each
                // iOS published journey.  Saving the preferences stores the state of the last conversion which is used to decided if we need to
                // convert or not
				Properties.Settings.Default.LastExportQualityLevel = textureDownscale;

                // Multiplying by 0.00000095367432 (1/1048576) turns byte sums into the MB figures
                // printed below, e.g. 52,428,800 bytes becomes 50.00.
                textureBytes = textureBytes * 0.00000095367432f;
                totalBytes = totalBytes * 0.00000095367432f;

                animationBytes = (animationBytes * 0.00000095367432f);
                modelBytes = modelBytes * 0.00000095367432f;
                soundBytes = soundBytes * 0.00000095367432f;

                // Output summary
                StringBuilder resultsBuilder = new StringBuilder();
                resultsBuilder.AppendLine("Export was succesful.");
                resultsBuilder.AppendLine();
                resultsBuilder.AppendFormat("Total exported journey size = {0:0.00}MB", totalBytes);
                resultsBuilder.AppendLine();
                resultsBuilder.AppendFormat("Total textures size = {0:0.00}MB", textureBytes);
                resultsBuilder.AppendLine();
                resultsBuilder.AppendFormat("Total models size = {0:0.00}MB", modelBytes);
                resultsBuilder.AppendLine();
                resultsBuilder.AppendFormat("Total audio size = {0:0.00}MB", soundBytes);
                resultsBuilder.AppendLine();
                resultsBuilder.AppendFormat("Total animations size = {0:0.00}MB", animationBytes);

                // The summary is stored as info in the shared error report and displayed by
                // ShowIfNotEmpty in the finally block.
                MainForm.ErrorReport.AddInfo("Export successful", resultsBuilder.ToString());

                // Checked from highest to lowest, so only one warning is added: 200 MB gets the
                // 512 MB-RAM warning, 100 MB gets the 256 MB-RAM one, 60 MB gets the slow-load one
                // and 40 MB gets none.
                if (totalBytes > potenialLoadFailureOn512iOSDeviceWarningThreshold) 
                {
                    string errorMessage = string.Format("The exported journey size of {0:0.00}MB may lead to load failure on the iOS devices with 512 MB of RAM such as the iPhone 4 and the iPad 2.  If possible, try to reduce the exported journey size by removing unused models, audio, etc.  Prefering performance over quality can drastically reduce texture sizes.", totalBytes);
                    MainForm.ErrorReport.AddWarning("Potential load failure on iOS device", errorMessage);
                }
                else if (totalBytes > potenialLoadFailureOn256iOSDeviceWarningThreshold) 
                {
                    string errorMessage = string.Format("The exported journey size of {0:0.00}MB may lead to load failure on the iOS devices with 256 MB of RAM such as the iPhone 3GS and the iPad.  If possible, try to reduce the exported journey size by removing unused models, audio, etc.  Prefering performance over quality can drastically reduce texture sizes.", totalBytes);
                    MainForm.ErrorReport.AddWarning("Potential load failure on iOS device", errorMessage);
                }
                else if (totalBytes > slowLoadWarningThreshold) 
                {
                    string errorMessage = string.Format("The exported journey size of {0:0.00}MB may lead to long loading time on the target iOS device.  If possible, try to reduce the exported journey size by removing unused models, audio, etc.  Prefering performance over quality can drastically reduce texture sizes.", totalBytes);
                    MainForm.ErrorReport.AddWarning("Potential long loading times on iOS device", errorMessage);
                }
            }
            finally 
            {
                // Runs on every exit, including the video/Flash returns and the conversion-failure
                // return.
                progressReport.End();

                // Display any errors
                MainForm.ErrorReport.ShowIfNotEmpty();
            }
        }

        /// <summary>
        /// Builds packfiles\export.pak and copies videos and Flash under packfiles. It zips the
        /// whole packfiles folder into packfiles\generic.zip and removes the intermediate pak,
        /// videos and Flash copies. It then adds the player, image files and either a fixed page or
        /// a SCORM page with its schema files. Exceptions are not caught here; the using block
        /// disposes the progress form on every exit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InternetExportShockwave(string directory, List<string> dependantFiles, Dictionary<string, string> fileAliases, bool isScormNodePresent, LogicDatabase logicDatabase)
        {
            // The budget is twice the file count plus two; the video and Flash loops and
            // CreateZipFile each step once per file they handle.
            using (ProgressForm progressForm = new ProgressForm("Exporting (internet shockwave)...", dependantFiles.Count * 2 + 2))
            {
                try
                {
                    Directory.CreateDirectory(directory);
                }
                catch (Exception)
                {
                    MessageBox.Show(string.Format("Export failed, unable to export to directory at \"{0}\"", directory), "Export Error");
                    return;
                }

                if (directory[directory.Length - 1] != '\\' && directory[directory.Length - 1] != '/')
                    directory += Path.DirectorySeparatorChar;

                List<string> videoPaths = new List<string>();
                List<string> flashPaths = new List<string>();

                // Copy all non - video & flash files to the temp dir so PreLoadTextureToMemory can access them
                PackFileBuilder packFileBuilder = new PackFileBuilder(System.Windows.Forms.Application.StartupPath.ToLower());
                foreach (string pathAndFilename in dependantFiles)
                {
                    string filename =pathAndFilename.ToLower().Replace(System.Windows.Forms.Application.StartupPath.ToLower() + Path.DirectorySeparatorChar, "");

                    if (filename.StartsWith("videos", true, null))
                        videoPaths.Add(pathAndFilename);
                    else if (filename.StartsWith("flash", true, null))
                        flashPaths.Add(pathAndFilename);
                    else if (fileAliases.ContainsKey(pathAndFilename))
                        packFileBuilder.AddFile(pathAndFilename, fileAliases[pathAndFilename]);
                    else if (pathAndFilename.Contains(System.Windows.Forms.Application.StartupPath))
                    {
                        packFileBuilder.AddFile(pathAndFilename);
                    }
                    else
                    {
                        // Files outside the startup folder are staged by file name only, and an
                        // existing staged file is reused rather than replaced.
                        string userDir = Path.Combine(System.Windows.Forms.Application.StartupPath, "VBS2", "userDir") + Path.DirectorySeparatorChar;
                        if (!Directory.Exists(userDir))
                            Directory.CreateDirectory(userDir);
                        string destPathName = userDir + Path.GetFileName(pathAndFilename);

                        // No point copying generarted server files, just re-write them
                        if (!File.Exists(destPathName))
                            File.Copy(pathAndFilename, destPathName);
                        packFileBuilder.AddFile(destPathName);
                    }
                }

                string configSourcePath = Path.Combine(System.Windows.Forms.Application.StartupPath, "config.cfg");
                packFileBuilder.AddFile(configSourcePath);

                // Create packfiles folder
                string packFilesPath = directory + "packfiles";
                // Unlike the Java exports, files already in packfiles are not cleared before the
                // new pack is written.
                Directory.CreateDirectory(packFilesPath);
                if (packFilesPath[packFilesPath.Length - 1] != '\\' && packFilesPath[packFilesPath.Length - 1] != '/')
                    packFilesPath += Path.DirectorySeparatorChar;

                TextureValidator.ValidateTextureFiles(packFileBuilder.FilePathNames);
                // Build runs before videos and Flash are copied into packfiles, so all three end
                // up inside the archive together.
                packFileBuilder.Build(progressForm, packFilesPath + "export.pak", false);

                // Copy videos to export dir
                Directory.CreateDirectory(packFilesPath + "videos");
                foreach (string videoPath in videoPaths)
                {
                    string appStart = (System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar).ToLower();
                    string vidName = videoPath.ToLower();
                    // Videos go under packfiles here, not beside the export as in the standalone
                    // case, so the zip picks them up.
                    string destination = packFilesPath + vidName.Replace(appStart, "");
                    string destinationDir = Path.GetDirectoryName(destination);

                    Directory.CreateDirectory(destinationDir);
                    File.Copy(videoPath, destination, true);
                    progressForm.Step();
                }

                Directory.CreateDirectory(packFilesPath + "flash");
                foreach (string flashPath in flashPaths)
                {
                    string appStart = (System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar).ToLower();
                    string flashName = flashPath.ToLower();
                    string destination = packFilesPath + flashName.Replace(appStart, "");
                    string destinationDir = Path.GetDirectoryName(destination);

                    Directory.CreateDirectory(destinationDir);
                    File.Copy(flashPath, destination, true);
                    progressForm.Step();
                }

                // Create the archive file
                if (CreateZipFile(progressForm, packFilesPath, packFilesPath + "generic.zip", 9))
                {
                    // Delete the videos and flash files then the export pak file as these files don't need to be shipped
                    File.Delete(packFilesPath + "export.pak");
                    // Once the archive is written, the intermediate pak and the copied folders are
                    // removed recursively; packfilemap.pfm is copied in afterwards, so it is not
                    // part of the archive.
                    Directory.Delete(packFilesPath + "videos", true);
                    Directory.Delete(packFilesPath + "flash", true);

                    // Copy across .dcr, .htm and meta-data for shockwave
                    string internetFilesPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "AuthoringToolData", "FilesForExport") + Path.DirectorySeparatorChar;

                    // Support files come from AuthoringToolData\FilesForExport, and every copy
                    // overwrites, so repeated exports refresh them.
                    File.Copy(internetFilesPath + "generic.dcr", directory + "generic.dcr", true);
                    File.Copy(internetFilesPath + "packfilemap.pfm", packFilesPath + "packfilemap.pfm", true);
                    File.Copy(internetFilesPath + "metadata.txt", directory + "metadata.txt", true);

                    Directory.CreateDirectory(directory + "images");
                    File.Copy(Path.Combine(internetFilesPath, "images", "background.jpg"), Path.Combine(directory, "images", "background.jpg"), true);
                    File.Copy(Path.Combine(internetFilesPath, "images", "progbar_empty.jpg"), Path.Combine(directory, "images", "progbar_empty.jpg"), true);
                    File.Copy(Path.Combine(internetFilesPath, "images", "progbar_filled.jpg"), Path.Combine(directory, "images", "progbar_filled.jpg"), true);

                    // Without a SCORM node the fixed generic.htm is copied; with one, the page is
                    // generated from the logic database, and the wrapper script, manifest and
                    // schema files are copied next to it.
                    if (!isScormNodePresent)
                    {
                        File.Copy(internetFilesPath + "generic.htm", directory + "generic.htm", true);
                    }
                    else
                    {
                        // Create generic.htm based on bookmark logic
                        GenericHTMLWithScormPublisher.CreateHTMFile(directory, logicDatabase);

                        File.Copy(internetFilesPath + "apiwrapper.js", directory + "apiwrapper.js", true);
                        File.Copy(internetFilesPath + "adlcp_rootv1p2.xsd", directory + "adlcp_rootv1p2.xsd", true);
                        File.Copy(internetFilesPath + "ims_xml.xsd", directory + "ims_xml.xsd", true);
                        File.Copy(internetFilesPath + "imscp_rootv1p1p2.xsd", directory + "imscp_rootv1p1p2.xsd", true);
                        File.Copy(internetFilesPath + "imsmanifest.xml", directory + "imsmanifest.xml", true);
                        File.Copy(internetFilesPath + "imsmd_rootv1p2p1.xsd", directory + "imsmd_rootv1p2p1.xsd", true);
                    }
                }
                else
                {
                    // On zip failure the pak, video and Flash copies stay in packfiles and no
                    // support files are copied.
                    MessageBox.Show("Error creating zip file", "Unexpected Export Error", MessageBoxButtons.OK);
                }
            }
        }
        
        /// <summary>
        /// Follows the Shockwave pipeline but takes Java support files from FilesForExport\Java.
        /// Errors while copying videos, Flash or SCORM files are shown and the export carries on.
        /// Any other exception is caught at the end, logged with its stack trace and reported.
        /// Cleanup of the pak, videos and Flash copies runs whether or not the zip was created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InternetExportJavaApplet(string directory, List<string> dependantFiles, Dictionary<string, string> fileAliases, bool isScormNodePresent, LogicDatabase logicDatabase)
        {
            IProgressReport progressReport =  null;
            try
            {
                // The budget is the file count plus three; CreateZipFile steps once per archived
                // file and one more step follows the support-file copies.
                progressReport = ProgressTask.Start("Exporting (internet java applet)...", dependantFiles.Count + 3);

                try
                {
                    Directory.CreateDirectory(directory);
                }
                catch (Exception)
                {
                    MessageBox.Show(string.Format("Export failed, unable to export to directory at \"{0}\"", directory), "Export Error");
                    return;
                }

                if (directory[directory.Length - 1] != '\\' && directory[directory.Length - 1] != '/')
                    directory += Path.DirectorySeparatorChar;

                List<string> videoPaths = new List<string>();
                List<string> flashPaths = new List<string>();

                // Copy all non - video & flash files to the temp dir so PreLoadTextureToMemory can access them
                PackFileBuilder packFileBuilder = new PackFileBuilder(System.Windows.Forms.Application.StartupPath.ToLower());

                string packFilesPath = directory + "packfiles";
				// Removes top-level files left by a previous export, such as an old generic.zip or
				// packfilemap.pfm, so they are not swept into the new archive; subfolders are not
				// touched here.
				if (Directory.Exists(packFilesPath))
				{
					//remove the old files in packfiles folder
					string[] files = Directory.GetFiles(packFilesPath);
					foreach (string file in files)
					{
						File.Delete(file);
					}
				}
				else {
					Directory.CreateDirectory(packFilesPath);
				}

                string configSourcePath = Path.Combine(System.Windows.Forms.Application.StartupPath, "config.cfg");
                // config.cfg is added before the dependant files here, whereas the standalone, iOS
                // and Shockwave exports add it last.
                packFileBuilder.AddFile(configSourcePath);

                foreach (string pathAndFilename in dependantFiles)
                {
                    string filename = pathAndFilename.ToLower().Replace(System.Windows.Forms.Application.StartupPath.ToLower() + Path.DirectorySeparatorChar, "");

                    if (filename.StartsWith("videos", true, null))
                        videoPaths.Add(pathAndFilename);
                    else if (filename.StartsWith("flash", true, null))
                        flashPaths.Add(pathAndFilename);
                    else if (fileAliases.ContainsKey(pathAndFilename))
                        packFileBuilder.AddFile(pathAndFilename, fileAliases[pathAndFilename]);
                    else if (pathAndFilename.Contains(System.Windows.Forms.Application.StartupPath))
                    {
                        packFileBuilder.AddFile(pathAndFilename);
                    }
                    else
                    {
                        // Files outside the startup folder are staged by file name only, and an
                        // existing staged file is reused.
                        string userDir = Path.Combine(System.Windows.Forms.Application.StartupPath, "VBS2", "userDir") + Path.DirectorySeparatorChar;
                        if (!Directory.Exists(userDir))
                            Directory.CreateDirectory(userDir);
                        string destPathName = userDir + Path.GetFileName(pathAndFilename);

                        // No point copying generarted server files, just re-write them
                        if (!File.Exists(destPathName))
                            File.Copy(pathAndFilename, destPathName);
                        packFileBuilder.AddFile(destPathName);
                    }
                }

                if (packFilesPath[packFilesPath.Length - 1] != '\\' && packFilesPath[packFilesPath.Length - 1] != '/')
                    packFilesPath += Path.DirectorySeparatorChar;

                TextureValidator.ValidateTextureFiles(packFileBuilder.FilePathNames);
                // The pak is built before videos and Flash are copied, and all of them sit under
                // packfiles when the zip is made.
                packFileBuilder.Build(progressReport, packFilesPath + "export.pak", false);

				try {
					// Copy videos to export dir
					Directory.CreateDirectory(packFilesPath + "videos");
					// A failure is shown and swallowed, so whatever videos were copied before it
					// still get zipped.
					foreach (string videoPath in videoPaths)
					{
						string appStart = (System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar).ToLower();
						string vidName = videoPath.ToLower();
						string destination = packFilesPath + vidName.Replace(appStart, "");
						string destinationDir = Path.GetDirectoryName(destination);

						Directory.CreateDirectory(destinationDir);
						File.Copy(videoPath, destination, true);
					}
				}
				catch (Exception ex) {
					MessageBox.Show(ex.Message);
				}

				try {
					Directory.CreateDirectory(packFilesPath + "flash");
					// Same swallowing rule as the videos: a failed Flash copy is reported and the
					// export continues.
					foreach (string flashPath in flashPaths)
					{
						string appStart = (System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar).ToLower();
						string flashName = flashPath.ToLower();
						string destination = packFilesPath + flashName.Replace(appStart, "");
						string destinationDir = Path.GetDirectoryName(destination);

						Directory.CreateDirectory(destinationDir);
						File.Copy(flashPath, destination, true);
					}
				}
				catch (Exception ex) {
					MessageBox.Show(ex.Message);
				}
	
				// Create the archive file
                if (CreateZipFile(progressReport, packFilesPath, packFilesPath + "generic.zip", 9))
                {
                    // Copy across .jar and metadata for applet
                    string internetFilesPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "AuthoringToolData", "FilesForExport", "Java") + Path.DirectorySeparatorChar;

                    // packfilemap.pfm is copied after zipping, so it sits beside the archive
                    // rather than inside it.
                    File.Copy(internetFilesPath + "packfilemap.pfm", packFilesPath + "packfilemap.pfm", true);
                    File.Copy(internetFilesPath + "metadata.txt", directory + "metadata.txt", true);
                    File.Copy(internetFilesPath + "TWJar.jar", directory + "TWJar.jar", true);
                    File.Copy(internetFilesPath + "TW_DLL.dll.jar", directory + "TW_DLL.dll.jar", true);
                    
                    Directory.CreateDirectory(directory + "images");
                    // Every top-level file in the Java images folder is copied, unlike the
                    // Shockwave export's three fixed images.
                    string[] imagesPath = Directory.GetFiles(Path.Combine(internetFilesPath, "images"));
                    foreach (string image in imagesPath)
                    {
                        File.Copy(image, Path.Combine(directory, "images", Path.GetFileName(image)), true);
                    }

                    
					if (!isScormNodePresent)
					{
						File.Copy(internetFilesPath + "TW_Applet.html", directory + "TW_Applet.html", true);
					}
					else
					{
						// Create generic.htm based on bookmark logic
						try
						{	
							// On a SCORM error the message is shown and the copies after the
							// failing one are skipped, but the export continues.
							GenericHTMLWithScormPublisher.CreateJavaHTMFile(directory, logicDatabase);

							File.Copy(internetFilesPath + "apiwrapper.js", directory + "apiwrapper.js", true);
							File.Copy(internetFilesPath + "adlcp_rootv1p2.xsd", directory + "adlcp_rootv1p2.xsd", true);
							File.Copy(internetFilesPath + "ims_xml.xsd", directory + "ims_xml.xsd", true);
							File.Copy(internetFilesPath + "imscp_rootv1p1p2.xsd", directory + "imscp_rootv1p1p2.xsd", true);
							File.Copy(internetFilesPath + "imsmanifest.xml", directory + "imsmanifest.xml", true);
							File.Copy(internetFilesPath + "imsmd_rootv1p2p1.xsd", directory + "imsmd_rootv1p2p1.xsd", true);
						}
						catch (Exception ex) {
							MessageBox.Show(ex.Message);
						}
					}

					// This step is taken only on the successful zip path.
					progressReport.Step("");
                }
                else
                {
                    MessageBox.Show("Error creating zip file", "Unexpected Export Error", MessageBoxButtons.OK);
                }


                // Delete the videos and flash files then the export pak file as these files don't need to be shipped
                File.Delete(packFilesPath + "export.pak");
                // The recursive deletes run on both zip outcomes; an exception here goes to the
                // outer catch below.
                Directory.Delete(packFilesPath + "videos", true);
                Directory.Delete(packFilesPath + "flash", true);
	                
                progressReport.End();
            }
            catch (Exception ex)
            {
                progressReport.End();

                // The log entry is framed by separator lines and records the message and stack
                // trace before the user sees the message box.
                LogFile.Add("-------------------------------------------------------------");
                LogFile.Add("Exception while exporting for internet (Java applet)");
                LogFile.Add(ex.Message);
                LogFile.Add(ex.StackTrace);
                LogFile.Add("-------------------------------------------------------------");

                MessageBox.Show(string.Format("Export failed: {0}", ex.Message), "Export Error");
            }
        }

        /// <summary>
        /// Mirrors the applet export, but takes metadata and jars from the Java\WebStart template
        /// folder and writes WebStart.jnlp from a template instead of an HTML page; this path
        /// copies no SCORM files.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InternetExportJavaWebStart(string directory, List<string> dependantFiles, Dictionary<string, string> fileAliases, bool isScormNodePresent, LogicDatabase logicDatabase)
        {
            IProgressReport progressReport =  null;
            try
            {
                // The budget is the file count plus three, as in the applet export.
                progressReport = ProgressTask.Start("Exporting (internet java web start)...", dependantFiles.Count + 3);

                try
                {
                    Directory.CreateDirectory(directory);
                }
                catch (Exception)
                {
                    MessageBox.Show(string.Format("Export failed, unable to export to directory at \"{0}\"", directory), "Export Error");
                    return;
                }

                if (directory[directory.Length - 1] != '\\' && directory[directory.Length - 1] != '/')
                    directory += Path.DirectorySeparatorChar;

                List<string> videoPaths = new List<string>();
                List<string> flashPaths = new List<string>();

                // Copy all non - video & flash files to the temp dir so PreLoadTextureToMemory can access them
                PackFileBuilder packFileBuilder = new PackFileBuilder(System.Windows.Forms.Application.StartupPath.ToLower());

                string packFilesPath = directory + "packfiles";
                // Clears top-level files from a previous run so an old archive or map file is not
                // zipped again; subfolders are left alone.
                if (Directory.Exists(packFilesPath))
                {
                    //remove the old files in packfiles folder
                    string[] files = Directory.GetFiles(packFilesPath);
                    foreach (string file in files)
                    {
                        File.Delete(file);
                    }
                }
                else 
                {
                    Directory.CreateDirectory(packFilesPath);
                }

                string configSourcePath = Path.Combine(System.Windows.Forms.Application.StartupPath, "config.cfg");
                packFileBuilder.AddFile(configSourcePath);

                foreach (string pathAndFilename in dependantFiles)
                {
                    string filename = pathAndFilename.ToLower().Replace(System.Windows.Forms.Application.StartupPath.ToLower() + Path.DirectorySeparatorChar, "");

                    if (filename.StartsWith("videos", true, null))
                        videoPaths.Add(pathAndFilename);
                    else if (filename.StartsWith("flash", true, null))
                        flashPaths.Add(pathAndFilename);
                    else if (fileAliases.ContainsKey(pathAndFilename))
                        packFileBuilder.AddFile(pathAndFilename, fileAliases[pathAndFilename]);
                    else if (pathAndFilename.Contains(System.Windows.Forms.Application.StartupPath))
                    {
                        packFileBuilder.AddFile(pathAndFilename);
                    }
                    else
                    {
                        // Staging by file name only, with an existing staged file reused.
                        string userDir = Path.Combine(System.Windows.Forms.Application.StartupPath, "VBS2", "userDir") + Path.DirectorySeparatorChar;
                        if (!Directory.Exists(userDir))
                            Directory.CreateDirectory(userDir);
                        string destPathName = userDir + Path.GetFileName(pathAndFilename);

                        // No point copying generarted server files, just re-write them
                        if (!File.Exists(destPathName))
                            File.Copy(pathAndFilename, destPathName);
                        packFileBuilder.AddFile(destPathName);
                    }
                }

                if (packFilesPath[packFilesPath.Length - 1] != '\\' && packFilesPath[packFilesPath.Length - 1] != '/')
                    packFilesPath += Path.DirectorySeparatorChar;

                TextureValidator.ValidateTextureFiles(packFileBuilder.FilePathNames);
                // The pak is built into packfiles before the video and Flash copies join it there
                // for zipping.
                packFileBuilder.Build(progressReport, packFilesPath + "export.pak", false);

                try {
                    // Copy videos to export dir
                    Directory.CreateDirectory(packFilesPath + "videos");
                    // Copy errors are shown and swallowed, leaving a partial set to be zipped.
                    foreach (string videoPath in videoPaths)
                    {
                        string appStart = (System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar).ToLower();
                        string vidName = videoPath.ToLower();
                        string destination = packFilesPath + vidName.Replace(appStart, "");
                        string destinationDir = Path.GetDirectoryName(destination);

                        Directory.CreateDirectory(destinationDir);
                        File.Copy(videoPath, destination, true);
                    }
                }
                catch (Exception ex) {
                    MessageBox.Show(ex.Message);
                }

                try {
                    Directory.CreateDirectory(packFilesPath + "flash");
                    foreach (string flashPath in flashPaths)
                    {
                        string appStart = (System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar).ToLower();
                        string flashName = flashPath.ToLower();
                        string destination = packFilesPath + flashName.Replace(appStart, "");
                        string destinationDir = Path.GetDirectoryName(destination);

                        Directory.CreateDirectory(destinationDir);
                        File.Copy(flashPath, destination, true);
                    }
                }
                catch (Exception ex) {
                    MessageBox.Show(ex.Message);
                }
                
                // Create the archive file
                if (CreateZipFile(progressReport, packFilesPath, packFilesPath + "generic.zip", 9))
                {
                    // Copy across .jar and metadata for webstart
                    string internetFilesPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "AuthoringToolData", "FilesForExport", "Java") + Path.DirectorySeparatorChar;

                    // The map file comes from the Java folder itself, while the metadata and jars
                    // below come from its WebStart subfolder.
                    File.Copy(internetFilesPath + "packfilemap.pfm", packFilesPath + "packfilemap.pfm", true);

                    File.Copy(Path.Combine(internetFilesPath, "WebStart", "metadata.txt"), directory + "metadata.txt", true);
                    File.Copy(Path.Combine(internetFilesPath, "WebStart", "TWJar.jar"), directory + "TWJar.jar", true);
                    File.Copy(Path.Combine(internetFilesPath, "WebStart", "TW_DLL.dll.jar"), directory + "TW_DLL.dll.jar", true);

                    string sourcePathName = Path.Combine(internetFilesPath, "WebStart", "WebStart.jnlp");
                    string targetPathName = directory + "WebStart.jnlp";
                    // The launch file is generated rather than copied, so it carries the journey's
                    // configured web start address.
                    GenerateWebStartJNLPFile(sourcePathName, targetPathName);

                    Directory.CreateDirectory(directory + "images");
                    string[] imagesPath = Directory.GetFiles(Path.Combine(internetFilesPath, "images"));
                    // Every top-level file in the Java images folder is copied, overwriting
                    // earlier copies.
                    for ( int imageIndex = 0; imageIndex < imagesPath.Length; ++imageIndex )
                    {
                        File.Copy(imagesPath[imageIndex], Path.Combine(directory, "images", Path.GetFileName(imagesPath[imageIndex])), true);
                    }

                    progressReport.Step("");
                }
                else
                {
                    MessageBox.Show("Error creating zip file", "Unexpected Export Error", MessageBoxButtons.OK);
                }

                // Delete the videos and flash files then the export pak file as these files don't need to be shipped
                File.Delete(packFilesPath + "export.pak");
                // Removed recursively on both zip outcomes; an exception here is handled by the
                // catch below.
                Directory.Delete(packFilesPath + "videos", true);
                Directory.Delete(packFilesPath + "flash", true);

                progressReport.End();
            }
            catch (Exception ex)
            {
                progressReport.End();

                // Logs a framed entry with message and stack trace, then reports the failure to
                // the user.
                LogFile.Add("-------------------------------------------------------------");
                LogFile.Add("Exception while exporting for internet (Java web start)");
                LogFile.Add(ex.Message);
                LogFile.Add(ex.StackTrace);
                LogFile.Add("-------------------------------------------------------------");

                MessageBox.Show(string.Format("Export failed: {0}", ex.Message), "Export Error");
            }
        }

        /// <summary>
        /// Reads the template, replaces each exact, case-sensitive occurrence of its local
        /// placeholder address with the journey's WebStartURL and writes the result, overwriting
        /// any existing target. A template without the placeholder is written unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GenerateWebStartJNLPFile(string sourcePathName, string targetPathName)
        {
            string webStartTemplate = File.ReadAllText(sourcePathName);

			// With an empty or null configured address, String.Replace removes the placeholder
			// occurrences instead of substituting text.
			string outputWebStart = webStartTemplate.Replace("http://localhost/java", MainForm.CurrentJourneyFile.ConfigSettings.WebStartURL);

            File.WriteAllText(targetPathName, outputWebStart);
        }

        /// <summary>
        /// Creates a Zip file
        /// </summary>
        /// <param name="sourcePath">Path of directory to be archived ie c:\temp</param>
        /// <param name="zipFilePath">Path of the Zip file to be created</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool CreateZipFile(IProgressReport progressReport, string sourcePath, string zipFilePath, int compressionLevel)
        {
            // Returns false without writing when sourcePath is neither a folder nor a file, or
            // when compressionLevel is outside 0 to 9; returns false when any write throws, and
            // true otherwise. A folder is archived recursively, with entry names relative to it.
            bool isDirectory = false;
            List<string> filenames = new List<string>();
            // Check source path is valid
            if (Directory.Exists(sourcePath))
            {
                isDirectory = true;
            }
            else if (File.Exists(sourcePath))
            {
                // It's ok
            }
            else
            {
                return false;
            }

            // Add all files to list
            filenames = new List<string>();
            if (isDirectory)
            {
                // Every file in the tree is listed, including any zip already at zipFilePath; the
                // write loop skips that one by exact string comparison.
                string[] comprisedPaths = Directory.GetFiles(sourcePath, "*", SearchOption.AllDirectories);

                for (int i = 0; i < comprisedPaths.Length; ++i )
                {
                    string path = comprisedPaths[i];
                    filenames.Add(path);
                }
            }
            else 
            {
                filenames.Add(sourcePath);
                // For a single file the base becomes its folder, e.g. D:\out\a.pak gives D:\out,
                // so its entry name is \a.pak with a leading separator.
                int trimIndex = sourcePath.LastIndexOf(Path.DirectorySeparatorChar);
                sourcePath = sourcePath.Remove(trimIndex);
            }

            // Write zip file
            if (!(compressionLevel >= 0 && compressionLevel <= 9))
            {
                // The level is checked before the archive is created, so an invalid level leaves
                // no file behind.
                return false;
            }
            try
            {
                // File.Create overwrites an existing archive at zipFilePath.
                using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(zipFilePath)))
                {
                    // Zip64 extensions are turned off, so the archive is written in the classic
                    // format.
                    zipStream.UseZip64 = UseZip64.Off;
                    zipStream.SetLevel(compressionLevel); //[0, 9]
                    foreach (string filename in filenames)
                    {
                        if (filename != zipFilePath)
                        {
                            // Entry names drop every occurrence of sourcePath, e.g. with source
                            // D:\out\packfiles\ the file D:\out\packfiles\videos\a.wmv becomes
                            // videos\a.wmv; the callers' trailing separator keeps names from
                            // starting with one.
                            WriteToZip(filename, filename.Replace(sourcePath, string.Empty), zipStream);
                            // One progress step per archived file, added on top of the callers'
                            // own budgets.
                            progressReport.Step();
                        }
                    }
                    // Finish writes the zip's central directory; the using block then disposes the
                    // stream.
                    zipStream.Finish();
                    zipStream.Close();
                }
            }
            catch
            {
                // Every exception becomes false; if File.Create had already succeeded, a partly
                // written archive stays at zipFilePath.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies a file into a zip stream
        /// </summary>
        /// <param name="file">Relative/Absolute path + File name</param>
        /// <param name="entrypath">Path of the entry in the Zip file</param>
        /// <param name="zipOutputStream">Zip stream the entry is written to</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteToZip(string file, string entrypath, ZipOutputStream zipOutputStream)
        {
            // Each entry is stamped with the current time rather than the source file's own time.
            ZipEntry entry = new ZipEntry(entrypath);
            entry.DateTime = System.DateTime.Now;
            // The entry is opened before the null check, so a null or empty file name still
            // produces an empty entry in the archive.
            zipOutputStream.PutNextEntry(entry);

            if (string.IsNullOrEmpty(file))
                return;
            
            using (FileStream fs = File.OpenRead(file))
            {
                // Copies in 4096-byte chunks; the final read returns 0, writes nothing and ends
                // the loop.
                byte[] buffer = new byte[4096];
                int sourceBytes;
                do
                {
                    sourceBytes = fs.Read(buffer, 0, buffer.Length);
                    zipOutputStream.Write(buffer, 0, sourceBytes);
                } while (sourceBytes > 0);
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsInternetPlatform(Platform platform)
		{
			// True for every value except Standalone, including iPhone and Playstation2.
			return platform != Platform.Standalone;
		}
    }
}
