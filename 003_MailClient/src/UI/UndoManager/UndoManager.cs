using System.Threading.Tasks;

namespace MailClient.UI.UndoManager;

/// <summary>
/// Something the user did that can be taken back (and then done again).
/// </summary>
public interface IUndoAction
{
	/// <summary>What was done, for menus ("Move 3 messages").</summary>
	string Name { get; }

	/// <summary>Takes the action back.</summary>
	void Undo();

	/// <summary>Does the action again after it was taken back.</summary>
	void Redo();
}

/// <summary>
/// The program's undo and redo history: commands add what they did, Edit > Undo takes the last
/// action back, Redo does it again. A new action clears what could be redone. The history is
/// emptied when the data it refers to changes under it (another profile, a restore).
/// </summary>
public sealed class UndoManager
{
	/// <summary>How many actions are kept.</summary>
	public const int MaxActions = 50;

	private readonly object sync = new();
	private readonly LinkedList<IUndoAction> undoStack = new();
	private readonly Stack<IUndoAction> redoStack = new();

	public static UndoManager Instance { get; } = new UndoManager();

	private UndoManager()
	{
	}

	/// <summary>Raised when what can be undone or redone changes.</summary>
	public event EventHandler UndoRedoStateChanged;

	public bool CanUndo
	{
		get
		{
			lock (sync)
				return undoStack.Count > 0;
		}
	}

	public bool CanRedo
	{
		get
		{
			lock (sync)
				return redoStack.Count > 0;
		}
	}

	/// <summary>The action Undo would take back, or null.</summary>
	public IUndoAction NextUndo
	{
		get
		{
			lock (sync)
				return undoStack.Last?.Value;
		}
	}

	/// <summary>The action Redo would do again, or null.</summary>
	public IUndoAction NextRedo
	{
		get
		{
			lock (sync)
				return redoStack.Count > 0 ? redoStack.Peek() : null;
		}
	}

	/// <summary>Records an action that was just done.</summary>
	public void Add(IUndoAction action)
	{
		if (action == null)
			throw new ArgumentNullException(nameof(action));
		lock (sync)
		{
			undoStack.AddLast(action);
			while (undoStack.Count > MaxActions)
				undoStack.RemoveFirst();
			redoStack.Clear();
		}
		OnUndoRedoStateChanged();
	}

	/// <summary>Forgets all actions.</summary>
	public void Reset()
	{
		lock (sync)
		{
			undoStack.Clear();
			redoStack.Clear();
		}
		OnUndoRedoStateChanged();
	}

	/// <summary>Takes the last action back; false when there was nothing to undo.</summary>
	public bool Undo()
	{
		IUndoAction action;
		lock (sync)
		{
			if (undoStack.Count == 0)
				return false;
			action = undoStack.Last.Value;
			undoStack.RemoveLast();
		}
		try
		{
			action.Undo();
		}
		finally
		{
			lock (sync)
				redoStack.Push(action);
			OnUndoRedoStateChanged();
		}
		return true;
	}

	/// <summary>Does the last undone action again; false when there was nothing to redo.</summary>
	public bool Redo()
	{
		IUndoAction action;
		lock (sync)
		{
			if (redoStack.Count == 0)
				return false;
			action = redoStack.Pop();
		}
		try
		{
			action.Redo();
		}
		finally
		{
			lock (sync)
				undoStack.AddLast(action);
			OnUndoRedoStateChanged();
		}
		return true;
	}

	/// <summary>
	/// Undoes the last action in the background; a failure (an item that is gone, a folder the
	/// server refused) is shown to the user instead of being thrown. True when an action was
	/// undone.
	/// </summary>
	public Task<bool> UndoWithUIExceptionHandling() => RunWithUIExceptionHandling(Undo);

	/// <summary>Redoes the last undone action like <see cref="UndoWithUIExceptionHandling"/>.</summary>
	public Task<bool> RedoWithUIExceptionHandling() => RunWithUIExceptionHandling(Redo);

	private static async Task<bool> RunWithUIExceptionHandling(Func<bool> run)
	{
		try
		{
			return await Task.Run(run).ConfigureAwait(true);
		}
		catch (Exception ex) when (ex is MailClient.Storage.Application.OperationException or InvalidOperationException or System.IO.IOException)
		{
			MailClient.Common.UI.MessageBox.Show(ex.Message, MailClient.Resources.UI.Forms.ErrorTitle,
				System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			return false;
		}
	}

	private void OnUndoRedoStateChanged()
	{
		UndoRedoStateChanged?.Invoke(this, EventArgs.Empty);
	}
}
