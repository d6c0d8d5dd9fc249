using System.Linq;
using System.Text;
using System.Diagnostics;


namespace Dratavex.IO
{
	/// <summary>
	/// runs a console app that decodes a .ogg file to a .wav file: OGGToWAV.exe "source.ogg" "target.wav".
	/// </summary>
	public class OGGToWAVJob : IBatchJob
    {
        // The status of this job.
        private BatchProcessor.JobStatus status_;
        // path name to the source ogg file.
        private string sourcePathName;
        // path name to the target wav file.
        private string targetPathName;
        
        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="sourcePathName">path to ogg</param>
        /// <param name="targetPathName">path to wav</param>
        public OGGToWAVJob(string sourcePathName, string targetPathName)
        {
            this.SourcePathName = sourcePathName;
            this.TargetPathName = targetPathName;

            status_ = BatchProcessor.JobStatus.NotExecuted;
        }

        /// <summary>
        /// path name to .ogg file.
        /// </summary>
        public string SourcePathName
        {
            get
            {
                return sourcePathName;
            }
            private set
            {
                sourcePathName = value;
            }
        }

        /// <summary>
        /// path name to target .wave file.
        /// </summary>
        public string TargetPathName
        {
            get
            {
                return targetPathName;
            }
            private set
            {
                targetPathName = value;
            }
        }

        /// <summary>
        /// job status.
        /// </summary>
        public BatchProcessor.JobStatus Status
        {
            get
            {
                return status_;
            }
        }

        /// <summary>
        ///  runs teh job.
        /// </summary>
        public void Run()
        {
            // Each path is quoted so spaces survive as one argument, e.g. C:\My Files\a.ogg
            // becomes "C:\My Files\a.ogg".
            string arguments = string.Format("{0} {1}", QuoteArgument(SourcePathName), QuoteArgument(TargetPathName));

            #region Setup the process information

            // The converter is started from the program's folder, so it must sit beside the app.
            ProcessStartInfo startInfo = new ProcessStartInfo(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "OGGToWAV.exe"), arguments);
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;

            #endregion

            // UseShellExecute must be false for CreateNoWindow to take effect.
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            Process p;
            // This blocks the calling thread until the converter exits, with no timeout.
            p = Process.Start(startInfo);
            p.WaitForExit();
            // The exit code is the only success signal; the target file is not checked.
            if (p.ExitCode != 0)
            {
                status_ = BatchProcessor.JobStatus.Failed;
                return;
            }
            status_ = BatchProcessor.JobStatus.Success;
        }

        /// <summary>
        /// wraps a value in quotes so it is passed to the console app as a single argument.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            // Null or empty becomes "" so the argument still takes its position.
            if (string.IsNullOrEmpty(value))
            {
                return "\"\"";
            }
            StringBuilder builder = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value)
            {
                // Backslashes are held back because their meaning depends on whether a quote
                // follows them.
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                {
                    // Before a quote each backslash is doubled and one more escapes the quote:
                    // a\"b becomes "a\\\"b".
                    builder.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    builder.Append('\\', backslashes);
                }
                builder.Append(c);
                backslashes = 0;
            }
            // Trailing backslashes are doubled so they cannot escape the closing quote: C:\dir\
            // becomes "C:\dir\\".
            builder.Append('\\', backslashes * 2);
            builder.Append('"');
            return builder.ToString();
        }
    }
}
