namespace MailClient.Common.UI.Controls.ControlDataGrid;

public class DataGridRowSwipeEventArgs : System.ComponentModel.CancelEventArgs
{
}
