using MailClient.Common.UI;
using MailClient.Storage.Application;

namespace MailClient.UI.UndoManager;

/// <summary>
/// The actions the user can take back (and do again), the latest first.
/// </summary>
public sealed class UndoManager
{
	private readonly Stack<ICommandWithUndo> undoStack = new Stack<ICommandWithUndo>();
	private readonly Stack<ICommandWithUndo> redoStack = new Stack<ICommandWithUndo>();

	public static UndoManager Instance { get; } = new UndoManager();

	private UndoManager()
	{
	}

	/// <summary>
	/// Raised when what can be undone or redone changed.
	/// </summary>
	public event EventHandler? UndoRedoStateChanged;

	public bool CanUndo
	{
		get
		{
			lock (undoStack)
				return undoStack.Count > 0;
		}
	}

	public bool CanRedo
	{
		get
		{
			lock (undoStack)
				return redoStack.Count > 0;
		}
	}

	/// <summary>
	/// Records the action that was done, so that it can be undone.
	/// </summary>
	public void Add(ICommandWithUndo command)
	{
		lock (undoStack)
		{
			undoStack.Push(command);
			redoStack.Clear();
		}
		UndoRedoStateChanged?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// Forgets all actions.
	/// </summary>
	public void Reset()
	{
		lock (undoStack)
		{
			undoStack.Clear();
			redoStack.Clear();
		}
		UndoRedoStateChanged?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// Takes the latest action back; an error is shown to the user.
	/// </summary>
	public Task UndoWithUIExceptionHandling()
	{
		return Move(undoStack, redoStack, c => c.Undo());
	}

	/// <summary>
	/// Does the latest undone action again; an error is shown to the user.
	/// </summary>
	public Task RedoWithUIExceptionHandling()
	{
		return Move(redoStack, undoStack, c => c.Execute());
	}

	private Task Move(Stack<ICommandWithUndo> from, Stack<ICommandWithUndo> to, Action<ICommandWithUndo> run)
	{
		ICommandWithUndo command;
		lock (undoStack)
		{
			if (from.Count == 0)
				return Task.CompletedTask;
			command = from.Pop();
		}
		try
		{
			run(command);
			lock (undoStack)
				to.Push(command);
		}
		catch (Exception ex) when (ex is OperationException || ex is InvalidOperationException || ex is IOException)
		{
			MessageBox.Show(ex.Message, System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
		}
		UndoRedoStateChanged?.Invoke(this, EventArgs.Empty);
		return Task.CompletedTask;
	}
}
