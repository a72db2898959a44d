/*
 * Subscribes to the MessagesReceived event of every mail-receiving account the account manager
 * lists, and resynchronises those subscriptions whenever the top-level account list or a binding
 * account's sub-account list changes. For each received batch it fetches the account's receive
 * rules and runs each rule's Sieve script through SieveInterpreter against the item converted to
 * MIME. It then carries out the returned actions on the stored item: flag changes, copies or a
 * move to another folder, a redirect through the outbox, or a move to trash. Afterwards it raises
 * FilteredReceivedMessages with only the items still in their arrival folder. Parsed scripts are
 * cached by their source text, and Dispose removes every handler it added.
 */
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Collections;
using MailClient.Filters.Sieve;
using MailClient.Filters.UserRules;
using MailClient.Protocols;
using MailClient.Security.CertificateStorage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;
using RuleInvocation = MailClient.UI.Forms.RuleInvocation;
using MimeKit;

namespace MailClient.Filters;

/// <summary>
/// Runs the local rules on the messages that the accounts receive: each active rule of the
/// account (in the rules' order) is run as Sieve script, and its actions (file into a folder,
/// discard, redirect, change flags) are carried out on the stored message.
/// </summary>
public class MailFilterManager : IDisposable
{
	private readonly AccountManager accountManager;
	private readonly Action<Exception> reportException;
	/// <summary>
	/// Guards watched and watchedBindings, which WatchAccounts (run from several collection-changed
	/// events) and Dispose both change.
	/// </summary>
	private readonly object sync = new object();
	/// <summary>
	/// A set, so that HashSet.Add can tell whether an account still needs its handler; this keeps
	/// each account subscribed at most once.
	/// </summary>
	private readonly HashSet<IMailReceivingAccount> watched = new HashSet<IMailReceivingAccount>();
	private readonly HashSet<IBindingAccount> watchedBindings = new HashSet<IBindingAccount>();
	/// <summary>
	/// Parse cache keyed by the exact script text with ordinal comparison, so scripts that differ
	/// only in case or whitespace are parsed and stored separately; GetScript locks on it.
	/// </summary>
	private readonly Dictionary<string, SieveScript> scripts = new Dictionary<string, SieveScript>(StringComparer.Ordinal);

	public MailFilterManager(AccountManager accountManager, RuleManager userRules, IEnumerable<ICertificateStorageService> certificateStorageServices, MailClient.Settings.Settings settings, Action<Exception> reportException, IInteractionController interactionController)
	{
		this.accountManager = accountManager;
		UserRules = userRules;
		this.reportException = reportException;
		// Subscribing before the first WatchAccounts means accounts added later also trigger a
		// resync.
		accountManager.Accounts.CollectionChanged += Accounts_CollectionChanged;
		WatchAccounts();
	}

	/// <summary>The rules kept on this computer.</summary>
	public RuleManager UserRules { get; }

	/// <summary>
	/// Any change, whether to the top-level list or to a binding account's sub-accounts, runs a
	/// full resync instead of handling the event's items one by one.
	/// </summary>
	private void Accounts_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs<IAccount> e) => WatchAccounts();

	/// <summary>
	/// Diffs the current accounts against the subscribed ones: removed accounts lose the handler
	/// and new ones gain it, so a repeat call with no change does nothing. Mail accounts come from
	/// AllAccounts, while bindings are looked up only in the top-level Accounts list.
	/// </summary>
	private void WatchAccounts()
	{
		lock (sync)
		{
			var current = accountManager.AllAccounts.OfType<IMailReceivingAccount>().ToList();
			// ToList fixes the difference before the loop, because the loop removes entries from
			// watched as it goes.
			foreach (var account in watched.Except(current).ToList())
			{
				account.MessagesReceived -= Account_MessagesReceived;
				watched.Remove(account);
			}
			// Add returns false for accounts already in the set, so only new ones are subscribed;
			// the lazy Where runs Add as each account is reached.
			foreach (var account in current.Where(a => watched.Add(a)))
				account.MessagesReceived += Account_MessagesReceived;
			// Sub-accounts added to a mail account later are watched too.
			var bindings = accountManager.Accounts.OfType<IBindingAccount>().ToList();
			// Same diff as for the accounts, applied to the binding accounts whose sub-account
			// lists are watched.
			foreach (var binding in watchedBindings.Except(bindings).ToList())
			{
				binding.Accounts.CollectionChanged -= Accounts_CollectionChanged;
				watchedBindings.Remove(binding);
			}
			foreach (var binding in bindings.Where(b => watchedBindings.Add(b)))
				binding.Accounts.CollectionChanged += Accounts_CollectionChanged;
		}
	}

	/// <summary>
	/// Raised after the rules ran on received messages, with the messages that are still in the
	/// folder they arrived in (no rule moved or deleted them), for the notifications.
	/// </summary>
	public event EventHandler<ItemWithAccountEventArgs<MailClient.UI.Notifications.MailItemWithNotificationData>>? FilteredReceivedMessages;

	/// <summary>
	/// If fetching the rules fails, the exception is reported and FilteredReceivedMessages is not
	/// raised for this batch.
	/// </summary>
	private void Account_MessagesReceived(object? sender, ItemWithAccountEventArgs<MailItem> e)
	{
		IReadOnlyList<LocalRule> rules;
		try
		{
			rules = UserRules.GetRulesFor(RuleInvocation.Receive, e.Account);
		}
		catch (Exception ex)
		{
			reportException(ex);
			return;
		}
		// Records each item's folder before any rule runs, because ApplyRules may move or remove
		// the item and so change item.Folder.
		var arrivedIn = e.Items.Select(item => (item, folder: item.Folder)).ToList();
		if (rules.Count > 0)
		{
			foreach (var item in e.Items)
				ApplyRules(rules, item, e.Account);
		}
		// An item counts as kept only if it had a folder on arrival and still has the same one.
		// For example, an item filed from Inbox into Archive, or moved to trash, is left out, and
		// so is an item that arrived without a folder.
		var kept = arrivedIn.Where(a => a.folder != null && a.item.Folder == a.folder)
			.Select(a => new MailClient.UI.Notifications.MailItemWithNotificationData(a.item))
			.ToList();
		// Raised even when kept is empty.
		FilteredReceivedMessages?.Invoke(this, new ItemWithAccountEventArgs<MailClient.UI.Notifications.MailItemWithNotificationData>(e.Account, kept));
	}

	/// <summary>Runs the rules, in order, on one stored message.</summary>
	public void ApplyRules(IEnumerable<ISieveRule> rules, MailItem item, IAccount account)
	{
		// The MIME form is built at most once and reused by every rule; if building it throws, it
		// stays null and the next rule tries again.
		MimeMessage? message = null;
		foreach (var rule in rules)
		{
			// An item with no folder is not processed any further.
			if (item.Folder == null)
				return;
			try
			{
				message ??= MailKitSupport.ToMimeMessage(item);
				// The size test sees the stored size when it is known, and otherwise the length in
				// characters of the MIME text.
				var actions = SieveInterpreter.Execute(GetScript(rule.SieveCode), message, item.Size > 0 ? item.Size : message.ToString().Length);
				// A false result means the item was moved or discarded, so the later rules are
				// skipped. A Sieve stop ends only its own script, so the next rule still runs.
				if (!Perform(actions, item, account))
					return;
			}
			catch (Exception ex) when (ex is FormatException or NotSupportedException or InvalidOperationException or IOException)
			{
				// Only these exception types are reported, with the rule's name when it is a
				// LocalRule, before the loop goes on to the next rule; any other exception leaves
				// ApplyRules.
				reportException(new InvalidOperationException(string.Format("Rule {0}: {1}", (rule as LocalRule)?.Name, ex.Message), ex));
			}
		}
	}

	/// <summary>
	/// A script that fails to parse throws FormatException and is not cached, so it is parsed again
	/// on every use.
	/// </summary>
	private SieveScript GetScript(string code)
	{
		lock (scripts)
		{
			if (!scripts.TryGetValue(code, out var script))
				scripts[code] = script = SieveScript.Parse(code);
			return script;
		}
	}

	/// <summary>Carries out a rule's actions; false when the message is gone from where it was (moved or discarded).</summary>
	private bool Perform(IReadOnlyList<ISieveAction> actions, MailItem item, IAccount account)
	{
		Folder folder = item.Folder!;
		// Checked over all actions up front, so a keep anywhere, including the implicit one, turns
		// every fileinto into a copy. For example, "fileinto "A"; keep;" copies into A and leaves
		// the message where it is.
		bool kept = actions.Any(a => a is KeepAction);
		Folder? moveTarget = null;
		bool discard = false;
		foreach (var action in actions)
		{
			switch (action)
			{
				case FlagAction flagAction:
					ApplyFlags(item, flagAction);
					break;
				case FileIntoAction fileInto:
					var target = ResolveFolder(folder, fileInto.FolderPath);
					// Filing into the folder the message is already in does nothing.
					if (target == folder)
						break;
					// Only the first plain fileinto becomes the move; every later one becomes a
					// copy. For example, "fileinto "A"; fileinto "B";" copies into B and then
					// moves into A.
					if (fileInto.Copy || kept || moveTarget != null)
						folder.MailItems.Copy(item, target);
					else
						moveTarget = target;
					break;
				case RedirectAction redirect:
					// The redirect is sent at once, inside the loop, before any move or discard is
					// carried out.
					Redirect(item, account, redirect.Address);
					break;
				case DiscardAction:
					discard = true;
					break;
			}
		}
		// The move waits until every action has run, so flags and copies are applied while the
		// item is still in its original folder.
		if (moveTarget != null)
		{
			folder.MailItems.Move(item, moveTarget);
			return false;
		}
		// A discard only counts when there is no keep. A move takes priority because it returns
		// first: "fileinto "A"; discard;" ends with the message in A.
		if (discard && !kept)
		{
			// A discarded message goes to its account's trash; when there is no trash, or it is
			// already there, it is removed outright.
			var trash = (folder.Account)?.GetSpecialFolder(SpecialFolderType.Trash);
			if (trash != null && trash != folder)
				folder.MailItems.Move(item, trash);
			else
				folder.MailItems.Remove(item);
			return false;
		}
		return true;
	}

	/// <summary>The folder a fileinto names: one of the message's account, else any account's; made in the message's account when missing.</summary>
	private Folder ResolveFolder(Folder current, string path)
	{
		// Looks up the trimmed path in the message's account first, then the untrimmed path across
		// all accounts. For example, "/Lists/Work/" is looked up as "Lists/Work" in the owning
		// account.
		var owner = current.Account;
		string trimmed = path.Trim('/');
		var folder = owner?.FolderCache.GetFolder(trimmed) ?? accountManager.GetFolder(path);
		if (folder != null)
			return folder;
		// Without an owning account there is nowhere to create the folder, so the fileinto throws
		// and ApplyRules reports it for the rule.
		if (owner == null)
			throw new InvalidOperationException("No folder " + path);
		return owner.FolderCache.GetOrCreateFolder(trimmed, FolderType.Mail);
	}

	/// <summary>
	/// Flag names are matched case-insensitively, and any name outside these five is ignored.
	/// </summary>
	internal static void ApplyFlags(MailItem item, FlagAction action)
	{
		MailFlags flags = MailFlags.None;
		foreach (string name in action.Flags)
		{
			switch (name.ToLowerInvariant())
			{
				case "\\seen":
					flags |= MailFlags.Seen;
					break;
				case "\\flagged":
					flags |= MailFlags.Flagged;
					break;
				case "\\answered":
					flags |= MailFlags.ReplySent;
					break;
				case "\\deleted":
					flags |= MailFlags.Deleted;
					break;
				case "\\draft":
					flags |= MailFlags.Draft;
					break;
			}
		}
		// setflag replaces only these five bits and leaves every other bit of item.Flags alone.
		// For example, setflag "\\Seen" on an item with Flagged and ReplySent leaves Seen as the
		// only one of the five.
		const MailFlags imapFlags = MailFlags.Seen | MailFlags.Flagged | MailFlags.ReplySent | MailFlags.Deleted | MailFlags.Draft;
		// Any other command changes nothing.
		switch (action.Command)
		{
			case "setflag":
				item.Flags = (item.Flags & ~imapFlags) | flags;
				break;
			case "addflag":
				item.Flags |= flags;
				break;
			case "removeflag":
				item.Flags &= ~flags;
				break;
		}
	}

	/// <summary>Puts a resent copy of the message into the outbox of its mail account and sends it.</summary>
	private void Redirect(MailItem item, IAccount account, string address)
	{
		// Sends from the root account of the receiving account, or from the default local account
		// when that root is not a MailAccount.
		var mailAccount = (account.GetRootAccount() as MailAccount) ?? accountManager.DefaultLocalAccount;
		var outbox = mailAccount.GetSpecialFolder(SpecialFolderType.Outbox);
		if (outbox == null)
			throw new InvalidOperationException("The account has no outbox: " + mailAccount.Configuration.AccountName);
		var message = MailKitSupport.ToMimeMessage(item);
		// Each Resent list is cleared first, so a message that was already resent carries only
		// this redirect's values; the original From and To stay as they are.
		message.ResentFrom.Clear();
		message.ResentFrom.Add(new MailboxAddress(mailAccount.UserDisplayName, mailAccount.MailConfiguration.EmailAddress.Address));
		message.ResentTo.Clear();
		message.ResentTo.Add(MailboxAddress.Parse(address));
		message.ResentDate = DateTimeOffset.Now;
		message.ResentMessageId = MimeKit.Utils.MimeUtils.GenerateMessageId();
		// Stored in the outbox under the new Resent-Message-Id, after which a send is started for
		// that account.
		MailKitSupport.Store(outbox, message, message.ResentMessageId, true, false);
		accountManager.Send(mailAccount);
	}

	public void Dispose()
	{
		// Unsubscribes from the top-level list first, outside the lock, so no resync started by
		// that list can add handlers back once the sets are cleared.
		accountManager.Accounts.CollectionChanged -= Accounts_CollectionChanged;
		lock (sync)
		{
			foreach (var account in watched)
				account.MessagesReceived -= Account_MessagesReceived;
			watched.Clear();
			foreach (var binding in watchedBindings)
				binding.Accounts.CollectionChanged -= Accounts_CollectionChanged;
			watchedBindings.Clear();
		}
	}
}
