namespace MailClient.Accounts.Mail;

/// <summary>A sub-account of a mail account that fetches its mail.</summary>
public interface IMailReceivingAccount : IAccount
{
}
