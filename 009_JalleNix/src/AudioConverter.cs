/*
 * Converts named sounds in the application's Sounds folder from OGG to WAV, queuing a conversion
 * only when the WAV is missing or older than its OGG. Queued jobs run together through a batch
 * processor. Each failed job is reported to the main form's error report, and every expected WAV
 * path is registered as a dependency.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Dratavex.IO;


namespace JalleNix
{

    static class AudioConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConvertOGGToWAV(IEnumerable<string> oggPathNames, DependencyCollection dependencyCollection)
        {
            List<string> outputPathNames = new List<string>();

            List<IBatchJob> jobs = new List<IBatchJob>();
            foreach (string oggPathedName in oggPathNames)
            {
                string pathName = Path.Combine(Application.StartupPath, "Sounds", oggPathedName);
                // ChangeExtension replaces any extension the name already has, so "theme" and
                // "theme.ogg" both map to theme.ogg and theme.wav.
                string oggPathName = Path.ChangeExtension(pathName, ".ogg");
                string wavPathName = Path.ChangeExtension(pathName, ".wav");
                // Recorded before the staleness check, so WAV files that need no conversion are
                // still registered as dependencies.
                outputPathNames.Add(wavPathName);

                if (!File.Exists(wavPathName))
                {
                    jobs.Add(new OGGToWAVJob(oggPathName, wavPathName));
                }
                else
                {
                    FileInfo oggInfo = new FileInfo(oggPathName);
                    FileInfo wavInfo = new FileInfo(wavPathName);

                    // Only a strictly newer OGG triggers reconversion; equal timestamps leave the
                    // WAV as is.
                    if (oggInfo.LastWriteTime > wavInfo.LastWriteTime)
                    {
                        jobs.Add(new OGGToWAVJob(oggPathName, wavPathName));
                    }

                }
            }
            {

                BatchProcessor batchProcessor = new BatchProcessor();
                batchProcessor.Process(jobs);
                foreach (IBatchJob job in jobs)
                {
                    if (job.Status != BatchProcessor.JobStatus.Success)
                    {
                        // This cast holds because every job queued above is an OGGToWAVJob.
                        OGGToWAVJob failedJob = (OGGToWAVJob)job;
                        MainForm.ErrorReport.AddError("Audio conversion failed", String.Format("Failed to convert OGG file at \"{0}\"", failedJob.SourcePathName));
                    }
                }

                // These paths include WAV files whose conversion just failed.
                foreach (string path in outputPathNames)
                {
                    dependencyCollection.AddDependantFile(path);
                }
            }
        }
    }
}
