namespace MailClient.Mail;

public class MailEnvelope
{
}
