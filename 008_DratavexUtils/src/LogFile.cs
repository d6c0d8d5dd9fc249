/*
 * Keeps one process-wide text log. CreateLog builds the single static instance, which replaces any
 * file at the path and writes a creation timestamp. The static Add overloads forward to that
 * instance, and it flushes after each entry. Before CreateLog is called, Add and CloseLog do
 * nothing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Dratavex.Utils
{

    public class LogFile
    {
        TextWriter writer;

        [MethodImpl(MethodImplOptions.NoInlining)]
        LogFile(String filePath)
        {
            // Removes any previous log at the path so the new log begins empty. A failing delete
            // is not caught here.
            if (File.Exists(filePath))
            {

                File.Delete(filePath);

            }
            
            try
            {
                writer = File.CreateText(filePath);
            }
            catch(Exception e)
            {
                // Creation failure is only shown to the user; entries are then discarded by a
                // null writer.
                MessageBox.Show(e.Message, "Log file exception", MessageBoxButtons.OK);
                writer = TextWriter.Null;
            }

            DateTime now = DateTime.Now;
            // This also runs with the null writer, where the line is discarded.
            writer.WriteLine("Log created: {0}", now.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Print(String text)
        {
            writer.WriteLine(text);
            // Flushing after every entry keeps the file current even if CloseLog is never called.
            writer.Flush();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Print(String format, params object[] args)
        {
            try
            {
                writer.WriteLine(format, args);
            }
            catch (FormatException e)
            {
                // If the placeholders don't match args, the exception and each argument are logged
                // on separate lines instead of the error reaching the caller.
                writer.WriteLine("Format exception logging: \r\n {0}", e);
                foreach (object o in args)
                    writer.WriteLine("{0}", o);
            }
            writer.Flush();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Close()
        {
            try
            {
                // Flushing a writer that is already closed throws, and that exception is ignored
                // so Close still runs.
                writer.Flush();
            }
            catch (ObjectDisposedException)
            {
            }
            writer.Close();
        }

        private static LogFile logFile;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateLog(String filePath)
        {
            logFile = new LogFile(filePath);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CloseLog()
        {
            if (logFile != null)
                logFile.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Add(String text)
        {
            if (logFile != null)
                logFile.Print(text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Add(String format, params object[] args)
        {
            if (logFile != null)
                logFile.Print(format, args);
        }

    }
}
