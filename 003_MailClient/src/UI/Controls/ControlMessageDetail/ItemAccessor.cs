namespace MailClient.UI.Controls.ControlMessageDetail;

public class ItemAccessor<T1, T2>
{
}
