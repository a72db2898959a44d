// Stand-in for macOS ObjCRuntime's ObjCException: an Objective-C exception (NSException) surfacing in managed code.
using Foundation;

namespace ObjCRuntime;

public class ObjCException : Exception
{
	public ObjCException(NSException exception)
		: base(exception.Reason)
	{
		NSException = exception;
	}

	public NSException NSException { get; }
}
