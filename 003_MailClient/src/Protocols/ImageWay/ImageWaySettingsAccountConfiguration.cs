using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Storage.Data;

namespace MailClient.Protocols.ImageWay;

/// <summary>The configuration of an ImageWay settings sub-account.</summary>
public class ImageWaySettingsAccountConfiguration : BindableAccountConfiguration
{
	private string _server = string.Empty;

	[JsonConstructor]
	public ImageWaySettingsAccountConfiguration()
	{
	}

	public ImageWaySettingsAccountConfiguration(string accountName, CredentialsConfiguration credentials)
		: base(accountName, credentials, true, 0)
	{
	}

	/// <summary>The address of the server.</summary>
	public string Server
	{
		get => _server;
		set => SetField(ref _server, value);
	}

	[JsonIgnore]
	public override AccountType AccountType => AccountType.None;

	[JsonIgnore]
	public override string ProtocolName => "ImageWay";

	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new ImageWaySettingsAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
