namespace MailClient.UI.Controls.ControlMessageDetail;

public class MailTypeWrapper<T>
{
}
