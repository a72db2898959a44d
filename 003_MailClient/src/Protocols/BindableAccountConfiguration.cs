using MailClient.Accounts;
using MailClient.Common.UI;

namespace MailClient.Protocols;

/// <summary>
/// Base of the configurations of sub-accounts: the binding configuration they belong to and where
/// they take their credentials from.
/// </summary>
public abstract class BindableAccountConfiguration : AccountConfiguration, IBindableAccountConfiguration
{
	private string? bindingConfigurationUID;
	private CredentialsModelTypes accountCredentialsModel = CredentialsModelTypes.Custom;

	protected BindableAccountConfiguration()
	{
	}

	protected BindableAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority, CredentialsModelTypes accountCredentialsModel = CredentialsModelTypes.Custom)
		: base(accountName, credentials, enabled, priority)
	{
		this.accountCredentialsModel = accountCredentialsModel;
	}

	public string? BindingConfigurationUID
	{
		get => bindingConfigurationUID;
		set => SetField(ref bindingConfigurationUID, value);
	}

	public CredentialsModelTypes AccountCredentialsModel
	{
		get => accountCredentialsModel;
		set => SetField(ref accountCredentialsModel, value);
	}
}
