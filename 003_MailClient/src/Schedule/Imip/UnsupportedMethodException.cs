namespace MailClient.Schedule.Imip;

/// <summary>A scheduling action this application does not carry out (its name is the message).</summary>
public class UnsupportedMethodException : Exception
{
	public UnsupportedMethodException(string method)
		: base(method)
	{
	}
}
