namespace MailClient.Storage.Application.Mail;

/// <summary>
/// Changes of several mails of a folder at once.
/// </summary>
public static class MailItemsExtensions
{
	static void ForEach(IEnumerable<MailItem> mails, Action<MailItem> change)
	{
		foreach (var mail in mails.ToList())
		{
			mail.BeginUpdate();
			change(mail);
			mail.EndUpdate();
		}
	}

	public static void MarkAsRead(this FolderItems<MailItem> items, IEnumerable<MailItem> mails) => ForEach(mails, m => m.IsUnread = false);

	public static void MarkAsUnread(this FolderItems<MailItem> items, IEnumerable<MailItem> mails) => ForEach(mails, m => m.IsUnread = true);

	public static void UnFlag(this FolderItems<MailItem> items, IEnumerable<MailItem> mails) => ForEach(mails, m => m.Flagged = false);

	public static void Flag(this FolderItems<MailItem> items, IEnumerable<MailItem> mails) => ForEach(mails, m => m.Flagged = true);

	public static void Snooze(this FolderItems<MailItem> items, IEnumerable<MailItem> mails, DateTime until) => ForEach(mails, m => m.Snooze(until));

	/// <summary>Marks the mails as no longer new.</summary>
	public static void RemoveRecentFlag(this FolderItems<MailItem> items, IEnumerable<MailItem> mails) => ForEach(mails, m => m.IsRecent = false);
}
