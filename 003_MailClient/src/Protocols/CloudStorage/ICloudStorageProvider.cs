using MailClient.Attachments.CloudAttachment;
using MailClient.UI.Controls;

namespace MailClient.Protocols.CloudStorage;

/// <summary>Puts files into a cloud storage and shares them by link.</summary>
public interface ICloudStorageProvider
{
	ICloudStorageAccountConfiguration Configuration { get; }

	/// <summary>The name of the storage service.</summary>
	string ProviderName { get; }

	/// <summary>The name shown in menus (with the server, for servers).</summary>
	string ContextMenuDisplayName { get; }

	/// <summary>What the links of the storage can have (a password, an expiry date).</summary>
	Capabilities SupportedCapabilities { get; }

	/// <summary>Makes sure the storage can be signed in to, asking the user when needed (always, when <paramref name="force"/>); false when the user gave up.</summary>
	bool AcquireCredentials(bool force);

	/// <summary>Whether people with the link can edit the file (an office document) in the browser.</summary>
	bool CanEditDocument(string fileName);

	/// <summary>Whether the file is in the storage's synchronized folder.</summary>
	bool IsFileInCloudStorage(string filePath);

	/// <summary>Shares a file of the synchronized folder by link; the link's LastErrorMessage tells when it failed.</summary>
	Task<SharedLink?> CreateShareableLinkAsync(string filePath, CancellationToken cancellationToken);

	/// <summary>Puts the content into the storage (as the file name) and shares it by link.</summary>
	Task<SharedLink?> UploadAsync(string fileName, Stream content, CloudStorageActionProgress progress, CancellationToken cancellationToken);

	/// <summary>Reads the shared file.</summary>
	Task<Stream> DownloadAsync(SharedLink link, CancellationToken cancellationToken);

	Task<SharedLink?> SetPasswordProtection(SharedLink link, string? password, CancellationToken cancellationToken);

	Task<SharedLink?> SetExpirationDate(SharedLink link, DateTime? expirationDate, CancellationToken cancellationToken);

	Task<SharedLink?> SetFileEditRights(SharedLink link, bool canEdit, CancellationToken cancellationToken);
}
