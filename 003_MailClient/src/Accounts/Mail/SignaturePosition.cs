namespace MailClient.Accounts.Mail;

public class SignaturePosition
{
}
