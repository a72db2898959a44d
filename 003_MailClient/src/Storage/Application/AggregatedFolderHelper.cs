using MailClient.Accounts;
using MailClient.Storage.Schedule.Query;
using MailClient.Storage.Synchronization;

namespace MailClient.Storage.Application;

/// <summary>
/// The folders selected or checked in a folder tree, viewed as one. A selection (StartSelect, then Select) replaces
/// the set; checking a folder adds or removes it.
/// </summary>
public class AggregatedFolderHelper : AggregatedViewProvider, IDisposable
{
	bool selecting;

	public AggregatedFolderHelper(AccountManager accountManager)
		: base(accountManager)
	{
	}

	/// <summary>A selection is starting: the next Select replaces the folders.</summary>
	public void StartSelect()
	{
		selecting = true;
	}

	/// <summary>Views the checked folders, or the selected one when none is checked.</summary>
	public void Select(Folder? folder, bool isChecked, IEnumerable<Folder> checkedFolders, bool includeSubfolders = false)
	{
		selecting = false;
		Clear();
		var chosen = checkedFolders.ToList();
		if (chosen.Count == 0 && folder != null)
			chosen.Add(folder);
		foreach (var f in chosen)
			Add(f, includeSubfolders);
	}

	/// <summary>Adds or removes a checked folder; false when the set did not change.</summary>
	public bool Check(Folder folder, bool isChecked)
	{
		if (selecting)
			return false;
		if (!isChecked)
			return Remove(folder);
		if (AggregatedFolders.Contains(folder))
			return false;
		Add(folder, false);
		return true;
	}

	/// <summary>Synchronizes the accounts of the folders viewed.</summary>
	public void Synchronize(SynchronizationPriority priority)
	{
		foreach (var account in AggregatedFolders.Select(f => f.Account).OfType<ISynchronizableAccount>().Distinct())
			account.Synchronize(priority);
	}

	public void Dispose()
	{
		Clear();
	}
}
