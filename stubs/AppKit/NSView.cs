// Stand-in for macOS AppKit's NSView: a rectangle in a window that holds subviews. It keeps its
// frame and its place in the view tree and finds the view under a point; nothing is drawn.
using CoreGraphics;
using Foundation;

namespace AppKit;

public class NSView : NSResponder
{
	private readonly List<NSView> subviews = new List<NSView>();
	private NSWindow? window;

	/// <summary>
	/// The view's rectangle in its superview's coordinates.
	/// </summary>
	public virtual CGRect Frame { get; set; }

	/// <summary>
	/// The view's rectangle in its own coordinates: the frame's size at the origin.
	/// </summary>
	public virtual CGRect Bounds => new CGRect(0, 0, Frame.Width, Frame.Height);

	public virtual NSView? Superview { get; private set; }

	public virtual NSView[] Subviews
	{
		get
		{
			lock (subviews)
			{
				return subviews.ToArray();
			}
		}
	}

	/// <summary>
	/// The window of the view's topmost superview.
	/// </summary>
	public virtual NSWindow? Window
	{
		get => Superview?.Window ?? window;
		internal set => window = value;
	}

	public virtual bool WantsLayer { get; set; }

	public string? Identifier { get; set; }

	/// <summary>
	/// Events go up the view tree, then to the window.
	/// </summary>
	public override NSResponder? NextResponder
	{
		get => base.NextResponder ?? (NSResponder?)Superview ?? window;
		set => base.NextResponder = value;
	}

	public virtual void AddSubview(NSView view)
	{
		view.RemoveFromSuperview();
		lock (subviews)
		{
			subviews.Add(view);
		}
		view.Superview = this;
	}

	public virtual void RemoveFromSuperview()
	{
		var parent = Superview;
		if (parent != null)
		{
			lock (parent.subviews)
			{
				parent.subviews.Remove(this);
			}
			Superview = null;
		}
	}

	/// <summary>
	/// The deepest view under the point (given in the superview's coordinates), or null when the
	/// point is outside this view.
	/// </summary>
	public virtual NSView? HitTest(CGPoint aPoint)
	{
		if (!Frame.Contains(aPoint))
		{
			return null;
		}
		var local = new CGPoint(aPoint.X - Frame.X, aPoint.Y - Frame.Y);
		foreach (var subview in Enumerable.Reverse(Subviews))
		{
			var hit = subview.HitTest(local);
			if (hit != null)
			{
				return hit;
			}
		}
		return this;
	}

	/// <summary>
	/// Converts a point from this view's coordinates to those of another view, or of the window
	/// when the view is null.
	/// </summary>
	public virtual CGPoint ConvertPointToView(CGPoint aPoint, NSView? aView)
	{
		var inWindow = ToWindow(aPoint);
		return aView == null ? inWindow : aView.FromWindow(inWindow);
	}

	public virtual CGPoint ConvertPointFromView(CGPoint aPoint, NSView? aView)
	{
		var inWindow = aView == null ? aPoint : aView.ToWindow(aPoint);
		return FromWindow(inWindow);
	}

	private CGPoint ToWindow(CGPoint point)
	{
		for (NSView? view = this; view != null; view = view.Superview)
		{
			point = new CGPoint(point.X + view.Frame.X, point.Y + view.Frame.Y);
		}
		return point;
	}

	private CGPoint FromWindow(CGPoint point)
	{
		for (NSView? view = this; view != null; view = view.Superview)
		{
			point = new CGPoint(point.X - view.Frame.X, point.Y - view.Frame.Y);
		}
		return point;
	}
}
