// Stand-in for macOS ObjCRuntime's MarshalManagedExceptionEventArgs: the managed exception about to cross into native code.
namespace ObjCRuntime;

public class MarshalManagedExceptionEventArgs : EventArgs
{
	public MarshalManagedExceptionEventArgs(Exception exception)
	{
		Exception = exception;
	}

	public Exception Exception { get; }
}
