/*
 * Talks to Exchange web services by wrapping each request in a SOAP envelope, posting it with the
 * account's sign-in credentials, and turning HTTP refusals, unreadable answers, SOAP faults and
 * EWS error messages into exceptions. Connecting is a blocking GetFolder call for the inbox, which
 * throws when the server or the credentials are not accepted. Public folders are listed one level
 * at a time, and each is marked by whether its id is in the subscriptions file. Subscribing and
 * unsubscribing update that file and create or remove a local mail folder under the public folders
 * root, under a lock. The account kind is judged from the server host and the user's address
 * domains.
 */
using System.Net;
using System.Text;
using System.Xml.Linq;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Data;

namespace MailClient.Protocols.Exchange;

/// <summary>
/// An Exchange account reached through its web services (EWS, SOAP): going online asks the server
/// for the inbox with the account's credentials; the public folders can be listed and subscribed
/// to (a subscribed public folder gets a local folder under "Public Folders").
/// </summary>
public class ExchangeAccount : ServiceAccount
{
	/// <summary>Whether the mailbox is a personal Microsoft account (Outlook.com) or an organization's.</summary>
	public enum EwsAccountType
	{
		Business,
		Personal,
	}

	private const string PublicFoldersRoot = "Public Folders";
	private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
	private static readonly XNamespace Types = "http://schemas.microsoft.com/exchange/services/2006/types";
	private static readonly XNamespace Messages = "http://schemas.microsoft.com/exchange/services/2006/messages";
	/// <summary>
	/// A user address ending in "@" plus one of these domains makes the account personal.
	/// </summary>
	private static readonly string[] PersonalDomains = { "outlook.com", "hotmail.com", "live.com", "msn.com", "passport.com" };

	/// <summary>
	/// Serializes the load, change and save steps on the subscriptions file within this account
	/// object, so two concurrent subscriptions keep both entries.
	/// </summary>
	private readonly object subscriptionSync = new object();

	/// <summary>
	/// The account's folders can hold mail, calendar items, contacts and tasks.
	/// </summary>
	public ExchangeAccount(ExchangeAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController, FolderType.Mail | FolderType.Calendar | FolderType.Contact | FolderType.Task)
	{
	}

	public ExchangeAccountConfiguration ExchangeConfiguration => (ExchangeAccountConfiguration)Configuration;

	/// <summary>Whether the server sends read receipts itself (the client must not send them too).</summary>
	public bool AutoSendReadReceipt => ExchangeConfiguration.AutoSendReadReceipt;

	protected override Uri? ServiceUri => ToUri(ExchangeConfiguration.Server);

	/// <summary>The addresses (mailto: URIs) the user is known by: those of the mail account.</summary>
	public IEnumerable<Uri> UserAddresses
	{
		get
		{
			// Uses the binding mail account's addresses when there is one, otherwise the sign-in
			// user name alone.
			var addresses = (BindingAccount as MailAccount)?.MailAddresses.Select(a => a.Address) ?? new[] { Configuration.Credentials.Username };
			return addresses.Where(a => !string.IsNullOrEmpty(a) && a.Contains('@')).Select(a => new Uri("mailto:" + a)).ToList();
		}
	}

	public EwsAccountType ExchangeAccountType
	{
		get
		{
			// The host comparison ignores case; with no server address there is no host.
			string? host = ServiceUri?.Host;
			if (host != null && host.Equals("outlook.live.com", StringComparison.OrdinalIgnoreCase))
				return EwsAccountType.Personal;
			return UserAddresses.Any(a => PersonalDomains.Any(d => a.OriginalString.EndsWith("@" + d, StringComparison.OrdinalIgnoreCase))) ? EwsAccountType.Personal : EwsAccountType.Business;
		}
	}

	protected override void Connect()
	{
		// A minimal request that asks only for the inbox id; its response is discarded, so the
		// call serves as a credential and reachability check.
		var request = new XElement(Messages + "GetFolder",
			new XElement(Messages + "FolderShape", new XElement(Types + "BaseShape", "IdOnly")),
			new XElement(Messages + "FolderIds", new XElement(Types + "DistinguishedFolderId", new XAttribute("Id", "inbox"))));
		// Blocks on the async call; errors surface as the exceptions CallAsync throws, and the
		// call cannot be cancelled.
		CallAsync(request, CancellationToken.None).GetAwaiter().GetResult();
	}

	/// <summary>The public folders below the folder (the top ones for null).</summary>
	public async Task<ExchangePublicFolder[]?> GetPublicFoldersAsync(ExchangePublicFolder? parent, CancellationToken cancellationToken)
	{
		// A null parent lists the top of the public folders through its distinguished id;
		// otherwise the parent's server id is used.
		var parentId = parent == null
			? new XElement(Types + "DistinguishedFolderId", new XAttribute("Id", "publicfoldersroot"))
			: new XElement(Types + "FolderId", new XAttribute("Id", parent.Id));
		// Shallow traversal returns only direct children, with display name and child count
		// besides the id.
		var request = new XElement(Messages + "FindFolder", new XAttribute("Traversal", "Shallow"),
			new XElement(Messages + "FolderShape",
				new XElement(Types + "BaseShape", "IdOnly"),
				new XElement(Types + "AdditionalProperties",
					new XElement(Types + "FieldURI", new XAttribute("FieldURI", "folder:DisplayName")),
					new XElement(Types + "FieldURI", new XAttribute("FieldURI", "folder:ChildFolderCount")))),
			new XElement(Messages + "ParentFolderIds", parentId));
		var response = await CallAsync(request, cancellationToken).ConfigureAwait(false);
		// Read once per listing; each folder is marked subscribed when its id is a key of the
		// file's entries.
		var subscribed = LoadSubscriptions();
		// Every element directly under a Folders element counts as one folder, whatever its kind.
		return response.Descendants().Where(e => e.Parent?.Name == Types + "Folders").Select(folder =>
		{
			// A missing id or name becomes an empty string; a missing child count means no
			// children, because a null compared with 0 is false.
			string id = (string?)folder.Element(Types + "FolderId")?.Attribute("Id") ?? string.Empty;
			string name = folder.Element(Types + "DisplayName")?.Value ?? string.Empty;
			bool hasChildren = (int?)folder.Element(Types + "ChildFolderCount") > 0;
			return new ExchangePublicFolder(id, name, hasChildren, subscribed.ContainsKey(id));
		}).ToArray();
	}

	/// <summary>Subscribes to the public folder: the account keeps a local folder for it.</summary>
	public Task SubscribeAsync(ExchangePublicFolder folder, CancellationToken cancellationToken)
	{
		// Cancellation is checked only before starting; the work itself runs synchronously.
		cancellationToken.ThrowIfCancellationRequested();
		lock (subscriptionSync)
		{
			var subscriptions = LoadSubscriptions();
			// Overwrites any earlier entry for the id, so subscribing twice keeps one entry with
			// the current name.
			subscriptions[folder.Id] = folder.DisplayName;
			SaveSubscriptions(subscriptions);
			// Slashes in the name become underscores so the folder stays one level below the root;
			// e.g. "Sales/EU" gives "Public Folders/Sales_EU". Nothing is created when the account
			// has no folders.
			Folders?.GetOrCreateFolder(PublicFoldersRoot + "/" + folder.DisplayName.Replace('/', '_'), FolderType.Mail);
		}
		// Set outside the lock, after the file has been saved.
		folder.IsSubscribedTo = true;
		return Task.CompletedTask;
	}

	/// <summary>Ends the subscription: the local folder of the public folder goes.</summary>
	public Task UnsubscribeAsync(ExchangePublicFolder folder, CancellationToken cancellationToken)
	{
		cancellationToken.ThrowIfCancellationRequested();
		lock (subscriptionSync)
		{
			var subscriptions = LoadSubscriptions();
			// An unknown id changes nothing in the file, but the folder object is still marked
			// unsubscribed below.
			if (subscriptions.TryGetValue(folder.Id, out string? name))
			{
				subscriptions.Remove(folder.Id);
				SaveSubscriptions(subscriptions);
				// Built from the name stored at subscription time, so it finds the folder created
				// then even if the display name has changed since.
				var path = PublicFoldersRoot + "/" + name.Replace('/', '_');
				if (Folders?.GetFolder(path) != null)
					Folders.RemoveFolder(path);
			}
		}
		folder.IsSubscribedTo = false;
		return Task.CompletedTask;
	}

	/// <summary>
	/// Lies in the account's repository directory inside the local data store.
	/// </summary>
	private string SubscriptionsFile => Path.Combine(LocalDataStore.Location, GetAccountRepositoryPath(), "publicfolders.xml");

	private Dictionary<string, string> LoadSubscriptions()
	{
		var result = new Dictionary<string, string>(StringComparer.Ordinal);
		// A missing file means no subscriptions.
		if (!File.Exists(SubscriptionsFile))
			return result;
		// An XML error leaves the result empty, because the whole file is parsed before any entry
		// is read; other I/O errors propagate.
		try
		{
			// Entries without an id are skipped and a missing name becomes empty; a later entry
			// with the same id wins.
			foreach (var element in XElement.Load(SubscriptionsFile).Elements("folder"))
			{
				string? id = (string?)element.Attribute("id");
				if (!string.IsNullOrEmpty(id))
					result[id!] = (string?)element.Attribute("name") ?? string.Empty;
			}
		}
		catch (System.Xml.XmlException)
		{
		}
		return result;
	}

	private void SaveSubscriptions(Dictionary<string, string> subscriptions)
	{
		// Creates the repository directory first so that saving does not fail for a new account.
		Directory.CreateDirectory(Path.GetDirectoryName(SubscriptionsFile)!);
		// Rewrites the whole file from the dictionary each time.
		new XElement("publicfolders", subscriptions.Select(s => new XElement("folder", new XAttribute("id", s.Key), new XAttribute("name", s.Value)))).Save(SubscriptionsFile);
	}

	/// <summary>Sends one EWS request and returns the response message; throws InvalidOperationException when the server reports an error.</summary>
	private async Task<XElement> CallAsync(XElement request, CancellationToken cancellationToken)
	{
		// Fails before any network work when no server address is set.
		var uri = ServiceUri ?? throw new InvalidOperationException(Configuration.AccountName + ": no server address is set.");
		// Wraps the request in a SOAP envelope with the prefixes soap, t and m, and asks for the
		// Exchange2013 schema version.
		var envelope = new XElement(Soap + "Envelope",
			new XAttribute(XNamespace.Xmlns + "soap", Soap.NamespaceName),
			new XAttribute(XNamespace.Xmlns + "t", Types.NamespaceName),
			new XAttribute(XNamespace.Xmlns + "m", Messages.NamespaceName),
			new XElement(Soap + "Header", new XElement(Types + "RequestServerVersion", new XAttribute("Version", "Exchange2013"))),
			new XElement(Soap + "Body", request));
		// A new HTTP client for each call; the protocol log is passed only when logging is enabled
		// for the account.
		using var client = InteractionController.CreateHttpClient(GetSignInCredentials(), Configuration.EnableLog ? InteractionController.GetProtocolLog(Configuration) : null);
		// Sent unindented as UTF-8 text/xml.
		using var content = new StringContent(envelope.ToString(SaveOptions.DisableFormatting), Encoding.UTF8, "text/xml");
		using var response = await client.PostAsync(uri, content, cancellationToken).ConfigureAwait(false);
		// 401 and 403 become AuthorizationRequiredException before the body is read.
		if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
			throw new AuthorizationRequiredException(this, Configuration.AccountName + ": the server refused the credentials.");
		// Other failing status codes do not throw here; their body is parsed like any answer.
		string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
		XElement body;
		try
		{
			// A body that is not XML or has no SOAP Body becomes an InvalidOperationException
			// naming the status code and reason phrase; e.g. an HTML error page with status 500
			// gives "…: the server answered 500 Internal Server Error.".
			body = XElement.Parse(text).Element(Soap + "Body") ?? throw new FormatException("No SOAP body.");
		}
		catch (Exception ex) when (ex is System.Xml.XmlException or FormatException)
		{
			throw new InvalidOperationException(string.Format("{0}: the server answered {1} {2}.", Configuration.AccountName, (int)response.StatusCode, response.ReasonPhrase), ex);
		}
		// The fault's faultstring becomes the exception message.
		var fault = body.Element(Soap + "Fault");
		if (fault != null)
			throw new InvalidOperationException(fault.Element("faultstring")?.Value ?? "SOAP fault");
		// The first response message with ResponseClass Error anywhere in the body fails the whole
		// call, even if other messages succeeded; its message text, or else its response code,
		// becomes the exception message.
		var error = body.Descendants().FirstOrDefault(e => e.Name.LocalName.EndsWith("ResponseMessage", StringComparison.Ordinal) && (string?)e.Attribute("ResponseClass") == "Error");
		if (error != null)
			throw new InvalidOperationException(error.Element(Messages + "MessageText")?.Value ?? error.Element(Messages + "ResponseCode")?.Value ?? "EWS error");
		// Returns the whole SOAP body, not just the response message.
		return body;
	}
}
