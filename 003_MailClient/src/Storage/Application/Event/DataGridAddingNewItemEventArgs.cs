namespace MailClient.Storage.Application.Event;

/// <summary>
/// Asks to store the item that the grid's new-item row made; AddedItem tells which item now stands for it.
/// </summary>
public class DataGridAddingNewItemEventArgs : EventArgs
{
	public DataGridAddingNewItemEventArgs(object itemToAdd)
	{
		ItemToAdd = itemToAdd;
	}

	public object ItemToAdd { get; }

	public object? AddedItem { get; set; }
}
