namespace MailClient.Accounts;

public class SynchronizableAccount
{
}
