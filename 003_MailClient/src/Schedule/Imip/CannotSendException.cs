using System;
using System.Runtime.Serialization;

using MailClient.Schedule.Itip;

namespace MailClient.Schedule.Imip
{
    /// <summary>
    ///     An exception thrown when unable to send message to system MTA.
    /// </summary>
    public class CannotSendException : ItipException
    {
        /// <inheritdoc />
        public CannotSendException(string message, Exception innerException = null) : base(message, innerException)
        {
        }

        /// <inheritdoc/>
        protected CannotSendException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
