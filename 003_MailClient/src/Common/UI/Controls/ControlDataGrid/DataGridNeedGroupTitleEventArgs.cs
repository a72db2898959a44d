namespace MailClient.Common.UI.Controls.ControlDataGrid;

public class DataGridNeedGroupTitleEventArgs : EventArgs
{
}
