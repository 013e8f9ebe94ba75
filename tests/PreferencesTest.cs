using System;
using System.Globalization;
using System.IO;
using Wellarex.BE.Preferences;
using Xunit;

// MetricThresholds and SmellThresholds are process-wide singletons, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Wellarex.Preferences.Tests
{
    /// <summary>
    /// Gives each test a fresh temporary folder and points the application-data folder
    /// (XDG_CONFIG_HOME) at a folder inside it that does not exist yet, so nothing is written into
    /// the user's own folders.
    /// </summary>
    public abstract class PreferencesTest : IDisposable
    {
        protected readonly string root;
        protected readonly string folder;
        protected readonly string appDataDir;

        protected PreferencesTest()
        {
            root = Path.Combine(Path.GetTempPath(), "wellarex-tests-" + Guid.NewGuid().ToString("N"));
            folder = Path.Combine(root, "prefs");
            appDataDir = Path.Combine(root, "xdg");
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appDataDir);
            MetricThresholds.resetInstance();
            SmellThresholds.resetInstance();
        }

        protected void write(string fileName, params string[] lines)
        {
            File.WriteAllLines(Path.Combine(folder, fileName), lines);
        }

        /// <summary>
        /// Runs action under a culture whose decimal separator is a comma.
        /// </summary>
        protected void inCommaCulture(Action action)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                action();
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        public void Dispose()
        {
            MetricThresholds.resetInstance();
            SmellThresholds.resetInstance();
            Directory.Delete(root, true);
        }
    }
}
