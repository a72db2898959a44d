namespace MailClient.UI.UndoManager;

/// <summary>The history of the user's actions that can be undone, and of the undone ones that can be redone.</summary>
public sealed class UndoManager
{
	private readonly object sync = new object();
	private readonly Stack<object> undoHistory = new Stack<object>();
	private readonly Stack<object> redoHistory = new Stack<object>();

	public static UndoManager Instance { get; } = new UndoManager();

	/// <summary>Raised when CanUndo or CanRedo may have changed.</summary>
	public event EventHandler? UndoRedoStateChanged;

	public bool CanUndo
	{
		get
		{
			lock (sync)
				return undoHistory.Count > 0;
		}
	}

	public bool CanRedo
	{
		get
		{
			lock (sync)
				return redoHistory.Count > 0;
		}
	}

	/// <summary>Forgets the whole history (e.g. when the main window closes).</summary>
	public void Reset()
	{
		lock (sync)
		{
			undoHistory.Clear();
			redoHistory.Clear();
		}
		UndoRedoStateChanged?.Invoke(this, EventArgs.Empty);
	}
}
