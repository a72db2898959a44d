namespace MailClient.Interop.AttachmentIndexer;

public class BaseAttachmentIndexer
{
}
