namespace MailClient.UI.Attachments;

public interface IAttachmentsItem
{
}
