using System;
using System.Diagnostics;
using IxvoLia.View.Shared;

namespace LanreZo
{
    /// <summary>
    /// General texts and the error messages shown to the user and written to the trace log.
    /// </summary>
    public static class Message
    {
        public const string LANREZO_OBDELIN_UNDERGROUND = "SO-Log";
        public const string APPLICATION_WARNING = "Warning";
        public const string APPLICATION_ERROR = "Error";

        public static void ShowAndLogError(string message)
        {
            Trace.TraceError(message);
            ViewMessage.ShowMessage(APPLICATION_ERROR, message, type: MessageType.Error);
        }

        public static void ShowAndLogError(Exception ex)
        {
            ShowAndLogError(ex.Message);
        }
    }
}
