namespace MailClient.UI.Controls.ControlMessageDetail;

public interface IMailInfo
{
}
