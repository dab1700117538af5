/*
 * Holds the fields of one license and builds a License from text made of name=value pairs
 * separated by '$'. LoadLicense fills a table keyed by the field-name constants and keeps only
 * pairs whose name is in that table. It rejects text whose expiry ticks fall before today, and it
 * requires a serial number, company name, email and a parsable expiry before it builds and returns
 * the object. Every other path returns null. GetLicenseDictionary goes the other way: it returns
 * the same names with the role as its enum name and the expiry as ticks.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using IOPath = System.IO.Path;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace LanreZo.License
{
    // ReSharper disable InconsistentNaming
    #region License

    /// <summary>
    /// License File Container
    /// </summary>
    public partial class License
    {
        public String SerialNumber;
        public String CompanyName;
        public String Manager;
        public String Address;
        public String ContactInfo;
        public String WebSite;
        public String Email;
        /// <summary>
        /// Carried in text as raw ticks, so a license built by LoadLicense has
        /// DateTimeKind.Unspecified.
        /// </summary>
        public DateTime ExpireDate;
        public UserRole UserRole;

        /// <summary>
        /// XmlIgnore leaves this field and the next two out of XML serialization; LoadLicense sets
        /// LicenseStatus and DeactivationCode itself.
        /// </summary>
        [XmlIgnore]
        public UserRole LicenseUserRole;

        [XmlIgnore] public LicenseStatus? LicenseStatus;

        [XmlIgnore] public string DeactivationCode;

        public string RequestCode; // computer GeneratedString
        /// <summary>
        /// LoadLicense passes its initialDaysRemaining here. AvailableOfflineSessions starts at 0
        /// and changes only through SetAvailableOfflineSessions.
        /// </summary>
        public License(int daysRemaining = 0)
        {
            DaysRemaining = daysRemaining;
        }
        /// <summary>
        /// Gets the no. of days remaining before license expiration, if licensed applications is in Evaluation mode
        /// </summary>
        public int DaysRemaining
        {
            get;
            private  set;
        }

        /// <summary>
        /// Sets the no. of days remaining before license expiration, if licensed applications is in Evaluation mode
        /// </summary>
        /// <param name="daysRemaining"></param>
        public void SetDaysRemaining(int daysRemaining)
        {
            DaysRemaining = daysRemaining;
        }

        /// <summary>
        /// Gets the no of offline sessions remaining, if licensed applications is in Evaluation mode
        /// </summary>
        public int AvailableOfflineSessions
        {
            get;
            private  set;
        }

        /// <summary>
        /// Sets the no offline sessions remaining, if licensed applications is in Evaluation mode
        /// </summary>
        public void SetAvailableOfflineSessions(int availableOfflineSessions)
        {
            AvailableOfflineSessions = availableOfflineSessions;
        }

        /// <summary>
        /// Null or empty ContactInfo, Address, WebSite and Email are overwritten with stdCsym on
        /// this object itself, so the change outlasts the call. It then returns one entry per field
        /// under the same name constants that LoadLicense reads.
        /// </summary>
        private NameValueCollection GetLicenseDictionary
            ()
        {
            if (String.IsNullOrEmpty(ContactInfo))
                ContactInfo = stdCsym;

            if (String.IsNullOrEmpty(Address))
                Address = stdCsym;


            if (String.IsNullOrEmpty(WebSite))
                WebSite = stdCsym;


            if (String.IsNullOrEmpty(Email))
                Email = stdCsym;


            // ExpireDate is written as its Ticks count, the form LoadLicense turns back into a
            // date with new DateTime(ticks).
            NameValueCollection testDict = new NameValueCollection(StringComparer.Ordinal)
                                               {
                                                   {SERIAL_NAME, SerialNumber},
                                                   {COMPANY_NAME_NAME, CompanyName},
                                                   {MANAGER_NAME, Manager},
                                                   {CONTANCT_INFO_NAME, ContactInfo},
                                                   {ADDRESS_NAME, Address},
                                                   {WEB_SITE_NAME, WebSite},
                                                   {EMAIL_NAME, Email},
                                                   {USER_ROLE_NAME, UserRole.ToString() },
                                                   {EXPIRE_DATE_NAME, ExpireDate.Ticks.ToString()}
                                               };

         
            return testDict;
        }

        /// <summary>
        /// Load License from given serialized string
        /// </summary>
        /// <param name="licenseConenet"></param>
        /// <param name="initialDaysRemaining"></param>
        /// <returns></returns>
        public static License LoadLicense(string licenseConenet, int initialDaysRemaining = 0)
        {
            if (String.IsNullOrEmpty(licenseConenet) == true) return null;
            try
            {
                // Every accepted name starts at stdCsym. The indexer returns null for a name that
                // was never added, so the loop below skips unknown names.
                NameValueCollection testDict = new NameValueCollection(StringComparer.Ordinal)
                                                    {
                                                        {SERIAL_NAME, stdCsym},
                                                        {COMPANY_NAME_NAME, stdCsym},       
                                                        {EMAIL_NAME, stdCsym},
                                                        {CONTANCT_INFO_NAME, stdCsym},
                                                        {ADDRESS_NAME, stdCsym},
                                                        {WEB_SITE_NAME, stdCsym},
                                                        {USER_ROLE_NAME, stdCsym},
                                                        {MANAGER_NAME, stdCsym},
                                                        {EXPIRE_DATE_NAME, stdCsym}
                                                    };
                // Strips every trailing '$', so "a=1$b=2$$" splits into just two pieces.
                while (licenseConenet.EndsWith("$"))
                {
                    licenseConenet = licenseConenet.Substring(0, licenseConenet.Length - 1);
                }
                var keyValues = licenseConenet.Split(new char[] { '$' });
                foreach (var kv in keyValues)
                {
                    // A piece with no '=' or more than one, such as "k=a=b", does not split into
                    // exactly two parts and is skipped, so that field keeps stdCsym. When a name
                    // repeats, the later value wins.
                    var arr = kv.Split('=');
                    if (arr.Length == 2)
                    {
                        if (testDict[arr[0]] != null)
                        {
                            testDict[arr[0]] = arr[1];
                        }
                    }
                }
                Int64 expiredateNumber;
                // If the expiry text does not parse as ticks, this check is skipped. The later
                // parse then fails on the same text, and the method still returns null.
                bool expireDate = Int64.TryParse(testDict[EXPIRE_DATE_NAME].Trim(), out expiredateNumber);

                if (expireDate)
                {
                    // Only dates are compared against today's local date, so a license that
                    // expires today still loads. Ticks outside the DateTime range make the
                    // constructor throw, and the catch turns that into null.
                    bool expire_date = (new DateTime(expiredateNumber).Date >= DateTime.Now.Date);
                    if (expire_date == false)
                    {
                        return null;

                    }
                }
                bool serialNumber = (String.IsNullOrEmpty(testDict[SERIAL_NAME]) == false);

                if (serialNumber == true)
                {
                    bool companyName = (String.IsNullOrEmpty(testDict[COMPANY_NAME_NAME]) == false);
                    if (companyName == true)
                    {
                        bool email = (String.IsNullOrEmpty(testDict[EMAIL_NAME]) == false);
                        if (email == true)
                        {
                            Int64 expDate;
                            bool expire = (Int64.TryParse(testDict[EXPIRE_DATE_NAME],
                                                                         out expDate) == true);
                            if (expire == true)
                            {
                                UserRole role;
                                // A role that fails to parse does not reject the license; UserRole
                                // keeps its default. Enum.TryParse also accepts numeric text.
                                bool roleParsed = Enum.TryParse(testDict[USER_ROLE_NAME], out role);
                                License license = new License(initialDaysRemaining);
                                // only return license if it has serialnumber and complay name
                                    license.SerialNumber = testDict[SERIAL_NAME];
                                    // Only the company name, contact info and address are
                                    // URL-decoded; the serial, email, web site and manager are
                                    // used as read.
                                    license.CompanyName = WebUtility.UrlDecode(testDict[COMPANY_NAME_NAME]);
                                    license.Email = testDict[EMAIL_NAME];
                                    license.ContactInfo = WebUtility.UrlDecode(testDict[CONTANCT_INFO_NAME]);
                                    license.Address = WebUtility.UrlDecode(testDict[ADDRESS_NAME]);
                                    license.WebSite = testDict[WEB_SITE_NAME];
                                    license.ExpireDate = new DateTime(expDate);
                                    if (roleParsed == true)
                                        license.UserRole = (UserRole)role;
                                    license.Manager = testDict[MANAGER_NAME];
                                    // Every successful load sets the status to Valid. RequestCode
                                    // and DeactivationCode are set to stdCsym and are not read
                                    // from the text.
                                    license.LicenseStatus = global::LanreZo.LicenseStatus.Valid;
                                    license.RequestCode = stdCsym;
                                    license.DeactivationCode = stdCsym;
                                    return license;
                                }
                            }
                        }
                    }
                
            }
            catch (Exception ex)
            {
            }
            // Reached when a required field is empty, when the expiry is unparsable or past, or
            // when the block above threw.
            return null;
        }


    #endregion

        // ReSharper restore InconsistentNaming
    }
}
