namespace MailClient.UI;

/// <summary>
/// An action on items that can be taken back (moving mails, deleting items...).
/// </summary>
public interface ICommandWithUndo
{
	/// <summary>
	/// Whether the action can be taken back.
	/// </summary>
	bool CanUndo { get; }

	/// <summary>
	/// Does the action.
	/// </summary>
	void Execute();

	/// <summary>
	/// Takes the action back.
	/// </summary>
	void Undo();

	/// <summary>
	/// Does the action and, when it can be taken back, lets the user undo it (Edit > Undo).
	/// </summary>
	void SetUndoIfPossibleAndExecute();
}
