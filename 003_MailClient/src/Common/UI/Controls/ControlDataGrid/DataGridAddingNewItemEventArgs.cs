namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.AddingNewItem"/>: the item of the add-item row is to be stored.
/// </summary>
public class DataGridAddingNewItemEventArgs : EventArgs
{
	public DataGridAddingNewItemEventArgs(object itemToAdd)
	{
		ItemToAdd = itemToAdd;
	}

	/// <summary>
	/// The edited new object.
	/// </summary>
	public object ItemToAdd { get; }

	/// <summary>
	/// The stored object, which the grid then focuses; null when nothing was added.
	/// </summary>
	public object? AddedItem { get; set; }
}
