/*
 * Converts one DDS texture to PVR by running the external DDSToPVR.exe from the application's base
 * directory and recording whether it succeeded. The constructor stores the source path, target
 * path, quality and mip-map count, and sets the status to NotExecuted. Run builds the command line
 * from those values, starts the tool with no visible window and blocks until it exits. The tool's
 * exit code then decides whether Status becomes Success or Failed.
 */
using Dratavex.Resource;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization.Formatters.Binary;
using Dratavex.Utils;
namespace Dratavex.IO {
    public class DDSToPVRJob : IBatchJob {

        private BatchProcessor.JobStatus status_;
        private string sourcePathName_;
        private string targetPathName_;
        private uint quality_;
        private int numMipMaps_;

        public DDSToPVRJob(string sourcePathName, string targetPathName, uint quality, int numMipMaps)
        {
            this.SourcePathName = sourcePathName;
            this.TargetPathName = targetPathName;
            this.Quality = quality;
            this.NumMipMaps = numMipMaps;
            // Status stays NotExecuted until Run has finished.
            status_ = BatchProcessor.JobStatus.NotExecuted;
        }

        public string SourcePathName {
            get { return sourcePathName_; }
            private set { sourcePathName_ = value; }
        }

        public string TargetPathName {
            get { return targetPathName_; }
            private set { targetPathName_ = value; }
        }

        public uint Quality {
            get { return quality_; }
            private set { quality_ = value; }
        }

        public int NumMipMaps {
            get { return numMipMaps_; }
            private set { numMipMaps_ = value; }
        }

        public BatchProcessor.JobStatus Status {
            get { return status_; }
        }

        public void Run()
        {
            // The arguments go in a fixed order: quoted source path, quoted target path, mip-map
            // count, quality, then a constant 1; for example a.dds, b.pvr, 4 mips and quality 2
            // give "a.dds" "b.pvr" 4 2 1, and the quotes keep paths with spaces as single
            // arguments.
            string strCl = string.Format("\"{0}\" \"{1}\" {2} {3} 1",
                SourcePathName, TargetPathName, NumMipMaps, Quality);

            ProcessStartInfo si = new ProcessStartInfo(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "DDSToPVR.exe"), strCl);

            si.WindowStyle = ProcessWindowStyle.Hidden;
            // CreateNoWindow only takes effect when UseShellExecute is false.
            si.UseShellExecute = false;
            si.CreateNoWindow = true;

            Process proc = Process.Start(si);

            // This blocks the calling thread until the tool ends, and ExitCode can only be read
            // once the process has exited.
            proc.WaitForExit();

            // Any nonzero exit code counts as a failure.
            if (proc.ExitCode == 0) {
                status_ = BatchProcessor.JobStatus.Success;
            } else {
                status_ = BatchProcessor.JobStatus.Failed;
            }

        }
    }
}
