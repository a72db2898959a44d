namespace MailClient.Accounts.Mail;

public class SignaturePreset
{
}
