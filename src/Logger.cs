using System;
using System.IO;

namespace Wellarex.Utils
{
    /// <summary>
    /// Appends one line, the current time and the message, to Wellarex.log in the application-data
    /// folder.
    /// </summary>
    public class Logger
    {
        private const string LOG_FILE = "Wellarex.log";

        private static Logger instance;

        private Logger()
        {
        }

        public static Logger getInstance()
        {
            if (instance == null)
            {
                instance = new Logger();
            }
            return instance;
        }

        public void log(string message)
        {
            string logFile = Path.Combine(RegistryReader.getWellarexAppDataDir(), LOG_FILE);
            File.AppendAllText(logFile, DateTime.Now + " " + message + Environment.NewLine);
        }
    }
}
