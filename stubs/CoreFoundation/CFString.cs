// Stand-in for macOS CoreFoundation's CFString: reads the string behind a native handle (an NSString of the stand-in registry).
using ObjCRuntime;

namespace CoreFoundation;

public static class CFString
{
	/// <summary>
	/// The string of the handle, or null for a zero or unknown handle.
	/// </summary>
	public static string? FromHandle(IntPtr handle) => Runtime.GetNSObject(handle)?.ToString();

	/// <summary>
	/// As FromHandle; releasing, the handle is given up afterwards (the object is left to the
	/// garbage collector).
	/// </summary>
	public static string? FromHandle(NativeHandle handle, bool releaseHandle) => FromHandle(handle.Handle);
}
