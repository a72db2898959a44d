using System.Collections.Immutable;
using System.Windows.Forms;
using MailClient.Mail;
using MailClient.Mail.Classification;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.UI.Forms;

namespace MailClient.UI.Mail.Classification;

/// <summary>
/// The classification of mails in the user interface: the tabs of the mail list and moving mails
/// to another classification.
/// </summary>
public static class CommonOperations
{
	private static readonly ImmutableHashSet<string> allTabs = ImmutableHashSet.Create(StringComparer.OrdinalIgnoreCase, "all", "primary", "promotions", "social", "updates", "forums");

	/// <summary>
	/// Whether the classification tabs are shown over the mail lists.
	/// </summary>
	public static bool TabsEnabled => Program.MailClassificationFeature.Enabled && Program.Settings.ShowMailClassificationTabs;

	/// <summary>
	/// The tabs shown over the list of the folder, and the other tabs (offered in the tabs menu).
	/// With the automatic setting the tabs show only for folders that have classified mails.
	/// </summary>
	public static (ImmutableHashSet<string> VisibleTabs, ImmutableHashSet<string> OtherTabs) GetVisibleTabs(IViewProvider? provider)
	{
		var none = ImmutableHashSet.Create<string>(StringComparer.OrdinalIgnoreCase);
		if (!TabsEnabled || provider is not Folder folder || (folder.Type & FolderType.Mail) == 0)
			return (none, allTabs);
		MailClassificationTabsDefaultOptions option = folder.IsGmailAllOrLabelFolder() ? Program.Settings.DefaultMailClassificationTabsGmailOptions
			: folder.IsVirtual ? Program.Settings.DefaultMailClassificationTabsGlobalFoldersOptions
			: Program.Settings.DefaultMailClassificationTabsNonGmailOptions;
		bool classified = option == MailClassificationTabsDefaultOptions.Classified
			|| folder.MailItems.Any(m => m.Classification is not (MailClassification.None or MailClassification.Unknown or MailClassification.Undefined or MailClassification.Unset));
		return classified ? (allTabs, none) : (none, allTabs);
	}

	/// <summary>
	/// Whether the mails of the folder are classified: mail folders of the accounts other than the
	/// sent, draft, outgoing, template, junk and trash folders, while classification is on.
	/// </summary>
	public static bool AreMailClassificationsEnabled(Folder folder)
	{
		return Program.MailClassificationFeature.Enabled && (folder.Type & FolderType.Mail) != 0 && !folder.IsVirtual
			&& !folder.IsSpamOrTrashFolder()
			&& folder.SpecialType is not (SpecialFolderType.SentItems or SpecialFolderType.Sent or SpecialFolderType.Drafts or SpecialFolderType.Outbox or SpecialFolderType.OutBox or SpecialFolderType.Templates);
	}

	/// <summary>
	/// Whether mails may be moved to the classification from a context menu.
	/// </summary>
	public static bool CanReclassifyMessagesFromContextMenu(IWin32Window? owner, MailClassification classification)
	{
		return Program.MailClassificationFeature.ReclassificationEnabled
			&& classification is not (MailClassification.Unknown or MailClassification.Undefined or MailClassification.Any or MailClassification.Unset);
	}

	/// <summary>
	/// Gives the mails the classification; with allFromSenders the other mails of their senders
	/// in the same folders get it too.
	/// </summary>
	public static void ReclassifyMessages(IWin32Window? owner, object? folder, IEnumerable<IMail> mails, object? conversations, object? progress, MailClassification classification, bool force, bool allFromSenders)
	{
		List<MailItem> items = mails.OfType<MailItem>().ToList();
		if (allFromSenders)
		{
			var senders = new HashSet<string>(items.Select(m => m.Envelope.From?.Address).OfType<string>(), StringComparer.OrdinalIgnoreCase);
			items = items.Concat(items.Select(m => m.Folder).Where(f => f != null).Distinct()
					.SelectMany(f => f!.MailItems)
					.Where(m => m.Envelope.From?.Address is { } address && senders.Contains(address)))
				.Distinct()
				.ToList();
		}
		foreach (MailItem mail in items)
		{
			if (force || mail.Classification != classification)
			{
				mail.Classification = classification;
				mail.Save();
			}
		}
	}
}
