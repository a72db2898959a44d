/*
 * Holds the server address of a SmarterMail online meeting sub-account, with its setter going
 * through SetField, and builds the matching SmarterMailOnlineMeetingAccount; AccountType and
 * ProtocolName are fixed values kept out of the JSON.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.UI.Forms;

namespace MailClient.Protocols.OnlineMeeting.SmarterMail;

/// <summary>The configuration of a SmarterMail online meeting sub-account.</summary>
public class SmarterMailAccountConfiguration : BindableAccountConfiguration
{
	private string _server = string.Empty;

	/// <summary>
	/// The parameterless constructor is the one System.Text.Json uses when loading, so Server
	/// starts empty until the stored value is set.
	/// </summary>
	[JsonConstructor]
	public SmarterMailAccountConfiguration()
	{
	}

	public SmarterMailAccountConfiguration(string accountName, CredentialsConfiguration credentials, bool enabled, int priority)
		: base(accountName, credentials, enabled, priority)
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
	public override string ProtocolName => "SmarterMail Meetings";

	/// <summary>
	/// Each call makes a new account object that holds this same configuration.
	/// </summary>
	public override IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
	{
		return new SmarterMailOnlineMeetingAccount(this, localDataStore, roamingDataStore, bindingAccount, interactionController);
	}
}
