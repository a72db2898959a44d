namespace MailClient.UI.Controls.Contact;

public class DataGridValueChangingEventArgs : EventArgs
{
}
