using System;
using System.Diagnostics;

namespace Dratavex.IO
{
    /// <summary>
    ///     Converts a png file to PVR format, using PNGToRAWi.exe, RAWiToPVR.exe 
    /// </summary>
    public class PNGToPVRJob : IBatchJob
    {
        private BatchProcessor.JobStatus status_;
        public string SourcePathName { get; private set; }
        public string TargetPathName { get; private set; }
        public uint Quality { get; private set; }
        public int NumMipMaps { get; private set;        }
        public BatchProcessor.JobStatus Status { get { return status_; } }

        public PNGToPVRJob(string sourcePathName, string targetPathName, uint quality, int numMipMaps)
        {
            SourcePathName = sourcePathName;
            TargetPathName = targetPathName;
            Quality = quality;
            NumMipMaps = numMipMaps;
            status_ = BatchProcessor.JobStatus.NotExecuted;
        }

        public void Run()
        {
            string rawiFilename = System.IO.Path.ChangeExtension(SourcePathName, ".rawi");
#if !DEBUG
            try
#endif
            {
                string argument = string.Format("\"{0}\" \"{1}\"", SourcePathName, rawiFilename);
                ProcessStartInfo startInfo = new ProcessStartInfo(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PNGToRAWi.exe"), argument);
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;

                Process process = Process.Start(startInfo);
                process.WaitForExit();

                if (process.ExitCode != 0)
                {
                    status_ = BatchProcessor.JobStatus.Failed;
                    return;
                }

                string argument1 = string.Format("\"{0}\" \"{1}\" {2} {3}",
                                                                rawiFilename,
                                                                TargetPathName,
                                                                NumMipMaps,
                                                                Quality);

                ProcessStartInfo startInfo1 = new ProcessStartInfo(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RAWiToPVR.exe"), argument1);
                
                startInfo1.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo1.UseShellExecute = false;
                startInfo1.CreateNoWindow = true;
                Process process1 = Process.Start(startInfo1);
                process1.WaitForExit();

                System.IO.File.Delete(rawiFilename);
                status_ = process1.ExitCode == 0 ? BatchProcessor.JobStatus.Success : BatchProcessor.JobStatus.Failed;
            }
#if !DEBUG
            catch (Exception)
            {
                status_ = BatchProcessor.JobStatus.Failed;
            }
#endif
        }
    }

    /// <summary>
    ///     Converts a PAA file to PVR format, using PAAToPVR.exe
    /// </summary>
    public class PAAToPVRJob : IBatchJob
    {
        private BatchProcessor.JobStatus status_;
        public string SourcePathName { get; private set; }
        public string TargetPathName { get; private set; }
        public uint Quality { get; private set; }
        public int NumMipMaps { get; private set; }
        public BatchProcessor.JobStatus Status { get { return status_; } }

        public PAAToPVRJob(string sourcePathName, string targetPathName, uint quality, int numMipMaps)
        {
            SourcePathName = sourcePathName;
            TargetPathName = targetPathName;
            Quality = quality;
            NumMipMaps = numMipMaps;
            status_ = BatchProcessor.JobStatus.NotExecuted;
        }

        public void Run()
        {
            string argument = string.Format("\"{0}\" \"{1}\" {2} {3}",
                                            SourcePathName,
                                            TargetPathName,
                                            NumMipMaps,
                                            Quality);
#if !DEBUG
            try
#endif
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PAAToPVR.exe"), argument);
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;

                Process process = Process.Start(startInfo);
                process.WaitForExit();

                status_ = process.ExitCode == 0 ? BatchProcessor.JobStatus.Success : BatchProcessor.JobStatus.Failed;
            }
#if !DEBUG
            catch (Exception)
            {
                status_ = BatchProcessor.JobStatus.Failed;
            }
#endif
        }
    }
}
