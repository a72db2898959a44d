namespace MailClient.Attachments;

public interface IAttachment
{
}
