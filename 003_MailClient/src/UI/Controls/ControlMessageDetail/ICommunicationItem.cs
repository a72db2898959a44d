namespace MailClient.UI.Controls.ControlMessageDetail;

public interface ICommunicationItem
{
}
