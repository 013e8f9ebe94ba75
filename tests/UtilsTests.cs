/*
 * Checks where the preferences go when no folder is passed, and that a failed read is logged. The
 * base class points XDG_CONFIG_HOME at appDataDir, which .NET uses as the application-data folder
 * on Unix-like systems, so both files land under appDataDir/Wellarex.
 */
using System.IO;
using Wellarex.BE.Preferences;
using Xunit;

namespace Wellarex.Preferences.Tests
{
    public class UtilsTests : PreferencesTest
    {
        [Fact]
        public void withoutFolderPreferencesLiveInAppDataDir()
        {
            MetricThresholds.getInstance().saveMetricThresholds(MetricThresholdProfile.STRINGENT);
            MetricThresholds.resetInstance();
            Assert.Equal(MetricThresholdProfile.STRINGENT, MetricThresholds.getInstance().getStoredProfile());

            SmellTaggingPreferences.save(false, true);
            SmellTaggingPreferences.GetSmellTaggingPreferences(out bool design, out bool impl);
            Assert.False(design);
            Assert.True(impl);

            string wellarexDir = Path.Combine(appDataDir, "Wellarex");
            Assert.True(File.Exists(Path.Combine(wellarexDir, MetricThresholds.THRESHOLD_FILE)));
            Assert.True(File.Exists(Path.Combine(wellarexDir, ".config", "SmellTagging.config")));
        }

        [Fact]
        public void readFailureIsLogged()
        {
            // No file exists in folder, so the profile falls back to STANDARD, and the failure is
            // written to Wellarex.log together with the missing file's path.
            Assert.Equal(MetricThresholdProfile.STANDARD, MetricThresholds.getInstance(folder).getStoredProfile());

            string log = File.ReadAllText(Path.Combine(appDataDir, "Wellarex", "Wellarex.log"));
            Assert.Contains("Metric threshold profile couldn't find; using the default profile.", log);
            Assert.Contains(Path.Combine(folder, MetricThresholds.THRESHOLD_FILE), log);
        }
    }
}
