// Stand-in for macOS AppKit's NSWindow: a window of the application. Each open Windows Forms form
// is seen as one (title, visibility, number and mouse position come from the form); its content
// view and first responder are kept here.
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CoreGraphics;

namespace AppKit;

public class NSWindow : NSResponder
{
	private static readonly ConditionalWeakTable<Form, NSWindow> windows = new ConditionalWeakTable<Form, NSWindow>();
	private readonly Form? form;
	private NSView? contentView;
	private NSResponder? firstResponder;
	private string title = string.Empty;

	public NSWindow()
	{
	}

	private NSWindow(Form form)
	{
		this.form = form;
	}

	/// <summary>
	/// The window that stands for the form, the same object each time.
	/// </summary>
	internal static NSWindow FromForm(Form form) => windows.GetValue(form, f => new NSWindow(f));

	public string Title
	{
		get => form != null ? form.Text : title;
		set
		{
			if (form != null)
			{
				form.Text = value;
			}
			else
			{
				title = value ?? string.Empty;
			}
		}
	}

	public bool IsVisible => form?.Visible ?? false;

	internal bool IsFormWindow => form != null;

	/// <summary>
	/// The window number; the form's window handle for a form.
	/// </summary>
	public nint WindowNumber => form != null && form.IsHandleCreated ? form.Handle : (nint)Handle.Handle;

	public NSView ContentView
	{
		get
		{
			if (contentView == null)
			{
				var size = form?.ClientSize ?? System.Drawing.Size.Empty;
				contentView = new NSView { Frame = new CGRect(0, 0, size.Width, size.Height), Window = this };
			}
			return contentView;
		}
		set
		{
			if (contentView != null)
			{
				contentView.Window = null;
			}
			contentView = value;
			contentView.Window = this;
		}
	}

	/// <summary>
	/// The responder that gets keyboard events and action messages first; the window itself
	/// until another one is made first responder.
	/// </summary>
	public NSResponder FirstResponder => firstResponder ?? this;

	public bool MakeFirstResponder(NSResponder? aResponder)
	{
		firstResponder = aResponder;
		return true;
	}

	/// <summary>
	/// The mouse position in window coordinates (origin at the bottom left of the content).
	/// </summary>
	public CGPoint MouseLocationOutsideOfEventStream
	{
		get
		{
			if (form == null || !form.IsHandleCreated)
			{
				return new CGPoint(0, 0);
			}
			var p = form.PointToClient(Control.MousePosition);
			return new CGPoint(p.X, form.ClientSize.Height - p.Y);
		}
	}

	/// <summary>
	/// Passes a scroll event to the view under its location (keyboard and mouse input reach the
	/// forms through Windows Forms itself).
	/// </summary>
	public void SendEvent(NSEvent theEvent)
	{
		if (theEvent.Type == NSEventType.ScrollWheel)
		{
			NSResponder target = ContentView.HitTest(theEvent.LocationInWindow) ?? ContentView;
			target.ScrollWheel(theEvent);
		}
	}
}
