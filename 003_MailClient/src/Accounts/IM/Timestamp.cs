namespace MailClient.Accounts.IM;

public class Timestamp
{
}
