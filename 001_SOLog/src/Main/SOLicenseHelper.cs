using System;
using System.IO;
using LanreZo;
using LanreZo.License;

namespace IxvoLia.Shared
{
    /// <summary>
    /// Loads this computer's licence through the LanreZo library and decides how SO-Log may run (no WPF here).
    /// </summary>
    public static class SOLicenseHelper
    {
        public const string LicenseFileName = "License.lic";
        public const int REMAIN_DAYS_WARNING = 30;

        /// <summary>
        /// The folder the install point's paths are relative to.
        /// </summary>
        public static readonly string DataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        /// <summary>
        /// The licence SO-Log runs with (set by Validate).
        /// </summary>
        public static LanreZo.License.License License { get; private set; }

        /// <summary>
        /// Reads the licence and the install point below dataDirectory, counts this run and gives the licence
        /// with its validation type: NORMAL for a valid licence, else TEST_WITH_USAGE_LIMITATIONS; command tells the case.
        /// </summary>
        public static LanreZo.License.License Validate(string dataDirectory, out LicenseCommandType command)
        {
            SoilLaboratoryInstallPoint installPoint = ReadInstallPoint(dataDirectory) ?? new SoilLaboratoryInstallPoint() { LicenseStatus = LicenseStatus.NotInstalled, DeactivationCode = Guid.NewGuid().ToString("N").ToUpperInvariant() };
            string licensePath = GetLicenseFilePath(dataDirectory);
            LanreZo.License.License license = File.Exists(licensePath) ? LanreZo.License.License.LoadLicense(File.ReadAllText(licensePath)) : null;

            installPoint.RunningCount++;

            if (!File.Exists(licensePath))
            {
                command = LicenseCommandType.ShowLicenseNotFoundMessageBox;
            }
            else if (installPoint.LicenseStatus == LicenseStatus.Deactivated)
            {
                // Deactivated here until reactivated (Reactivate)
                command = LicenseCommandType.ShowDateExceededMessageBox;
                license = null;
            }
            else if (license == null && installPoint.LicenseStatus == LicenseStatus.Valid)
            {
                // The licence this computer ran with no longer loads: its date is exceeded
                command = LicenseCommandType.ShowDateExceededMessageBox;
                installPoint.LicenseStatus = LicenseStatus.Deactivated;
            }
            else if (license == null)
            {
                command = LicenseCommandType.ShowLicenseContentInValidMessageBox;
            }
            else
            {
                installPoint.LicenseStatus = LicenseStatus.Valid;
                license.SetDaysRemaining((license.ExpireDate.Date - DateTime.Now.Date).Days);
                command = license.DaysRemaining <= REMAIN_DAYS_WARNING ? LicenseCommandType.ShowRemainDaysMessageBox : LicenseCommandType.Status;
            }

            if (license == null)
            {
                license = new LanreZo.License.License();
                license.Validation.Type = ValidationType.TEST_WITH_USAGE_LIMITATIONS;
            }
            else
            {
                license.Validation.Type = license.UserRole == UserRole.Demo ? ValidationType.TEST_WITH_USAGE_LIMITATIONS : ValidationType.NORMAL;
            }

            license.LicenseStatus = installPoint.LicenseStatus;
            license.DeactivationCode = installPoint.DeactivationCode;

            WriteInstallPoint(dataDirectory, installPoint);

            License = license;
            return license;
        }

        /// <summary>
        /// Reactivates a deactivated install point: needs its deactivation code and a licence that loads again.
        /// </summary>
        public static bool Reactivate(string deactivationCode)
        {
            return Reactivate(DataDirectory, deactivationCode);
        }

        public static bool Reactivate(string dataDirectory, string deactivationCode)
        {
            SoilLaboratoryInstallPoint installPoint = ReadInstallPoint(dataDirectory);
            string licensePath = GetLicenseFilePath(dataDirectory);

            if (installPoint == null || installPoint.LicenseStatus != LicenseStatus.Deactivated || installPoint.DeactivationCode != deactivationCode
                || !File.Exists(licensePath) || LanreZo.License.License.LoadLicense(File.ReadAllText(licensePath)) == null)
            {
                return false;
            }

            installPoint.LicenseStatus = LicenseStatus.Valid;
            WriteInstallPoint(dataDirectory, installPoint);
            return true;
        }

        public static string GetLicenseFilePath(string dataDirectory)
        {
            return Path.Combine(dataDirectory, ToLocalPath(SoilLaboratoryInstallPoint.LicenseDataSubDirectory), LicenseFileName);
        }

        private static string GetInstallPointFilePath(string dataDirectory)
        {
            return Path.Combine(dataDirectory, ToLocalPath(new SoilLaboratoryInstallPoint().FilePath));
        }

        private static string ToLocalPath(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        private static SoilLaboratoryInstallPoint ReadInstallPoint(string dataDirectory)
        {
            string path = GetInstallPointFilePath(dataDirectory);

            return File.Exists(path) ? SoilLaboratoryInstallPoint.DeSerialize(File.ReadAllText(path)) : null;
        }

        private static void WriteInstallPoint(string dataDirectory, SoilLaboratoryInstallPoint installPoint)
        {
            string path = GetInstallPointFilePath(dataDirectory);

            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, installPoint.Serialize());
        }
    }
}
