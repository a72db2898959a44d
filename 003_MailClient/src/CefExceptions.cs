namespace MailClient;

/// <summary>Passes the exceptions thrown in browser callbacks on to the application's error handling.</summary>
public static class CefExceptions
{
	public static event EventHandler<CefExceptionEventArgs>? ExceptionOccurred;

	/// <summary>Reports an exception caught in a browser callback.</summary>
	public static void OnExceptionOccurred(object? sender, Exception exception)
		=> ExceptionOccurred?.Invoke(sender, new CefExceptionEventArgs(exception));
}
