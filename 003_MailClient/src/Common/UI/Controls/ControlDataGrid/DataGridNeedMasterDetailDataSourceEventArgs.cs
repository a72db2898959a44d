namespace MailClient.Common.UI.Controls.ControlDataGrid;

public class DataGridNeedMasterDetailDataSourceEventArgs : System.ComponentModel.CancelEventArgs
{
}
