// Stand-in for macOS CoreFoundation's CFArray: reads the array behind a native handle (an NSArray of the stand-in registry).
using Foundation;
using ObjCRuntime;

namespace CoreFoundation;

public static class CFArray
{
	/// <summary>
	/// Makes an item of each element handle, or null for a zero or unknown handle.
	/// </summary>
	public static T[]? ArrayFromHandleFunc<T>(IntPtr handle, Func<IntPtr, T> createObject)
	{
		if (Runtime.GetNSObject(handle) is not NSArray array)
		{
			return null;
		}
		return array.Snapshot().Select(item => createObject(item?.Handle ?? IntPtr.Zero)).ToArray();
	}
}
