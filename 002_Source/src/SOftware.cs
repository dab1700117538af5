/*
 * Declares the numeric codes shared across the program for applications, user roles, license
 * commands, license states and validation modes.
 */
namespace LanreZo
{
    public enum ApplicationCode
    {
        SOFoundation = 1,
        SOLog = 2,
        SOSieve = 3,
        SOShear = 4,
        SOUnconfined = 5,
        SOConsolidation = 6,
        CSM = 7
    }

    public enum UserRole
    {
        Administrator,
        Dongle,
        Perpetual,
        /// <summary>
        /// Perpetual2 has the value 3, but its Description text is Perpetual, so a description
        /// lookup shows it as Perpetual.
        /// </summary>
        [System.ComponentModel.Description("Perpetual")]
        Perpetual2,
        [System.ComponentModel.Description("Time-Based")]
        TimeBased,
        Demo
    };

    public enum LicenseCommandType
    {
        Run = 1,
        ActivationCode = 2,
        ActivationKey = 3,
        AvailableSession = 4,
        Status = 5,
        LicenseChanged = 6,
        CheckManuallyInternetRequest = 7,
        Deactivate = 8,
        Reactivate = 9,
        /// <summary>
        /// From here values are implicit and continue from Reactivate, so
        /// GeneratorShowLicenseToUser is 10 and CannotCreateLicense is 22. Inserting a member above
        /// shifts every later value.
        /// </summary>
        GeneratorShowLicenseToUser,
        GeneratorShowLicenseToBeGenerated,
        GeneratorGenerateAndAskSaveLicense,
        GeneratorSaveLicense,
        ShowLicenseNotFoundMessageBox,
        ShowLicenseContentInValidMessageBox,
        ShowDateExceededMessageBox,
        ShowRemainDaysMessageBox,
        ShowRemainSecondsInValidMessageBox,
        ShowRemainedSecondsMessageBox,
        CannotCreateCustomer,
        CannotCreatePc,
        CannotCreateLicense
    }

    public enum LicenseStatus
    {
        /// <summary>
        /// Zero is the default for an unset LicenseStatus, so an uninitialized value reads as
        /// Deactivated.
        /// </summary>
        Deactivated = 0,
        NotInstalled = 1,
        Valid = 2,
        Corrupted = 3,
        CountExceed = 4,
        VendorDeactivated = 5
    }

    public enum ValidationType
    {
        FIRST_TIME,
        NORMAL,
        TEST_WITH_USAGE_LIMITATIONS,
        UNRESTRICTED
    }
}
