/*
 * Unit tests of the license code. They cover License.LoadLicense reading a "$"-separated key=value
 * content and refusing incomplete, expired or foreign content. They also cover
 * SoilLaboratoryInstallPoint's encrypted serialization round trip and its refusals, and
 * LicenseCommand's byte round trip. Each test builds its input in place.
 */
using System;
using LanreZo;
using LanreZo.License;
using Xunit;

namespace SOLog.Tests
{
    public class LicenseTests
    {
        /// <summary>
        /// Writes content in the form LoadLicense reads, with the expiry given as DateTime ticks
        /// and the role fixed to TimeBased.
        /// </summary>
        private static string Content(string serial, string company, string email, DateTime expire)
        {
            return "SerialNumber=" + serial + "$CompanyName=" + company + "$Email=" + email +
                   "$UserRole=TimeBased$ExpireDate=" + expire.Ticks + "$";
        }

        [Fact]
        public void LoadLicense_ReadsAValidContent()
        {
            // The "+" in the company name comes back as a space.
            License license = License.LoadLicense(Content("SN-1", "Soil+Lab", "a@b.c", DateTime.Now.AddDays(10)));

            Assert.NotNull(license);
            Assert.Equal("SN-1", license.SerialNumber);
            Assert.Equal("Soil Lab", license.CompanyName);
            Assert.Equal(UserRole.TimeBased, license.UserRole);
            Assert.Equal(LicenseStatus.Valid, license.LicenseStatus);
            // The application has not validated a freshly loaded license, so its type is still
            // FIRST_TIME.
            Assert.Equal(ValidationType.FIRST_TIME, license.Validation.Type);
        }

        /// <summary>
        /// Each row blanks one required field or puts the expiry a day in the past.
        /// </summary>
        [Theory]
        [InlineData("", "Company", "a@b.c", 10)]
        [InlineData("SN-1", "", "a@b.c", 10)]
        [InlineData("SN-1", "Company", "", 10)]
        [InlineData("SN-1", "Company", "a@b.c", -1)]
        public void LoadLicense_RefusesMissingFieldsAndExceededDate(string serial, string company, string email, int days)
        {
            Assert.Null(License.LoadLicense(Content(serial, company, email, DateTime.Now.AddDays(days))));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("no license here")]
        public void LoadLicense_RefusesEmptyOrForeignContent(string content)
        {
            Assert.Null(License.LoadLicense(content));
        }

        [Fact]
        public void InstallPoint_SerializesAndDeserializes()
        {
            SoilLaboratoryInstallPoint point = new SoilLaboratoryInstallPoint
            {
                RunningCount = 7,
                LicenseStatus = LicenseStatus.CountExceed,
                DeactivationCode = "D-42"
            };

            string serialized = point.Serialize();
            SoilLaboratoryInstallPoint read = SoilLaboratoryInstallPoint.DeSerialize(serialized);

            // The deactivation code must not show as plain text in the serialized form, yet must
            // survive the round trip.
            Assert.DoesNotContain("D-42", serialized);
            Assert.Equal(7, read.RunningCount);
            Assert.Equal(LicenseStatus.CountExceed, read.LicenseStatus);
            Assert.Equal("D-42", read.DeactivationCode);
        }

        /// <summary>
        /// Non-Base64 text and Base64 that does not decrypt must each give null rather than an
        /// exception.
        /// </summary>
        [Theory]
        [InlineData("not base64 !")]
        [InlineData("QUJD")]
        [InlineData("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA=")]
        public void InstallPoint_RefusesContentItCannotDecrypt(string content)
        {
            Assert.Null(SoilLaboratoryInstallPoint.DeSerialize(content));
        }

        [Fact]
        public void InstallPoint_DecryptNeedsTheSameKey()
        {
            string encrypted = SoilLaboratoryInstallPoint.Encrypt("1*Valid*X", "one key");

            Assert.Equal("1*Valid*X", SoilLaboratoryInstallPoint.Decrypt(encrypted, "one key"));
            // Under the wrong key, Decrypt either fails and returns null or yields other text;
            // both differ from the original.
            Assert.NotEqual("1*Valid*X", SoilLaboratoryInstallPoint.Decrypt(encrypted, "another key"));
        }

        [Fact]
        public void LicenseCommand_GetCommandReadsWhatGetBytesWrote()
        {
            LicenseCommand command = new LicenseCommand { Code = 8, CommandType = 1, Parameters = "serial" };

            Assert.True(LicenseCommand.GetCommand(command.GetBytes()) == command);
            // Three zero bytes read back as a default command with an empty parameter string.
            Assert.True(LicenseCommand.GetCommand(new byte[3]) == new LicenseCommand { Parameters = "" });
        }
    }
}
