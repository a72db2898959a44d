namespace MailClient.Mail;

public class MailAddressCollection
{
}
