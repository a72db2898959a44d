namespace MailClient.Storage.AttachmentIndexer.ItemIndexer;

public class CardReader
{
}
