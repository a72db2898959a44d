namespace MailClient.IM;

public interface IAttachmentRepositoryItem
{
}
