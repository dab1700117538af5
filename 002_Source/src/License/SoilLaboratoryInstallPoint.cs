/*
 * Keeps an install's running count, license status and deactivation code, and packs them into one
 * encrypted string. Serialize joins the three values with '*' and passes the text to Encrypt.
 * DeSerialize decrypts, splits and parses them back, returning null on any mismatch.
 * ApplicationCode and the two location fields are not part of that string.
 */
using System;

namespace LanreZo.License
{
    /// <summary>
    /// Holds install point data.
    /// </summary>
    [Serializable]
    public partial class SoilLaboratoryInstallPoint
    {
        /// <summary>
        /// NonSerialized keeps these two locations out of binary serialization; both are built from
        /// LicenseDataSubDirectory.
        /// </summary>
        [NonSerialized]
        public string FilePath = LicenseDataSubDirectory + DataFileSuffix;
        [NonSerialized]
        public string RegistryKey = LicenseDataSubDirectory;

        #region Properties

        private int runningCount;
        /// <summary>
        /// Gets or sets the running count.
        /// </summary>
        /// <value>
        /// The running count.
        /// </value>
        public int RunningCount
        {
            get { return runningCount; }
            set { runningCount = value; }
        }

        private LicenseStatus status;
        public LicenseStatus LicenseStatus
        {
            get { return status; }
            set { status = value; }
        }

        private string deactivationCode;

        public string DeactivationCode
        {
            get { return deactivationCode; }
            set { deactivationCode = value; }
        }

        private ApplicationCode applicationCode;

        public ApplicationCode ApplicationCode
        {
            get { return applicationCode; }
            set { applicationCode = value; }
        }

        #endregion

        #region Serialize/DeSerialize

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            // For example, a count of 5, status Valid and code ABC give "5*Valid*ABC" before
            // encryption.
            string value =
                String.Format("{0}*{1}*{2}", RunningCount, LicenseStatus,
                              DeactivationCode);
            return Encrypt(value, "<install-point-encryption-key>");
        }

        /// <summary>
        /// Deserialize SoilLaboratory Install point
        /// </summary>
        /// <param name="serializedValue"></param>
        /// <returns></returns>
        public static SoilLaboratoryInstallPoint DeSerialize(string serializedValue)
        {
            if (String.IsNullOrEmpty(serializedValue))
                return null;
            serializedValue = Decrypt(serializedValue,
                                      "<install-point-encryption-key>");
            if (serializedValue == null)
                return null;
            // RemoveEmptyEntries and the exact count of three together give null when
            // DeactivationCode is empty, which leaves only two pieces, or when it contains '*',
            // which gives more than three.
            string[] values = serializedValue.Split(new char[] { '*' },
                                                    StringSplitOptions
                                                        .RemoveEmptyEntries);
            if (values == null || values.Length != 3)
                return null;
            Int32 runningCount;
            LicenseStatus licenseStatus;
            // The status name is matched ignoring case, and a numeric value also parses.
            if (!Int32.TryParse(values[0], out runningCount) || !
                Enum.TryParse(values[1], true, out licenseStatus))
                return null;
            SoilLaboratoryInstallPoint sip = new SoilLaboratoryInstallPoint();
            sip.RunningCount = runningCount;
            sip.LicenseStatus = licenseStatus;
            // ApplicationCode stays at its default because the string does not carry it.
            sip.DeactivationCode = values[2];
            return sip;
        }

        #endregion
    }
}
