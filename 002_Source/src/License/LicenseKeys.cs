using System;

namespace LanreZo.License
{
    /// <summary>
    /// The keys of a license's content ("key=value$key=value$...") and its validation.
    /// </summary>
    public partial class License
    {
        /// <summary>
        /// These names must match the keys in the content exactly, because the lookup is ordinal.
        /// </summary>
        private const string SERIAL_NAME = "SerialNumber";
        private const string COMPANY_NAME_NAME = "CompanyName";
        private const string MANAGER_NAME = "Manager";
        private const string CONTANCT_INFO_NAME = "ContactInfo";
        private const string ADDRESS_NAME = "Address";
        private const string WEB_SITE_NAME = "WebSite";
        private const string EMAIL_NAME = "Email";
        private const string USER_ROLE_NAME = "UserRole";
        private const string EXPIRE_DATE_NAME = "ExpireDate";

        /// <summary>
        /// Placeholder of a value the content does not give.
        /// </summary>
        private static readonly string stdCsym = String.Empty;

        /// <summary>
        /// Each License gets its own validation object. XmlIgnore on the property keeps it out of
        /// the serialized file.
        /// </summary>
        private LicenseValidation validation = new LicenseValidation();

        /// <summary>
        /// Gets how the licensed application may run; FIRST_TIME until the application validates it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public LicenseValidation Validation
        {
            get { return validation; }
        }
    }

    public class LicenseValidation
    {
        public ValidationType Type { get; set; }
    }

    public static class LicenseConstants
    {
        /// <summary>
        /// A single static value shared by all callers. It starts as Empty and anyone can overwrite
        /// it.
        /// </summary>
        public static LicenseCommand cmd = LicenseCommand.Empty;
    }
}
