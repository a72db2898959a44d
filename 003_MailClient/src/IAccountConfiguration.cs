using System.ComponentModel;
using MailClient.Accounts;
using MailClient.Storage.Data;

namespace MailClient;

/// <summary>
/// What is kept of an account: its name, credentials and the settings of its protocol. It makes
/// the live account (<see cref="CreateAccount"/>) and tells of every change of its properties.
/// </summary>
public interface IAccountConfiguration : INotifyPropertyChanged
{
	string AccountName { get; set; }

	CredentialsConfiguration Credentials { get; set; }

	bool Enabled { get; set; }

	/// <summary>Set when a licence restriction disabled the account.</summary>
	bool DisabledByRestriction { get; set; }

	/// <summary>Order of the account in lists; lower comes first.</summary>
	int Priority { get; set; }

	bool EnableLog { get; set; }

	/// <summary>The unique id of the configuration, the key it is stored under.</summary>
	string ConfigurationUID { get; set; }

	DateTime CreationTime { get; set; }

	/// <summary>The program version that last saved the configuration.</summary>
	string VersionString { get; set; }

	Version Version { get; }

	string AccountGroup { get; set; }

	/// <summary>Values kept with the configuration while the program runs, never saved.</summary>
	Dictionary<string, object> TransientData { get; }

	AccountType AccountType { get; }

	string ProtocolName { get; }

	/// <summary>Set when the OAuth grant must be renewed before the account can connect.</summary>
	bool OAuthRenewForced { get; set; }

	IAccount CreateAccount(DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController);

	/// <summary>Writes the configuration to the store it belongs to.</summary>
	void Save();

	/// <summary>Holds back the change notice of <see cref="Priority"/> while two accounts swap their priorities.</summary>
	void BeginPriorityUpdate();

	/// <summary>Ends a priority update: a priority change made meanwhile is told once.</summary>
	void EndPriorityUpdate();
}
