// Stand-in for macOS ObjCRuntime's Runtime: maps native handles back to their managed objects and reports managed exceptions thrown into native code.
using Foundation;

namespace ObjCRuntime;

public static class Runtime
{
	/// <summary>
	/// Raised when a managed method called through an Objective-C message (see MessageSender)
	/// throws, before the exception goes on to the sender.
	/// </summary>
	public static event EventHandler<MarshalManagedExceptionEventArgs>? MarshalManagedException;

	/// <summary>
	/// The object registered under the handle, or null for a zero or unknown handle (for example
	/// a window handle of Windows Forms).
	/// </summary>
	public static NSObject? GetNSObject(IntPtr handle) => NSObject.Lookup(handle);

	internal static void OnMarshalManagedException(Exception exception)
	{
		MarshalManagedException?.Invoke(null, new MarshalManagedExceptionEventArgs(exception));
	}
}
