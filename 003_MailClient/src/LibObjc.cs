using System.Runtime.InteropServices;

namespace MailClient;

/// <summary>Objective-C message sends with the argument and result types the application needs.</summary>
public static class LibObjc
{
	private const string Library = "/usr/lib/libobjc.dylib";

	[DllImport(Library, EntryPoint = "objc_msgSend")]
	public static extern IntPtr IntPtr_objc_msgSend_IntPtr(IntPtr receiver, IntPtr selector, IntPtr arg1);

	[DllImport(Library, EntryPoint = "objc_msgSend")]
	[return: MarshalAs(UnmanagedType.I1)]
	public static extern bool bool_objc_msgSend_IntPtr_IntPtr(IntPtr receiver, IntPtr selector, IntPtr arg1, IntPtr arg2);
}
