namespace MailClient.Attachments.CloudAttachment;

public class SentSharedLink
{
}
