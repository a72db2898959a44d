namespace MailClient.Mail;

public class Attachment
{
}
