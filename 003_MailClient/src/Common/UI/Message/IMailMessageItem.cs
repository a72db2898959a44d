namespace MailClient.Common.UI.Message;

public interface IMailMessageItem
{
}
