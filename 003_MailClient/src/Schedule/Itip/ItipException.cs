using System.Runtime.Serialization;

namespace MailClient.Schedule.Itip;

/// <summary>A scheduling message (iTIP) cannot be processed or sent.</summary>
[Serializable]
public class ItipException : Exception
{
	public ItipException(string message)
		: base(message)
	{
	}

	public ItipException(string message, Exception? innerException)
		: base(message, innerException)
	{
	}

	protected ItipException(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}
