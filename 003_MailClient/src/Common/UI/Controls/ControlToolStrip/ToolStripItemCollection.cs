using System.Collections.ObjectModel;

namespace MailClient.Common.UI.Controls.ControlToolStrip;

/// <summary>
/// The ordered items of a <see cref="ControlToolStrip"/>. Adding an item also makes it a child
/// control of the strip; removing it takes it off the strip.
/// </summary>
public class ToolStripItemCollection : Collection<ToolStripItem>
{
	private readonly ControlToolStrip owner;

	public ToolStripItemCollection(ControlToolStrip owner)
	{
		this.owner = owner;
	}

	public void AddRange(params ToolStripItem[] items)
	{
		AddRange((IEnumerable<ToolStripItem>)items);
	}

	public void AddRange(IEnumerable<ToolStripItem> items)
	{
		foreach (ToolStripItem item in items.ToList())
			Add(item);
	}

	/// <summary>
	/// Moves an item of the collection to the given index.
	/// </summary>
	public void MoveItem(ToolStripItem item, int index)
	{
		int oldIndex = IndexOf(item);
		if (oldIndex < 0 || oldIndex == index)
			return;
		base.RemoveItem(oldIndex);
		base.InsertItem(Math.Min(index, Count), item);
		owner?.OnItemsChanged();
	}

	protected override void InsertItem(int index, ToolStripItem item)
	{
		if (item == null)
			throw new ArgumentNullException(nameof(item));
		// An item is in the collection once; inserting it again moves it.
		int oldIndex = IndexOf(item);
		if (oldIndex >= 0)
		{
			base.RemoveItem(oldIndex);
			if (oldIndex < index)
				index--;
		}
		base.InsertItem(Math.Min(index, Count), item);
		if (owner != null && item.Parent != owner)
			owner.Controls.Add(item);
		owner?.HookItem(item);
		owner?.OnItemsChanged();
	}

	protected override void SetItem(int index, ToolStripItem item)
	{
		ToolStripItem old = this[index];
		base.SetItem(index, item);
		if (owner != null)
		{
			owner.UnhookItem(old);
			if (old != item && old.Parent == owner)
				owner.Controls.Remove(old);
			if (item.Parent != owner)
				owner.Controls.Add(item);
			owner.HookItem(item);
			owner.OnItemsChanged();
		}
	}

	protected override void RemoveItem(int index)
	{
		ToolStripItem item = this[index];
		base.RemoveItem(index);
		owner?.UnhookItem(item);
		if (owner != null && item.Parent == owner)
			owner.Controls.Remove(item);
		owner?.OnItemsChanged();
	}

	protected override void ClearItems()
	{
		List<ToolStripItem> removed = this.ToList();
		base.ClearItems();
		if (owner != null)
		{
			foreach (ToolStripItem item in removed)
			{
				owner.UnhookItem(item);
				if (item.Parent == owner)
					owner.Controls.Remove(item);
			}
			owner.OnItemsChanged();
		}
	}
}
