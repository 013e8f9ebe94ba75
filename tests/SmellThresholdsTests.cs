/*
 * Checks how SmellThresholds reads and saves its file, where each line holds a smell name, '=', a
 * YES or NO switch and comma-separated limits. Smells absent from the file keep their defaults.
 */
using System.IO;
using Wellarex.BE.Preferences;
using Xunit;

namespace Wellarex.Preferences.Tests
{
    public class SmellThresholdsTests : PreferencesTest
    {
        [Fact]
        public void fileSwitchesSmellsAndSetsLimits()
        {
            // The first line's non-numeric limit keeps its default and the lines after it are
            // still read. The third line has three parts ("YES", "", "50") and is ignored.
            write(SmellThresholds.SMELL_THRESHOLD_FILE, "IMPERATIVE ABSTRACTION=NO,many", "long method =NO,77", "LONG METHOD=YES, 50", "MULTIFACETED ABSTRACTION=YES,0.5,9,3");

            SmellThresholdDTO dto = SmellThresholds.getInstance(folder).getStoredSmellThresholdDTO();
            // The lower-case name with a space before '=' still matches, so this file accepts a
            // form that the metric file skips.
            Assert.False(dto.LNG_MTH);
            Assert.Equal(77, dto.LNG_MTH_Threshold);
            Assert.Equal(0.5, dto.MUL_ABS_Threshold);
            Assert.Equal(9, dto.MUL_ABS_Threshold2);
            Assert.Equal(3, dto.MUL_ABS_Threshold3);
            // CMP_MTH is not in the file, so it keeps its default switch and its limit of 8.
            Assert.True(dto.CMP_MTH);
            Assert.Equal(8, dto.CMP_MTH_Threshold);
            Assert.False(dto.IMP_ABS);
            // The NO switch applies even though the limit "many" is not a number, and that limit
            // keeps its default of 100.
            Assert.Equal(100, dto.IMP_ABS_Threshold);
        }

        [Fact]
        public void savedSwitchesAndLimitsLoadBack()
        {
            // The test does not create the new subfolder, so saveDTO has to write into a folder
            // that does not exist yet.
            string newFolder = Path.Combine(folder, "new");
            SmellThresholdDTO dto = new SmellThresholdDTO();
            dto.UNUT_ABS = false;
            dto.EPT_CTCH = false;
            dto.MUL_ABS_Threshold = 0.456;
            dto.INS_MOD_Threshold3 = 42;
            dto.FEA_CON_Threshold1 = 0.25f;
            SmellThresholds.getInstance(newFolder).saveDTO(dto);

            SmellThresholds.resetInstance();
            SmellThresholdDTO loaded = SmellThresholds.getInstance(newFolder).getStoredSmellThresholdDTO();
            Assert.False(loaded.UNUT_ABS);
            Assert.False(loaded.EPT_CTCH);
            Assert.True(loaded.A_UNS_DEP);
            // 0.456 is expected back as 0.46, while the float 0.25 and the int 42 come back
            // unchanged.
            Assert.Equal(0.46, loaded.MUL_ABS_Threshold);
            Assert.Equal(42, loaded.INS_MOD_Threshold3);
            Assert.Equal(0.25f, loaded.FEA_CON_Threshold1);
            Assert.Equal(100, loaded.LNG_MTH_Threshold);

            // Fractions are saved and read with a '.' whatever the current culture.
            inCommaCulture(() =>
            {
                SmellThresholds.getInstance(newFolder).saveDTO(dto);
                SmellThresholds.resetInstance();
                loaded = SmellThresholds.getInstance(newFolder).getStoredSmellThresholdDTO();
            });
            Assert.Equal(0.46, loaded.MUL_ABS_Threshold);
            Assert.Equal(0.25f, loaded.FEA_CON_Threshold1);
        }
    }
}
