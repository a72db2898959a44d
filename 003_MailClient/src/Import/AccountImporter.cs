namespace MailClient.Import;

/// <summary>Takes over the accounts of another program (and the settings they share).</summary>
public abstract class AccountImporter : IDisposable
{
	/// <summary>The accounts found.</summary>
	public abstract IEnumerable<IImportAccount> Accounts { get; }

	/// <summary>The importers of the program's settings that belong to no account.</summary>
	public virtual IEnumerable<Importer> GetSettingsImporters() => Enumerable.Empty<Importer>();

	public virtual void Dispose()
	{
	}
}
