namespace MailClient.Accounts;

public class Subscription
{
}
