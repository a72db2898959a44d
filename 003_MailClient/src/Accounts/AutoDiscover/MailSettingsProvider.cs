namespace MailClient.Accounts.AutoDiscover;

public class MailSettingsProvider
{
}
