using System.Collections.ObjectModel;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// The columns of a <see cref="ControlDataGrid"/>; every change lays the grid out again.
/// </summary>
public class DataGridColumnCollection : Collection<DataGridColumn>
{
	private readonly ControlDataGrid owner;

	internal DataGridColumnCollection(ControlDataGrid owner)
	{
		this.owner = owner;
	}

	protected override void InsertItem(int index, DataGridColumn item)
	{
		if (item == null)
			throw new ArgumentNullException(nameof(item));
		item.Owner = owner;
		base.InsertItem(index, item);
		owner.OnColumnsChanged();
	}

	protected override void SetItem(int index, DataGridColumn item)
	{
		if (item == null)
			throw new ArgumentNullException(nameof(item));
		this[index].Owner = null;
		item.Owner = owner;
		base.SetItem(index, item);
		owner.OnColumnsChanged();
	}

	protected override void RemoveItem(int index)
	{
		this[index].Owner = null;
		base.RemoveItem(index);
		owner.OnColumnsChanged();
	}

	protected override void ClearItems()
	{
		foreach (var column in this)
			column.Owner = null;
		base.ClearItems();
		owner.OnColumnsChanged();
	}

	/// <summary>
	/// Moves a column to another place (the user dragging a column header).
	/// </summary>
	internal void Move(int oldIndex, int newIndex)
	{
		var column = Items[oldIndex];
		Items.RemoveAt(oldIndex);
		Items.Insert(newIndex, column);
		owner.OnColumnsChanged();
	}
}
