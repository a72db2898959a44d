namespace MailClient.Accounts;

public class PassphraseConfiguration
{
}
