namespace MailClient.Accounts;

/// <summary>Where an account configuration saves itself.</summary>
internal interface IConfigurationStore
{
	void Save(IAccountConfiguration configuration);
}
