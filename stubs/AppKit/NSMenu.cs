// Stand-in for macOS AppKit's NSMenu: a menu that keeps its title, items and delegate (nothing is drawn).
using Foundation;

namespace AppKit;

public class NSMenu : NSObject
{
	private readonly List<NSMenuItem> items = new List<NSMenuItem>();

	public NSMenu()
		: this(string.Empty)
	{
	}

	public NSMenu(string aTitle)
	{
		Title = aTitle ?? string.Empty;
	}

	public string Title { get; set; }

	public NSMenuDelegate? Delegate { get; set; }

	public bool AutoEnablesItems { get; set; } = true;

	/// <summary>
	/// The item whose submenu this menu is.
	/// </summary>
	internal NSMenuItem? ParentItem { get; set; }

	public NSMenuItem[] Items
	{
		get
		{
			lock (items)
			{
				return items.ToArray();
			}
		}
	}

	public nint Count
	{
		get
		{
			lock (items)
			{
				return items.Count;
			}
		}
	}

	public NSMenuItem ItemAt(nint index)
	{
		lock (items)
		{
			return items[(int)index];
		}
	}

	/// <summary>
	/// An item belongs to one menu at a time, as in AppKit.
	/// </summary>
	public void AddItem(NSMenuItem newItem) => InsertItem(newItem, Count);

	public void InsertItem(NSMenuItem newItem, nint index)
	{
		if (newItem.Menu != null)
		{
			throw new InvalidOperationException("Item to be inserted into menu already is in another menu");
		}
		lock (items)
		{
			items.Insert((int)index, newItem);
		}
		newItem.Menu = this;
	}

	public void RemoveItem(NSMenuItem anItem)
	{
		bool removed;
		lock (items)
		{
			removed = items.Remove(anItem);
		}
		if (removed)
		{
			anItem.Menu = null;
		}
	}

	public void RemoveAllItems()
	{
		foreach (var item in Items)
		{
			RemoveItem(item);
		}
	}

	public void SetSubmenu(NSMenu aMenu, NSMenuItem anItem)
	{
		anItem.Submenu = aMenu;
	}

	/// <summary>
	/// Chooses the item at the index as a click does: raises its Activated event when it is
	/// enabled.
	/// </summary>
	public void PerformActionForItemAt(nint index)
	{
		var item = ItemAt(index);
		if (item.Enabled && !item.IsSeparatorItem)
		{
			item.OnActivated();
		}
	}
}
