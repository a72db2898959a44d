namespace MailClient.Import;

/// <summary>An account offered for import, with the user's choices: whether to take it over and which of its data.</summary>
public class UIImportAccount
{
	public UIImportAccount(IImportAccount importAccount)
	{
		ImportAccount = importAccount;
	}

	/// <summary>The account (replaced when a better configuration is found for it).</summary>
	public IImportAccount ImportAccount { get; set; }

	public bool Import { get; set; } = true;

	public bool ImportMails { get; set; } = true;

	public bool ImportContacts { get; set; } = true;

	public bool ImportCalendars { get; set; } = true;

	public string AccountName => ImportAccount.AccountName;

	public string ProfileName => ImportAccount.ProfileName;

	public IAccountConfiguration GetAccountConfiguration() => ImportAccount.GetAccountConfiguration();

	/// <summary>The importers of the data chosen (mail, contacts, calendars) that goes into the account's own folders.</summary>
	public IEnumerable<Importer> GetCachedImporters()
	{
		var data = AccountType.None;
		if (ImportMails)
			data |= AccountType.Mail;
		if (ImportContacts)
			data |= AccountType.Contacts;
		if (ImportCalendars)
			data |= AccountType.Calendar | AccountType.Task;
		return data == AccountType.None ? Enumerable.Empty<Importer>() : ImportAccount.GetImporters(data).Where(i => i is not IImportRules).ToList();
	}

	/// <summary>The importers of the account's rules.</summary>
	public IEnumerable<Importer> GetRulesImporters() => ImportAccount.GetImporters(AccountType.Mail).OfType<IImportRules>().Where(r => r.HasRules()).Cast<Importer>().ToList();

	/// <summary>The importers of the account's saved searches.</summary>
	public IEnumerable<Importer> GetSearchImporters() => ImportAccount.GetImporters(AccountType.Mail).OfType<ISearchImporter>().Cast<Importer>().ToList();
}
