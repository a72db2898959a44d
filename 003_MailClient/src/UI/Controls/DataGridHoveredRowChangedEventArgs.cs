namespace MailClient.UI.Controls;

public class DataGridHoveredRowChangedEventArgs : EventArgs
{
}
