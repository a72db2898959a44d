namespace MailClient.Storage.Application.Event;

/// <summary>
/// Asks for the new item that the grid's new-item row edits.
/// </summary>
public class DataGridNeedItemToAddEventArgs : EventArgs
{
	public object? Item { get; set; }
}
