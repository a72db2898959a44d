namespace MailClient.InternetProtocol;

public interface IAttachmentBase
{
}
