using Xilium.CefGlue.WindowsForms;

namespace MailClient;

/// <summary>Passes the console messages of every browser view on to the application (which traces them).</summary>
public static class CefConsoleMessages
{
	public static event EventHandler<ConsoleMessageEventArgs>? ConsoleMessage;

	/// <summary>Reports a console message of a browser view.</summary>
	public static void OnConsoleMessage(object? sender, ConsoleMessageEventArgs e) => ConsoleMessage?.Invoke(sender, e);
}
