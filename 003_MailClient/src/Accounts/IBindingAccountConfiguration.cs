using MailClient.Collections;

namespace MailClient.Accounts;

/// <summary>The configuration of a binding account, holding those of its sub-accounts.</summary>
public interface IBindingAccountConfiguration : IAccountConfiguration
{
	IBindableList<IAccountConfiguration> AccountConfigurations { get; }
}
