namespace MailClient.UI;

/// <summary>
/// A command on items (move, delete, ...) that may be taken back: run it with
/// <see cref="SetUndoIfPossibleAndExecute"/> to have it recorded in the undo history, or with
/// <see cref="Execute"/> to just run it.
/// </summary>
public interface ICommandWithUndo
{
	/// <summary>True when the command, once run, can be undone.</summary>
	bool CanUndo { get; }

	/// <summary>Runs the command without recording it for undo.</summary>
	void Execute();

	/// <summary>Runs the command and, when it can be undone, records it in the undo history.</summary>
	void SetUndoIfPossibleAndExecute();
}
