/*
 * Tests the settings file, the licence check and TextDouble. The settings tests first send the
 * per-user data folder to a fresh temporary folder through environment variables, then write and
 * read the machine settings file there. The licence test writes licence and install-point files
 * into its own folder and validates twice. The TextDouble tests cover parsing, independence from
 * the current culture, range predicates and defaults. UseOwnDataFolder must run before any machine
 * settings are read or written.
 */
using System;
using System.Globalization;
using System.IO;
using IxvoLia;
using IxvoLia.Model;
using IxvoLia.Shared;
using LanreZo;
using LanreZo.License;
using Xunit;

namespace SOLog.Tests
{
    public class SettingLicenceTextDoubleTests
    {
        // the machine settings file lives below the user's data folder: point it at a folder of the test
        private static string UseOwnDataFolder()
        {
            // Only the fresh directory around the returned path is kept.
            string folder = Path.GetDirectoryName(SampleProject.TempFile("x"));
            // XDG_DATA_HOME is the user data folder on Linux and LOCALAPPDATA the one on Windows,
            // so setting both redirects the path on either platform.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            Environment.SetEnvironmentVariable("LOCALAPPDATA", folder);
            // Checks the redirection took hold before anything is written, so a passing test
            // cannot touch the real settings file.
            Assert.StartsWith(folder, Tools.GetXmlFilePath(SettingFileType.ForMachine));
            return Tools.GetXmlFilePath(SettingFileType.ForMachine);
        }

        [Fact]
        public void Settings_WriteXmlThenReadXmlKeepsUnitSystemAndLanguage()
        {
            UseOwnDataFolder();
            // The default settings read here are Metric with 10 depth units per landscape page.
            Setting setting = Setting.ReadXml(SettingFileType.Default);
            Assert.Equal(UnitSystem.Metric, setting.UnitSystem);
            Assert.Equal(10, setting.DepthPerPageLandscape.Value);
            setting.UnitSystem = UnitSystem.ksf;
            setting.Language = "fa-IR.lng";
            setting.SptResultsLimitation = SptResultsLimitation._32;

            setting.WriteXml(SettingFileType.ForMachine, false);
            // The read below still expects the values of the first write, so writing a fresh
            // Setting with true as the second argument must leave them in place.
            new Setting().WriteXml(SettingFileType.ForMachine, true);
            Setting read = Setting.ReadXml(SettingFileType.ForMachine);

            Assert.Equal(UnitSystem.ksf, read.UnitSystem);
            Assert.Equal("fa-IR.lng", read.Language);
            Assert.Equal(SptResultsLimitation._32, read.SptResultsLimitation);
            // The culture comes from the language file name without its extension: "fa-IR.lng"
            // gives fa-IR.
            Assert.Equal("fa-IR", Tools.DetermineCulture().Name);
        }

        [Theory]
        [InlineData("<Setting><UnitSystem>Metric</UnitSystem>")]
        [InlineData("<Project Name=\"x\" />")]
        public void Settings_BrokenMachineFileIsRefused(string content)
        {
            string path = UseOwnDataFolder();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);

            Assert.ThrowsAny<Exception>(() => Setting.ReadXml(SettingFileType.ForMachine));
            // Once the machine file is refused, the culture falls back to the current culture.
            Assert.Equal(CultureInfo.CurrentCulture, Tools.DetermineCulture());
        }

        private static string Licence(DateTime expire)
        {
            // Key=value pairs are separated by '$', and the expiry date is given in ticks.
            return "SerialNumber=SN-1$CompanyName=Lab$Email=a@b.c$UserRole=TimeBased$ExpireDate=" + expire.Ticks + "$";
        }

        // no licence, one that does not load, and one that ran here and has expired (then the install point stays deactivated)
        [Theory]
        [InlineData(null, false, LicenseCommandType.ShowLicenseNotFoundMessageBox, LicenseStatus.NotInstalled)]
        [InlineData("not a licence", false, LicenseCommandType.ShowLicenseContentInValidMessageBox, LicenseStatus.NotInstalled)]
        [InlineData("expired", true, LicenseCommandType.ShowDateExceededMessageBox, LicenseStatus.Deactivated)]
        public void Licence_WithoutAValidLicenceRunsRestricted(string content, bool ranBefore, LicenseCommandType expectedCommand, LicenseStatus expectedStatus)
        {
            string folder = Path.GetDirectoryName(SampleProject.TempFile("x"));
            string licencePath = SOLicenseHelper.GetLicenseFilePath(folder);
            Directory.CreateDirectory(Path.GetDirectoryName(licencePath));
            // The "expired" marker is replaced by a well-formed licence that ran out two days ago.
            if (content != null) File.WriteAllText(licencePath, content == "expired" ? Licence(DateTime.Now.AddDays(-2)) : content);
            // The install point's path is stored with backslashes, so they are turned into the
            // platform separator. The file is written as Valid with deactivation code D1, as if
            // the program had already run here with a licence.
            if (ranBefore) File.WriteAllText(Path.Combine(folder, new SoilLaboratoryInstallPoint().FilePath.Replace('\\', Path.DirectorySeparatorChar)), new SoilLaboratoryInstallPoint { LicenseStatus = LicenseStatus.Valid, DeactivationCode = "D1" }.Serialize());

            // Validating a second time must give the same restricted result; the command is only
            // checked on the first run.
            for (int run = 1; run <= 2; run++)
            {
                LicenseCommandType command;
                License license = SOLicenseHelper.Validate(folder, out command);

                Assert.Equal(ValidationType.TEST_WITH_USAGE_LIMITATIONS, license.Validation.Type);
                // The helper's static License must also not be unrestricted after Validate.
                Assert.NotEqual(ValidationType.UNRESTRICTED, SOLicenseHelper.License.Validation.Type);
                Assert.Equal(expectedStatus, license.LicenseStatus);
                if (run == 1) Assert.Equal(expectedCommand, command);
            }
            // In all three cases the code D1 cannot reactivate.
            Assert.False(SOLicenseHelper.Reactivate(folder, "D1"));
        }

        [Theory]
        [InlineData("-2.5", true, -2.5)]
        [InlineData("2,5", false, 0)]
        [InlineData(null, false, 0)]
        public void TextDouble_ParsesNumbersOnly(string text, bool valid, double value)
        {
            // "-2.5" parses, "2,5" does not because a comma is not taken as the decimal point, and
            // null does not. An invalid value reads as 0 from DoubleValue and as null from
            // ConvertToDouble.
            TextDouble number = new TextDouble(text);

            Assert.Equal(valid, number.IsValid);
            Assert.Equal(value, number.DoubleValue);
            Assert.Equal(valid ? (double?)value : null, number.ConvertToDouble);
            // A TextDouble cast from a string must be exactly as valid as one built from it.
            Assert.Equal(valid, ((TextDouble)text).IsValid);
        }

        // a project saved on one computer opens on another whose decimal separator is a comma
        [Fact]
        public void TextDouble_ProjectValuesDoNotDependOnTheCulture()
        {
            CultureInfo before = CultureInfo.CurrentCulture;
            // de-DE writes decimals with a comma, so these checks pass only if TextDouble parses
            // and formats the same way in every culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(2.5, new TextDouble("2.5").DoubleValue);
                // A round trip through TextValue must give back 2.5.
                Assert.Equal(2.5, new TextDouble(new TextDouble(2.5).TextValue).DoubleValue);
                Assert.Equal(3.25, ((TextDouble)new TextDoubleConverter().ConvertFrom(null, CultureInfo.InvariantCulture, "3.25")).DoubleValue);
            }
            finally
            {
                // Restored in finally so later tests see the culture they started with, even when
                // an assertion fails.
                CultureInfo.CurrentCulture = before;
            }
        }

        [Fact]
        public void TextDouble_RangeAndDefault()
        {
            // HaveMinimumValue is a predicate on the parsed number; 1.5 lies outside 0 to 1, so
            // the value is invalid.
            TextDouble cs = new TextDouble("1.5") { HaveMinimumValue = m => m >= 0 && m <= 1 };

            Assert.False(cs.IsValid);
            Assert.True(new TextDouble("0.4") { HaveMinimumValue = cs.HaveMinimumValue }.IsValid);
            // GetValueDefault returns a decimal: the parsed value when the text is valid,
            // otherwise the given default (-1 for "x").
            Assert.Equal(2.5m, new TextDouble("2.5").GetValueDefault(-1));
            Assert.Equal(-1m, new TextDouble("x").GetValueDefault(-1));
        }
    }
}
