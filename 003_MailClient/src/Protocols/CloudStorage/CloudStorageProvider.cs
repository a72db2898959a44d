/*
 * Every provider gets shared plumbing over a SynchronizableAccount: the configuration typed as a
 * cloud storage one, a test and a path mapping for files under the synchronized folder,
 * collision-free naming of uploads and a copy that reports progress. Subclasses supply the link
 * operations and the capabilities. The virtual members default to no credentials step
 * (AcquireCredentials returns true) and no browser editing.
 */
using MailClient.Accounts;
using MailClient.Attachments.CloudAttachment;
using MailClient.Storage.Data;
using MailClient.UI.Controls;

namespace MailClient.Protocols.CloudStorage;

/// <summary>Base of the cloud storage providers: the synchronized folder, and the upload folder in it.</summary>
public abstract class CloudStorageProvider : SynchronizableAccount, ICloudStorageProvider
{
	/// <summary>The folder (in the storage) that uploaded attachments go to.</summary>
	protected const string UploadFolderName = "Mail Attachments";

	protected CloudStorageProvider(ICloudStorageAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, interactionController)
	{
	}

	/// <summary>
	/// Hides the base property and returns the same configuration seen as a cloud storage one,
	/// which the constructor requires.
	/// </summary>
	public new ICloudStorageAccountConfiguration Configuration => (ICloudStorageAccountConfiguration)base.Configuration;

	public virtual string ProviderName => Configuration.AccountName;

	public virtual string ContextMenuDisplayName => ProviderName;

	public abstract Capabilities SupportedCapabilities { get; }

	public virtual bool AcquireCredentials(bool force) => true;

	public virtual bool CanEditDocument(string fileName) => false;

	public bool IsFileInCloudStorage(string filePath)
	{
		string root = Configuration.ProviderRootPath;
		if (string.IsNullOrWhiteSpace(root) || string.IsNullOrEmpty(filePath))
			return false;
		// The root is made absolute and given exactly one trailing separator, so a sibling folder
		// with the same prefix does not match. With root C:\Drive, C:\Drive2\a.txt fails and
		// C:\Drive\a.txt passes, and the root folder itself does not count as inside. The
		// comparison is ordinal, so letter case must agree.
		string fullRoot = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
		return Path.GetFullPath(filePath).StartsWith(fullRoot, StringComparison.Ordinal);
	}

	/// <summary>The path of the file relative to the synchronized folder, with forward slashes.</summary>
	protected string RelativePath(string filePath)
	{
		string fullRoot = Path.GetFullPath(Configuration.ProviderRootPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
		// Cuts the normalized root off the front, so the file must lie under the folder; a path
		// shorter than the root makes Substring throw. Root C:\Drive and file C:\Drive\Docs\a.txt
		// give Docs/a.txt.
		return Path.GetFullPath(filePath).Substring(fullRoot.Length).Replace(Path.DirectorySeparatorChar, '/');
	}

	/// <summary>A name for the file in the folder that no file has yet ("name (2).ext"...).</summary>
	protected static string UniqueName(string fileName, Func<string, bool> exists)
	{
		// Only the last segment of the given name is kept, and a blank name becomes attachment.
		string name = string.IsNullOrWhiteSpace(fileName) ? "attachment" : Path.GetFileName(fileName);
		if (!exists(name))
			return name;
		string stem = Path.GetFileNameWithoutExtension(name);
		string extension = Path.GetExtension(name);
		// Counts up from 2, with no upper bound, until the callback reports a free name: if
		// report.pdf and report (2).pdf exist, the result is report (3).pdf.
		for (int i = 2; ; i++)
		{
			string candidate = string.Format("{0} ({1}){2}", stem, i, extension);
			if (!exists(candidate))
				return candidate;
		}
	}

	/// <summary>Copies the content, reporting the progress (up to <paramref name="share"/> percent of the whole).</summary>
	protected static async Task CopyWithProgressAsync(Stream source, Stream target, CloudStorageActionProgress progress, decimal share, CancellationToken cancellationToken)
	{
		// The length left to read, or -1 for a stream that cannot seek; with -1 or 0 the loop
		// still copies but never reports progress.
		long length = source.CanSeek ? source.Length - source.Position : -1;
		var buffer = new byte[81920];
		long done = 0;
		int read;
		while ((read = await source.ReadAsync(buffer, 0, buffer.Length, cancellationToken).ConfigureAwait(false)) > 0)
		{
			await target.WriteAsync(buffer, 0, read, cancellationToken).ConfigureAwait(false);
			done += read;
			// Progress is scaled to share: with share 50 and 200000 bytes left, the first
			// 81920-byte read sets 50 × 81920 / 200000 = 20.48.
			if (length > 0)
				progress.PercentCompleted = share * done / length;
		}
	}

	public abstract Task<SharedLink?> CreateShareableLinkAsync(string filePath, CancellationToken cancellationToken);

	public abstract Task<SharedLink?> UploadAsync(string fileName, Stream content, CloudStorageActionProgress progress, CancellationToken cancellationToken);

	public abstract Task<Stream> DownloadAsync(SharedLink link, CancellationToken cancellationToken);

	public abstract Task<SharedLink?> SetPasswordProtection(SharedLink link, string? password, CancellationToken cancellationToken);

	public abstract Task<SharedLink?> SetExpirationDate(SharedLink link, DateTime? expirationDate, CancellationToken cancellationToken);

	public abstract Task<SharedLink?> SetFileEditRights(SharedLink link, bool canEdit, CancellationToken cancellationToken);
}
