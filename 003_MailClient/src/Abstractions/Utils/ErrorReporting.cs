namespace MailClient.Abstractions.Utils;

/// <summary>How the shared parts report an error without showing anything (the program sets it to its error reporter).</summary>
public static class ErrorReporting
{
	/// <summary>Reports an exception silently; null until the program sets it.</summary>
	public static Action<Exception>? SilentErrorReport { get; set; }
}
