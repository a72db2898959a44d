using System.Net;
using MailClient.Accounts;
using MailClient.Storage.Application;
using MailClient.Storage.Data;

namespace MailClient.Protocols;

/// <summary>
/// Base of the accounts of web services (WebDAV, Exchange, chat services, settings services...):
/// going online checks that the service answers at its address with the account's credentials.
/// A stand-alone account keeps its items in folders of its own.
/// </summary>
public abstract class ServiceAccount : BindableAccount, IAccountWithFolder
{
	protected ServiceAccount(IBindableAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController, FolderType itemTypes)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController)
	{
		if (bindingAccount is not IAccountWithFolder)
			FolderCache = new FolderCache(this, localDataStore, configuration.AccountName, itemTypes);
	}

	/// <summary>The address of the service, or null when it has none set.</summary>
	protected abstract Uri? ServiceUri { get; }

	public event SpecialFolderPathChangedEventHandler? SpecialFolderPathChanged;

	protected override void Connect()
	{
		var uri = ServiceUri ?? throw new InvalidOperationException(Configuration.AccountName + ": no server address is set.");
		using var client = InteractionController.CreateHttpClient(GetSignInCredentials(), Configuration.EnableLog ? InteractionController.GetProtocolLog(Configuration) : null);
		using var response = client.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead).GetAwaiter().GetResult();
		if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
			throw new AuthorizationRequiredException(this, Configuration.AccountName + ": the server refused the credentials.");
		if ((int)response.StatusCode >= 500)
			throw new HttpRequestException(string.Format("{0}: the server answered {1} {2}.", Configuration.AccountName, (int)response.StatusCode, response.ReasonPhrase));
	}

	/// <summary>Makes an address of the text, adding https:// when it has no scheme; null for empty text.</summary>
	protected static Uri? ToUri(string? text)
	{
		if (string.IsNullOrWhiteSpace(text))
			return null;
		return Uri.TryCreate(text!.Contains("://") ? text : "https://" + text, UriKind.Absolute, out var uri) ? uri : null;
	}

	public Folder? GetSpecialFolder(SpecialFolderType type, bool savedOnly = false) => FolderCache.GetSpecialFolder(type);

	public bool CanHaveSpecialFolder(SpecialFolderType type) => FolderCache.GetSpecialFolder(type) != null;

	public IEnumerable<Folder> GetHomeSet(FolderType type) => FolderCache.Folders.Where(f => (f.Type & type & FolderType.WithItems) != 0 && f.IsPhysical).ToList();

	public string GetAccountRepositoryPath() => Path.Combine("Accounts", Configuration.ConfigurationUID);

	public string ConnectionString => Path.Combine(LocalDataStore.Location, GetAccountRepositoryPath());

	public bool IsSet() => ServiceUri != null;

	public MailClient.Storage.ItemRepositories ItemRepositories => new MailClient.Storage.ItemRepositories(this);
}
