using System.Windows.Forms;
using AppKit;
using Foundation;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Note;
using MailClient.Storage.Application.Task;
using MailClient.UI.Forms;
using Xilium.CefGlue;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI;

public class UIUtils
{
	/// <summary>
	/// The kinds of files the application opens itself.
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
	public enum DeleteItemsResult
	{
		/// <summary>Nothing was deleted (no items, or the user cancelled).</summary>
		None,
		/// <summary>The items were deleted (or moved to the trash).</summary>
		ItemsDeleted,
		/// <summary>An occurrence of a recurring item was changed instead.</summary>
		OccurrenceChanged,
	}

	/// <summary>
	/// True while the code runs inside the forms designer.
	/// </summary>
	public static bool DesignMode => CommonUIUtils.DesignMode;

	/// <summary>
	/// True while the key that makes a deletion permanent (Shift) is held.
	/// </summary>
	public static bool IsFusePressed => (Control.ModifierKeys & Keys.Shift) == Keys.Shift;

	/// <summary>
	/// The main windows (those that show the item type, when one is given).
	/// </summary>
	public static IEnumerable<formMain> FindMainForms(ItemType itemType = ItemType.None)
	{
		return Application.OpenForms.OfType<formMain>()
			.Where(f => !f.IsDisposed && (itemType == ItemType.None || (f.CurrentItemType() & itemType) != 0))
			.ToList();
	}

	/// <summary>
	/// The main window the control is in, else the first main window; null when there is none.
	/// </summary>
	public static formMain? FindMainForm(Control? control = null)
	{
		if (control?.FindForm() is formMain own)
			return own;
		if (control?.FindForm()?.Owner is formMain owner)
			return owner;
		return FindMainForms().FirstOrDefault();
	}

	/// <summary>
	/// Asked when the selected group headers would add all rows of their groups to an action:
	/// whether the user lets them.
	/// </summary>
	public static bool AllowSelectionChangesBySelectedGroupHeaders(IWin32Window? owner)
	{
		return MessageBox.Show(owner, "The action applies to all items of the selected groups. Do you want to continue?",
			Resources.UI.Controls_base.Confirmation, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
	}

	/// <summary>
	/// Deletes the items: moves them to the trash of their account (where they can be brought
	/// back from), or removes them for good when permanently is set, they are in the trash already
	/// or there is no trash. Asks first unless noConfirmation is set.
	/// </summary>
	public static DeleteItemsResult DeleteItemsWithUndo<T>(IEnumerable<T> items, bool permanently, bool noConfirmation, IWin32Window? owner) where T : StoredItem
	{
		List<StoredItem> list = items.Cast<StoredItem>().Where(i => i.Folder != null).ToList();
		if (list.Count == 0)
			return DeleteItemsResult.None;
		if (!noConfirmation
			&& MessageBox.Show(owner, list.Count == 1 ? string.Format("Do you want to delete \"{0}\"?", DisplayNameOf(list[0])) : string.Format("Do you want to delete the {0} selected items?", list.Count),
				Resources.UI.Controls_base.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			return DeleteItemsResult.None;

		foreach (IGrouping<Folder, StoredItem> group in list.GroupBy(i => i.Folder!))
		{
			Folder? trash = (group.Key.Account as BindingAccountBase)?.GetSpecialFolder(SpecialFolderType.Trash);
			bool remove = permanently || trash == null || trash == group.Key || group.Key.IsSpamOrTrashFolder() && group.Key.SpecialType == SpecialFolderType.Trash;
			foreach (IGrouping<Type, StoredItem> kind in group.GroupBy(i => i.GetType()))
				RemoveOrMove(kind.ToList(), remove ? null : trash);
		}
		return DeleteItemsResult.ItemsDeleted;
	}

	private static void RemoveOrMove(List<StoredItem> items, Folder? target)
	{
		void Do<TItem>(FolderItems<TItem> folderItems) where TItem : StoredItem
		{
			List<TItem> typed = items.Cast<TItem>().ToList();
			if (target == null)
				folderItems.RemoveRange(typed);
			else
				folderItems.MoveRange(typed, target);
		}
		Folder folder = items[0].Folder!;
		switch (items[0])
		{
			case MailItem:
				Do(folder.MailItems);
				break;
			case ContactItem:
				Do(folder.ContactItems);
				break;
			case EventItem:
				Do(folder.EventItems);
				break;
			case TaskItem:
				Do(folder.TaskItems);
				break;
			case NoteItem:
				Do(folder.NoteItems);
				break;
		}
	}

	private static string DisplayNameOf(StoredItem item) => item switch
	{
		ContactItem contact => contact.Caption,
		MailItem mail => mail.Subject,
		_ => item.ToString() ?? string.Empty,
	};

	/// <summary>
	/// Whether the mails may be deleted: deleting them for good (or from the trash) is confirmed
	/// first.
	/// </summary>
	public static bool AllowDeleteMails(IList<MailItem> mails, bool permanently, IWin32Window? owner)
	{
		if (mails.Count == 0)
			return false;
		bool final = permanently || mails.Any(m => m.Folder?.SpecialType == SpecialFolderType.Trash);
		if (!final)
			return true;
		return MessageBox.Show(owner, mails.Count == 1 ? string.Format("Do you want to delete \"{0}\" for good?", mails[0].Subject) : string.Format("Do you want to delete the {0} selected messages for good?", mails.Count),
			Resources.UI.Controls_base.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
	}

	/// <summary>
	/// Opens the contacts, each in its window (owned by modalOwner when given).
	/// </summary>
	public static void OpenMultipleItems(IWin32Window? owner, List<ContactItem> contacts, Folder? folder = null, Form? modalOwner = null)
	{
		foreach (ContactItem contact in contacts)
		{
			formContact form = formContact.ShowContactForm(contact, folder ?? contact.Folder);
			if (modalOwner != null && form != null)
				form.Owner = modalOwner;
		}
	}

	/// <summary>
	/// Opens the address in the default browser.
	/// </summary>
	public static void OpenUrl(string url)
	{
		if (!string.IsNullOrEmpty(url))
			NSWorkspace.SharedWorkspace.OpenUrl(new NSUrl(url));
	}

	/// <summary>
	/// Opens the file in the application the system uses for it.
	/// </summary>
	public static void OpenFileInDefaultApp(string fileName)
	{
		if (!NSWorkspace.SharedWorkspace.OpenFile(fileName))
			MessageBox.Show(string.Format(Resources.UI.Forms.ErrorWhenOpeningFile, fileName), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
	}

	/// <summary>
	/// Shows an information message over the window of the control.
	/// </summary>
	public static void OpenInfoMessageBox(string text, Control control, Control? topLevelControl)
	{
		MessageBox.Show((IWin32Window?)topLevelControl ?? control, text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
	}

	/// <summary>
	/// Tells that the link (of a kind the application does not open) was not opened.
	/// </summary>
	public static void ShowUnsupportedLinkPopup(Uri uri, Control control, Control? topLevelControl)
	{
		MessageBox.Show((IWin32Window?)topLevelControl ?? control, uri.ToString(), Resources.UI.Forms.UnsupportedFeature, MessageBoxButtons.OK, MessageBoxIcon.Information);
	}

	/// <summary>
	/// Opens a new mail to the address.
	/// </summary>
	public static void ShowNewMessage(MailAddress address, formMain? mainForm)
	{
		formSendMail form = formSendMail.CreateNew(address);
		if (mainForm != null)
			form.Owner = mainForm;
		form.Show();
	}

	/// <summary>
	/// The calendar of the account (null when it has none).
	/// </summary>
	public static Folder? GetDefaultFolderCalendar(IAccount? account)
	{
		return (account as BindingAccountBase)?.GetSpecialFolder(SpecialFolderType.Calendar);
	}

	/// <summary>
	/// The task folder of the account (null when it has none).
	/// </summary>
	public static Folder? GetDefaultFolderTask(IAccount? account)
	{
		return (account as BindingAccountBase)?.GetSpecialFolder(SpecialFolderType.Task);
	}

	/// <summary>
	/// The device scale factor that the page sent at the index of the message (1 when it sent
	/// none).
	/// </summary>
	public static double GetScaleFactor(CefListValue arguments, int index)
	{
		double factor = arguments.GetDouble(index);
		return factor > 0 ? factor : 1.0;
	}
}
