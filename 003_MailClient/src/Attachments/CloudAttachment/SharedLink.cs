namespace MailClient.Attachments.CloudAttachment;

public class SharedLink
{
}
