using System.ComponentModel;
using MailClient.Accounts;
using MailClient.Collections;

namespace MailClient;

/// <summary>The stored settings of an account.</summary>
public interface IAccountConfiguration : INotifyPropertyChanged
{
	/// <summary>The unique id of the configuration.</summary>
	string ConfigurationUID { get; }

	string AccountName { get; set; }

	AccountType AccountType { get; }

	/// <summary>The name of the protocol the account uses (e.g. "IMAP").</summary>
	string ProtocolName { get; }

	CredentialsConfiguration Credentials { get; set; }

	bool Enabled { get; set; }

	/// <summary>Whether the account's protocol log is written.</summary>
	bool EnableLog { get; }

	/// <summary>The position of the account in the list of accounts.</summary>
	int Priority { get; set; }

	/// <summary>Set to make the account sign in again with OAuth before it next connects.</summary>
	bool OAuthRenewForced { set; }

	/// <summary>The configurations of the accounts this one binds together; empty for a simple account.</summary>
	IBindableList<IAccountConfiguration> AccountConfigurations { get; }

	/// <summary>Starts a change of priorities: no change is told until <see cref="EndPriorityUpdate"/>.</summary>
	void BeginPriorityUpdate();

	void EndPriorityUpdate();

	/// <summary>Stores the configuration.</summary>
	void Save();
}
