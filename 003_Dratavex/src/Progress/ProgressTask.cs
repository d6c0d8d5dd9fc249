using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Runtime.Remoting.Contexts;

namespace Dratavex.Progress
{
    /// <summary>
    /// Provides a static class to start a progress task
    /// </summary>
    public static class ProgressTask
    {
        /// <summary>
        /// Start a progress task
        /// </summary>
        /// <param name="title">Title of the progress form</param>
        /// <param name="numSubTasks">Anticipated number of subtasks (can be imprecise)</param>
        /// <returns>IProgressReport interface to post reports to</returns>
#if ! JVC
        [MethodImpl(MethodImplOptions.NoInlining)]
#endif
        public static IProgressReport Start(string title, int numSubTasks)
        {
            Thread thread;
            ProgressTaskStartData startData;

            thread = new Thread(new ParameterizedThreadStart(ProgressTaskStart));
            startData = new ProgressTaskStartData(title, numSubTasks);
            thread.Start(startData);

            while (startData.ProgressReport == null)
            {
                Thread.Sleep(10);
            }

            return startData.ProgressReport;
        }

        /// <summary>
        /// End a progress task started with Start; a null report (Start failed) is ignored
        /// </summary>
        /// <param name="progressReport">IProgressReport returned by Start</param>
        public static void End(IProgressReport progressReport)
        {
            if (progressReport != null)
            {
                progressReport.End();
            }
        }

#if ! JVC
        [MethodImpl(MethodImplOptions.NoInlining)]
#endif
        private static void ProgressTaskStart(object obj)
        {
            ProgressTaskStartData startData = (ProgressTaskStartData)obj;

            using (ProgressForm progressForm = new ProgressForm(startData.Title, startData.NumSubTasks))
            {
                startData.ProgressReport = progressForm;
                progressForm.ShowDialog();
            }
        }


        /// <summary>
        /// Progress task start data
        /// </summary>
        [Synchronization]
        private class ProgressTaskStartData
        {
            private string title_;
            private int numSubTasks_;
            private IProgressReport progressReport_;

#if ! JVC
            [MethodImpl(MethodImplOptions.NoInlining)]
#endif
            internal ProgressTaskStartData(string title, int numSubTasks)
            {
                this.title_ = title;
                this.numSubTasks_ = numSubTasks;
            }

            public string Title { 
                #if ! JVC
				[MethodImpl(MethodImplOptions.NoInlining)]
				#endif
				get { return title_; } }
            public int NumSubTasks { 
                #if ! JVC
				[MethodImpl(MethodImplOptions.NoInlining)]
				#endif
				get { return numSubTasks_; } }

            /// <summary>
            /// The progress report is filled in
            /// by the thread that contains the form.
            /// Others who share this object can wait
            /// until it becomes non-null.
            /// </summary>
            public IProgressReport ProgressReport
            {
#if ! JVC
				[MethodImpl(MethodImplOptions.NoInlining)]
#endif
				get { return progressReport_; }
#if ! JVC
				[MethodImpl(MethodImplOptions.NoInlining)]
#endif
				set { progressReport_ = value; }
            }
        }
    }
}
