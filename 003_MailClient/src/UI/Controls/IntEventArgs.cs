/*
 * Event data with one settable integer, filled after construction or by a subclass constructor.
 */
using System;

namespace MailClient.UI.Controls
{
    public class IntEventArgs : EventArgs
    {
        #region public properties
        public int Value { get; set; }
        #endregion

        #region constructors

        public IntEventArgs()
        {
        }
        #endregion constructors
    }
}
