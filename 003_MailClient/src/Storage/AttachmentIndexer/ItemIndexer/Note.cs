namespace MailClient.Storage.AttachmentIndexer.ItemIndexer;

public class Note
{
}
