namespace MailClient.UI.UndoManager.UndoActions;

/// <summary>
/// An undo action made of two delegates: one takes the action back, the other does it again.
/// </summary>
public class DelegateUndoAction : IUndoAction
{
	private readonly Action undo;
	private readonly Action redo;

	public DelegateUndoAction(string name, Action undo, Action redo)
	{
		Name = name ?? string.Empty;
		this.undo = undo ?? throw new ArgumentNullException(nameof(undo));
		this.redo = redo ?? throw new ArgumentNullException(nameof(redo));
	}

	public string Name { get; }

	public void Undo() => undo();

	public void Redo() => redo();

	public override string ToString() => Name;
}
