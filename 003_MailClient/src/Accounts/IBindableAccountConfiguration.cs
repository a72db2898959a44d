using MailClient.Common.UI;

namespace MailClient.Accounts;

/// <summary>The configuration of a sub-account, naming the binding configuration it belongs to.</summary>
public interface IBindableAccountConfiguration : IAccountConfiguration
{
	string? BindingConfigurationUID { get; set; }

	/// <summary>How the sub-account takes its credentials (its own, the binding account's...).</summary>
	CredentialsModelTypes AccountCredentialsModel { get; set; }
}
