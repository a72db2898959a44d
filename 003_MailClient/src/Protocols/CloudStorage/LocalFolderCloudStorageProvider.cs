/*
 * Uploads are copied into the Mail Attachments folder under the configured synchronized folder,
 * and every link request is answered with a placeholder link whose LastErrorMessage says why.
 * UploadAsync checks the folder, picks a free name, copies with progress and then calls
 * CreateShareableLinkAsync, so even a successful copy returns a link that carries a message.
 * Downloads read the file back from the link's FullFilePath.
 */
using MailClient.Accounts;
using MailClient.Attachments.CloudAttachment;
using MailClient.Storage.Data;
using MailClient.UI.Controls;

namespace MailClient.Protocols.CloudStorage;

/// <summary>
/// A storage known only by the folder its own client synchronizes (Google Drive, OneDrive...):
/// uploads are copied into that folder; links to the files need the service's own sign-in, which
/// this program does not have for these services, so they are reported as not available.
/// </summary>
public class LocalFolderCloudStorageProvider : CloudStorageProvider
{
	public LocalFolderCloudStorageProvider(ICloudStorageAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, interactionController)
	{
	}

	/// <summary>
	/// No capability flags are set, so no password or expiry option applies.
	/// </summary>
	public override Capabilities SupportedCapabilities => default;

	/// <summary>
	/// The folder is shown in brackets after the name when one is set.
	/// </summary>
	public override string ContextMenuDisplayName => string.IsNullOrWhiteSpace(Configuration.ProviderRootPath) ? ProviderName : ProviderName + " (" + Configuration.ProviderRootPath + ")";

	public override async Task<SharedLink?> UploadAsync(string fileName, Stream content, CloudStorageActionProgress progress, CancellationToken cancellationToken)
	{
		string root = Configuration.ProviderRootPath;
		// A missing folder returns a failed link rather than throwing, and nothing is created.
		if (string.IsNullOrWhiteSpace(root) || !Directory.Exists(root))
			return Failed(fileName, "The synchronized folder of " + ProviderName + " is missing: " + root);
		string folder = Path.Combine(root, UploadFolderName);
		// Creates the upload folder on first use and does nothing if it already exists.
		Directory.CreateDirectory(folder);
		string name = UniqueName(fileName, n => File.Exists(Path.Combine(folder, n)));
		string path = Path.Combine(folder, name);
		// CreateNew never overwrites: if a file with that name appears after UniqueName has
		// looked, opening it throws an IOException.
		using (var target = new FileStream(path, FileMode.CreateNew, FileAccess.Write))
			await CopyWithProgressAsync(content, target, progress, 100m, cancellationToken).ConfigureAwait(false);
		// Set to 100 here because the copy reports nothing for a stream that cannot seek.
		progress.PercentCompleted = 100m;
		return await CreateShareableLinkAsync(path, cancellationToken).ConfigureAwait(false);
	}

	public override Task<SharedLink?> CreateShareableLinkAsync(string filePath, CancellationToken cancellationToken)
	{
		return Task.FromResult<SharedLink?>(Failed(Path.GetFileName(filePath), ProviderName + ": sharing by link is not available; the file is in " + filePath + "."));
	}

	public override Task<Stream> DownloadAsync(SharedLink link, CancellationToken cancellationToken)
	{
		if (link.FullFilePath != null && File.Exists(link.FullFilePath))
			return Task.FromResult<Stream>(File.OpenRead(link.FullFilePath));
		throw new FileNotFoundException(ProviderName + ": the file is not in the synchronized folder.", link.FullFilePath ?? link.Filename);
	}

	public override Task<SharedLink?> SetPasswordProtection(SharedLink link, string? password, CancellationToken cancellationToken) => Unsupported(link);

	public override Task<SharedLink?> SetExpirationDate(SharedLink link, DateTime? expirationDate, CancellationToken cancellationToken) => Unsupported(link);

	public override Task<SharedLink?> SetFileEditRights(SharedLink link, bool canEdit, CancellationToken cancellationToken) => Unsupported(link);

	private Task<SharedLink?> Unsupported(SharedLink link)
	{
		// The same link object is returned with only its error message changed.
		link.LastErrorMessage = ProviderName + ": links cannot be changed.";
		return Task.FromResult<SharedLink?>(link);
	}

	private SharedLink Failed(string fileName, string message)
	{
		// The placeholder address about:blank keeps the link valid while LastErrorMessage tells
		// the caller that it failed.
		return new SharedLink(Configuration.ConfigurationUID, fileName, new Uri("about:blank")) { LastErrorMessage = message };
	}
}
