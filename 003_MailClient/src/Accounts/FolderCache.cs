using System.Xml.Linq;
using MailClient.Storage.Application;
using MailClient.Storage.Data;

namespace MailClient.Accounts;

/// <summary>
/// The folders of an account: its root folder with the tree below, a virtual folder over all of
/// them, and lookup by path, id or special purpose. The tree (paths, types, special purposes) is
/// kept in a file of the account's own folder of the data store.
/// </summary>
public class FolderCache
{
	private readonly IAccountWithFolder account;
	private readonly DataStore dataStore;
	private readonly char separator;
	private readonly FolderType itemTypes;
	private readonly Dictionary<string, Folder> byPath = new Dictionary<string, Folder>(StringComparer.Ordinal);
	private readonly object sync = new object();
	private Folder? allItemFolder;

	public FolderCache(IAccountWithFolder account, DataStore dataStore, string accountName, FolderType itemTypes, char separator = '/')
	{
		this.account = account;
		this.dataStore = dataStore;
		this.separator = separator;
		this.itemTypes = itemTypes & FolderType.WithItems;
		AccountFolder = new Folder(account, this.itemTypes | FolderType.Mailbox, accountName, separator) { Store = dataStore };
		Load();
	}

	/// <summary>The root of the account's folders.</summary>
	public Folder AccountFolder { get; }

	/// <summary>A virtual folder over the items of all the account's folders.</summary>
	public Folder AllItemFolder
	{
		get
		{
			lock (sync)
			{
				if (allItemFolder == null)
				{
					allItemFolder = new Folder(itemTypes, account);
					foreach (var folder in byPath.Values)
						allItemFolder.AddQueryFolder(folder);
				}
				return allItemFolder;
			}
		}
	}

	/// <summary>The account's folders below the root.</summary>
	public IReadOnlyList<Folder> Folders
	{
		get
		{
			lock (sync)
				return byPath.Values.ToList();
		}
	}

	private string StateFile => Path.Combine(dataStore.Location, "Accounts", account.Configuration.ConfigurationUID, "folders.xml");

	/// <summary>A folder by its path (below the root) or its id, or null.</summary>
	public Folder? GetFolder(string pathOrId)
	{
		lock (sync)
		{
			if (byPath.TryGetValue(pathOrId, out var folder))
				return folder;
			if (long.TryParse(pathOrId, out long id))
				return byPath.Values.FirstOrDefault(f => f.Oid == id);
			return null;
		}
	}

	/// <summary>A folder by its id, or null.</summary>
	public Folder? GetFolder(ulong id)
	{
		lock (sync)
			return byPath.Values.FirstOrDefault(f => (ulong)f.Oid == id);
	}

	public Folder? GetSpecialFolder(SpecialFolderType type)
	{
		lock (sync)
			return byPath.Values.FirstOrDefault(f => f.SpecialType == type);
	}

	/// <summary>The folder at the path (below the root), made with its parents when missing.</summary>
	public Folder GetOrCreateFolder(string path, FolderType type, SpecialFolderType specialType = SpecialFolderType.None)
	{
		Folder folder;
		bool created = false;
		lock (sync)
		{
			if (!byPath.TryGetValue(path, out folder!))
			{
				int index = path.LastIndexOf(separator);
				Folder parent = index > 0 ? GetOrCreateFolder(path.Substring(0, index), itemTypes & type) : AccountFolder;
				folder = new Folder(account, type, index > 0 ? path.Substring(index + 1) : path, separator);
				parent.AddSubfolder(folder);
				byPath[path] = folder;
				allItemFolder?.AddQueryFolder(folder);
				created = true;
			}
		}
		if (specialType != SpecialFolderType.None && folder.SpecialType != specialType)
			folder.SpecialType = specialType;
		if (created)
		{
			Save();
			FoldersChanged?.Invoke(this, EventArgs.Empty);
		}
		return folder;
	}

	/// <summary>A folder was made or removed.</summary>
	public event EventHandler? FoldersChanged;

	/// <summary>Forgets a folder (and those below it) and deletes its items.</summary>
	public void RemoveFolder(string path)
	{
		List<Folder> removed;
		lock (sync)
		{
			var keys = byPath.Keys.Where(k => k == path || k.StartsWith(path + separator, StringComparison.Ordinal)).ToList();
			removed = keys.Select(k => byPath[k]).ToList();
			foreach (var key in keys)
			{
				allItemFolder?.RemoveQueryFolder(byPath[key]);
				byPath.Remove(key);
			}
		}
		foreach (var folder in removed.OrderByDescending(f => f.Path.Length))
			folder.Delete(CancellationToken.None);
		Save();
		FoldersChanged?.Invoke(this, EventArgs.Empty);
	}

	private void Load()
	{
		if (!File.Exists(StateFile))
			return;
		XElement root;
		try
		{
			root = XElement.Load(StateFile);
		}
		catch (System.Xml.XmlException)
		{
			return;
		}
		foreach (var element in root.Elements("folder"))
		{
			string? path = (string?)element.Attribute("path");
			if (string.IsNullOrEmpty(path) || !ulong.TryParse((string?)element.Attribute("type"), out ulong type))
				continue;
			GetOrCreateFolder(path!, (FolderType)type);
		}
	}

	private void Save()
	{
		XElement root;
		lock (sync)
		{
			root = new XElement("folders", byPath.Select(p => new XElement("folder",
				new XAttribute("path", p.Key),
				new XAttribute("type", ((ulong)p.Value.Type).ToString()))));
		}
		Directory.CreateDirectory(Path.GetDirectoryName(StateFile)!);
		root.Save(StateFile);
	}
}
