// Stand-in for macOS AppKit's NSMenuItem: a menu entry that keeps its title, state, key
// equivalent, image and submenu, and raises Activated when it is chosen.
using Foundation;
using ObjCRuntime;

namespace AppKit;

public class NSMenuItem : NSObject
{
	private NSMenu? submenu;

	public NSMenuItem()
		: this(string.Empty)
	{
	}

	public NSMenuItem(string title)
	{
		Title = title ?? string.Empty;
	}

	public NSMenuItem(string title, EventHandler handler)
		: this(title)
	{
		Activated += handler;
	}

	protected NSMenuItem(NativeHandle handle)
		: base(handle)
	{
		Title = string.Empty;
	}

	/// <summary>
	/// A new separator each time, as in AppKit.
	/// </summary>
	public static NSMenuItem SeparatorItem => new NSMenuItem { IsSeparatorItem = true };

	public event EventHandler? Activated;

	public string Title { get; set; }

	public bool IsSeparatorItem { get; private set; }

	public bool Enabled { get; set; } = true;

	public bool Hidden { get; set; }

	public bool Alternate { get; set; }

	public NSCellStateValue State { get; set; }

	public string KeyEquivalent { get; set; } = string.Empty;

	public NSEventModifierMask KeyEquivalentModifierMask { get; set; } = NSEventModifierMask.CommandKeyMask;

	public NSImage? Image { get; set; }

	public NSObject? RepresentedObject { get; set; }

	public NSObject? Target { get; set; }

	public Selector? Action { get; set; }

	/// <summary>
	/// The menu the item is in.
	/// </summary>
	public NSMenu? Menu { get; internal set; }

	public NSMenu? Submenu
	{
		get => submenu;
		set
		{
			if (submenu != null)
			{
				submenu.ParentItem = null;
			}
			submenu = value;
			if (value != null)
			{
				value.ParentItem = this;
			}
		}
	}

	public bool HasSubmenu => submenu != null;

	/// <summary>
	/// The item whose submenu holds this item.
	/// </summary>
	public NSMenuItem? ParentItem => Menu?.ParentItem;

	internal void OnActivated()
	{
		if (Activated != null)
		{
			Activated(this, EventArgs.Empty);
		}
		else if (Action != null)
		{
			(Target as NSResponder ?? NSApplication.SharedApplication.KeyWindow?.FirstResponder)?.TryToPerformwith(Action, this);
		}
	}
}
