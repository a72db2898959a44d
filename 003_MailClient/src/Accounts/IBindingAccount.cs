namespace MailClient.Accounts;

/// <summary>An account made of sub-accounts (incoming, outgoing, calendar...) that act as one.</summary>
public interface IBindingAccount : IAccount
{
	AccountCollection Accounts { get; }
}
