/*
 * Checks saving and reading the two smell-tagging flags, which live in .config/SmellTagging.config
 * under the given folder.
 */
using System.IO;
using Wellarex.BE.Preferences;
using Xunit;

namespace Wellarex.Preferences.Tests
{
    public class SmellTaggingPreferencesTests : PreferencesTest
    {
        [Fact]
        public void savedFlagsLoadBack()
        {
            // The first argument is the design flag and the second is the implementation flag,
            // matching the order in which the asserts read them back.
            SmellTaggingPreferences.save(true, false, folder);

            SmellTaggingPreferences.GetSmellTaggingPreferences(out bool design, out bool impl, folder);
            Assert.True(design);
            Assert.False(impl);
        }

        [Fact]
        public void missingFileGivesFalseAndLowerCaseYesCounts()
        {
            SmellTaggingPreferences.GetSmellTaggingPreferences(out bool design, out bool impl, folder);
            Assert.False(design);
            Assert.False(impl);

            Directory.CreateDirectory(Path.Combine(folder, ".config"));
            // A lower-case yes is read as true, and the design key, absent from the file, reads as
            // false.
            write(Path.Combine(".config", "SmellTagging.config"), "DisableImplSmellTagging=yes");
            SmellTaggingPreferences.GetSmellTaggingPreferences(out design, out impl, folder);
            Assert.False(design);
            Assert.True(impl);
        }
    }
}
