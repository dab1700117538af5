using System;
using IxvoLia.View.Shared;

namespace IxvoLia.Shared
{
    /// <summary>
    /// Shows an error caught in a view to the user.
    /// </summary>
    public static class ErrorManager
    {
        public static void ManageError(Exception ex)
        {
            // Only the exception's message is shown; the stack trace is dropped.
            ViewMessage.ShowMessage("Error", ex.Message, type: MessageType.Error);
        }
    }
}
