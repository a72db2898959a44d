using MailClient.Accounts;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Commands;

/// <summary>
/// Makes the commands that move items to the trash folder of their accounts (or delete them).
/// </summary>
public static class BaseMoveToTrashCommandFactory
{
	/// <summary>
	/// The command that moves the items to the trash (moveToTrash) or deletes them (permanently,
	/// or when they are in the trash already). When an account has no trash folder,
	/// trashFolderNotFound is asked whether its items may be deleted instead. Mails are marked
	/// as read first when markAsRead is set. Moves to the trash can be undone when undoable.
	/// completed runs after the command was executed.
	/// </summary>
	public static ICommandWithUndo Create<T>(IEnumerable<T> items, bool moveToTrash, bool permanently, bool markAsRead, ILongOperationService longOperationService, Func<Folder, bool>? trashFolderNotFound, bool undoable = true, Action? completed = null)
		where T : StoredItem
	{
		return new MoveToTrashCommand<T>(items, moveToTrash && !permanently, markAsRead, trashFolderNotFound, undoable, completed);
	}

	private sealed class MoveToTrashCommand<T> : ICommandWithUndo where T : StoredItem
	{
		private readonly List<T> items;
		private readonly bool moveToTrash;
		private readonly bool markAsRead;
		private readonly Func<Folder, bool>? trashFolderNotFound;
		private readonly bool undoable;
		private readonly Action? completed;
		private readonly List<MoveToFolderCommand<T>> moves = new List<MoveToFolderCommand<T>>();

		public MoveToTrashCommand(IEnumerable<T> items, bool moveToTrash, bool markAsRead, Func<Folder, bool>? trashFolderNotFound, bool undoable, Action? completed)
		{
			this.items = items.Where(i => i != null && i.Folder != null).ToList();
			this.moveToTrash = moveToTrash;
			this.markAsRead = markAsRead;
			this.trashFolderNotFound = trashFolderNotFound;
			this.undoable = undoable;
			this.completed = completed;
		}

		public bool CanUndo => undoable && moves.Count > 0 && moves.All(m => m.CanUndo);

		public void Execute()
		{
			moves.Clear();
			foreach (IGrouping<Folder, T> group in items.Where(i => i.Folder != null).GroupBy(i => i.Folder!).ToList())
			{
				Folder source = group.Key;
				if (markAsRead)
				{
					foreach (MailItem mail in group.OfType<MailItem>().Where(m => m.IsUnread))
					{
						mail.IsUnread = false;
						mail.Save();
					}
				}
				Folder? trash = moveToTrash ? (source.Account as BindingAccountBase)?.GetSpecialFolder(SpecialFolderType.Trash) : null;
				if (moveToTrash && trash != source && !(source.IsSpamOrTrashFolder() && source.SpecialType == SpecialFolderType.Trash))
				{
					if (trash != null)
					{
						var move = new MoveToFolderCommand<T>(group, trash, null);
						move.Execute();
						moves.Add(move);
						continue;
					}
					if (trashFolderNotFound != null && !trashFolderNotFound(source))
						continue;
				}
				source.GetItems<T>().RemoveRange(group.ToList());
			}
			completed?.Invoke();
		}

		public void Undo()
		{
			foreach (MoveToFolderCommand<T> move in moves)
				move.Undo();
			moves.Clear();
		}

		public void SetUndoIfPossibleAndExecute()
		{
			Execute();
			if (CanUndo)
				UndoManager.UndoManager.Instance.Add(this);
		}
	}
}
