// Stand-in for macOS ObjCRuntime's Messaging: the typed objc_msgSend/objc_msgSendSuper entry points,
// dispatched like MacApi.LibObjc's through ObjCRuntime.MessageSender (a super handle starts the search
// in the base class).
namespace ObjCRuntime;

public static class Messaging
{
	public static IntPtr IntPtr_objc_msgSend(IntPtr receiver, IntPtr selector) =>
		MessageSender.ToNative(MessageSender.Send(receiver, selector));

	public static IntPtr IntPtr_objc_msgSend_IntPtr_IntPtr_IntPtr(IntPtr receiver, IntPtr selector, IntPtr arg1, IntPtr arg2, IntPtr arg3) =>
		MessageSender.ToNative(MessageSender.Send(receiver, selector, arg1, arg2, arg3));

	public static IntPtr IntPtr_objc_msgSendSuper_IntPtr_IntPtr_IntPtr(IntPtr super, IntPtr selector, IntPtr arg1, IntPtr arg2, IntPtr arg3) =>
		MessageSender.ToNative(MessageSender.Send(super, selector, arg1, arg2, arg3));
}
