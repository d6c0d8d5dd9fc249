/*
 * Runs a batch of texture conversion tasks by starting an external converter program for each task
 * on its own worker thread, with no more threads than the machine has processors at any time.
 * BatchConvert copies the tasks into a queue, starts threads that run Convert, and polls until
 * every thread has stopped. Convert picks the converter from the task's source and target formats,
 * waits for it to exit, and writes Success or Failed into the task's Status.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;


namespace JalleNix
{
    static class BatchTextureConverter
    {
        /// <summary>
        /// Thread entry point: the state must be a TextureConversionTask or the cast throws. Format
        /// pairs other than PAA to PVR or DDS to PVR start no process and end as Failed.
        /// </summary>
        static void Convert(object state)
        {
            TextureConversionTask conversionTask = (TextureConversionTask)state;

            bool success = false;

            // PAA -> PVR
            if (conversionTask.SourceFormat == TextureConversionTask.SourceFormatType.PAA &&
                conversionTask.TargetFormat == TextureConversionTask.TargetFormatType.PVR)
            {
                // Paths are quoted so spaces survive, then the mip count and quality follow. For
                // example, source C:\a b.paa, target C:\o.pvr, 5 mips and quality 2 give "C:\a
                // b.paa" "C:\o.pvr" 5 2.
                string arguments = String.Format(
                    "\"{0}\" \"{1}\" {2} {3}",
                    conversionTask.SourcePathName,
                    conversionTask.TargetPathName,
                    conversionTask.NumMipMaps,
                    conversionTask.Quality);
                ProcessStartInfo startInfo =
                    new ProcessStartInfo(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PAAToPVR.exe"), arguments);
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // Shell execute must be off for the hidden, windowless start to apply; the
                // converter is started from beside the program.
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;
                Process process = Process.Start(startInfo);
                    
                // Blocking here means the thread reaches Stopped only once the converter has
                // finished, which is what BatchConvert polls for.
                process.WaitForExit();

                // Exit code zero counts as success and any other code as failure.
                success = (process.ExitCode == 0) ? true : false;
            }
            else
            {

                success = false;

                // DDS -> PVR
                if (conversionTask.SourceFormat == TextureConversionTask.SourceFormatType.DDS &&
                    conversionTask.TargetFormat == TextureConversionTask.TargetFormatType.PVR)
                {
                    // Same argument layout as the PAA branch, so both converters share one
                    // command-line form.
                    string arguments = String.Format(
                    "\"{0}\" \"{1}\" {2} {3}",
                    conversionTask.SourcePathName,
                    conversionTask.TargetPathName,
                    conversionTask.NumMipMaps,
                    conversionTask.Quality);
                    ProcessStartInfo startInfo =
                        new ProcessStartInfo(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DDSToPVR.exe"), arguments);
                    startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    startInfo.UseShellExecute = false;
                    startInfo.CreateNoWindow = true;
                    Process process = Process.Start(startInfo);
                    process.WaitForExit();

                    success = (process.ExitCode == 0) ? true : false;
                }
            }

            if (success)
            {
                conversionTask.Status = TextureConversionTask.StatusType.Success;
            }
            else
            {
                conversionTask.Status = TextureConversionTask.StatusType.Failed;
            }
        }

        /// <summary>
        /// Blocks the caller until all jobs' threads have stopped. The input is enumerated once
        /// into a private list, and an empty input returns at once.
        /// </summary>
        internal static void BatchConvert(IEnumerable<TextureConversionTask> jobs)
        {
            List<TextureConversionTask> workList = new List<TextureConversionTask>(jobs);
            List<Thread> threadList = new List<Thread>();

            while (workList.Count > 0 || threadList.Count>0)
            {
                // Tops the pool up to the processor count. With 4 processors and 10 jobs, the
                // first pass starts 4 threads, and each later pass refills the slots freed by
                // stopped threads.
                while (workList.Count > 0 && threadList.Count < Environment.ProcessorCount)
                {
                    TextureConversionTask job = workList[0];

                    ParameterizedThreadStart threadStart = new ParameterizedThreadStart(Convert);
                    Thread thread = new Thread(threadStart);
                    thread.Start(job);

                    threadList.Add(thread);
                    // The job was taken from index 0, so jobs start in input order.
                    workList.Remove(job);
                }

                // The index advances only when nothing is removed, because RemoveAt shifts later
                // threads down into slot i.
                for (int i=0; i<threadList.Count;)
                {
                    if (threadList[i].ThreadState == System.Threading.ThreadState.Stopped)
                    {
                        threadList.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
                // A short pause stops the polling loop from spinning a core while threads run.
                Thread.Sleep(10);
            }
        }

    }
}
