namespace MailClient.Mail;

public class MimePartAttachment
{
}
