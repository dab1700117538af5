using System;

namespace IxvoLia.Shared
{
    /// <summary>
    /// Exception raised by the program itself.
    /// </summary>
    public class CustomException : Exception
    {
        /// <summary>
        /// Carries only a message; no inner exception is kept.
        /// </summary>
        public CustomException(string message) : base(message)
        {
        }
    }
}
