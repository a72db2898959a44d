using System.Collections.Immutable;
using System.Linq;
using System.Windows.Forms;
using MailClient.Mail;
using MailClient.Mail.Classification;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Query;
using MailClient.UI.Forms;

namespace MailClient.UI.Mail.Classification;

/// <summary>
/// The classification tabs of the mail views (Primary, Promotions, Social, Updates, Forums) and
/// moving messages between them.
/// </summary>
public static class CommonOperations
{
	public const string TabAll = "all";
	public const string TabPrimary = "primary";
	public const string TabPromotions = "promotions";
	public const string TabSocial = "social";
	public const string TabUpdates = "updates";
	public const string TabForums = "forums";
	public const string TabOthers = "others";

	private static readonly ImmutableHashSet<string> ClassifiedTabs =
		ImmutableHashSet.Create(StringComparer.OrdinalIgnoreCase, TabAll, TabPrimary, TabPromotions, TabSocial, TabUpdates, TabForums);

	private static readonly ImmutableHashSet<string> CategoryTabs =
		ImmutableHashSet.Create(StringComparer.OrdinalIgnoreCase, TabPromotions, TabSocial, TabUpdates, TabForums);

	/// <summary>True when the program classifies mail and the user wants the tabs.</summary>
	public static bool TabsEnabled => Program.Settings.ShowMailClassificationTabs && Program.MailClassificationFeature.Enabled;

	/// <summary>True when the view shows classification tabs: a mail folder (not a search or an
	/// unread view) while the tabs are on.</summary>
	public static bool AreMailClassificationsEnabled(IViewProvider provider)
	{
		if (!TabsEnabled || provider is not Folder folder)
			return false;
		if ((folder.Type & FolderType.Mail) == 0)
			return false;
		if ((folder.Type & FolderType.Search) == FolderType.Search)
			return false;
		return folder.SpecialType == SpecialFolderType.Inbox || folder.IsPhysical || folder.IsGmailAllOrLabelFolder();
	}

	/// <summary>
	/// The tabs of a view. "Classified" shows a tab per classification; "Auto" shows Primary and
	/// gathers the others in one tab. Which applies depends on the kind of folder: a Gmail
	/// folder, another account's folder, or a folder over all accounts.
	/// </summary>
	public static MailClassificationConfiguration GetVisibleTabs(IViewProvider provider)
	{
		if (!AreMailClassificationsEnabled(provider))
			return new MailClassificationConfiguration();

		var folder = (Folder)provider;
		var settings = Program.Settings;
		MailClassificationTabsDefaultOptions option;
		if (folder.Account == null)
			option = settings.DefaultMailClassificationTabsGlobalFoldersOptions;
		else if (folder.IsGmailAllOrLabelFolder() || (folder.Account as MailClient.Accounts.IAccount)?.Configuration is MailClient.Protocols.Imap.ImapAccountConfiguration { ServerType: MailClient.Protocols.Imap.ImapServerType.Gmail })
			option = settings.DefaultMailClassificationTabsGmailOptions;
		else
			option = settings.DefaultMailClassificationTabsNonGmailOptions;

		if (option == MailClassificationTabsDefaultOptions.Classified)
			return new MailClassificationConfiguration(ClassifiedTabs, ImmutableHashSet<string>.Empty);

		return new MailClassificationConfiguration(
			ImmutableHashSet.Create(StringComparer.OrdinalIgnoreCase, TabAll, TabPrimary, TabOthers),
			CategoryTabs);
	}

	/// <summary>The name shown on a tab.</summary>
	public static string GetTabName(string tab)
	{
		switch (tab?.ToLowerInvariant())
		{
			case TabAll: return "All";
			case TabOthers: return "Others";
			case null: return string.Empty;
			default:
				var classification = GetClassification(tab);
				return classification.HasValue ? classification.Value.GetDisplayName() : tab;
		}
	}

	/// <summary>The classification of a tab, or null for "all" and "others".</summary>
	public static MailClassification? GetClassification(string tab) => tab?.ToLowerInvariant() switch
	{
		TabPrimary => MailClassification.None,
		TabPromotions => MailClassification.Promotions,
		TabSocial => MailClassification.Social,
		TabUpdates => MailClassification.Updates,
		TabForums => MailClassification.Forums,
		_ => null,
	};

	/// <summary>The tab of a classification.</summary>
	public static string GetTab(MailClassification classification) => classification switch
	{
		MailClassification.None => TabPrimary,
		MailClassification.Promotions => TabPromotions,
		MailClassification.Social => TabSocial,
		MailClassification.Updates => TabUpdates,
		MailClassification.Forums => TabForums,
		_ => TabAll,
	};

	/// <summary>
	/// True when messages can be moved to the classification from a context menu: a real
	/// classification while reclassification is allowed. When it is not, the user is told why.
	/// </summary>
	public static bool CanReclassifyMessagesFromContextMenu(IWin32Window owner, MailClassification target)
	{
		if (target is MailClassification.Unknown or MailClassification.Undefined or MailClassification.Any or MailClassification.Unset)
			return false;
		if (!Program.MailClassificationFeature.ReclassificationEnabled)
		{
			MailClient.Common.UI.MessageBox.Show(owner, "Moving messages between the tabs is not available.", GetTabName(GetTab(target)),
				MessageBoxButtons.OK, MessageBoxIcon.Information);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Moves messages (and the messages of conversations) to a classification. With Ctrl the
	/// other messages from the same senders in the same folders follow; with Shift those from
	/// the same domains.
	/// </summary>
	public static void ReclassifyMessages(IWin32Window owner, IViewProvider viewProvider, IEnumerable<IMail> mails,
		IEnumerable<MailClient.Storage.Application.Conversation.ConversationItem> conversations, Action onCompleted,
		MailClassification target, bool ctrlPressed, bool shiftPressed)
	{
		var items = (mails ?? Enumerable.Empty<IMail>()).OfType<MailItem>().ToList();
		if (conversations != null)
			items.AddRange(conversations.SelectMany(c => c.Messages ?? (IReadOnlyList<MailItem>)Array.Empty<MailItem>()));
		items = items.Distinct().ToList();
		if (items.Count == 0)
			return;

		if (ctrlPressed || shiftPressed)
		{
			var senders = items.Select(m => m.Envelope.From?.Address).Where(a => !string.IsNullOrEmpty(a)).ToList();
			bool Matches(MailItem other)
			{
				string address = other.Envelope.From?.Address;
				if (string.IsNullOrEmpty(address))
					return false;
				return shiftPressed
					? senders.Any(s => string.Equals(Domain(s), Domain(address), StringComparison.OrdinalIgnoreCase))
					: senders.Any(s => string.Equals(s, address, StringComparison.OrdinalIgnoreCase));
			}
			foreach (var folder in items.Select(m => m.Folder).Where(f => f != null).Distinct().ToList())
				items.AddRange(folder.MailItems.Where(Matches));
			items = items.Distinct().ToList();
		}

		Program.LongOperationService.InitOperation("Moving messages to " + GetTabName(GetTab(target)), () =>
		{
			foreach (var mail in items)
			{
				if (mail.Classification == target)
					continue;
				mail.BeginUpdate();
				mail.Classification = target;
				mail.EndUpdate();
			}
			onCompleted?.Invoke();
		});
	}

	/// <summary>
	/// Moves the selected conversations and messages to a classification (a quick action): with
	/// <paramref name="lookupAllSimilar"/> the other messages of the same senders follow. No rule is
	/// added for the senders (whatever <paramref name="doNotAddRules"/> says, as the reclassification
	/// adds none).
	/// </summary>
	public static void ReclassifyMessages(IWin32Window owner, IEnumerable<MailClient.Storage.Application.Conversation.ConversationItem> conversations, IEnumerable<MailItem> mails,
		IViewProvider viewProvider, Action onCompleted, MailClassification target, bool lookupAllSimilar, bool doNotAddRules)
	{
		ReclassifyMessages(owner, viewProvider, mails, conversations, onCompleted, target, lookupAllSimilar, false);
	}

	/// <summary>The position of a tab on the strip (All, Primary, Promotions, Social, Updates, Forums, Others).</summary>
	public static int GetTabOrder(string tab) => tab?.ToLowerInvariant() switch
	{
		TabAll => 0,
		TabOthers => 100,
		_ => GetClassification(tab) is { } classification ? 1 + classification.GetNaturalOrder() : 50,
	};

	/// <summary>
	/// The condition a tab puts on the messages of the view: a classification, the
	/// classifications gathered in "others", or (Primary) none of the other tabs'. Null for
	/// "all", which shows every message.
	/// </summary>
	public static QueryCondition GetQueryForFilteredFolderType(string tab, IViewProvider provider)
	{
		static QueryCondition Is(MailClassification classification) => new FieldQuery<MailClassification>(nameof(MailItem.Classification), classification);

		switch (tab?.ToLowerInvariant())
		{
			case null:
			case TabAll:
				return null;
			case TabPrimary:
				return new NotQuery(BooleanQuery.MatchAny(CategoryTabs.Select(t => Is(GetClassification(t).Value)).ToArray()));
			case TabOthers:
			{
				var others = GetVisibleTabs(provider).Others;
				var tabs = others.Count > 0 ? others : CategoryTabs;
				return BooleanQuery.MatchAny(tabs.Select(GetClassification).Where(c => c.HasValue).Select(c => Is(c.Value)).ToArray());
			}
			default:
				return GetClassification(tab) is { } classification ? Is(classification) : null;
		}
	}

	private static string Domain(string address)
	{
		int at = address.LastIndexOf('@');
		return at < 0 ? address : address.Substring(at + 1);
	}
}
