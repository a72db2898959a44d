namespace MailClient.Common.UI.Controls.ControlDataGrid;

public class DataGridRefreshMultilineContentPositionsEventArgs : EventArgs
{
}
