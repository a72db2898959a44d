using System.Windows.Forms;
using MailClient.Storage.Application;

namespace MailClient.UI.UndoManager;

/// <summary>
/// The application's undo and redo history: each step knows how to revert its change and how to
/// apply it again.
/// </summary>
public class UndoManager
{
	/// <summary>
	/// One step of the history.
	/// </summary>
	public sealed class UndoAction
	{
		public UndoAction(Action undo, Action redo)
		{
			Undo = undo;
			Redo = redo;
		}

		public Action Undo { get; }

		public Action Redo { get; }
	}

	private readonly Stack<UndoAction> undoStack = new Stack<UndoAction>();
	private readonly Stack<UndoAction> redoStack = new Stack<UndoAction>();

	public static UndoManager Instance { get; } = new UndoManager();

	public event EventHandler? UndoRedoStateChanged;

	public bool CanUndo => undoStack.Count > 0;

	public bool CanRedo => redoStack.Count > 0;

	/// <summary>
	/// Records a change that has just been made; the redo history is dropped.
	/// </summary>
	public void Add(UndoAction action)
	{
		undoStack.Push(action);
		redoStack.Clear();
		OnUndoRedoStateChanged();
	}

	public void Reset()
	{
		undoStack.Clear();
		redoStack.Clear();
		OnUndoRedoStateChanged();
	}

	/// <summary>
	/// Reverts the last change; a failure is shown to the user.
	/// </summary>
	public Task UndoWithUIExceptionHandling()
	{
		if (undoStack.Count > 0)
		{
			UndoAction action = undoStack.Pop();
			if (Run(action.Undo))
				redoStack.Push(action);
			OnUndoRedoStateChanged();
		}
		return Task.CompletedTask;
	}

	/// <summary>
	/// Applies the last reverted change again; a failure is shown to the user.
	/// </summary>
	public Task RedoWithUIExceptionHandling()
	{
		if (redoStack.Count > 0)
		{
			UndoAction action = redoStack.Pop();
			if (Run(action.Redo))
				undoStack.Push(action);
			OnUndoRedoStateChanged();
		}
		return Task.CompletedTask;
	}

	private static bool Run(Action action)
	{
		try
		{
			action();
			return true;
		}
		catch (OperationException ex)
		{
			Common.UI.MessageBox.Show(ex.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return false;
		}
	}

	private void OnUndoRedoStateChanged() => UndoRedoStateChanged?.Invoke(this, EventArgs.Empty);
}
