using MailClient.Storage.Application;

namespace MailClient.UI.Controls.Folders;

/// <summary>
/// The mail folder tree of the accounts. Some special folders (snoozed, scheduled, watched
/// mails, ...) are shown only while they are in use: ShowSpecialFolder brings them in,
/// HideSpecialFolderIfEmpty takes them out again once they hold nothing.
/// </summary>
public class controlMailUserFolders : controlFolders
{
	private static readonly SpecialFolderType[] OnDemandTypes =
	{
		SpecialFolderType.Snoozed,
		SpecialFolderType.ScheduledSent,
		SpecialFolderType.WatchForReply,
		SpecialFolderType.WatchingForReply,
		SpecialFolderType.WaitingReply,
		SpecialFolderType.MailWatchForReplyUnanswered,
		SpecialFolderType.OutBox,
		SpecialFolderType.Outbox,
	};

	private readonly HashSet<SpecialFolderType> shownSpecialFolders = new HashSet<SpecialFolderType>();

	public controlMailUserFolders()
	{
		DefaultFolderType = FolderType.Mail;
	}

	/// <summary>
	/// Shows the special folders of the type in every account.
	/// </summary>
	public void ShowSpecialFolder(SpecialFolderType specialFolderType)
	{
		if (shownSpecialFolders.Add(specialFolderType))
			ReloadNodes();
	}

	/// <summary>
	/// Hides the special folders of the type again, unless one of them still holds mails.
	/// </summary>
	public void HideSpecialFolderIfEmpty(SpecialFolderType specialFolderType)
	{
		bool anyInUse = folderToNode.Keys.Any(f => f.SpecialType == specialFolderType && f.MailItems.Count > 0);
		if (!anyInUse && shownSpecialFolders.Remove(specialFolderType))
			ReloadNodes();
	}

	/// <summary>
	/// True when special folders of the type are shown now, whether empty or not.
	/// </summary>
	protected bool IsSpecialFolderShown(SpecialFolderType specialFolderType) => shownSpecialFolders.Contains(specialFolderType);

	protected override bool ShouldDisplayFolder(Folder folder)
	{
		if (Array.IndexOf(OnDemandTypes, folder.SpecialType) >= 0 && !shownSpecialFolders.Contains(folder.SpecialType) && folder.MailItems.Count == 0)
			return false;
		return base.ShouldDisplayFolder(folder);
	}
}
