using System;
using System.Collections.Generic;
using System.Threading;
using Dratavex.Progress;

namespace Dratavex.IO
{
    /// <summary>
    ///     Defines a pending job
    /// </summary>
    public partial interface IBatchJob
    {
    }

    /// <summary>
    ///     Process jobs.
    ///     
    ///     Executes all jobs provided by the function Process, running up to a maximum number of them concurrently.
    /// </summary>
    public class BatchProcessor
    {
        public enum JobStatus
        {
            NotExecuted = 0,
            Success = 1,
            Failed = 2
        }

        void ProcessJob(object jobObj)
        {
            IBatchJob job = (IBatchJob)jobObj;
#if !DEBUG
            try
#endif
            {
                job.Run();
            }
#if !DEBUG
            catch (Exception)
            {
            }
#endif
        }

        /// <summary>
        /// Process jobs.
        /// Maintains a maximum of jobs running.
        /// </summary>
        /// <param name="jobs">The jobs enumerator.</param>
        public void Process(IEnumerable<IBatchJob> jobs)
        {
            Process(jobs, null);
        }

        /// <summary>
        /// Process jobs.
        /// Maintains a maximum of jobs running set by the number of processors.
        /// Updates progress bar based on the number of jobs done.
        /// </summary>
        /// <param name="jobs">The jobs enumerator.</param>
        /// <param name="progressReport">The progress report object.</param>
        public void Process(IEnumerable<IBatchJob> jobs, IProgressReport progressReport)
        {
            Process(jobs, progressReport, Environment.ProcessorCount);
        }

        /// <summary>
        /// Process jobs.
        /// Maintains a maximum of jobs running set by parameter.
        /// Updates progress bar based on the number of jobs done.
        /// </summary>
        /// <param name="jobs">The jobs enumerator.</param>
        /// <param name="progressReport">The progress report object.</param>
        /// <param name="maxConcurrentJobs">The maximum number of concurrent jobs.</param>
        public void Process(IEnumerable<IBatchJob> jobs, IProgressReport progressReport, int maxConcurrentJobs)
        {
            var jobsList = new List<IBatchJob>(jobs);

            List<Thread> threadList = new List<Thread>();

            while (jobsList.Count > 0 || threadList.Count > 0)
            {
                while ((jobsList.Count > 0) && (threadList.Count < maxConcurrentJobs))
                {
                    IBatchJob job = jobsList[0];
                    ParameterizedThreadStart parameterizedThreadStart = new ParameterizedThreadStart(ProcessJob);
                    Thread thread = new Thread(parameterizedThreadStart);
                    thread.Start(job);
                    threadList.Add(thread);

                    jobsList.Remove(job);

                    if (progressReport != null)
                    {
                        progressReport.Step();
                    }
                }

                for (int i = 0; i < threadList.Count; )
                {
                    if (threadList[i].ThreadState == ThreadState.Stopped)
                    {
                        threadList.RemoveAt(i);
                    }
                    else
                    {
                        ++i;
                    }
                }

                Thread.Sleep(10);
            }
        }
    }
}
