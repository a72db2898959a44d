namespace MailClient.Import;

/// <summary>An importer whose source lies where the system asks the user for access (macOS full disk access).</summary>
public interface IImporterWithFullDiskAccess
{
	/// <summary>A file of the source that can be opened only with that access, or null.</summary>
	string? GetPathForTestingAccessRights();
}
