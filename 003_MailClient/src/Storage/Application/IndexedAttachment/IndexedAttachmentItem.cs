namespace MailClient.Storage.Application.IndexedAttachment;

public class IndexedAttachmentItem
{
}
