namespace MailClient.Import.IncrediMail;

/// <summary>
/// Takes over the accounts of IncrediMail. Its identities (kept in the Windows registry and its
/// own database) cannot be read on this system, so no account is found.
/// </summary>
public class IncrediMailImporter : AccountImporter
{
	public override IEnumerable<IImportAccount> Accounts => Enumerable.Empty<IImportAccount>();
}
