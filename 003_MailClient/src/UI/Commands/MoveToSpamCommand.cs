using MailClient.Accounts;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Commands;

/// <summary>
/// Moves mails to the junk folder of their account and, when asked, adds their senders (or
/// their domains) to the list of blocked senders; undoing moves them back and unblocks them.
/// </summary>
public class MoveToSpamCommand : ICommandWithUndo, UndoManager.IUndoAction
{
	/// <summary>
	/// What happens besides the move.
	/// </summary>
	public enum MoveToSpamType
	{
		MoveToJunk = 0,
		Move = MoveToJunk,
		MoveToSpam = MoveToJunk,
		MoveToSpamOnly = MoveToJunk,
		Normal = MoveToJunk,
		Standard = MoveToJunk,
		MoveToJunkAndBlacklistEmail = 1,
		MoveAndBlacklistEmail = MoveToJunkAndBlacklistEmail,
		MoveToSpamAndBlacklistEmail = MoveToJunkAndBlacklistEmail,
		MoveToSpamAndBlacklistSender = MoveToJunkAndBlacklistEmail,
		BlacklistEmail = MoveToJunkAndBlacklistEmail,
		BlackListEmail = MoveToJunkAndBlacklistEmail,
		EmailBlock = MoveToJunkAndBlacklistEmail,
		MoveToJunkAndBlacklistDomain = 2,
		MoveAndBlacklistDomain = MoveToJunkAndBlacklistDomain,
		MoveToSpamAndBlacklistDomain = MoveToJunkAndBlacklistDomain,
		BlacklistDomain = MoveToJunkAndBlacklistDomain,
		BlackListDomain = MoveToJunkAndBlacklistDomain,
		DomainBlock = MoveToJunkAndBlacklistDomain,
	}

	internal const string BlockedSendersKey = "JunkBlockedSenders";

	private readonly List<MoveToFolderCommand<MailItem>> moves;
	private readonly List<string> blocked;

	public MoveToSpamCommand(IEnumerable<MailItem> mails, MoveToSpamType type)
	{
		List<MailItem> list = mails.ToList();
		moves = list
			.Where(m => m.Folder != null)
			.GroupBy(m => (m.Folder!.Account as BindingAccountBase)?.GetSpecialFolder(SpecialFolderType.Junk) ?? (m.Folder!.Account as BindingAccountBase)?.GetSpecialFolder(SpecialFolderType.Spam))
			.Where(g => g.Key != null)
			.Select(g => new MoveToFolderCommand<MailItem>(g, g.Key!, null))
			.ToList();
		blocked = type switch
		{
			MoveToSpamType.MoveToJunkAndBlacklistEmail => list.Select(m => m.Envelope.From?.Address).OfType<string>().Distinct(StringComparer.OrdinalIgnoreCase).ToList(),
			MoveToSpamType.MoveToJunkAndBlacklistDomain => list.Select(m => m.Envelope.From?.Address).OfType<string>().Where(a => a.Contains('@')).Select(a => "@" + a.Substring(a.IndexOf('@') + 1)).Distinct(StringComparer.OrdinalIgnoreCase).ToList(),
			_ => new List<string>(),
		};
	}

	public bool CanUndo => moves.Any(m => m.CanUndo);

	/// <summary>What was done, for the Undo and Redo menu items.</summary>
	public string Name => Resources.UI.Forms.MovingItems;

	/// <summary>Does the move again after it was undone.</summary>
	public void Redo() => Execute();

	public void Execute()
	{
		foreach (MoveToFolderCommand<MailItem> move in moves)
			move.Execute();
		ChangeBlockedSenders(blocked, add: true);
	}

	public void Undo()
	{
		foreach (MoveToFolderCommand<MailItem> move in moves)
			move.Undo();
		ChangeBlockedSenders(blocked, add: false);
	}

	public void SetUndoIfPossibleAndExecute()
	{
		Execute();
		if (CanUndo)
			UndoManager.UndoManager.Instance.Add(this);
	}

	/// <summary>
	/// Adds the senders (addresses, or domains as "@domain") to the blocked senders kept in the
	/// settings, or removes them.
	/// </summary>
	internal static void ChangeBlockedSenders(IEnumerable<string> senders, bool add)
	{
		List<string> changed = senders.ToList();
		if (changed.Count == 0)
			return;
		var list = new HashSet<string>(Program.Settings.GetDynamicKeyStringValue(BlockedSendersKey, string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries), StringComparer.OrdinalIgnoreCase);
		if (add)
			list.UnionWith(changed);
		else
			list.ExceptWith(changed);
		Program.Settings.SetDynamicKeyStringValue(BlockedSendersKey, string.Join(";", list));
	}
}
