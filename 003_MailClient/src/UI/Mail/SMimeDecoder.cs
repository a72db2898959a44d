namespace MailClient.UI.Mail;

public class SMimeDecoder
{
}
