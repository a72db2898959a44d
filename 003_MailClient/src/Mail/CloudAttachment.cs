namespace MailClient.Mail;

public class CloudAttachment
{
}
