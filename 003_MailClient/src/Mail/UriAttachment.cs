namespace MailClient.Mail;

public class UriAttachment
{
}
