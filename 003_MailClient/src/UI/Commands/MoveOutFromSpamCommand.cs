using MailClient.Accounts;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Commands;

/// <summary>
/// Moves mails out of the junk folder to the inbox of their account and, when asked, takes
/// their senders (or their domains) off the list of blocked senders; undoing reverses both.
/// </summary>
public class MoveOutFromSpamCommand : ICommandWithUndo, UndoManager.IUndoAction
{
	/// <summary>
	/// What happens besides the move.
	/// </summary>
	public enum MoveToInboxType
	{
		MoveToInbox = 0,
		Move = MoveToInbox,
		MoveToInboxAndRemoveBlacklistedEmail = 1,
		MoveAndRemoveBlacklistedEmail = MoveToInboxAndRemoveBlacklistedEmail,
		MoveToInboxAndRemoveFromBlacklistEmail = MoveToInboxAndRemoveBlacklistedEmail,
		MoveToInboxAndRemoveBlacklistedDomain = 2,
		MoveAndRemoveBlacklistedDomain = MoveToInboxAndRemoveBlacklistedDomain,
		MoveToInboxAndRemoveFromBlacklistDomain = MoveToInboxAndRemoveBlacklistedDomain,
	}

	private readonly List<MoveToFolderCommand<MailItem>> moves;
	private readonly List<string> unblocked;

	public MoveOutFromSpamCommand(IEnumerable<MailItem> mails, MoveToInboxType type)
	{
		List<MailItem> list = mails.ToList();
		moves = list
			.Where(m => m.Folder != null)
			.GroupBy(m => (m.Folder!.Account as BindingAccountBase)?.GetSpecialFolder(SpecialFolderType.Inbox))
			.Where(g => g.Key != null)
			.Select(g => new MoveToFolderCommand<MailItem>(g, g.Key!, null))
			.ToList();
		unblocked = type switch
		{
			MoveToInboxType.MoveToInboxAndRemoveBlacklistedEmail => list.Select(m => m.Envelope.From?.Address).OfType<string>().Distinct(StringComparer.OrdinalIgnoreCase).ToList(),
			MoveToInboxType.MoveToInboxAndRemoveBlacklistedDomain => list.Select(m => m.Envelope.From?.Address).OfType<string>().Where(a => a.Contains('@')).Select(a => "@" + a.Substring(a.IndexOf('@') + 1)).Distinct(StringComparer.OrdinalIgnoreCase).ToList(),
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
		MoveToSpamCommand.ChangeBlockedSenders(unblocked, add: false);
	}

	public void Undo()
	{
		foreach (MoveToFolderCommand<MailItem> move in moves)
			move.Undo();
		MoveToSpamCommand.ChangeBlockedSenders(unblocked, add: true);
	}

	public void SetUndoIfPossibleAndExecute()
	{
		Execute();
		if (CanUndo)
			UndoManager.UndoManager.Instance.Add(this);
	}
}
