namespace MailClient.Protocols.Smtp;

public class SmtpAccountConfiguration
{
}
