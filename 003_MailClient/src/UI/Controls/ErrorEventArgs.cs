/*
 * Event data that carries one exception to handlers, set once in the constructor and read-only
 * afterwards.
 */
using System;

namespace MailClient.UI.Controls
{
    public class ErrorEventArgs : EventArgs
    {
        #region public properties
        public Exception Error { get; }
        #endregion

        #region constructors

        public ErrorEventArgs(Exception error)
        {
            Error = error;
        }
        #endregion constructors
    }
}
