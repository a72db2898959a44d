namespace MailClient.ConversationView.DataGrid;

public class DataGridCellNeedEditModeEventArgs : EventArgs
{
}
