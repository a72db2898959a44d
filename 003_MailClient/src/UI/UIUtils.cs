using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Attachments;
using MailClient.Categories;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Themes;
using MailClient.Mail;
using MailClient.Schedule;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Mail;
using MailClient.UI.Commands;
using MailClient.UI.Forms;
using MailClient.UI.Shortcuts;
using Xilium.CefGlue;
using CefWebBrowserEx = MailClient.Common.UI.Controls.CefWebBrowserEx.CefWebBrowserEx;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI;

/// <summary>
/// Helpers shared by the windows of the program: finding the main windows, opening new items and
/// files, asking before deleting, default folders, fonts from the settings, and the program's
/// activation and exit.
/// </summary>
public static class UIUtils
{
	/// <summary>What deleting items did.</summary>
	[Flags]
	public enum DeleteItemsResult
	{
		None = 0,
		/// <summary>Items were deleted (or moved to the trash).</summary>
		ItemsDeleted = 1,
		/// <summary>Occurrences were cut from a recurring series.</summary>
		OccurrenceChanged = 2,
	}

	/// <summary>The kinds of files the program can open itself.</summary>
	public enum FileItemType
	{
		Unknown,
		Email,
		OutlookMessage,
		Ics,
		VCard,
		Note,
	}

	/// <summary>The fonts the user can choose in the settings.</summary>
	public enum FontType
	{
		MessageSend,
		MessageRead,
		FolderList,
	}

	/// <summary>Messages were sent from a compose window.</summary>
	public class MessagesSentEventArgs : EventArgs
	{
		public IList<MailItem> Messages { get; set; } = new List<MailItem>();

		public DateTime SendingTime { get; set; }
	}

	/// <summary>Opening more items than this asks first.</summary>
	private const int MultipleOpeningLimit = 10;

	/// <summary>Raised when a window of the program becomes active after another application was.</summary>
	public static event EventHandler? ApplicationActivated;

	/// <summary>Raised when another application becomes active.</summary>
	public static event EventHandler? ApplicationDeactivated;

	/// <summary>Raised when a compose window sent messages.</summary>
	public static event EventHandler<MessagesSentEventArgs>? MessagesSent;

	private static bool applicationActive;

	/// <summary>True while a form designer hosts the controls (no services are available then).</summary>
	public static bool DesignMode => LicenseManager.UsageMode == LicenseUsageMode.Designtime;

	/// <summary>
	/// True while the key that turns a delete into a permanent one without asking is held (Option on
	/// macOS, Alt elsewhere).
	/// </summary>
	public static bool IsFusePressed => (Control.ModifierKeys & Keys.Alt) != 0;

	/// <summary>True while the Option (Alt) key is held.</summary>
	public static bool IsOptionPressed => (Control.ModifierKeys & Keys.Alt) != 0;

	/// <summary>Whether the event carries the "fuse" modifier (see <see cref="IsFusePressed"/>).</summary>
	public static bool IsFuseModifierPressed(KeyEventArgs e) => e != null && e.Alt;

	/// <summary>Names of the window messages, for the message log.</summary>
	public static IReadOnlyDictionary<int, string> Messages { get; } = typeof(MessageNames)
		.GetFields(BindingFlags.Public | BindingFlags.Static)
		.Where(f => f.FieldType == typeof(int))
		.GroupBy(f => (int)f.GetValue(null)!)
		.ToDictionary(g => g.Key, g => g.First().Name);

	/// <summary>Window message numbers by name (the log shows the names).</summary>
	private static class MessageNames
	{
		public const int WM_NULL = 0x0000, WM_CREATE = 0x0001, WM_DESTROY = 0x0002, WM_MOVE = 0x0003, WM_SIZE = 0x0005,
			WM_ACTIVATE = 0x0006, WM_SETFOCUS = 0x0007, WM_KILLFOCUS = 0x0008, WM_ENABLE = 0x000A, WM_SETTEXT = 0x000C,
			WM_GETTEXT = 0x000D, WM_PAINT = 0x000F, WM_CLOSE = 0x0010, WM_QUIT = 0x0012, WM_ERASEBKGND = 0x0014,
			WM_SHOWWINDOW = 0x0018, WM_ACTIVATEAPP = 0x001C, WM_SETCURSOR = 0x0020, WM_MOUSEACTIVATE = 0x0021,
			WM_GETMINMAXINFO = 0x0024, WM_WINDOWPOSCHANGING = 0x0046, WM_WINDOWPOSCHANGED = 0x0047, WM_NOTIFY = 0x004E,
			WM_CONTEXTMENU = 0x007B, WM_NCCREATE = 0x0081, WM_NCDESTROY = 0x0082, WM_NCCALCSIZE = 0x0083, WM_NCHITTEST = 0x0084,
			WM_NCPAINT = 0x0085, WM_NCACTIVATE = 0x0086, WM_NCMOUSEMOVE = 0x00A0, WM_NCLBUTTONDOWN = 0x00A1,
			WM_KEYDOWN = 0x0100, WM_KEYUP = 0x0101, WM_CHAR = 0x0102, WM_SYSKEYDOWN = 0x0104, WM_SYSKEYUP = 0x0105,
			WM_COMMAND = 0x0111, WM_SYSCOMMAND = 0x0112, WM_TIMER = 0x0113, WM_HSCROLL = 0x0114, WM_VSCROLL = 0x0115,
			WM_INITMENUPOPUP = 0x0117, WM_MOUSEMOVE = 0x0200, WM_LBUTTONDOWN = 0x0201, WM_LBUTTONUP = 0x0202,
			WM_LBUTTONDBLCLK = 0x0203, WM_RBUTTONDOWN = 0x0204, WM_RBUTTONUP = 0x0205, WM_MBUTTONDOWN = 0x0207,
			WM_MBUTTONUP = 0x0208, WM_MOUSEWHEEL = 0x020A, WM_MOUSEHWHEEL = 0x020E, WM_SIZING = 0x0214,
			WM_CAPTURECHANGED = 0x0215, WM_MOVING = 0x0216, WM_ENTERSIZEMOVE = 0x0231, WM_EXITSIZEMOVE = 0x0232,
			WM_DROPFILES = 0x0233, WM_MOUSELEAVE = 0x02A3, WM_DPICHANGED = 0x02E0, WM_CUT = 0x0300, WM_COPY = 0x0301,
			WM_PASTE = 0x0302, WM_CLEAR = 0x0303, WM_UNDO = 0x0304, WM_USER = 0x0400;
	}

	#region Activation and exit

	/// <summary>
	/// Brings the program to the front: the active main window, restored when minimized.
	/// </summary>
	public static void ActivateApplication()
	{
		ActivateApplication(false);
	}

	/// <summary>
	/// Brings the program to the front; <paramref name="showHidden"/> also shows a main window
	/// that was hidden (closed to the tray).
	/// </summary>
	public static void ActivateApplication(bool showHidden)
	{
		var form = FindMainForm() ?? FindTopLevelForm() as Form;
		if (form == null)
			return;
		if (showHidden && !form.Visible)
			form.Show();
		Restore(form);
		form.Activate();
	}

	/// <summary>
	/// Brings the program to the front, also a main window hidden in the tray, with the folder
	/// selected in it.
	/// </summary>
	public static void ActivateApplication(Folder folder)
	{
		ActivateApplication(true);
		FindMainForm()?.SelectFolder(folder);
	}

	/// <summary>Called by the main window when the program becomes active.</summary>
	public static void OnApplicationActivated()
	{
		if (applicationActive)
			return;
		applicationActive = true;
		ApplicationActivated?.Invoke(null, EventArgs.Empty);
	}

	/// <summary>Called by the main window when another application becomes active.</summary>
	public static void OnApplicationDeactivated()
	{
		if (!applicationActive)
			return;
		applicationActive = false;
		ApplicationDeactivated?.Invoke(null, EventArgs.Empty);
	}

	/// <summary>Called by a compose window after it sent messages.</summary>
	public static void OnMessagesSent(object sender, MessagesSentEventArgs e)
	{
		MessagesSent?.Invoke(sender, e);
	}

	/// <summary>Runs the action on the UI thread later.</summary>
	public static void BeginInvokeOnMainThread(Action action)
	{
		var form = FindMainForm() ?? Application.OpenForms.Cast<Form>().FirstOrDefault();
		if (form != null && form.IsHandleCreated)
			form.BeginInvoke(action);
		else
			SynchronizationContext.Current?.Post(_ => action(), null);
	}

	/// <summary>Restores a minimized window.</summary>
	public static void Restore(Form form)
	{
		if (form != null && form.WindowState == FormWindowState.Minimized)
			form.WindowState = FormWindowState.Normal;
	}

	/// <summary>Quits the program: closes every window, which saves what they hold.</summary>
	public static void SafeExit()
	{
		SafeExit(new CancelEventArgs(), false);
	}

	/// <summary>
	/// Quits the program, closing every window; a window may cancel (then <paramref name="e"/> is
	/// cancelled) unless <paramref name="force"/>.
	/// </summary>
	public static void SafeExit(CancelEventArgs e, bool force)
	{
		foreach (var form in Application.OpenForms.Cast<Form>().Reverse().ToList())
		{
			form.Close();
			if (!force && !form.IsDisposed && form.Visible)
			{
				e.Cancel = true;
				return;
			}
		}
		Application.Exit(e);
		if (force && e.Cancel)
		{
			e.Cancel = false;
			Application.Exit();
		}
	}

	/// <summary>Ends the process at once with the exit code.</summary>
	public static void ForceExit(int exitCode)
	{
		Application.ExitThread();
		Environment.Exit(exitCode);
	}

	#endregion

	#region Windows

	/// <summary>The main windows that are open.</summary>
	public static List<formMain> FindMainForms()
	{
		return Application.OpenForms.OfType<formMain>().ToList();
	}

	/// <summary>The main windows that show items of the given kind.</summary>
	public static List<formMain> FindMainForms(ItemType itemType)
	{
		return FindMainForms().Where(f => (f.CurrentItemType() & itemType) != 0).ToList();
	}

	/// <summary>The active main window, or the first one.</summary>
	public static formMain? FindMainForm()
	{
		return Form.ActiveForm as formMain ?? Program.Context?.MainForm as formMain ?? FindMainForms().FirstOrDefault();
	}

	/// <summary>The main window that holds the control (or the program's main window).</summary>
	public static formMain? FindMainForm(Control? control)
	{
		for (var c = control; c != null; c = c.Parent)
		{
			if (c is formMain main)
				return main;
			if (c is Form form && form.Owner is formMain owner)
				return owner;
		}
		return null;
	}

	/// <summary>The window to own dialogs: the active one, else the main window, else any visible one.</summary>
	public static IWin32Window? FindTopLevelForm()
	{
		return Form.ActiveForm ?? (IWin32Window?)FindMainForms().FirstOrDefault() ?? Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
	}

	/// <summary>
	/// True when the control takes typed text (a text box or an editable web view), so that plain
	/// keys must not act as shortcuts.
	/// </summary>
	public static bool IsEditableEx(Control control)
	{
		switch (control)
		{
			case TextBoxBase textBox:
				return !textBox.ReadOnly && textBox.Enabled;
			case ComboBox comboBox:
				return comboBox.DropDownStyle != ComboBoxStyle.DropDownList;
			case NumericUpDown:
			case DateTimePicker:
				return true;
			case CefWebBrowserEx browser:
				return browser.Editable;
			default:
				return control is ContainerControl { ActiveControl: { } active } && active != control && IsEditableEx(active);
		}
	}

	/// <summary>
	/// Handles the shortcuts that create items (new mail, event, task, contact, note) in every
	/// window; sets Handled when the key was one of them.
	/// </summary>
	public static void HandleGlobalShortcuts(KeyEventArgs e)
	{
		var type = typeof(formMain);
		var main = FindMainForm();
		Action? action = null;
		if (ShortcutManager.IsValidShortcut(type, "NewMail", e.KeyData))
			action = () => ShowNewMessage(main);
		else if (ShortcutManager.IsValidShortcut(type, "NewEvent", e.KeyData))
			action = () => ShowNewEvent(false, DateTime.Now, main);
		else if (ShortcutManager.IsValidShortcut(type, "NewEventAllDay", e.KeyData))
			action = () => ShowNewEvent(true, DateTime.Now, main);
		else if (ShortcutManager.IsValidShortcut(type, "NewTask", e.KeyData))
			action = () => ShowNewTask(main);
		else if (ShortcutManager.IsValidShortcut(type, "NewContact", e.KeyData))
			action = () => ShowNewContact(main);
		else if (ShortcutManager.IsValidShortcut(type, "NewNote", e.KeyData))
			action = () => ShowNewNote(main);
		else if (ShortcutManager.IsValidShortcut(type, "NewDistributionList", e.KeyData))
			action = () => ShowNewDistributionList(main);
		if (action == null)
			return;
		e.Handled = true;
		e.SuppressKeyPress = true;
		action();
	}

	/// <summary>
	/// Shows a message with an OK button, owned by the top-level window of the control.
	/// </summary>
	public static void OpenInfoMessageBox(string message, Control? control, Control? topLevelControl)
	{
		IWin32Window? owner = topLevelControl as IWin32Window ?? control?.FindForm();
		MessageBox.Show(owner, message, BrandingUtils.BrandName, MessageBoxButtons.OK, MessageBoxIcon.Information);
	}

	/// <summary>
	/// Tells that a link cannot be opened because its kind of address is not supported.
	/// </summary>
	public static void ShowUnsupportedLinkPopup(Uri uri, Control? control, Control? topLevelControl)
	{
		OpenInfoMessageBox(string.Format(CultureInfo.CurrentCulture, "The link \"{0}\" cannot be opened.", uri?.OriginalString), control, topLevelControl);
	}

	/// <summary>
	/// Asks before more than a few items are opened each in its own window.
	/// </summary>
	public static bool AskMultipleOpening(IWin32Window? owner, int count)
	{
		if (count <= MultipleOpeningLimit)
			return true;
		return MessageBox.Show(owner,
			string.Format(CultureInfo.CurrentCulture, "Do you want to open {0} items? Each opens in its own window.", count),
			BrandingUtils.BrandName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
	}

	/// <summary>
	/// Asks before the selection is widened to every item of the selected groups (when there are
	/// many of them).
	/// </summary>
	public static bool AllowSelectionChangesBySelectedGroupHeaders(this IWin32Window? owner)
	{
		return MessageBox.Show(owner,
			"The selection contains group headers. Do you want to use all items of the selected groups?",
			BrandingUtils.BrandName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
	}

	/// <summary>
	/// Tells when another category or quick action already has the shortcut; true when it is taken.
	/// </summary>
	public static bool FindExistingShortcut(IWin32Window? owner, Keys shortcut)
	{
		if (shortcut == Keys.None)
			return false;
		var category = Program.CategoryManager.GetInstanceList().FirstOrDefault(c => (Keys)c.Shortcut == shortcut);
		if (category == null)
			return false;
		MessageBox.Show(owner,
			string.Format(CultureInfo.CurrentCulture, "The shortcut is already used by \"{0}\".", category.DisplayName),
			BrandingUtils.BrandName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		return true;
	}

	/// <summary>Applies the shared look to a data grid: theme colours, no grid lines, full-row selection.</summary>
	public static void SetCommonDataGridStyles(ControlDataGrid dataGrid)
	{
		var theme = ThemeManager.Instance.GetActiveTheme(dataGrid);
		dataGrid.BackColor = theme.FormBackground;
		dataGrid.Font = GetFontFromSettingsWithOverridden(FontType.FolderList);
	}

	#endregion

	#region Deleting

	/// <summary>
	/// Asks whether items of the kind (the one named by <paramref name="summary"/>) may be deleted.
	/// </summary>
	public static bool AllowDelete(ItemType itemType, string? summary)
	{
		string text = string.IsNullOrEmpty(summary)
			? "Do you want to delete the selected items?"
			: string.Format(CultureInfo.CurrentCulture, "Do you want to delete \"{0}\"?", summary);
		return MessageBox.Show(FindTopLevelForm(), text, BrandingUtils.BrandName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
	}

	public static bool AllowDeleteMails(IEnumerable<MailItem> mails, bool permanently)
	{
		return AllowDeleteMails(mails, permanently, FindTopLevelForm(), null);
	}

	public static bool AllowDeleteMails(IEnumerable<MailItem> mails, bool permanently, IWin32Window? owner)
	{
		return AllowDeleteMails(mails, permanently, owner, null);
	}

	/// <summary>
	/// Asks before mails are deleted: always when <paramref name="ask"/> is true, never when it is
	/// false, and otherwise only for a permanent delete.
	/// </summary>
	public static bool AllowDeleteMails(IEnumerable<MailItem> mails, bool permanently, IWin32Window? owner, bool? ask)
	{
		var list = mails?.Where(m => m != null).ToList() ?? new List<MailItem>();
		if (list.Count == 0)
			return false;
		if (!(ask ?? permanently))
			return true;

		string text = list.Count == 1
			? string.Format(CultureInfo.CurrentCulture, permanently ? "Do you want to delete \"{0}\" permanently?" : "Do you want to delete \"{0}\"?", list[0].Envelope?.Subject)
			: string.Format(CultureInfo.CurrentCulture, permanently ? "Do you want to delete {0} messages permanently?" : "Do you want to delete {0} messages?", list.Count);
		return MessageBox.Show(owner, text, BrandingUtils.BrandName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
	}

	/// <summary>
	/// Deletes events or tasks after asking (unless <paramref name="noConfirmation"/>): single items
	/// go to the trash (or are removed when <paramref name="permanently"/>), and for occurrences of a
	/// series the user picks what to delete. The move to the trash can be undone.
	/// </summary>
	public static DeleteItemsResult DeleteItemsWithUndo<T>(IEnumerable<T> items, bool permanently, bool noConfirmation, IWin32Window? owner)
	{
		var scheduleItems = items.OfType<IScheduleObject>().ToList();
		if (scheduleItems.Count == 0)
			return DeleteItemsResult.None;

		var itemType = scheduleItems.All(i => i is MailClient.Storage.Application.Task.TaskItem) ? ItemType.Task : ItemType.Event;
		MailClient.UI.Schedule.CommonOperations.FilterDeleteItemsAskUser(itemType, scheduleItems, noConfirmation,
			out IList<IScheduleObject> toDelete, out IDictionary<IScheduleObject, DateTime> toTrim);

		var result = DeleteItemsResult.None;
		var stored = toDelete.OfType<StoredItem>().Where(i => i.Folder != null).ToList();
		if (stored.Count > 0)
		{
			BaseMoveToTrashCommandFactory.Create(stored, false, permanently, false, Program.LongOperationService,
				MailClient.UI.Mail.CommonOperations.TrashFolderNotFoundDialog).SetUndoIfPossibleAndExecute();
			result |= DeleteItemsResult.ItemsDeleted;
		}
		foreach (var pair in toTrim)
		{
			// MinValue marks a series deleted as a whole; other values cut it before that time.
			if (pair.Value == DateTime.MinValue)
			{
				if (pair.Key is StoredItem series && series.Folder != null)
				{
					BaseMoveToTrashCommandFactory.Create(new[] { series }, false, permanently, false, Program.LongOperationService,
						MailClient.UI.Mail.CommonOperations.TrashFolderNotFoundDialog).SetUndoIfPossibleAndExecute();
					result |= DeleteItemsResult.ItemsDeleted;
				}
			}
			else
			{
				// The series ends before the first deleted occurrence.
				var recurrence = pair.Key.Recurrence;
				if (recurrence != null)
				{
					recurrence.Until = pair.Value.AddSeconds(-1);
					recurrence.Count = 0;
					// The rule is changed in place; the item is saved with it.
					(pair.Key as StoredItem)?.Save();
				}
				result |= DeleteItemsResult.OccurrenceChanged;
			}
		}
		return result;
	}

	#endregion

	#region Default folders

	private static IAccountWithFolder DefaultAccount => Program.AccountManager.DefaultLocalAccount;

	public static Folder? GetDefaultFolderCalendar() => GetDefaultFolderCalendar(DefaultAccount);

	public static Folder? GetDefaultFolderCalendar(IAccountWithFolder? account) => (account ?? DefaultAccount).GetSpecialFolder(SpecialFolderType.Calendar);

	/// <summary>The calendar of the account (the default account's when the account keeps no folders).</summary>
	public static Folder? GetDefaultFolderCalendar(IAccount? account) => GetDefaultFolderCalendar(account as IAccountWithFolder);

	/// <summary>The folder new events go to (made when missing).</summary>
	public static Folder? GetDefaultFolderCalendarCreate() => GetDefaultFolderCalendar();

	public static Folder? GetDefaultFolderContact() => DefaultAccount.GetSpecialFolder(SpecialFolderType.Contacts);

	/// <summary>The folder new contacts go to (made when missing).</summary>
	public static Folder? GetDefaultFolderContactCreate() => GetDefaultFolderContact();

	public static Folder? GetDefaultFolderTask() => GetDefaultFolderTask(DefaultAccount);

	public static Folder? GetDefaultFolderTask(IAccountWithFolder? account) => (account ?? DefaultAccount).GetSpecialFolder(SpecialFolderType.Task);

	/// <summary>The task folder of the account (the default account's when the account keeps no folders).</summary>
	public static Folder? GetDefaultFolderTask(IAccount? account) => GetDefaultFolderTask(account as IAccountWithFolder);

	/// <summary>The folder new tasks go to (made when missing).</summary>
	public static Folder? GetDefaultFolderTaskCreate() => GetDefaultFolderTask();

	/// <summary>The special folder of the account, or of the default account when the account has none.</summary>
	public static Folder? GetDefaultFolderWithFallback(IAccountWithFolder? account, SpecialFolderType type)
	{
		return account?.GetSpecialFolder(type) ?? DefaultAccount.GetSpecialFolder(type);
	}

	/// <summary>The colour of a calendar folder (its own or the default one).</summary>
	public static Color GetFolderColor(Folder folder)
	{
		return folder?.GetColor() ?? Color.Empty;
	}

	/// <summary>The categories shown for an item.</summary>
	public static IReadOnlyList<CategoryItem> GetDisplayCategories(ICategorizableItem item)
	{
		return MailClient.UI.Categories.CommonOperations.GetCategories(item);
	}

	/// <summary>
	/// A search folder (kept by the search-folder account) for the query over the given folders;
	/// the main window shows it as the search result.
	/// </summary>
	public static Folder? CreateFilteredFolder(IWin32Window owner, ItemType itemType, MailClient.UI.Controls.Folders.QueryTextAndFolders query, IEnumerable<Folder> folders)
	{
		if (query == null)
			return null;
		var account = Program.AccountManager.SearchFolderAccount;
		string baseName = "Search";
		string name = baseName;
		for (int i = 2; account.FolderCache.GetFolder(name) != null; i++)
			name = baseName + " " + i.ToString(CultureInfo.InvariantCulture);
		var folder = account.FolderCache.GetOrCreateFolder(name, FolderType.Search | (FolderType)(ulong)itemType);
		folder.QueryTextAndFolders = query;
		return folder;
	}

	#endregion

	#region Fonts

	/// <summary>
	/// The font the user chose for the purpose (kept in the settings), or the default one.
	/// </summary>
	public static Font GetFontFromSettingsWithOverridden(FontType fontType)
	{
		string stored = Program.Settings.GetDynamicKeyStringValue("Font." + fontType, string.Empty);
		if (!string.IsNullOrEmpty(stored))
		{
			try
			{
				if (new FontConverter().ConvertFromInvariantString(stored) is Font font)
					return font;
			}
			catch (ArgumentException)
			{
			}
			catch (NotSupportedException)
			{
			}
		}
		return fontType == FontType.FolderList
			? SystemFonts.MessageBoxFont
			: new Font(SystemFonts.MessageBoxFont.FontFamily, 10f);
	}

	/// <summary>A font as people read it: "Arial, 10 pt, Bold".</summary>
	public static string PresentationFontString(Font font)
	{
		if (font == null)
			return string.Empty;
		string text = font.FontFamily.Name + ", " + font.SizeInPoints.ToString("0.#", CultureInfo.CurrentCulture) + " pt";
		if (font.Style != FontStyle.Regular)
			text += ", " + font.Style.ToString();
		return text;
	}

	#endregion

	#region URLs and files

	public static void OpenUrl(string url)
	{
		if (string.IsNullOrWhiteSpace(url))
			return;
		try
		{
			Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
		}
		catch (Win32Exception)
		{
			// No program handles the address.
		}
		catch (InvalidOperationException)
		{
		}
	}

	public static void OpenUrl(Uri url)
	{
		if (url != null)
			OpenUrl(url.AbsoluteUri);
	}

	/// <summary>
	/// The address with the standard query parameters (language, program version, platform) and the
	/// given ones added.
	/// </summary>
	public static Uri AddStandardUrlQuery(string url, params (string Name, string Value)[] parameters)
	{
		return AddStandardUrlQuery(url, (IEnumerable<(string, string)>)parameters);
	}

	public static Uri AddStandardUrlQuery(string url, IEnumerable<(string Name, string Value)> parameters)
	{
		var all = new List<(string, string)>
		{
			("lang", CultureInfo.CurrentUICulture.Name),
			("version", Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? string.Empty),
			("platform", RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? "mac" : RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? "win" : "linux"),
		};
		if (parameters != null)
			all.AddRange(parameters);

		var builder = new UriBuilder(url);
		string existing = builder.Query.TrimStart('?');
		string added = string.Join("&", all.Where(p => !string.IsNullOrEmpty(p.Item1))
			.Select(p => Uri.EscapeDataString(p.Item1) + "=" + Uri.EscapeDataString(p.Item2 ?? string.Empty)));
		builder.Query = existing.Length > 0 ? existing + "&" + added : added;
		return builder.Uri;
	}

	/// <summary>The kind of a file by its extension.</summary>
	public static FileItemType GetItemType(string fileName)
	{
		switch (Path.GetExtension(fileName ?? string.Empty).ToLowerInvariant())
		{
			case ".eml":
			case ".mht":
			case ".mhtml":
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

	/// <summary>Whether the program shows attachments of the type itself.</summary>
	public static bool IsSupportedItemType(FileItemType type)
	{
		return type is FileItemType.Email or FileItemType.OutlookMessage or FileItemType.Ics or FileItemType.VCard or FileItemType.Note;
	}

	/// <summary>The icon of a file (of its kind, or the system's for its extension).</summary>
	public static Image GetItemIcon(FileItemType fileType, string fileName)
	{
		return GetItemIcon(fileType, fileName, IconReader.IconSize.Small);
	}

	public static Image GetItemIcon(FileItemType fileType, string fileName, IconReader.IconSize size)
	{
		return IconReader.GetFileIcon(fileName ?? string.Empty, size, false);
	}

	/// <summary>Opens a file the program can show itself (a message, a calendar, a contact); true when it did.</summary>
	public static bool OpenFileIfSupported(IWin32Window? owner, string path)
	{
		return OpenFileIfSupported(owner, path, null);
	}

	/// <summary>
	/// Opens a message file in a message window, and imports a calendar, contact or note file into
	/// <paramref name="folder"/> (or the default folder); true when the file was handled.
	/// </summary>
	public static bool OpenFileIfSupported(IWin32Window? owner, string path, Folder? folder)
	{
		if (string.IsNullOrEmpty(path) || !File.Exists(path))
			return false;
		switch (GetItemType(path))
		{
			case FileItemType.Email:
			case FileItemType.OutlookMessage:
				OpenMessage(path);
				return true;
			case FileItemType.Ics:
			case FileItemType.VCard:
			case FileItemType.Note:
				Import(path, folder);
				return true;
			default:
				return false;
		}
	}

	/// <summary>Opens a file given to the program: in the program when it can, else in its application.</summary>
	public static void OpenFile(string path)
	{
		if (!OpenFileIfSupported(FindTopLevelForm(), path))
			OpenFileInDefaultApp(path);
	}

	public static void OpenFiles(IEnumerable<string> paths)
	{
		foreach (var path in paths ?? Enumerable.Empty<string>())
			OpenFile(path);
	}

	/// <summary>Opens a message file (.eml, .msg) in a message window.</summary>
	public static void OpenMessage(string path)
	{
		using var stream = File.OpenRead(path);
		var mail = new MailParser(stream);
		formMail.ShowMailForm(mail);
	}

	/// <summary>Opens a file in the application the system has for it.</summary>
	public static void OpenFileInDefaultApp(string path)
	{
		OpenUrl(path);
	}

	/// <summary>
	/// Imports a calendar, contact or note file into the folder (or the default folder of the
	/// kind), showing the progress.
	/// </summary>
	public static void Import(string path, Folder? folder)
	{
		var files = new[] { path };
		switch (GetItemType(path))
		{
			case FileItemType.Ics:
				RunImport(new MailClient.Import.IcsImport(files), folder ?? GetDefaultFolderCalendar());
				break;
			case FileItemType.VCard:
				RunImport(new MailClient.Import.VcfImport(files), folder ?? GetDefaultFolderContact());
				break;
			case FileItemType.Note:
				RunImport(new MailClient.Import.VNoteImport(files), folder ?? DefaultAccount.GetHomeSet(FolderType.Note).FirstOrDefault());
				break;
			default:
				OpenFileInDefaultApp(path);
				break;
		}
	}

	private static void RunImport(MailClient.Import.Importer importer, Folder? folder)
	{
		if (folder == null)
			return;
		var job = new ImporterJob(MailClient.Resources.UI_base.Import, importer, new DesktopUIImportTarget(new MailClient.Import.ImportTargetFolder(folder)));
		using var progress = new formProgress(job.Name, job.ImportDataWorker, true);
		progress.ShowDialog(FindTopLevelForm());
	}

	/// <summary>
	/// Starts a new message for a file handed over by the system's "send to mail" (a file to attach).
	/// </summary>
	public static void MapiSendMail(string fileName)
	{
		formSendMail.CreateNewWithAttachments(string.Empty, new[] { fileName }).Show();
	}

	/// <summary>
	/// Opens the mail data file of another program as an account to import from. Such files are
	/// only readable where that program is installed, so the user is told and null is returned.
	/// </summary>
	public static IAccountWithFolder? MountDataFile(string path, bool readOnly)
	{
		MessageBox.Show(FindTopLevelForm(),
			string.Format(CultureInfo.CurrentCulture, "The data file \"{0}\" cannot be opened on this system.", path),
			BrandingUtils.BrandName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		return null;
	}

	/// <summary>
	/// Asks for a picture file; <paramref name="file"/> is the chosen file.
	/// </summary>
	public static DialogResult ShowChooseImageDialog(out string file, bool checkFileExists)
	{
		using var dialog = new OpenFileDialog
		{
			Filter = "Images|*.png;*.jpg;*.jpeg;*.gif;*.bmp;*.tif;*.tiff;*.ico|All files|*.*",
			CheckFileExists = checkFileExists,
			RestoreDirectory = true,
		};
		var result = dialog.ShowDialog(FindTopLevelForm());
		file = result == DialogResult.OK ? dialog.FileName : string.Empty;
		return result;
	}

	/// <summary>Saves a picture in the given format, making the folder when needed.</summary>
	public static void SaveImageToFile(Image image, string path, ImageFormat format)
	{
		var directory = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(directory))
			Directory.CreateDirectory(directory);
		using var copy = new Bitmap(image);
		copy.Save(path, format);
	}

	/// <summary>The picture of a data object (a bitmap, or an image file dropped or copied), or null.</summary>
	public static Image? GetImageFromDataObject(IDataObject dataObject)
	{
		if (dataObject == null)
			return null;
		if (dataObject.GetDataPresent(DataFormats.Bitmap) && dataObject.GetData(DataFormats.Bitmap) is Image bitmap)
			return bitmap;
		if (dataObject.GetDataPresent(DataFormats.FileDrop) && dataObject.GetData(DataFormats.FileDrop) is string[] files
			&& files.Length == 1 && BaseUtils.IsImage(files[0]) && File.Exists(files[0]))
		{
			try
			{
				using var stream = File.OpenRead(files[0]);
				using var image = Image.FromStream(stream);
				return new Bitmap(image);
			}
			catch (ArgumentException)
			{
			}
		}
		return null;
	}

	/// <summary>
	/// The factor from page (CSS) pixels to control pixels that a page script passed at the index.
	/// </summary>
	public static double GetScaleFactor(CefListValue arguments, int index)
	{
		double value = arguments != null && index < arguments.Count ? arguments.GetDouble(index) : 1d;
		return value > 0 ? value : 1d;
	}

	#endregion

	#region New items

	public static formSendMail ShowNewMessage(string mailTo) => ShowNewMessage(mailTo, null);

	public static void ShowNewMessage(formMain? owner) => ShowNewMessage(string.Empty, owner);

	/// <summary>
	/// Opens a compose window for a mailto address (without "mailto:"), from the account the user picks;
	/// returns the window (to add attachments to it).
	/// </summary>
	public static formSendMail ShowNewMessage(string mailTo, formMain? owner)
	{
		var account = PickMailComposeAccount(true, owner, null);
		var form = formSendMail.CreateNew(mailTo ?? string.Empty, account);
		form.Show();
		return form;
	}

	/// <summary>
	/// Opens a compose window made from the template, from the account the user picks.
	/// </summary>
	public static void ShowNewMessage(MailClient.Storage.Application.Template.Template template, formMain? owner)
	{
		var account = PickMailComposeAccount(true, owner, null);
		formSendMail.CreateNew(template, account).Show();
	}

	/// <summary>Opens a compose window to the address (with its display name), from the account the user picks.</summary>
	public static void ShowNewMessage(MailClient.Mail.MailAddress address, formMain? owner) => ShowNewMessage(address?.ToString() ?? string.Empty, owner);

	public static void ShowNewEvent() => ShowNewEvent(false, DateTime.Now, null);

	public static void ShowNewEvent(bool allDay, formMain? owner) => ShowNewEvent(allDay, DateTime.Now, owner);

	/// <summary>Opens a window for a new event at the date (the next full hour for a time of day).</summary>
	public static void ShowNewEvent(bool allDay, DateTime date, formMain? owner)
	{
		var folder = GetDefaultFolderCalendarCreate();
		if (folder == null)
			return;
		var start = allDay ? date.Date : date.Date.AddHours(date.TimeOfDay.TotalMinutes > 0 && date.Date == DateTime.Today ? Math.Ceiling(DateTime.Now.TimeOfDay.TotalHours) : date.Hour);
		formEvent.ShowEventForm(folder, start, allDay);
	}

	public static void ShowNewTask() => ShowNewTask(null);

	public static void ShowNewTask(formMain? owner)
	{
		formTask.ShowTaskForm(GetDefaultFolderTaskCreate());
	}

	public static void ShowNewContact() => ShowNewContact(null);

	public static void ShowNewContact(formMain? owner)
	{
		var folder = GetDefaultFolderContactCreate();
		if (folder != null)
			formContact.ShowContactForm(folder);
	}

	public static void ShowNewDistributionList(formMain? owner)
	{
		var folder = GetDefaultFolderContactCreate();
		if (folder != null)
			FormDistributionList.ShowDistributionListForm(folder);
	}

	public static void ShowNewNote() => ShowNewNote(null);

	/// <summary>
	/// Shows the notes: a main window on the notes view, where the new note is added.
	/// </summary>
	public static void ShowNewNote(formMain? owner)
	{
		var main = FindMainForms(ItemType.Note).FirstOrDefault();
		if (main == null)
		{
			main = formMain.CreateNew(formMain.DisplayItemType.Note, (Folder?)null);
			main.Show();
		}
		Restore(main);
		main.Activate();
	}

	public static void ShowNewChatMessage(formMain? owner) => ShowNewChatMessage(owner, null);

	/// <summary>
	/// Asks for the contact to chat with and opens the conversation in the main window.
	/// </summary>
	public static void ShowNewChatMessage(formMain? owner, IIMAccount? account)
	{
		var main = owner ?? FindMainForm();
		if (main == null)
			return;
		using var select = new formSelectContact(formSelectContact.SelectContactType.ChooseChatContact, false);
		if (select.ShowDialog(main) == DialogResult.OK && select.SelectedContact is { } contact)
			main.ShowChat(contact);
	}

	public static void ShowNewChannel(IWin32Window? owner, IIMAccount? account) => ShowNewChannel(owner, account, null);

	/// <summary>
	/// Asks for the name of a new chat channel and creates it in the account (under the channel
	/// <paramref name="parentId"/> when given).
	/// </summary>
	public static void ShowNewChannel(IWin32Window? owner, IIMAccount? account, string? parentId)
	{
		account ??= Program.AccountManager.AllAccounts.OfType<IIMAccount>().FirstOrDefault(a => a.IsOnline);
		if (account == null)
			return;
		using var input = new FormInputBox("New channel", "Name of the new channel:", string.Empty, false);
		if (input.ShowDialog(owner) != DialogResult.OK || string.IsNullOrWhiteSpace(input.Result))
			return;
		string name = input.Result.Trim();
		try
		{
			Program.LongOperationService.AwaitTaskAsLongOperation("New channel", account.CreateChannel(name, false, parentId));
		}
		catch (System.Reflection.TargetInvocationException ex)
		{
			MessageBox.Show(owner, (ex.InnerException ?? ex).Message, BrandingUtils.BrandName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	/// <summary>
	/// Opens each item in its own window (asking first when there are many).
	/// </summary>
	public static void OpenMultipleItems<T>(IWin32Window? owner, IList<T> items)
	{
		OpenMultipleItems(owner, items, null, null);
	}

	public static void OpenMultipleItems<T>(IWin32Window? owner, IList<T> items, Folder? folder, Form? modalParent)
	{
		if (items == null || items.Count == 0 || !AskMultipleOpening(owner, items.Count))
			return;
		foreach (var item in items)
		{
			switch (item)
			{
				case MailItem mail:
					formMail.ShowMailForm(mail);
					break;
				case MailClient.Storage.Application.Event.EventItem ev:
					formEvent.ShowEventForm(ev);
					break;
				case MailClient.Storage.Application.Task.TaskItem task:
					formTask.ShowTaskForm(task);
					break;
				case ContactItem contact when contact.Type == MailClient.Contact.ContactType.DistributionList:
					FormDistributionList.ShowDistributionListForm(contact);
					break;
				case ContactItem contact:
					formContact.ShowContactForm(contact, folder);
					break;
			}
		}
	}

	/// <summary>
	/// The mail account to compose from: <paramref name="preferred"/> when given, else the default
	/// sending account.
	/// </summary>
	public static MailAccount? PickMailComposeAccount(MailAccount? preferred)
	{
		return PickMailComposeAccount(false, null, preferred);
	}

	/// <summary>
	/// The mail account to compose from: <paramref name="preferred"/> when given, else the default
	/// sending account.
	/// </summary>
	public static MailAccount? PickMailComposeAccount(bool useActiveFolder, formMain? owner, MailAccount? preferred)
	{
		if (preferred != null)
			return preferred;
		return Program.AccountManager.DefaultLocalAccount;
	}

	#endregion

	#region Dialogs

	/// <summary>
	/// Translates the selected text of the browser (or all of it when nothing is selected and
	/// <paramref name="wholeTextIfNoSelection"/>) and puts the translation in its place.
	/// </summary>
	public static void ShowTranslateDialog(CefWebBrowserEx browser) => ShowTranslateDialog(browser, true, null);

	public static void ShowTranslateDialog(CefWebBrowserEx browser, bool wholeTextIfNoSelection) => ShowTranslateDialog(browser, wholeTextIfNoSelection, null);

	public static void ShowTranslateDialog(CefWebBrowserEx browser, bool wholeTextIfNoSelection, Action? onTranslated)
	{
		if (browser == null)
			return;
		var owner = browser.FindForm();
		browser.GetSelectedHtmlAndText((html, text) =>
		{
			bool selection = !string.IsNullOrWhiteSpace(text);
			if (!selection && !wholeTextIfNoSelection)
				return;
			browser.SafeBeginInvoke(() =>
			{
				if (selection)
				{
					if (FormTranslate.TryTranslateAsLongOperation(owner, text, out var translated))
					{
						browser.SetSelectedText(translated);
						onTranslated?.Invoke();
					}
				}
				else
				{
					browser.GetInnerHtml(all =>
					{
						browser.SafeBeginInvoke(() =>
						{
							if (FormTranslate.TryTranslateAsLongOperation(owner, all, out var translated))
							{
								browser.SetInnerHtml(translated);
								onTranslated?.Invoke();
							}
						});
					});
				}
			});
		});
	}

	/// <summary>Prints the browser's page (the printing dialog of the page).</summary>
	public static void ShowPrintPreview(CefWebBrowserEx browser)
	{
		browser?.ExecuteJavaScript("window.print();");
	}

	/// <summary>
	/// Opens the settings of the online meeting providers; true when a provider is set up afterwards.
	/// </summary>
	public static bool OpenOnlineMeetingProvidersSettings() => OpenOnlineMeetingProvidersSettings(false);

	public static bool OpenOnlineMeetingProvidersSettings(bool explainWhy)
	{
		if (explainWhy)
		{
			MessageBox.Show(FindTopLevelForm(), "No online meeting provider is set up. Choose one in the settings.",
				BrandingUtils.BrandName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		UISettingsManager.ShowSettings("OnlineMeetings");
		return Program.AccountManager.AllAccounts.OfType<MailClient.Accounts.OnlineMeeting.IOnlineMeetingProvider>().Any();
	}

	/// <summary>Fills a menu with the reminder times (the item's Tag is the time before the start).</summary>
	public static void CreateReminderContextMenu(ToolStripMenuItem menu)
	{
		var times = new (TimeSpan Time, string Text)[]
		{
			(TimeSpan.Zero, "At start time"),
			(TimeSpan.FromMinutes(5), "5 minutes before"),
			(TimeSpan.FromMinutes(10), "10 minutes before"),
			(TimeSpan.FromMinutes(15), "15 minutes before"),
			(TimeSpan.FromMinutes(30), "30 minutes before"),
			(TimeSpan.FromHours(1), "1 hour before"),
			(TimeSpan.FromHours(2), "2 hours before"),
			(TimeSpan.FromDays(1), "1 day before"),
			(TimeSpan.FromDays(2), "2 days before"),
			(TimeSpan.FromDays(7), "1 week before"),
		};
		foreach (var (time, text) in times)
			menu.DropDownItems.Add(new MailClient.Common.UI.Controls.ToolStripMenuItemEx(text) { Tag = time });
	}

	/// <summary>
	/// Starts the theme editor (the program itself with /themeeditor), optionally with a theme to edit.
	/// </summary>
	public static void StartThemeEditor(IWin32Window? owner) => StartThemeEditor(owner, null);

	public static void StartThemeEditor(IWin32Window? owner, string? theme)
	{
		string arguments = "/themeeditor" + (string.IsNullOrEmpty(theme) ? string.Empty : " \"" + theme + "\"");
		try
		{
			Process.Start(new ProcessStartInfo(Program.ExecutablePath, arguments) { UseShellExecute = false });
		}
		catch (Win32Exception ex)
		{
			MessageBox.Show(owner, ex.Message, BrandingUtils.BrandName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	#endregion

	/// <summary>
	/// Opens a compose window for a mailto address (without "mailto:"), from the account of the
	/// active folder (useActiveFolder) or the default one; returns the window.
	/// </summary>
	public static formSendMail ShowNewMessage(string mailTo, bool useActiveFolder)
	{
		var form = formSendMail.CreateNew(mailTo ?? string.Empty, PickMailComposeAccount(useActiveFolder, null, null));
		form.Show();
		return form;
	}
}
