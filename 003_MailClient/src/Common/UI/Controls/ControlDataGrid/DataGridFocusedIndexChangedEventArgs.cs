namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.FocusedIndexChanged"/>; the grid's FocusedItem and FocusedIndex hold the new focus.
/// </summary>
public class DataGridFocusedIndexChangedEventArgs : EventArgs
{
}
