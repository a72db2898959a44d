// Stand-in for macOS AppKit's NSResponder: an object in the responder chain. Events and action
// messages it does not handle go on to its next responder.
using Foundation;
using ObjCRuntime;

namespace AppKit;

public class NSResponder : NSObject
{
	public virtual NSResponder? NextResponder { get; set; }

	/// <summary>
	/// Sends the action to the first object up the chain, starting with this one, that answers
	/// it; false when none does.
	/// </summary>
	public virtual bool TryToPerformwith(Selector anAction, NSObject? anObject)
	{
		for (NSResponder? responder = this; responder != null; responder = responder.NextResponder)
		{
			if (responder.RespondsToSelector(anAction))
			{
				MessageSender.Send(responder.Handle, anAction.Handle, anObject?.Handle ?? IntPtr.Zero);
				return true;
			}
		}
		return false;
	}

	public virtual void MouseDown(NSEvent theEvent) => NextResponder?.MouseDown(theEvent);

	public virtual void MouseUp(NSEvent theEvent) => NextResponder?.MouseUp(theEvent);

	public virtual void MouseMoved(NSEvent theEvent) => NextResponder?.MouseMoved(theEvent);

	public virtual void MouseDragged(NSEvent theEvent) => NextResponder?.MouseDragged(theEvent);

	public virtual void OtherMouseDown(NSEvent theEvent) => NextResponder?.OtherMouseDown(theEvent);

	public virtual void OtherMouseUp(NSEvent theEvent) => NextResponder?.OtherMouseUp(theEvent);

	public virtual void ScrollWheel(NSEvent theEvent) => NextResponder?.ScrollWheel(theEvent);
}
