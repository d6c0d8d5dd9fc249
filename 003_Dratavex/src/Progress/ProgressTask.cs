using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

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
            // The form is shown on the caller's thread, which does the work and pumps the form at
            // each report: a second UI thread would race this one in Mono's X11 driver, which
            // keeps one display and caret state for all threads.
            ProgressForm progressForm = new ProgressForm(title, numSubTasks);

            progressForm.Show();
            Application.DoEvents();

            return progressForm;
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
    }
}
