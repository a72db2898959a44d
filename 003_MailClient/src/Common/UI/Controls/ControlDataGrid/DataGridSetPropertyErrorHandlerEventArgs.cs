namespace MailClient.Common.UI.Controls.ControlDataGrid;

public class DataGridSetPropertyErrorHandlerEventArgs : EventArgs
{
}
