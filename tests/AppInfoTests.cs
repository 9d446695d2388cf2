/*
 * Checks that AppInfoReadWrite saves an AppInfo under XDG_CONFIG_HOME and loads it back field by
 * field. It also checks that a missing or unparsable file yields defaults rather than an error.
 * The constructor creates a temporary folder and points the variable at it. Dispose restores the
 * variable and deletes the folder with everything the tests wrote.
 */
using System;
using System.IO;
using AppSetingInfoFile;
using Xunit;

namespace Tests
{
    // The settings file round trip, in a temporary application-data folder.
    public class AppInfoTests : IDisposable
    {
        private readonly string _home = Path.Combine(Path.GetTempPath(), "appinfo-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public AppInfoTests()
        {
            Directory.CreateDirectory(_home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _home);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfig);
            Directory.Delete(_home, true);
        }

        [Fact]
        public void SavedSettingsLoadBack()
        {
            // The leading slash stays in the name, yet the file lands inside the temporary folder,
            // as the broken-file case shows by writing to _home/calib directly.
            var rw = new AppInfoReadWrite("/calib/appinfo.config");
            var info = new AppInfo { languageType = 1, IPAdrs = "127.0.0.1", portNum = 4352 };
            // Array fields are set by index, so AppInfo must allocate serialNum and matrixOfSensor
            // itself. Slots 3 and 1 check that elements other than the first survive the round
            // trip.
            info.serialNum[3] = "SN-0042";
            info.currentNum = 3;
            info.matrixOfSensor[1] = 0.25;

            Assert.Equal(Result.SUCCESS, rw.AppInfoSaveXML(info));
            rw.appInfoLoadXML(out AppInfo back);

            Assert.Equal(1, back.languageType);
            Assert.Equal("127.0.0.1", back.IPAdrs);
            Assert.Equal(4352, back.portNum);
            Assert.Equal("SN-0042", back.serialNum[3]);
            Assert.Equal(3, back.currentNum);
            Assert.Equal(0.25, back.matrixOfSensor[1]);
        }

        [Fact]
        public void MissingOrBrokenFileGivesDefaults()
        {
            var rw = new AppInfoReadWrite("/calib/none.config");
            rw.appInfoLoadXML(out AppInfo missing);
            Assert.Equal(20554, missing.portNum);

            // The calib subfolder is created here because nothing has been saved in this test yet.
            Directory.CreateDirectory(Path.Combine(_home, "calib"));
            File.WriteAllText(Path.Combine(_home, "calib", "broken.config"), "not xml at all");
            // An unparsable file still returns SUCCESS, and the out value holds defaults:
            // languageType 0 and "-" in serialNum[0].
            Assert.Equal(Result.SUCCESS, new AppInfoReadWrite("/calib/broken.config").appInfoLoadXML(out AppInfo broken));
            Assert.Equal(0, broken.languageType);
            Assert.Equal("-", broken.serialNum[0]);
        }
    }
}
