using MailClient.Storage.Application;

namespace MailClient;

/// <summary>
/// The folders items were moved (or copied) to lately, by folder type, the latest first; kept
/// in the settings.
/// </summary>
public abstract class FolderHistoryBase
{
	/// <summary>
	/// Which history: of moving or of copying.
	/// </summary>
	public enum FolderHistoryType
	{
		Move,
		Copy,
	}

	private readonly int size;
	private readonly Settings.Settings settings;
	private readonly Accounts.AccountManager accountManager;
	private readonly FolderHistoryType historyType;

	protected FolderHistoryBase(int size, Settings.Settings settings, Accounts.AccountManager accountManager, FolderHistoryType historyType)
	{
		this.size = size;
		this.settings = settings;
		this.accountManager = accountManager;
		this.historyType = historyType;
	}

	/// <summary>
	/// The folders of the type used lately, the latest first (folders no longer there left out).
	/// </summary>
	public IReadOnlyList<Folder> GetFolders(FolderType type)
	{
		return Ids(type).Select(accountManager.GetFolder).Where(f => f != null).Select(f => f!).ToList();
	}

	/// <summary>
	/// Puts the folder first in the history of the type.
	/// </summary>
	public void AddOrMoveToTop(FolderType type, Folder folder)
	{
		string id = folder.Oid.ToString(System.Globalization.CultureInfo.InvariantCulture);
		List<string> ids = Ids(type).Where(i => i != id).ToList();
		ids.Insert(0, id);
		settings.SetDynamicKeyStringValue(Key(type), string.Join(";", ids.Take(size)));
	}

	private IEnumerable<string> Ids(FolderType type)
	{
		return settings.GetDynamicKeyStringValue(Key(type), string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
	}

	private string Key(FolderType type) => "FolderHistory_" + historyType + "_" + ((ulong)type).ToString(System.Globalization.CultureInfo.InvariantCulture);
}
