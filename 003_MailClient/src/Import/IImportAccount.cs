namespace MailClient.Import;

/// <summary>An account of another program that can be taken over: its configuration and the importers of its data.</summary>
public interface IImportAccount
{
	string AccountName { get; }

	/// <summary>The profile of the other program the account is in.</summary>
	string ProfileName { get; }

	/// <summary>The kinds of data the account's importers can take over.</summary>
	AccountType SupportedData { get; }

	/// <summary>The account as a configuration of this program.</summary>
	IAccountConfiguration GetAccountConfiguration();

	/// <summary>The importers of the account's data of the kinds asked for.</summary>
	IEnumerable<Importer> GetImporters(AccountType importData);
}
