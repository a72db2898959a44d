namespace MailClient.Storage.AttachmentIndexer;

public interface IItemIndexer
{
}
