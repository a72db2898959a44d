namespace MailClient.Accounts;

/// <summary>A sub-account that belongs to a binding account.</summary>
public interface IBindableAccount : IAccount
{
	IBindingAccount? BindingAccount { get; }
}
