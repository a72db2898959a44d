namespace MailClient.Accounts;

public class OabAccountConfiguration
{
}
