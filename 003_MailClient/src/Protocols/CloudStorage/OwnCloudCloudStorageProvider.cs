/*
 * Talks to the server over HttpClient. UploadAsync creates the upload folder with MKCOL, lists it
 * with PROPFIND to pick a free name, PUTs the bytes and then asks the sharing API for a read-only
 * public link. Password, expiry and edit rights go through UpdateShareAsync, which looks up the
 * share id by path and URL before it PUTs one field. Each operation builds a new client carrying
 * Basic credentials, and sharing API answers are read by ReadOcsAsync. HTTP error answers mostly
 * come back as links that carry LastErrorMessage; DownloadAsync throws instead.
 */
using System.Globalization;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json.Nodes;
using MailClient.Accounts;
using MailClient.Attachments.CloudAttachment;
using MailClient.Common.UI;
using MailClient.Storage.Data;
using MailClient.UI.Controls;

namespace MailClient.Protocols.CloudStorage;

/// <summary>
/// An ownCloud-compatible server (ownCloud, Nextcloud, ZaltaVex FileSync): files go up by WebDAV
/// (remote.php/dav/files/{user}/…) and are shared by public link through the sharing API
/// (ocs/v2.php/apps/files_sharing/api/v1/shares), which also sets a link's password, expiry date
/// and edit rights. A file of the synchronized folder is shared under its path in the folder.
/// </summary>
public class OwnCloudCloudStorageProvider : CloudStorageProvider
{
	private const string SharesPath = "ocs/v2.php/apps/files_sharing/api/v1/shares";
	/// <summary>
	/// Values sent to the sharing API: PublicLinkShare as shareType, and ReadPermission or
	/// ReadWritePermission as permissions.
	/// </summary>
	private const int PublicLinkShare = 3;
	private const int ReadPermission = 1;
	private const int ReadWritePermission = 3;
	/// <summary>
	/// CanEditDocument checks against this list without regard to letter case.
	/// </summary>
	private static readonly string[] EditableExtensions = { ".docx", ".xlsx", ".pptx", ".odt", ".ods", ".odp", ".doc", ".xls", ".ppt", ".txt", ".md" };

	private readonly string serverHost;

	public OwnCloudCloudStorageProvider(ICloudStorageAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IInteractionController interactionController, string serverHost)
		: base(configuration, localDataStore, roamingDataStore, interactionController)
	{
		// A null host becomes empty here; the Server property then throws when the first request
		// is built, not at construction.
		this.serverHost = serverHost ?? string.Empty;
	}

	public override Capabilities SupportedCapabilities => Capabilities.PasswordProtection | Capabilities.ExpirationDateProtection;

	public override string ContextMenuDisplayName => string.IsNullOrWhiteSpace(serverHost) ? ProviderName : ProviderName + " (" + serverHost + ")";

	private Uri Server
	{
		get
		{
			string text = serverHost.Trim();
			if (text.Length == 0)
				throw new InvalidOperationException(ProviderName + ": no server address is set.");
			return new Uri((text.Contains("://") ? text : "https://" + text).TrimEnd('/') + "/");
		}
	}

	private string UserName => Configuration.Credentials.Username;

	public override bool AcquireCredentials(bool force)
	{
		var credentials = Configuration.Credentials;
		// Without force, a stored user name and a stored password skip the dialog.
		if (!force && !string.IsNullOrEmpty(credentials.Username) && !string.IsNullOrEmpty(credentials.RevealPassword()))
			return true;
		// Waits synchronously for the login dialog, which is filled in with the stored values.
		var (ui, userName, password, savePassword, _) = InteractionController.RequestLogin(ContextMenuDisplayName, credentials.Username, credentials.RevealPassword(), credentials.SaveSecret, null, false, CancellationToken.None).GetAwaiter().GetResult();
		if (ui != UIResult.Ok)
			return false;
		// On OK the credentials are replaced by a password secret with the user's save choice; any
		// other answer leaves them unchanged and returns false.
		Configuration.Credentials = new CredentialsConfiguration(SecretType.Password, userName, password, savePassword);
		return true;
	}

	/// <summary>
	/// A null name becomes an empty extension, which gives false.
	/// </summary>
	public override bool CanEditDocument(string fileName) => EditableExtensions.Contains(Path.GetExtension(fileName ?? string.Empty), StringComparer.OrdinalIgnoreCase);

	public override async Task<SharedLink?> UploadAsync(string fileName, Stream content, CloudStorageActionProgress progress, CancellationToken cancellationToken)
	{
		using var client = CreateClient();
		var folderUri = DavUri(UploadFolderName + "/");
		// MKCOL creates the upload folder; the server answers 405 when the folder already exists,
		// and that counts as success.
		using (var mkcol = new HttpRequestMessage(new HttpMethod("MKCOL"), folderUri))
		using (var response = await client.SendAsync(mkcol, cancellationToken).ConfigureAwait(false))
		{
			// 405: the folder is there already.
			if (!response.IsSuccessStatusCode && response.StatusCode != HttpStatusCode.MethodNotAllowed)
				return Failed(fileName, response);
		}
		// The names already in the folder, compared without regard to case, so the chosen name
		// avoids every file the listing returned.
		var existing = await ListFolderAsync(client, folderUri, cancellationToken).ConfigureAwait(false);
		string name = UniqueName(fileName, existing.Contains);
		string path = "/" + UploadFolderName + "/" + name;
		// The whole content is buffered in memory first, which fills progress up to 50 percent;
		// the PUT then sends it in one piece.
		var buffer = new MemoryStream();
		await CopyWithProgressAsync(content, buffer, progress, 50m, cancellationToken).ConfigureAwait(false);
		using (var put = new HttpRequestMessage(HttpMethod.Put, DavUri(path.TrimStart('/'))) { Content = new ByteArrayContent(buffer.ToArray()) })
		using (var response = await client.SendAsync(put, cancellationToken).ConfigureAwait(false))
		{
			if (!response.IsSuccessStatusCode)
				return Failed(name, response);
		}
		// Progress is 90 after the PUT and 100 once the share call returns, whether or not that
		// call made a link.
		progress.PercentCompleted = 90m;
		var link = await ShareAsync(client, path, name, cancellationToken).ConfigureAwait(false);
		progress.PercentCompleted = 100m;
		return link;
	}

	public override async Task<SharedLink?> CreateShareableLinkAsync(string filePath, CancellationToken cancellationToken)
	{
		using var client = CreateClient();
		// RelativePath needs the file to be under the synchronized folder, and the same path is
		// used from the user's root on the server.
		return await ShareAsync(client, "/" + RelativePath(filePath), Path.GetFileName(filePath), cancellationToken).ConfigureAwait(false);
	}

	public override async Task<Stream> DownloadAsync(SharedLink link, CancellationToken cancellationToken)
	{
		using var client = CreateClient();
		// Uses the server path stored on the link by ShareAsync, or the bare file name when there
		// is none.
		var response = await client.GetAsync(DavUri((link.FullFilePath ?? link.Filename).TrimStart('/')), cancellationToken).ConfigureAwait(false);
		response.EnsureSuccessStatusCode();
		var result = new MemoryStream();
		await response.Content.CopyToAsync(result).ConfigureAwait(false);
		// Rewinds so that the caller reads from the start.
		result.Position = 0;
		return result;
	}

	public override Task<SharedLink?> SetPasswordProtection(SharedLink link, string? password, CancellationToken cancellationToken)
	{
		// Null is sent as an empty string, and the flag is set to true only for a non-empty
		// password.
		return UpdateShareAsync(link, "password", password ?? string.Empty, l => l.PasswordProtected = !string.IsNullOrEmpty(password), cancellationToken);
	}

	public override Task<SharedLink?> SetExpirationDate(SharedLink link, DateTime? expirationDate, CancellationToken cancellationToken)
	{
		// Only the date is sent, as yyyy-MM-dd in the invariant culture, and the link keeps the
		// date without its time; null sends an empty value.
		return UpdateShareAsync(link, "expireDate", expirationDate?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) ?? string.Empty, l => l.ExpirationDate = expirationDate?.Date, cancellationToken);
	}

	public override Task<SharedLink?> SetFileEditRights(SharedLink link, bool canEdit, CancellationToken cancellationToken)
	{
		return UpdateShareAsync(link, "permissions", (canEdit ? ReadWritePermission : ReadPermission).ToString(CultureInfo.InvariantCulture), l => l.CanEdit = canEdit, cancellationToken);
	}

	private HttpClient CreateClient()
	{
		// The credentials go both to the client factory and into an explicit Basic header built
		// from user:password in UTF-8. The OCS-APIRequest header is added to every request,
		// because the sharing API expects it.
		var client = InteractionController.CreateHttpClient(Configuration.Credentials.ToNetworkCredential(), Configuration.EnableLog ? InteractionController.GetProtocolLog(Configuration) : null);
		string basic = Convert.ToBase64String(Encoding.UTF8.GetBytes(Configuration.Credentials.Username + ":" + Configuration.Credentials.RevealPassword()));
		client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", basic);
		client.DefaultRequestHeaders.Add("OCS-APIRequest", "true");
		return client;
	}

	private Uri DavUri(string relativePath)
	{
		// Each segment is escaped separately so the slashes stay separators: Mail Attachments/a
		// b.pdf becomes Mail%20Attachments/a%20b.pdf under remote.php/dav/files/{user}/.
		string escaped = string.Join("/", relativePath.Split('/').Select(Uri.EscapeDataString));
		return new Uri(Server, "remote.php/dav/files/" + Uri.EscapeDataString(UserName) + "/" + escaped);
	}

	private static async Task<HashSet<string>> ListFolderAsync(HttpClient client, Uri folderUri, CancellationToken cancellationToken)
	{
		var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		using var request = new HttpRequestMessage(new HttpMethod("PROPFIND"), folderUri)
		{
			Content = new StringContent("<?xml version=\"1.0\"?><d:propfind xmlns:d=\"DAV:\"><d:prop><d:displayname/></d:prop></d:propfind>", Encoding.UTF8, "application/xml"),
		};
		// Depth 1 lists the folder and its direct children, so the folder's own entry also adds
		// the folder's name to the set.
		request.Headers.Add("Depth", "1");
		using var response = await client.SendAsync(request, cancellationToken).ConfigureAwait(false);
		// A failed listing gives an empty set, and UniqueName then keeps the plain name.
		if (!response.IsSuccessStatusCode)
			return names;
		var document = System.Xml.Linq.XElement.Parse(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
		foreach (var href in document.Descendants(System.Xml.Linq.XName.Get("href", "DAV:")))
		{
			// Collection hrefs end in a slash, which is trimmed before the last unescaped segment
			// is taken.
			string path = Uri.UnescapeDataString(href.Value.TrimEnd('/'));
			names.Add(path.Substring(path.LastIndexOf('/') + 1));
		}
		return names;
	}

	private async Task<SharedLink?> ShareAsync(HttpClient client, string path, string fileName, CancellationToken cancellationToken)
	{
		// Asks for a public, read-only link to the server path.
		var form = new FormUrlEncodedContent(new Dictionary<string, string>
		{
			["path"] = path,
			["shareType"] = PublicLinkShare.ToString(CultureInfo.InvariantCulture),
			["permissions"] = ReadPermission.ToString(CultureInfo.InvariantCulture),
		});
		using var response = await client.PostAsync(new Uri(Server, SharesPath + "?format=json"), form, cancellationToken).ConfigureAwait(false);
		var data = await ReadOcsAsync(response).ConfigureAwait(false);
		// Failed links still carry the path, as successful ones do.
		if (data.error != null)
			return new SharedLink(Configuration.ConfigurationUID, fileName, new Uri("about:blank"), path) { LastErrorMessage = data.error };
		string? url = (string?)data.data?["url"];
		// A missing or relative url in the data counts as a failure.
		if (!Uri.TryCreate(url, UriKind.Absolute, out var link))
			return new SharedLink(Configuration.ConfigurationUID, fileName, new Uri("about:blank"), path) { LastErrorMessage = ProviderName + ": the server sent no link." };
		return new SharedLink(Configuration.ConfigurationUID, fileName, link, path);
	}

	private async Task<SharedLink?> UpdateShareAsync(SharedLink link, string field, string value, Action<SharedLink> apply, CancellationToken cancellationToken)
	{
		using var client = CreateClient();
		// The share id is not stored on the link, so each change looks it up first.
		string? id = await FindShareIdAsync(client, link, cancellationToken).ConfigureAwait(false);
		if (id == null)
		{
			link.LastErrorMessage = ProviderName + ": the link is not shared any more.";
			return link;
		}
		using var request = new HttpRequestMessage(HttpMethod.Put, new Uri(Server, SharesPath + "/" + Uri.EscapeDataString(id) + "?format=json"))
		{
			Content = new FormUrlEncodedContent(new Dictionary<string, string> { [field] = value }),
		};
		using var response = await client.SendAsync(request, cancellationToken).ConfigureAwait(false);
		var result = await ReadOcsAsync(response).ConfigureAwait(false);
		// apply changes the link only after the server accepts; on an error only LastErrorMessage
		// is set, and the same link is returned in both cases.
		if (result.error != null)
			link.LastErrorMessage = result.error;
		else
			apply(link);
		return link;
	}

	private async Task<string?> FindShareIdAsync(HttpClient client, SharedLink link, CancellationToken cancellationToken)
	{
		// Without FullFilePath the file is taken to be at the root of the user's files.
		string path = link.FullFilePath ?? "/" + link.Filename;
		using var response = await client.GetAsync(new Uri(Server, SharesPath + "?format=json&path=" + Uri.EscapeDataString(path)), cancellationToken).ConfigureAwait(false);
		var result = await ReadOcsAsync(response).ConfigureAwait(false);
		if (result.data is not JsonArray shares)
			return null;
		// Among the shares of that path, the first whose url string equals the link exactly is
		// used; if none matches, the result is null.
		var share = shares.OfType<JsonObject>().FirstOrDefault(s => string.Equals((string?)s["url"], link.Link.OriginalString, StringComparison.Ordinal));
		return share?["id"]?.ToString();
	}

	/// <summary>The data of a sharing API answer, or the error it reports.</summary>
	private async Task<(JsonNode? data, string? error)> ReadOcsAsync(HttpResponseMessage response)
	{
		string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
		JsonNode? ocs;
		try
		{
			// Text that is not JSON, or that has no ocs member, leads to an error built from the
			// HTTP status line.
			ocs = JsonNode.Parse(text)?["ocs"];
		}
		catch (System.Text.Json.JsonException)
		{
			ocs = null;
		}
		if (ocs == null)
			return (null, string.Format("{0}: {1} {2}", ProviderName, (int)response.StatusCode, response.ReasonPhrase));
		// meta.statuscode takes precedence over the HTTP status, and both 100 and 200 count as
		// success. An answer with statuscode 404 and message "Wrong path" gives (null, "Wrong
		// path").
		int status = (int?)ocs["meta"]?["statuscode"] ?? (int)response.StatusCode;
		if (status != 100 && status != 200)
			return (null, (string?)ocs["meta"]?["message"] ?? string.Format("{0}: {1}", ProviderName, status));
		return (ocs["data"], null);
	}

	private SharedLink Failed(string fileName, HttpResponseMessage response)
	{
		// Reports the HTTP code and reason, for example "ownCloud: 507 Insufficient Storage".
		return new SharedLink(Configuration.ConfigurationUID, fileName, new Uri("about:blank")) { LastErrorMessage = string.Format("{0}: {1} {2}", ProviderName, (int)response.StatusCode, response.ReasonPhrase) };
	}
}
