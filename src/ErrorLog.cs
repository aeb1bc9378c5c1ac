using System.Collections.Generic;

namespace PlayerIOClient
{
    /// <summary>
    /// A simple ErrorLog that allows you to log errors to the PlayerIO Error Log.
    /// </summary>
    public abstract class ErrorLog
    {
        /// <summary>
        /// Write an Error to the Error Log
        /// </summary>
        /// <param name="error">the error name.</param>
        /// <param name="details">accompanying details of this error.</param>
        /// <param name="stacktrace">An stacktrace of the error</param>
        /// <param name="extraData">Any accompannying data, that might be usefull with debugging.</param>
        public abstract void WriteError(string error, string details, string stacktrace, Dictionary<string, string> extraData);

        /// <summary>
        /// Write an Error to the Error Log
        /// </summary>
        /// <param name="error">the error name.</param>
        public void WriteError(string error)
        {
            // Details, stack trace and extra data are all sent as null.
            WriteError(error, null, null, null);
        }
        
        /// <summary>
        /// Write an Error to the Error Log
        /// </summary>
        /// <param name="error">the error name.</param>
        /// <param name="exception">the exception to log</param>
        public void WriteError(string error, System.Exception exception)
        {
            // Only the message and stack trace are sent; inner exceptions are not. The exception
            // must not be null.
            WriteError(error, exception.Message, exception.StackTrace, null);
        }
    }
}
