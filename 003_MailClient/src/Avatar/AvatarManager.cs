using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Net.Http.Headers;
using MailClient.Contact;

namespace MailClient.Avatar;

/// <summary>
/// Finds the avatar pictures of e-mail addresses: a picture the device has for the contact, else one kept in the
/// cache folder (for 30 days; an address the providers had nothing for is remembered as such for as long), else one
/// looked up on the web by the providers in turn, while the user is online and the lookup is enabled (the
/// UseAvatarLookup setting at the start). A picture found is stored in the cache and announced by AvatarUpdated.
/// One lookup runs per address at a time.
/// </summary>
public abstract class AvatarManager
{
	private const string PictureExtension = ".png";
	private const string NothingFoundExtension = ".none";
	private static readonly TimeSpan CacheRefreshInterval = TimeSpan.FromDays(30);

	protected bool avatarLookupEnabled;

	/// <summary>The size (in pixels) avatars are stored at.</summary>
	protected readonly int avatarSize;

	/// <summary>The lock of the cache: the files of the cache folder and what is made of them in memory.</summary>
	protected readonly object inMemoryCache = new object();

	private readonly string cacheLocation;
	private readonly MailClient.Settings.Settings settings;
	private readonly TextWriter? logger;
	private readonly Dictionary<string, Task<bool>> lookups = new Dictionary<string, Task<bool>>(StringComparer.OrdinalIgnoreCase);
	private List<IAvatarProvider>? providers;

	protected AvatarManager(int avatarSize, bool initiallyOnline, string cacheLocation, string userAgentProductPart, MailClient.Settings.Settings settings, TextWriter? optionalLogger)
	{
		this.avatarSize = avatarSize;
		this.cacheLocation = cacheLocation;
		this.settings = settings;
		logger = optionalLogger;
		UserOnline = initiallyOnline;
		avatarLookupEnabled = settings.UseAvatarLookup;

		HttpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		HttpClient.DefaultRequestHeaders.UserAgent.Add(new ProductInfoHeaderValue(string.IsNullOrWhiteSpace(userAgentProductPart) ? BrandingUtils.BrandName : userAgentProductPart.Replace(' ', '-'), BrandingUtils.ShortVersion));
	}

	/// <summary>The client the providers download with.</summary>
	public HttpClient HttpClient { get; }

	/// <summary>Whether the user is online: avatars are looked up on the web only then.</summary>
	public bool UserOnline { get; set; }

	/// <summary>Whether avatars are looked up on the web; a change is passed to OnAvatarLookupEnabledChanged.</summary>
	public bool AvatarLookupEnabled
	{
		get => avatarLookupEnabled;
		set
		{
			if (avatarLookupEnabled == value)
				return;
			avatarLookupEnabled = value;
			OnAvatarLookupEnabledChanged(value);
		}
	}

	/// <summary>Raised (on a worker thread) when a new picture was found for addresses.</summary>
	public event EventHandler<AvatarUpdatedEventArgs>? AvatarUpdated;

	protected virtual void OnAvatarLookupEnabledChanged(bool enable)
	{
	}

	/// <summary>The sources asked in turn, best first.</summary>
	protected abstract IEnumerable<IAvatarProvider> InitializeProviders(int avatarSize, TextWriter? optionalLogger);

	/// <summary>A picture the device itself has for the contact or address (e.g. its address book's); none here.</summary>
	protected virtual bool TryFindDeviceAvatar(IContact? contact, string email, bool forAccount, [NotNullWhen(true)] out string? avatarPath)
	{
		avatarPath = null;
		return false;
	}

	/// <summary>Stores the picture of the stream, as the avatar file, into the stream that <paramref name="getFileStream"/> opens.</summary>
	protected abstract bool TryResizeAndSaveBitmap(Stream imageStream, Func<FileStream> getFileStream);

	/// <summary>
	/// The file of the address's avatar: the device's, else the cached one. <paramref name="expired"/> tells that
	/// the cached picture (or the note that there is none) is older than 30 days and is to be looked up again.
	/// False when there is no picture (looked up or not).
	/// </summary>
	protected bool TryFindCachedAvatar(IContact? contact, string email, bool forAccount, out string? avatarPath, out bool expired)
	{
		expired = false;
		if (TryFindDeviceAvatar(contact, email, forAccount, out avatarPath))
			return true;

		lock (inMemoryCache)
		{
			string picture = CachePath(email, PictureExtension);
			if (File.Exists(picture))
			{
				avatarPath = picture;
				expired = DateTime.UtcNow - File.GetLastWriteTimeUtc(picture) > CacheRefreshInterval;
				return true;
			}
			string nothing = CachePath(email, NothingFoundExtension);
			expired = !File.Exists(nothing) || DateTime.UtcNow - File.GetLastWriteTimeUtc(nothing) > CacheRefreshInterval;
			avatarPath = null;
			return false;
		}
	}

	/// <summary>
	/// Looks the address's avatar up on the web when there is no fresh answer in the cache (or always, with
	/// <paramref name="force"/>); the task tells whether a new picture was found. A lookup of the address already
	/// running is shared.
	/// </summary>
	public Task<bool> FindAvatarAsync(string email, bool force, bool forAccount)
	{
		if (string.IsNullOrWhiteSpace(email) || !avatarLookupEnabled || !UserOnline)
			return Task.FromResult(false);

		lock (lookups)
		{
			if (lookups.TryGetValue(email, out var running))
				return running;

			TryFindCachedAvatar(null, email, forAccount, out _, out bool expired);
			if (!force && !expired)
				return Task.FromResult(false);

			var task = Task.Run(() => LookUp(email));
			lookups[email] = task;
			task.ContinueWith(_ =>
			{
				lock (lookups)
					lookups.Remove(email);
			}, TaskScheduler.Default);
			return task;
		}
	}

	private async Task<bool> LookUp(string email)
	{
		List<IAvatarProvider> sources;
		lock (lookups)
			sources = providers ??= InitializeProviders(avatarSize, logger).ToList();

		foreach (var provider in sources)
		{
			if (!avatarLookupEnabled || !UserOnline)
				return false;
			try
			{
				using var picture = await provider.TryFindAvatarAsync(email, CancellationToken.None).ConfigureAwait(false);
				if (picture == null)
					continue;

				byte[] stored;
				lock (inMemoryCache)
				{
					Directory.CreateDirectory(cacheLocation);
					string path = CachePath(email, PictureExtension);
					if (!TryResizeAndSaveBitmap(picture, () => new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read)))
						continue;
					File.Delete(CachePath(email, NothingFoundExtension));
					stored = File.ReadAllBytes(path);
				}
				AvatarUpdated?.Invoke(this, new AvatarUpdatedEventArgs(new[] { email }, stored));
				return true;
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is HttpRequestException)
			{
				logger?.WriteLine($"Avatar: lookup of {email} by {provider.GetType().Name} failed: {ex.Message}");
			}
		}

		// Nothing found: remembered, so that the address is not looked up again before the cache interval.
		lock (inMemoryCache)
		{
			try
			{
				Directory.CreateDirectory(cacheLocation);
				File.WriteAllText(CachePath(email, NothingFoundExtension), string.Empty);
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
				logger?.WriteLine($"Avatar: cannot note the missing avatar of {email}: {ex.Message}");
			}
		}
		return false;
	}

	/// <summary>Empties the cache folder, so that every avatar is looked up again.</summary>
	public Task ClearCacheAsync()
	{
		return Task.Run(() =>
		{
			lock (inMemoryCache)
			{
				if (!Directory.Exists(cacheLocation))
					return;
				foreach (var file in Directory.GetFiles(cacheLocation))
				{
					var extension = Path.GetExtension(file);
					if (extension == PictureExtension || extension == NothingFoundExtension)
						File.Delete(file);
				}
			}
		});
	}

	private string CachePath(string email, string extension)
		=> Path.Combine(cacheLocation, Utils.HashMD5(email.Trim().ToLowerInvariant(), true) + extension);
	/// <summary>Tells the listeners that the avatar of the addresses is now the image.</summary>
	protected virtual void OnAvatarUpdated(AvatarUpdatedEventArgs e) => AvatarUpdated?.Invoke(this, e);
}
