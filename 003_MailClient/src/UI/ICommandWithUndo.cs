namespace MailClient.UI;

/// <summary>
/// A change of items that can be recorded in the undo history.
/// </summary>
public interface ICommandWithUndo
{
	/// <summary>Whether the change can be undone.</summary>
	bool CanUndo { get; }

	/// <summary>Makes the change, and records it for undo when it can be undone.</summary>
	void SetUndoIfPossibleAndExecute();
}
