// Stand-in for macOS AppKit's NSEvent: an input event. Its properties are virtual so synthesized
// events (subclasses) can supply them.
using System.Windows.Forms;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace AppKit;

public class NSEvent : NSObject
{
	/// <summary>
	/// Bit 0 the left button, bit 1 the right one, bit 2 the middle one, as Windows Forms reports
	/// them now.
	/// </summary>
	public static nuint CurrentPressedMouseButtons
	{
		get
		{
			var buttons = Control.MouseButtons;
			nuint mask = 0;
			if ((buttons & MouseButtons.Left) != 0) mask |= 1;
			if ((buttons & MouseButtons.Right) != 0) mask |= 2;
			if ((buttons & MouseButtons.Middle) != 0) mask |= 4;
			return mask;
		}
	}

	public virtual double Timestamp => 0;

	public virtual NSWindow? Window => null;

	public virtual nint WindowNumber => Window?.WindowNumber ?? 0;

	public virtual NSEventType Type => default;

	public virtual short Subtype => 0;

	public virtual CGPoint LocationInWindow => default;

	public virtual nfloat DeltaX => 0;

	public virtual nfloat DeltaY => 0;

	public virtual nfloat ScrollingDeltaX => 0;

	public virtual nfloat ScrollingDeltaY => 0;

	public virtual NSEventModifierMask ModifierFlags => default;

	public virtual NSEventPhase Phase => NSEventPhase.None;

	public virtual NSEventPhase MomentumPhase => NSEventPhase.None;

	public virtual bool IsDirectionInvertedFromDevice => false;

	public virtual bool HasPreciseScrollingDeltas => false;
}
