using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Schedule.Query;

namespace MailClient.UI.Controls.MainViewControls;

/// <summary>
/// Helpers of the mail views.
/// </summary>
internal static class MainViewControlExtensions
{
	/// <summary>
	/// Whether the items (at most <paramref name="limit"/> of them are looked at) include flagged
	/// and unflagged messages.
	/// </summary>
	public static void GetFlaggedStateLimited(this IMainViewControlMail control, IEnumerable<MailItem> items, int limit, out bool hasFlagged, out bool hasUnflagged)
	{
		hasFlagged = false;
		hasUnflagged = false;
		foreach (MailItem item in items.Take(limit))
		{
			if (item.Flagged)
				hasFlagged = true;
			else
				hasUnflagged = true;
			if (hasFlagged && hasUnflagged)
				return;
		}
	}

	/// <summary>
	/// The folder an item list (which shows one folder) takes for a provider: the provider itself
	/// when it is a folder, else the folder new items go to, else the first folder the provider
	/// aggregates.
	/// </summary>
	public static Folder? ListFolderOf(IViewProvider? provider, Folder? folderNew)
	{
		if (provider == null)
			return null;
		return provider as Folder ?? folderNew ?? (provider as AggregatedViewProvider)?.AggregatedFolders.FirstOrDefault();
	}
}
