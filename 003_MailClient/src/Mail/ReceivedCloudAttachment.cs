namespace MailClient.Mail;

public class ReceivedCloudAttachment
{
}
