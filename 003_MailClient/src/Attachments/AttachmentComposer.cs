namespace MailClient.Attachments;

public class AttachmentComposer
{
}
