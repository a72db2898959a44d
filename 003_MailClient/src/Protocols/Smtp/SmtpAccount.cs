namespace MailClient.Protocols.Smtp;

public class SmtpAccount
{
}
