using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using MailClient.Categories;
using MailClient.Common.UI;
using MailClient.Schedule;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Task;
using MailClient.UI.Controls;
using MailClient.UI.Forms;

namespace MailClient.UI;

/// <summary>
/// Helpers of the application's windows: opening items, files and addresses, deleting items with
/// undo, file kinds and their icons, images from the clipboard.
/// </summary>
public class UIUtils
{
	/// <summary>
	/// More items than this are opened only after the user agreed.
	/// </summary>
	private const int MultipleOpeningLimit = 10;

	/// <summary>
	/// The kind of item that a file holds, from its extension.
	/// </summary>
	public enum FileItemType
	{
		Unknown,
		Email,
		OutlookMessage,
		Ics,
		VCard,
		Note,
	}

	/// <summary>
	/// What a deletion did.
	/// </summary>
	[Flags]
	public enum DeleteItemsResult
	{
		None = 0,
		ItemsDeleted = 1,
		OccurrenceChanged = 2,
	}

	/// <summary>
	/// True while the code runs inside the forms designer.
	/// </summary>
	public static bool DesignMode => CommonUIUtils.DesignMode;

	/// <summary>
	/// Whether the modifier that skips the confirmation of a deletion (Option, Alt elsewhere) is
	/// held down.
	/// </summary>
	public static bool IsFusePressed => (Control.ModifierKeys & Keys.Alt) == Keys.Alt;

	/// <summary>
	/// The kind of item that the file holds, from its extension.
	/// </summary>
	public static FileItemType GetItemType(string fileName)
	{
		switch (Path.GetExtension(fileName ?? string.Empty).ToLowerInvariant())
		{
			case ".eml":
			case ".mht":
				return FileItemType.Email;
			case ".msg":
				return FileItemType.OutlookMessage;
			case ".ics":
			case ".vcs":
				return FileItemType.Ics;
			case ".vcf":
				return FileItemType.VCard;
			case ".vnt":
				return FileItemType.Note;
			default:
				return FileItemType.Unknown;
		}
	}

	/// <summary>
	/// The icon of a file of the given kind.
	/// </summary>
	public static Image GetItemIcon(FileItemType fileType, string fileName, IconReader.IconSize size = IconReader.IconSize.Small)
	{
		string name = fileType switch
		{
			FileItemType.Email => "message.eml",
			FileItemType.OutlookMessage => "message.msg",
			FileItemType.Ics => "event.ics",
			FileItemType.VCard => "contact.vcf",
			_ => fileName,
		};
		return IconReader.GetFileIcon(name, size, false);
	}

	/// <summary>
	/// The colour of a folder; the default colour when the folder has none.
	/// </summary>
	public static Color GetFolderColor(Folder folder)
	{
		Color color = folder.GetColor();
		return color.IsEmpty ? ColorPreset.Default.BaseColor : color;
	}

	/// <summary>
	/// The categories of an item that are shown.
	/// </summary>
	public static IReadOnlyList<CategoryItem> GetDisplayCategories(ICategorizableItem item) =>
		Categories.CommonOperations.GetDisplayCategories(item, null!);

	/// <summary>
	/// Fills a menu item with the reminder times; the time of each entry is its Tag.
	/// </summary>
	public static void CreateReminderContextMenu(ToolStripMenuItem menuItem)
	{
		var times = new List<TimeSpan> { ComboBoxReminderAdvance.NoAdvance, TimeSpan.Zero };
		times.AddRange(ComboBoxReminderAdvance.advances);
		foreach (TimeSpan time in times)
		{
			menuItem.DropDownItems.Add(new ToolStripMenuItem(ComboBoxReminderAdvance.FormatAdvance(time)) { Tag = time });
		}
	}

	/// <summary>
	/// The main window that the control is in, else the first main window open.
	/// </summary>
	public static formMain? FindMainForm(Control? control = null)
	{
		if (control?.FindForm() is formMain main)
			return main;
		return Application.OpenForms.OfType<formMain>().FirstOrDefault();
	}

	/// <summary>
	/// The window to own a dialog when no control is at hand: the active window, else a main
	/// window, else the first window open.
	/// </summary>
	public static Form? FindTopLevelForm() =>
		Form.ActiveForm ?? (Form?)FindMainForm() ?? Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !f.IsDisposed);

	/// <summary>
	/// The calendar folder that new events go to: the first calendar folder of the accounts.
	/// </summary>
	public static Folder? GetDefaultFolderCalendar() =>
		Program.AccountManager.AccountsWithFolders
			.SelectMany(a => a.FolderCache.Folders)
			.FirstOrDefault(f => f.IsPhysical && !f.IsReadOnly && (f.Type & FolderType.Calendar) != 0);

	/// <summary>
	/// Opens the form of a new event that starts now.
	/// </summary>
	public static void ShowNewEvent(bool allDay, Form? mainForm) => ShowNewEvent(allDay, DateTime.Now, mainForm);

	/// <summary>
	/// Opens the form of a new event at the given time, in the calendar shown by the main window
	/// or else in the default calendar.
	/// </summary>
	public static void ShowNewEvent(bool allDay, DateTime date, Form? mainForm)
	{
		Folder? folder = GetDefaultFolderCalendar();
		if (folder != null)
		{
			formEvent.ShowEventForm(folder, date, allDay);
		}
	}

	/// <summary>
	/// Asks whether so many items are to be opened at once; true when few are.
	/// </summary>
	public static bool AskMultipleOpening(IWin32Window? owner, int count)
	{
		if (count <= MultipleOpeningLimit)
			return true;
		return Common.UI.MessageBox.Show(owner, string.Format(Resources.UI.Controls_base.OpenMultipleItemsQuestion, count), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
	}

	/// <summary>
	/// Opens each item in its own form (after asking when there are many).
	/// </summary>
	public static void OpenMultipleItems<T>(IWin32Window? owner, IList<T> items, Folder? targetFolder = null, Form? modalOwner = null) where T : StoredItem
	{
		if (items.Count == 0 || !AskMultipleOpening(modalOwner ?? owner, items.Count))
			return;
		foreach (T item in items)
		{
			switch (item)
			{
				case EventItem evnt:
					formEvent.ShowEventForm(evnt, targetFolder: targetFolder);
					break;
				case TaskItem task:
					formTask.ShowTaskForm(task, targetFolder);
					break;
				case ContactItem contact when contact.Type == Contact.ContactType.DistributionList:
					FormDistributionList.ShowDistributionListForm(contact);
					break;
				case ContactItem contact:
					formContact.ShowContactForm(contact, targetFolder);
					break;
			}
		}
	}

	/// <summary>
	/// Deletes the items: into the trash of their account, or for good when asked or when there is
	/// no trash; an occurrence of a recurring item is taken out of its series. The user is asked
	/// first unless <paramref name="returnResult"/> is set (the caller has asked already). The
	/// change can be undone.
	/// </summary>
	public static DeleteItemsResult DeleteItemsWithUndo<T>(IEnumerable<T> items, bool hardDelete, bool returnResult, IWin32Window? owner) where T : StoredItem
	{
		List<T> list = items.Where(i => i != null && !i.IsGhost).ToList();
		if (list.Count == 0)
			return DeleteItemsResult.None;

		if (!returnResult)
		{
			string question = string.Format(hardDelete ? Resources.UI.Controls_base.DeleteItemsPermanentlyQuestion : Resources.UI.Controls_base.DeleteItemsQuestion, list.Count);
			if (Common.UI.MessageBox.Show(owner, question, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return DeleteItemsResult.None;
		}

		DeleteItemsResult result = DeleteItemsResult.None;
		var undo = new List<Action>();
		var redo = new List<Action>();
		try
		{
			foreach (StoredItem item in list)
			{
				if (item is IScheduleObject { Type: MailClient.Schedule.Recurrence.RecurringItemType.Occurrence or MailClient.Schedule.Recurrence.RecurringItemType.Exception, ParentItem: StoredItem master } occurrence
					&& ((IScheduleObject)master).Recurrence is { } recurrence)
				{
					DateTime recurrenceId = occurrence.RecurrenceId;
					Action remove = () => { recurrence.ExceptionRecurrenceIds.Add(recurrenceId); master.Save(); };
					remove();
					undo.Add(() => { recurrence.ExceptionRecurrenceIds.Remove(recurrenceId); master.Save(); });
					redo.Add(remove);
					result |= DeleteItemsResult.OccurrenceChanged;
					continue;
				}

				Folder source = item.Folder!;
				Folder? trash = hardDelete || source.IsSpamOrTrashFolder() ? null : (source.Account as Accounts.IAccountWithFolder)?.GetSpecialFolder(SpecialFolderType.Trash);
				Type type = item.GetType();
				if (trash != null && trash != source)
				{
					Move(type, item, source, trash);
					undo.Add(() => Move(type, item, trash, source));
					redo.Add(() => Move(type, item, source, trash));
				}
				else
				{
					Remove(type, item);
					undo.Add(() => Add(type, item, source));
					redo.Add(() => Remove(type, item));
				}
				result |= DeleteItemsResult.ItemsDeleted;
			}
		}
		catch (OperationException ex)
		{
			Common.UI.MessageBox.Show(owner, ex.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		if (undo.Count > 0)
		{
			UndoManager.UndoManager.Instance.Add(new UndoManager.UndoManager.UndoAction(
				() => { for (int i = undo.Count - 1; i >= 0; i--) undo[i](); },
				() => redo.ForEach(a => a())));
		}
		return result;
	}

	private static void Move(Type type, StoredItem item, Folder from, Folder to) => InvokeTyped(nameof(MoveTyped), type, item, from, to);

	private static void Remove(Type type, StoredItem item) => InvokeTyped(nameof(RemoveTyped), type, item, item.Folder!, item.Folder!);

	private static void Add(Type type, StoredItem item, Folder to) => InvokeTyped(nameof(AddTyped), type, item, to, to);

	private static void InvokeTyped(string method, Type type, StoredItem item, Folder from, Folder to)
	{
		try
		{
			typeof(UIUtils).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static)!.MakeGenericMethod(type).Invoke(null, new object[] { item, from, to });
		}
		catch (TargetInvocationException ex) when (ex.InnerException != null)
		{
			throw ex.InnerException;
		}
	}

	private static void MoveTyped<TItem>(TItem item, Folder from, Folder to) where TItem : StoredItem => from.GetItems<TItem>().Move(item, to);

	private static void RemoveTyped<TItem>(TItem item, Folder from, Folder to) where TItem : StoredItem => from.GetItems<TItem>().Remove(item);

	private static void AddTyped<TItem>(TItem item, Folder from, Folder to) where TItem : StoredItem => to.GetItems<TItem>().Add(item);

	/// <summary>
	/// Opens an address in the browser (or the application the system has for it).
	/// </summary>
	public static void OpenUrl(string url) => Controls.Chat.URLHelper.OpenUrl(url);

	public static void OpenUrl(Uri? uri)
	{
		if (uri != null)
			OpenUrl(uri.IsAbsoluteUri ? uri.AbsoluteUri : uri.OriginalString);
	}

	/// <summary>
	/// Opens a file with the application that the system has for it.
	/// </summary>
	public static void OpenFileInDefaultApp(string fileName)
	{
		try
		{
			Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
		}
		catch (Exception ex) when (ex is System.ComponentModel.Win32Exception || ex is InvalidOperationException || ex is FileNotFoundException)
		{
			Common.UI.MessageBox.Show(string.Format(Resources.UI.Forms.OpeningFilesFailed, fileName), Resources.UI.Forms.OpeningFilesFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}

	/// <summary>
	/// Opens the settings at the page of the online meeting services.
	/// </summary>
	public static DialogResult OpenOnlineMeetingProvidersSettings(bool askFirst = false) => UISettingsManager.ShowSettings("OnlineMeeting");

	/// <summary>
	/// The image that the data object holds (a bitmap, or an image file), or null.
	/// </summary>
	public static Image? GetImageFromDataObject(IDataObject dataObject)
	{
		if (dataObject.GetDataPresent(DataFormats.Bitmap) && dataObject.GetData(DataFormats.Bitmap) is Image bitmap)
			return bitmap;
		if (dataObject.GetDataPresent(DataFormats.FileDrop) && dataObject.GetData(DataFormats.FileDrop) is string[] files)
		{
			foreach (string file in files)
			{
				try
				{
					using var stream = File.OpenRead(file);
					using var image = Image.FromStream(stream);
					return new Bitmap(image);
				}
				catch (Exception ex) when (ex is ArgumentException || ex is IOException || ex is UnauthorizedAccessException)
				{
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Writes the image to a file in the given format (a copy is written, so that an image still
	/// read from a stream can be saved).
	/// </summary>
	public static void SaveImageToFile(Image image, string fileName, ImageFormat format)
	{
		using var copy = new Bitmap(image);
		copy.Save(fileName, format);
	}
}
