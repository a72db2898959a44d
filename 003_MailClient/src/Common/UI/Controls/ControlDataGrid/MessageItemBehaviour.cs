namespace MailClient.Common.UI.Controls.ControlDataGrid;

public class MessageItemBehaviour<T1, T2>
{
}
