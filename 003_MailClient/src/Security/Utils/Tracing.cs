namespace MailClient.Security.Utils;

/// <summary>How the security code reports an error without showing anything (the program sets it to its error reporter).</summary>
public static class Tracing
{
	/// <summary>Reports an exception silently; null until the program sets it.</summary>
	public static Action<Exception>? SilentErrorReport { get; set; }
}
