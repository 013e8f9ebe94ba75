using System;
using System.IO;

namespace Wellarex.Utils
{
    /// <summary>
    /// Finds the folder in which the preferences files live. There is no Windows registry here, so
    /// the folder is "Wellarex" inside the user's application-data folder.
    /// </summary>
    public class RegistryReader
    {
        private const string APP_FOLDER = "Wellarex";

        /// <summary>
        /// Creates the folder when it is absent, because the savers write into it without creating
        /// it.
        /// </summary>
        public static string getWellarexAppDataDir()
        {
            string appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create);
            string wellarexDir = Path.Combine(appDataDir, APP_FOLDER);
            if (!Directory.Exists(wellarexDir))
                Directory.CreateDirectory(wellarexDir);
            return wellarexDir;
        }
    }
}
