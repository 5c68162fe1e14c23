/*
 * Checks that the version and letter conversions give later values larger numbers and give 0 for
 * empty text, and that Run passes its arguments and waits for the program to end. The Run test
 * needs /bin/sh.
 */
using System.IO;
using Xunit;
using static PlayLauncher.Utilities.Utilities;

namespace PlayLauncher.Tests
{
    public class UtilitiesTests
    {
        // The rule behind MainWindow.CheckPlayDesignerVersion.
        [Fact]
        public void LaterVersionsAndAlphasGiveLargerNumbers()
        {
            // The digits give 17478 against 17477.
            Assert.True(ConvertVersionToInt("1.7.4.7.8", 9) > ConvertVersionToInt("1.7.4.7.7", 9));
            Assert.Equal(0, ConvertVersionToInt("", 9));
            Assert.True(ConvertAlphaToInt("H") > ConvertAlphaToInt("G"));
            Assert.Equal(0, ConvertAlphaToInt(""));
        }

        [Fact]
        public void RunStartsTheProgramWithItsArgumentsAndWaitsForIt()
        {
            DirectoryInfo folder = Directory.CreateTempSubdirectory();
            try
            {
                string script = Path.Combine(folder.FullName, "write.sh");
                // The script sleeps a second before writing, so the file exists when Run returns
                // only if Run waited. It writes next to itself because $0 is the script's path.
                File.WriteAllText(script, "sleep 1\nprintf '%s' \"$1\" > \"$(dirname \"$0\")/argument.txt\"\n");

                Run("/bin/sh", $"\"{script}\" -SILENT", true);

                Assert.Equal("-SILENT", File.ReadAllText(Path.Combine(folder.FullName, "argument.txt")));
            }
            finally
            {
                folder.Delete(true);
            }
        }
    }
}
