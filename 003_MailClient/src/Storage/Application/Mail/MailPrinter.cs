namespace MailClient.Storage.Application.Mail;

public class MailPrinter
{
}
