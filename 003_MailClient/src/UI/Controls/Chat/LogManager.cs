using System.Diagnostics;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// Writes the errors of the chat views to the trace log.
/// </summary>
public static class LogManager
{
	public static void Error(string message, Exception? exception = null)
	{
		Trace.TraceError(exception == null ? message : message + ": " + exception);
	}
}
