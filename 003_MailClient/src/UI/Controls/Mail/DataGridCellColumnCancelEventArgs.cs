namespace MailClient.UI.Controls.Mail;

public class DataGridCellColumnCancelEventArgs : System.ComponentModel.CancelEventArgs
{
}
