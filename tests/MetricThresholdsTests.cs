/*
 * Checks how MetricThresholds reads its file: preset profiles, custom metric lines, the fallback
 * to STANDARD, culture-independent fractions and save-then-reload round trips. Each test writes
 * the file into the base class's temporary folder and then asks the singleton for the stored
 * profile and limits. Whenever a test loads a second time, it first calls resetInstance so that a
 * fresh instance reads the newly written file.
 */
using Wellarex.BE.Preferences;
using Xunit;

namespace Wellarex.Preferences.Tests
{
    public class MetricThresholdsTests : PreferencesTest
    {
        /// <summary>
        /// Writes the lines as the whole threshold file in the test folder and then gets the
        /// instance, so any earlier instance must already have been reset.
        /// </summary>
        private MetricThresholds load(params string[] lines)
        {
            write(MetricThresholds.THRESHOLD_FILE, lines);
            return MetricThresholds.getInstance(folder);
        }

        [Fact]
        public void presetProfileGivesItsLimits()
        {
            MetricThresholds thresholds = load("MetricThresholdProfile=LENIENT");

            Assert.Equal(MetricThresholdProfile.LENIENT, thresholds.getStoredProfile());
            MetricThresholdDTO dto = thresholds.getStoredMetricThresholdObject();
            Assert.Equal(12, dto.CC);
            Assert.Equal(2000, dto.CLOC);
            Assert.Equal(5, dto.NOPF);
        }

        [Fact]
        public void customProfileReadsMetricLines()
        {
            MetricThresholds thresholds = load("MetricThresholdProfile=CUSTOM", "CC=3", "LOC=400", "LCOM=0.5");

            Assert.Equal(MetricThresholdProfile.CUSTOM, thresholds.getStoredProfile());
            MetricThresholdDTO dto = thresholds.getStoredMetricThresholdObject();
            Assert.Equal(3, dto.CC);
            // The file key LOC is expected to fill the CLOC property, so file keys and property
            // names do not always match.
            Assert.Equal(400, dto.CLOC);
            Assert.Equal(0.5, dto.LCOM);

            // The fraction is read with a '.' whatever the current culture.
            MetricThresholds.resetInstance();
            inCommaCulture(() => dto = MetricThresholds.getInstance(folder).getStoredMetricThresholdObject());
            Assert.Equal(0.5, dto.LCOM);
        }

        [Fact]
        public void missingFileOrUnknownProfileGivesStandard()
        {
            // No file has been written yet, so this reads an empty folder and expects the STANDARD
            // limits, such as CC 8.
            MetricThresholds thresholds = MetricThresholds.getInstance(folder);
            Assert.Equal(MetricThresholdProfile.STANDARD, thresholds.getStoredProfile());
            Assert.Equal(8, thresholds.getStoredMetricThresholdObject().CC);

            MetricThresholds.resetInstance();
            // An unrecognized profile name also falls back to STANDARD, checked here by CLOC 1000.
            thresholds = load("MetricThresholdProfile=HUGE");
            Assert.Equal(MetricThresholdProfile.STANDARD, thresholds.getStoredProfile());
            Assert.Equal(1000, thresholds.getStoredMetricThresholdObject().CLOC);
        }

        [Fact]
        public void savedCustomLimitsLoadBack()
        {
            // Starts from the LENIENT limits, so the untouched NOF keeps its lenient value of 30
            // after the round trip.
            MetricThresholdDTO dto = MetricThresholds.getInstance(folder).getLenientMetricThresholdDTO();
            dto.CC = 4;
            dto.CLOC = 321;
            dto.LCOM = 0.456;
            MetricThresholds.getInstance(folder).saveMetricThresholds(MetricThresholdProfile.CUSTOM, dto);

            MetricThresholds.resetInstance();
            MetricThresholds thresholds = MetricThresholds.getInstance(folder);
            Assert.Equal(MetricThresholdProfile.CUSTOM, thresholds.getStoredProfile());
            MetricThresholdDTO loaded = thresholds.getStoredMetricThresholdObject();
            Assert.Equal(4, loaded.CC);
            Assert.Equal(321, loaded.CLOC);
            // The saved 0.456 is expected to come back as 0.46, with two decimal places.
            Assert.Equal(0.46, loaded.LCOM);
            Assert.Equal(30, loaded.NOF);
        }

        [Fact]
        public void savedCustomProfileWithoutLimitsLoadsStandard()
        {
            // Saving CUSTOM without a DTO keeps CUSTOM as the profile on reload, but the test
            // expects the STANDARD limits, CC 8 and NOF 20.
            MetricThresholds.getInstance(folder).saveMetricThresholds(MetricThresholdProfile.CUSTOM);

            MetricThresholds.resetInstance();
            MetricThresholds thresholds = MetricThresholds.getInstance(folder);
            Assert.Equal(MetricThresholdProfile.CUSTOM, thresholds.getStoredProfile());
            Assert.Equal(8, thresholds.getStoredMetricThresholdObject().CC);
            Assert.Equal(20, thresholds.getStoredMetricThresholdObject().NOF);
        }

        [Fact]
        public void parsingRules()
        {
            // A preset profile line stops the custom parsing: the CC line after it is ignored.
            Assert.Equal(5, load("MetricThresholdProfile=STRINGENT", "CC=3").getCustomMetricThresholdDTO().CC);

            // A metric line with spaces around '=' is skipped, so no CC is set and the standard
            // limits stand.
            MetricThresholds.resetInstance();
            MetricThresholdDTO dto = load("MetricThresholdProfile=CUSTOM", "CC = 3", "NOF=7").getStoredMetricThresholdObject();
            Assert.Equal(8, dto.CC);
            // Even the well-formed NOF=7 line is not applied; the test expects the standard 20 for
            // it as well.
            Assert.Equal(20, dto.NOF);

            // A non-numeric metric line is skipped and the lines after it are still read.
            MetricThresholds.resetInstance();
            dto = load("MetricThresholdProfile=CUSTOM", "CC=3", "NOF=many", "NOM=9").getStoredMetricThresholdObject();
            Assert.Equal(3, dto.CC);
            // CC 3 and NOM 9 both apply on either side of the skipped NOF line.
            Assert.Equal(9, dto.NOM);

            // The last profile line of the file decides the stored profile.
            MetricThresholds.resetInstance();
            MetricThresholds thresholds = load("MetricThresholdProfile=STRINGENT", "MetricThresholdProfile=LENIENT");
            Assert.Equal(MetricThresholdProfile.LENIENT, thresholds.getStoredProfile());
            // CC 12 matches the LENIENT value seen in the first test.
            Assert.Equal(12, thresholds.getStoredMetricThresholdObject().CC);
        }
    }
}
