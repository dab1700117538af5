using System;
using System.Globalization;
using System.IO;
using IxvoLia.Model;

namespace IxvoLia.Shared
{
    /// <summary>
    /// Which settings file: the default one shipped with the program, or the one this computer keeps.
    /// </summary>
    public enum SettingFileType
    {
        Default,
        ForMachine
    }

    public static class Tools
    {
        public static string GetXmlFilePath(SettingFileType settingFileType)
        {
            if (settingFileType == SettingFileType.Default)
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings", "DefaultSettings.xml");
            }

            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SOLog", "MachineSettings.xml");
        }

        /// <summary>
        /// Machine settings older than the shipped default settings are out of date.
        /// </summary>
        public static DateTime GetLatestSettingsModifyDate()
        {
            string pathDefaultSettings = GetXmlFilePath(SettingFileType.Default);

            return File.Exists(pathDefaultSettings) ? File.GetLastWriteTime(pathDefaultSettings) : DateTime.MinValue;
        }

        public static string GetPreferenceFileSyntaxErrorMessage()
        {
            return string.Format(Message.PREFERENCE_FILE_SYNTAX_ERROR_X_S, GetXmlFilePath(SettingFileType.ForMachine));
        }

        /// <summary>
        /// The culture of the language file in the settings (e.g. "en-US.lng"), else the current culture.
        /// </summary>
        public static CultureInfo DetermineCulture()
        {
            try
            {
                Setting setting = Setting.ReadXml(SettingFileType.ForMachine);

                return new CultureInfo(Path.GetFileNameWithoutExtension(setting.Language));
            }
            catch (Exception)
            {
                return CultureInfo.CurrentCulture;
            }
        }

        public static string GetLicenseOwnerTypeMessageIfAvailable()
        {
            LanreZo.License.License license = SOLicenseHelper.License;

            if (license == null || string.IsNullOrEmpty(license.CompanyName))
            {
                return string.Empty;
            }

            return string.Format(Message.LICENSE_OWNER_X_S_X_S_X_D, license.CompanyName, license.UserRole, license.DaysRemaining);
        }
    }
}
