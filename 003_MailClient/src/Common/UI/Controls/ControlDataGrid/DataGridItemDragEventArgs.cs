namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// Arguments of <see cref="ControlDataGrid.ItemDrag"/>; the grid's SelectedItems are the dragged rows.
/// </summary>
public class DataGridItemDragEventArgs : EventArgs
{
}
