using MailClient.Mail.Classification;
using MailClient.Resources.Importers;

namespace MailClient.Import.Version6;

/// <summary>
/// The data of the previous version (6) of the application: where the profile was migrated from,
/// whether a folder holds that version's database, and removing it.
/// </summary>
public class Version6Importer : Importer
{
	/// <summary>The main database file of a version 6 data folder.</summary>
	private const string DatabaseFileName = "main.dat";

	private const string MigrationLocationKey = "Version6MigrationLocation";

	private const string DeletionReminderKey = "Version6DeletionReminder";

	/// <summary>
	/// The version 6 data folder this profile was migrated from (empty when none).
	/// </summary>
	public static string V6MigrationLocation => Program.Settings.GetDynamicKeyStringValue(MigrationLocationKey, string.Empty);

	/// <summary>
	/// Whether the folder holds the database of version 6.
	/// </summary>
	public static bool IsV6Installed(string path)
	{
		return !string.IsNullOrEmpty(path) && File.Exists(Path.Combine(path, DatabaseFileName));
	}

	/// <summary>
	/// Deletes the version 6 data folder the profile was migrated from and forgets it.
	/// </summary>
	public static void RemoveV6Database()
	{
		string path = V6MigrationLocation;
		if (IsV6Installed(path))
		{
			Directory.Delete(path, true);
		}
		Program.Settings.SetDynamicKeyStringValue(MigrationLocationKey, string.Empty);
	}

	/// <summary>
	/// When to ask again whether the version 6 data may be deleted (local time);
	/// <see cref="DateTime.MinValue"/> when not to ask (any more). Kept in the settings.
	/// </summary>
	public static DateTime V6DeletionReminder
	{
		get
		{
			string value = Program.Settings.GetDynamicKeyStringValue(DeletionReminderKey, string.Empty);
			return DateTime.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind, out DateTime when) ? when : DateTime.MinValue;
		}
		set => Program.Settings.SetDynamicKeyStringValue(DeletionReminderKey, value == DateTime.MinValue ? string.Empty : value.ToString("o", System.Globalization.CultureInfo.InvariantCulture));
	}

	private readonly IMailClassifier mailClassifier;
	private readonly string path;
	private readonly bool importSettings;
	private readonly bool importRules;
	private readonly bool importAccounts;
	private readonly bool importSignatures;
	private readonly bool importTemplates;
	private readonly bool importSearchFolders;
	private readonly bool migration;
	private readonly List<object> accountsToImport = new List<object>();
	private readonly List<object> accountsToSkip = new List<object>();

	/// <summary>
	/// The migration of the whole version 6 profile found at its usual place.
	/// </summary>
	public Version6Importer(IMailClassifier mailClassifier)
		: this(mailClassifier, GetV6DatabaseLocation() ?? string.Empty, true, true, true, true, true, true, true)
	{
	}

	/// <param name="migration">The profile is migrated: its folder is remembered as <see cref="V6MigrationLocation"/>.</param>
	public Version6Importer(IMailClassifier mailClassifier, string path, bool importSettings, bool importRules, bool importAccounts, bool importSignatures, bool importTemplates, bool importSearchFolders, bool migration)
	{
		this.mailClassifier = mailClassifier;
		this.path = path;
		this.importSettings = importSettings;
		this.importRules = importRules;
		this.importAccounts = importAccounts;
		this.importSignatures = importSignatures;
		this.importTemplates = importTemplates;
		this.importSearchFolders = importSearchFolders;
		this.migration = migration;
	}

	/// <summary>
	/// The version 6 data folder at its usual places (the application's data folders), or null.
	/// </summary>
	public static string? GetV6DatabaseLocation()
	{
		foreach (string location in new[] { MailClient.UI.CommonSettings.DefaultDBLocationFallbaack, MailClient.UI.CommonSettings.DefaultDBLocationLocal })
		{
			if (IsV6Installed(location))
				return location;
		}
		return null;
	}

	/// <summary>An account of the version 6 database.</summary>
	public class LegacyAccount
	{
		public LegacyAccount(string displayName)
		{
			DisplayName = displayName;
		}

		public string DisplayName { get; }
	}

	private string NotReadableMessage => string.Format(Importers_base.FormatNotReadable, Importers_base.Version6Database) + " (" + Path.Combine(path, DatabaseFileName) + ")";

	/// <summary>
	/// The accounts of the database. Its format cannot be read on this system: reports so with an
	/// <see cref="ImportException"/>.
	/// </summary>
	public IEnumerable<LegacyAccount> GetV6Accounts()
	{
		if (!IsV6Installed(path))
			throw new ImportException(string.Format(Importers_base.FormatNotReadable, Importers_base.Version6Database));
		throw new ImportException(NotReadableMessage);
	}

	/// <summary>
	/// The accounts (as the wizard lists them) to import and to leave out.
	/// </summary>
	public void SetSelectedAccountsForImport(IEnumerable<object> import, IEnumerable<object> skip)
	{
		accountsToImport.Clear();
		accountsToImport.AddRange(import);
		accountsToSkip.Clear();
		accountsToSkip.AddRange(skip);
	}

	/// <summary>
	/// When rules are to be imported: they cannot be read on this system, so the user is asked
	/// whether to go on without them. False when the user declines.
	/// </summary>
	public bool CheckAndAskForRulesToBeSkipped()
	{
		if (!importRules)
			return true;
		return MailClient.Common.UI.MessageBox.Show(Importers_base.Version6RulesSkipped, Importers_base.Version6Database, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes;
	}

	/// <summary>
	/// Imports the chosen data. The database format cannot be read on this system: reports so with
	/// an <see cref="ImportException"/>.
	/// </summary>
	public override void Import(CancellationToken cancellationToken, IImportTarget target, IImportProgress progress)
	{
		throw new ImportException(NotReadableMessage);
	}

	public override string ToString() => Importers_base.Version6Database;
}
