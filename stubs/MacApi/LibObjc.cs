// Stand-in for the MacApi bridge's LibObjc: the typed objc_msgSend entry points. Messages go to the
// stand-in's objects through ObjCRuntime.MessageSender.
using ObjCRuntime;

namespace MacApi;

/// <summary>
/// The bool forms read any nonzero result handle as true, and the void forms drop the result.
/// </summary>
public static class LibObjc
{
	public static IntPtr IntPtr_objc_msgSend_IntPtr(IntPtr receiver, IntPtr selector, IntPtr arg1) =>
		MessageSender.ToNative(MessageSender.Send(receiver, selector, arg1));

	public static bool bool_objc_msgSend_IntPtr(IntPtr receiver, IntPtr selector, IntPtr arg1) =>
		MessageSender.ToNative(MessageSender.Send(receiver, selector, arg1)) != IntPtr.Zero;

	public static bool bool_objc_msgSend_IntPtr_IntPtr(IntPtr receiver, IntPtr selector, IntPtr arg1, IntPtr arg2) =>
		MessageSender.ToNative(MessageSender.Send(receiver, selector, arg1, arg2)) != IntPtr.Zero;

	public static void void_objc_msgSend_IntPtr(IntPtr receiver, IntPtr selector, IntPtr arg1) =>
		MessageSender.Send(receiver, selector, arg1);

	public static void void_objc_msgSend_Int(IntPtr receiver, IntPtr selector, int arg1) =>
		MessageSender.Send(receiver, selector, arg1);
}
