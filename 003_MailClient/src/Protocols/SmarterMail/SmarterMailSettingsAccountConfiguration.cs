namespace MailClient.Protocols.SmarterMail;

public class SmarterMailSettingsAccountConfiguration
{
}
