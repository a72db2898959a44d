namespace MailClient.Protocols.SmarterMail;

public class SmarterMailSettingsAccount
{
}
