/*
 * Carries an exception caught in a browser callback to CefExceptions.ExceptionOccurred listeners.
 */
namespace MailClient;

public class CefExceptionEventArgs : EventArgs
{
	public CefExceptionEventArgs(Exception exceptionObject)
	{
		ExceptionObject = exceptionObject;
	}

	public Exception ExceptionObject { get; }
}
