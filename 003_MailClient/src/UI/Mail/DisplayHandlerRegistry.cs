namespace MailClient.UI.Mail;

public class DisplayHandlerRegistry
{
}
