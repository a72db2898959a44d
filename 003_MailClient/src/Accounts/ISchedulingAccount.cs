namespace MailClient.Accounts;

public interface ISchedulingAccount
{
}
