namespace MailClient.UI.Security;

public class PassphraseSource
{
}
