namespace MailClient.Mail;

public class HeaderParser
{
}
