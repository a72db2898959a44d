namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.NeedItemToAdd"/>: the handler gives the new object the add-item row edits, or none to add nothing.
/// </summary>
public class DataGridNeedItemToAddEventArgs : EventArgs
{
	public object? Item { get; set; }
}
