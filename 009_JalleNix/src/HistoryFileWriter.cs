using JalleNix.Properties;

namespace JalleNix
{
    /// <summary>
    /// Writes the remembered user history (last directories, login details, recent journeys) to
    /// the user's settings file.
    /// </summary>
    internal static class HistoryFileWriter
    {
        public static void Save()
        {
            Settings.Default.Save();
        }
    }
}
