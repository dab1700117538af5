/*
 * Holds the fixed English texts the main window shows about status, licence state, licence
 * generation, settings and project checks. Those with a {0} placeholder are filled by
 * string.Format by their callers.
 */
namespace IxvoLia
{
    /// <summary>
    /// Texts the main window shows ({0}: the licence owner line of Tools.GetLicenseOwnerTypeMessageIfAvailable).
    /// </summary>
    public static class Message
    {
        public const string GENERAL_STATUS_MESSAGE_IS_READY = "Ready";
        /// <summary>
        /// {0} takes a text that starts with its own space, such as the licence owner line. With an
        /// empty string it vanishes and the sentence runs straight on to "SO-Log runs with usage
        /// limitations."
        /// </summary>
        public const string GENERAL_MISSING_LICENSE_FILE_MESSAGE_X_S = "No licence was found on this computer.{0} SO-Log runs with usage limitations.";
        public const string LICENSE_CONTENT_IS_NOT_FOR_THIS_COMPUTER_X_S = "The licence found is not valid for this computer.{0} SO-Log runs with usage limitations.";
        public const string GENERAL_LICENSE_DATE_EXCEEDED = "The licence has expired. SO-Log runs with usage limitations.";
        /// <summary>
        /// These keep {0} at the end, so the filled-in text is appended after the fixed sentence.
        /// </summary>
        public const string GENERAL_REMAIN_DAYS_X_S = "Your licence expires soon.{0}";
        public const string GENERAL_REMAIN_SECONDS_IN_VALID_X_S = "The remaining usage time is not valid.{0}";
        public const string GENERAL_REMAINED_SECONDS_X_S = "The usage time is almost over.{0}";
        public const string PLEASE_APPLY_TO_US = "Please apply to us for a licence.";
        public const string GENERATOR_X_SHOW_LICENSE_TO_USER_S = "This is your licence.{0}";
        public const string GENERATOR_X_SHOW_LICENSE_TO_BE_GENERATED_S = "This licence will be generated.{0}";
        public const string GENERATOR_X_GENERATE_AND_ASK_SAVE_LICENSE_S = "The licence has been generated. Do you want to save it?{0}";
        public const string GENERATOR_X_SAVE_LICENSE_S = "The licence has been saved.";
        public const string COULD_NOT_CREATE_CUSTOMER = "The customer could not be created.";
        public const string COULD_NOT_CREATE_PC = "The computer entry could not be created.";
        public const string COULD_NOT_CREATE_LICENSE = "The licence could not be created.";
        public const string ERROR_XML_FOR_DEFAULT_NOT_FOUND_X_S = "The default settings file could not be read.";
        public const string ERROR_CANT_READ_SETTING_XML = "The settings file could not be read.";
        /// <summary>
        /// Ends with a colon and a space so the error text can be appended directly.
        /// </summary>
        public const string UNKNOWN_ERROR = "Unknown error: ";
        /// <summary>
        /// Tools.GetPreferenceFileSyntaxErrorMessage fills {0} with the machine settings file path.
        /// </summary>
        public const string PREFERENCE_FILE_SYNTAX_ERROR_X_S = "The settings file {0} has a syntax error. It is deleted and the default settings are used.";
        /// <summary>
        /// Starts with a space so it can follow a full stop. Tools fills {0} with the company name,
        /// {1} with the user role and {2} with the days remaining; with 12 days left it ends "valid
        /// for 12 more days."
        /// </summary>
        public const string LICENSE_OWNER_X_S_X_S_X_D = " Licensed to {0} ({1}), valid for {2} more days.";
        /// <summary>
        /// ProjectManager.DiscardChanges fills {0} with the active project's name.
        /// </summary>
        public const string DISCARD_CHANGES_X_S = "The project {0} has unsaved changes. Discard them?";
        /// <summary>
        /// ProjectManager.SaveCheckProject puts a new line and then the list of bore messages after
        /// this text.
        /// </summary>
        public const string PROJECT_IS_NOT_VALID = "The project is not valid:";
        public const string NO_BORE_TO_REPORT = "No bore is ticked in the Report column of the bores page.";
    }
}
