namespace MailClient.Accounts.Rules;

public interface IServerRulesAccount
{
}
