/*
 * Keeps subscribed internet calendars as subfolders of its own folder cache, with each subfolder's
 * UniqueId holding the feed address. ReceiveNew downloads every feed without credentials and
 * writes it as an .ics file under the account's directory in the local data store. IsSet and
 * GetHomeSet are answered from the same subfolders.
 */
using MailClient.Accounts;
using MailClient.Storage.Application;
using MailClient.Storage.Data;

namespace MailClient.Protocols.WebCal;

/// <summary>
/// An account of subscribed internet calendars: each subfolder stands for a feed (its address is
/// the folder's unique id), and receiving downloads every feed into the account's folder of the
/// data store.
/// </summary>
public class WebCalAccount : BindableAccount, IAccountWithFolder
{
	public WebCalAccount(WebCalAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController)
	{
		// Made whatever the binding account is, unlike in ServiceAccount.
		FolderCache = new FolderCache(this, localDataStore, configuration.AccountName, FolderType.Calendar);
	}

	public event SpecialFolderPathChangedEventHandler? SpecialFolderPathChanged;

	/// <summary>The feeds: the addresses kept as the unique ids of the subfolders.</summary>
	private IEnumerable<(Folder Folder, Uri Uri)> Feeds =>
		FolderCache.AccountFolder.Subfolders
			.Select(f => (Folder: f, Url: f.dataObject.UniqueId as string))
			.Where(f => f.Url != null && Uri.IsWellFormedUriString(f.Url, UriKind.Absolute))
			.Select(f => (f.Folder, new Uri(f.Url!)));

	protected override void ReceiveNew(WorkerStatus status, bool automatic)
	{
		// Null credentials, so every feed is fetched without signing in.
		using var client = InteractionController.CreateHttpClient(null, Configuration.EnableLog ? InteractionController.GetProtocolLog(Configuration) : null);
		string directory = Path.Combine(LocalDataStore.Location, GetAccountRepositoryPath());
		Directory.CreateDirectory(directory);
		// Feeds skips subfolders whose UniqueId is not a string or not a well-formed absolute
		// address. GetStringAsync throws on a failed request, which stops the loop and leaves the
		// later feeds undownloaded.
		foreach (var (folder, uri) in Feeds.ToList())
		{
			status.Text = Configuration.AccountName + ": " + folder.DisplayName;
			string calendar = client.GetStringAsync(uri).GetAwaiter().GetResult();
			// Overwrites the previous download. A folder named Holidays is written to
			// Accounts/<uid>/Holidays.ics under the local store.
			File.WriteAllText(Path.Combine(directory, folder.Name + ".ics"), calendar);
		}
	}

	public Folder? GetSpecialFolder(SpecialFolderType type, bool savedOnly = false) => FolderCache.GetSpecialFolder(type);

	public bool CanHaveSpecialFolder(SpecialFolderType type) => false;

	/// <summary>
	/// Returns every subfolder, feed or not, when type includes Calendar, and nothing otherwise.
	/// </summary>
	public IEnumerable<Folder> GetHomeSet(FolderType type) => (type & FolderType.Calendar) != 0 ? FolderCache.AccountFolder.Subfolders : Enumerable.Empty<Folder>();

	public string GetAccountRepositoryPath() => Path.Combine("Accounts", Configuration.ConfigurationUID);

	public string ConnectionString => Path.Combine(LocalDataStore.Location, GetAccountRepositoryPath());

	/// <summary>
	/// True once at least one subfolder holds a usable feed address.
	/// </summary>
	public bool IsSet() => Feeds.Any();

	public MailClient.Storage.ItemRepositories ItemRepositories => new MailClient.Storage.ItemRepositories(this);
}
