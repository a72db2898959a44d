/*
 * Lists the mails exchanged with the addresses taken from the bound object, newest first, in a
 * grid with a full mail context menu. The constructor builds the grid columns, the Enter, Delete
 * and double-click handling, and the menu tree, and keeps some menu items in fields for other
 * handlers to reach. ActiveItems decides which messages the menu and keyboard actions use.
 * Changing the bound object clears the grid and starts a background search. The one loading field
 * is shared by successive searches and Dispose, so a newer search or disposal stops the previous
 * one and keeps its results from being shown.
 */
using System.Threading;
using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Categories;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Mail;
using MailClient.UI.Categories;
using MailClient.UI.Forms;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Controls.RightSpine;

/// <summary>
/// The communication history tab: the messages exchanged with the bound contact (or address, or
/// the sender of the bound message), newest first, with the mail context menu whose handlers are in
/// ControlSidebarCommunicationHistory.cs.
/// </summary>
public partial class ControlSidebarCommunicationHistory
{
	private readonly ControlDataGrid controlDataGrid;
	private readonly ContextMenuStripEx menuStripContext;
	/// <summary>
	/// Snooze items are kept here because their text is not set when they are created.
	/// </summary>
	private readonly ToolStripMenuItemEx menuItem_Context_Snooze_LaterToday;
	private readonly ToolStripMenuItemEx menuItem_Context_Snooze_Tomorrow;
	private readonly ToolStripMenuItemEx menuItem_Context_Snooze_LaterThisWeek;
	private readonly ToolStripMenuItemEx menuItem_Context_Snooze_ThisWeekend;
	private readonly ToolStripMenuItemEx menuItem_Context_Snooze_NextWeek;
	private readonly ToolStripMenuItemEx menuItem_Context_Snooze_PickDateAndTime;
	private readonly ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenReplied;
	private readonly ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday;
	private readonly ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime;
	/// <summary>
	/// Cancellation source of the search started last; null until the first search with at least
	/// one address.
	/// </summary>
	private CancellationTokenSource? loading;

	public ControlSidebarCommunicationHistory()
	{
		// Each column binds to a property path of the row's MailItem; "Envelope.From" reads a
		// nested property.
		controlDataGrid = new ControlDataGrid { Dock = DockStyle.Fill, Name = nameof(controlDataGrid) };
		controlDataGrid.Columns.Add(new DataGridColumn("ReceivedDate", "Received", 120) { Binding = nameof(MailItem.ReceivedDate) });
		controlDataGrid.Columns.Add(new DataGridColumn("From", "From", 150) { Binding = "Envelope.From" });
		controlDataGrid.Columns.Add(new DataGridColumn("Subject", "Subject", 220) { Binding = nameof(MailItem.Subject) });
		// Double-click opens the whole selection, not only the clicked row.
		controlDataGrid.CellDoubleClicked += (s, e) => performOpenAction(false);
		controlDataGrid.KeyDown += (s, e) =>
		{
			// Enter opens the selection. Delete acts on ActiveItems and is ignored when ReadOnly;
			// holding Shift passes permanently = true.
			if (e.KeyCode == Keys.Enter)
				performOpenAction(false);
			else if (e.KeyCode == Keys.Delete && !ReadOnly)
				delete(ActiveItems, e.Shift);
		};

		menuStripContext = new ContextMenuStripEx();
		menuStripContext.Opening += (s, e) =>
		{
			// Cancelling on an empty ActiveItems means no menu handler runs with an empty list.
			e.Cancel = ActiveItems.Count == 0;
			// The check shows when any active message is watched. With two active messages and one
			// watched, it shows checked.
			menuItem_Context_WatchForReply_NotifyWhenReplied.Checked = ActiveItems.Any(m => m.NotifyWhenReplied.HasValue);
		};
		Add(menuStripContext.Items, "Open", menuItem_Context_Open_Click);
		menuStripContext.Items.Add(new ToolStripSeparator());
		Add(menuStripContext.Items, "Reply", menuItem_Context_Reply_Click);
		Add(menuStripContext.Items, "Reply all", menuItem_Context_ReplyAll_Click);
		var forward = Add(menuStripContext.Items, "Forward", null);
		Add(forward.DropDownItems, "Forward", menuItem_Context_Forward_Click);
		Add(forward.DropDownItems, "Forward as set in the options", menuItem_Context_ForwardAppended_Click);
		Add(forward.DropDownItems, "Forward as attachment", menuItem_Context_ForwardAsAttachment_Click);
		Add(forward.DropDownItems, "Forward as original", menuItem_Context_ForwardAsOriginal_Click);
		Add(menuStripContext.Items, "Resend", menuItem_Context_Resend_Click);
		menuStripContext.Items.Add(new ToolStripSeparator());
		Add(menuStripContext.Items, "Mark as read", menuItem_Context_MarkAsRead_Click);
		Add(menuStripContext.Items, "Mark as unread", menuItem_Context_MarkAsUnread_Click);
		Add(menuStripContext.Items, "Flag", menuItem_Context_Flag_Click);
		var classification = Add(menuStripContext.Items, "Classification", null);
		classification.DropDownItems.Add(new ToolStripSeparator());
		classification.DropDownOpening += menuItem_Context_Classification_DropDownOpening;
		classification.DropDownItemClicked += menuItem_Context_Classification_DropDownItemClicked;
		var snooze = Add(menuStripContext.Items, "Snooze", null);
		// Five snooze options share one click handler; the sixth, pick date and time, has its own.
		menuItem_Context_Snooze_LaterToday = Add(snooze.DropDownItems, string.Empty, menuItem_Context_Snooze_Option_Click);
		menuItem_Context_Snooze_Tomorrow = Add(snooze.DropDownItems, string.Empty, menuItem_Context_Snooze_Option_Click);
		menuItem_Context_Snooze_LaterThisWeek = Add(snooze.DropDownItems, string.Empty, menuItem_Context_Snooze_Option_Click);
		menuItem_Context_Snooze_ThisWeekend = Add(snooze.DropDownItems, string.Empty, menuItem_Context_Snooze_Option_Click);
		menuItem_Context_Snooze_NextWeek = Add(snooze.DropDownItems, string.Empty, menuItem_Context_Snooze_Option_Click);
		menuItem_Context_Snooze_PickDateAndTime = Add(snooze.DropDownItems, string.Empty, menuItem_Context_Snooze_PickDateAndTime_Click);
		snooze.DropDownOpening += menuItem_Context_Snooze_DropDownOpening;
		var watch = Add(menuStripContext.Items, "Watch for reply", null);
		menuItem_Context_WatchForReply_NotifyWhenReplied = Add(watch.DropDownItems, "Notify when replied", menuItem_Context_WatchForReply_Click);
		var notReplied = Add(watch.DropDownItems, "Notify when not replied", null);
		foreach (var (text, option) in new[]
		{
			("In 1 hour", MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.In1Hour),
			("In 3 hours", MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.In3Hours),
			("Later today", MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.LaterToday),
			("Tomorrow", MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.Tomorrow),
			("In 3 days", MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.In3Days),
			("In a week", MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.InAWeek),
		})
		{
			// Each preset carries its option in Tag, so the shared handler can tell them apart;
			// the pick item added below has no Tag.
			var item = Add(notReplied.DropDownItems, text, menuItem_Context_WatchForNotRepliedSetTime);
			item.Tag = option;
		}
		// Index 2 is "Later today", the third preset in the array above. Reordering the presets
		// would make this field point at another item.
		menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday = (ToolStripMenuItemEx)notReplied.DropDownItems[2];
		// This item shares the preset handler but carries no Tag, so its Tag stays null.
		menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime = Add(notReplied.DropDownItems, "Pick a date and time...", menuItem_Context_WatchForNotRepliedSetTime);
		notReplied.DropDownOpening += menuItem_Context_WatchForReply_NotifyWhenNotReplied_DropDownOpening;
		Add(watch.DropDownItems, "Stop watching", menuItem_Context_WatchForReply_StopWatching_Click);
		menuStripContext.Items.Add(new ToolStripSeparator());
		Add(menuStripContext.Items, "Create meeting from message", menuItem_Context_CreateMeetingFromMessage_Click);
		Add(menuStripContext.Items, "Create task from message", menuItem_Context_CreateTaskFromMessage_Click);
		menuStripContext.Items.Add(new ToolStripSeparator());
		Add(menuStripContext.Items, "Move to folder...", menuItem_Context_MoveToFolder_Click);
		Add(menuStripContext.Items, "Copy to folder...", menuItem_Context_CopyToFolder_Click);
		Add(menuStripContext.Items, "Move to archive", menuItem_Context_MoveToArchive_Click);
		var junk = Add(menuStripContext.Items, "Move to junk", null);
		Add(junk.DropDownItems, "Move to junk", menuItem_Context_MoveToJunk_MoveToJunk_Click);
		Add(junk.DropDownItems, "Move and block the address", menuItem_Context_MoveToJunk_MoveAndBlacklistEmail_Click);
		Add(junk.DropDownItems, "Move and block the domain", menuItem_Context_MoveToJunk_MoveAndBlacklistDomain_Click);
		Add(menuStripContext.Items, "Delete", menuItem_Context_Delete_Click);
		menuStripContext.Items.Add(new ToolStripSeparator());
		Add(menuStripContext.Items, "Save as...", menuItem_Context_SaveAs_Click);
		Add(menuStripContext.Items, "Print", menuItem_Context_Print_Click);
		Add(menuStripContext.Items, "Show header", menuItem_Context_ShowMailHeader_Click);
		Add(menuStripContext.Items, "Show source", menuItem_Context_ShowMailSource_Click);
		menuStripContext.Items.Add(new ToolStripSeparator());
		Add(menuStripContext.Items, "Select all", menuItem_Context_SelectAll_Click);
		Add(menuStripContext.Items, "Expand all", menuItem_Context_ExpandAll_Click);
		Add(menuStripContext.Items, "Collapse all", menuItem_Context_CollapseAll_Click);
		// The menu is attached to the grid, so it opens only over the grid.
		controlDataGrid.ContextMenuStrip = menuStripContext;

		Controls.Add(controlDataGrid);
	}

	/// <summary>
	/// Returns the item so callers can keep it or add sub-items to it. A null click suits parent
	/// items that only hold drop-downs.
	/// </summary>
	private static ToolStripMenuItemEx Add(ToolStripItemCollection items, string text, EventHandler? click)
	{
		var item = new ToolStripMenuItemEx { Text = text };
		if (click != null)
			item.Click += click;
		items.Add(item);
		return item;
	}

	public ControlDataGrid DataGrid => controlDataGrid;

	/// <summary>
	/// Always returns false: the tab keeps the grid's own style.
	/// </summary>
	public bool SetDataGridStyle() => false;

	/// <summary>
	/// The messages acted on: the selection when the focused row is in it, otherwise the focused row.
	/// </summary>
	private IReadOnlyList<MailItem> ActiveItems
	{
		get
		{
			// With rows A and B selected and focus on unselected row C, only C is returned. With
			// focus on A, both A and B are returned. A focused row that is not a MailItem falls
			// through to the selection.
			if (!controlDataGrid.IsFocusedItemSelected && controlDataGrid.FocusedItem is MailItem focused)
				return new[] { focused };
			return controlDataGrid.SelectedItems.OfType<MailItem>().ToList();
		}
	}

	/// <summary>
	/// Null when no row is focused or the focused row is not an IMail.
	/// </summary>
	private IMail? FocusedMail => controlDataGrid.FocusedItem as IMail;

	/// <summary>
	/// Used for commands on the active rows; SelectedCategoriesItems below always uses the plain
	/// selection.
	/// </summary>
	public IEnumerable<ICategorizableItem> ActiveCategoriesItems => ActiveItems.OfType<ICategorizableItem>();

	public IEnumerable<ICategorizableItem> SelectedCategoriesItems => controlDataGrid.SelectedItems.OfType<ICategorizableItem>();

	public void GroupCategorize(IEnumerable<ICategorizableItem> items, params CategoryItem[] categories)
		=> MailClient.UI.Categories.CommonOperations.AddCategories(items, categories);

	public void GroupUncategorize(IEnumerable<ICategorizableItem> items, params CategoryItem[] categories)
		=> MailClient.UI.Categories.CommonOperations.RemoveCategories(items, categories);

	public void GroupToggleCategory(IEnumerable<ICategorizableItem> items, CategoryItem category)
		=> MailClient.UI.Categories.CommonOperations.ToggleCategory(items, category);

	/// <summary>
	/// Searches the history of the new bound object in the background; a search still running for
	/// the previous object is cancelled.
	/// </summary>
	protected override async void OnBoundObjectChanged(EventArgs e)
	{
		base.OnBoundObjectChanged(e);
		// Cancel first, so a search still running for the old object cannot fill the grid
		// afterwards.
		loading?.Cancel();
		// Clearing at once keeps the old history from showing while the new search runs, and
		// leaves the grid empty when there is nothing to search.
		controlDataGrid.SetDataSource(null);

		// A contact gives all its addresses. An address or a mail gives one address, but only if
		// it is not blank; anything else gives none.
		IReadOnlyCollection<string> addresses = BoundObject switch
		{
			ContactItem contact => MailHistorySearch.AddressesOf(contact),
			MailAddress address when !string.IsNullOrWhiteSpace(address.Address) => new[] { address.Address },
			IMail mail when !string.IsNullOrWhiteSpace(mail.Envelope?.From?.Address) => new[] { mail.Envelope.From.Address },
			_ => Array.Empty<string>(),
		};
		// With no addresses no search starts, and the loading field keeps the source that was just
		// cancelled.
		if (addresses.Count == 0)
			return;

		// The local copy keeps checking this search's token after a newer search has replaced the
		// field.
		var cancellation = loading = new CancellationTokenSource();
		try
		{
			// The token goes both to Task.Run and to FindMessages. A cancelled search ends in
			// OperationCanceledException, which is caught and ignored below.
			var messages = await System.Threading.Tasks.Task.Run(() => MailHistorySearch.FindMessages(addresses, cancellation.Token), cancellation.Token);
			// Both checks are needed: the control may be disposed, or a newer search started,
			// while this one awaited.
			if (!IsDisposed && !cancellation.IsCancellationRequested)
				controlDataGrid.SetDataSource(messages);
		}
		catch (OperationCanceledException)
		{
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			// Stops a running search so it doesn't set a data source on a disposed grid.
			loading?.Cancel();
			// The menu strip is not in Controls, so it is disposed here.
			menuStripContext.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// With context set the action uses the active items, otherwise the selection.
	/// </summary>
	private async void PerformMailAction(bool context, MailClient.UI.Mail.CommonOperations.MailActionType action)
	{
		// Nothing is passed on when the list is empty.
		var mails = context ? ActiveItems : controlDataGrid.SelectedItems.OfType<MailItem>().ToList();
		if (mails.Count > 0)
			await MailClient.UI.Mail.CommonOperations.PerformMailActionAsync(mails, action, ParentForm, null, null, true);
	}

	private void performOpenAction(bool context)
	{
		// Each mail is opened through its own call, one after another.
		foreach (var mail in context ? ActiveItems : controlDataGrid.SelectedItems.OfType<MailItem>().ToList())
			MailClient.UI.Mail.CommonOperations.Open(ParentForm, mail);
	}

	/// <summary>
	/// The history lists messages only, so there is no chat conversation to open.
	/// </summary>
	private void startChat(bool context)
	{
	}

	/// <summary>
	/// The items are copied into a list before the call; UIUtils.IsFusePressed is passed on as it
	/// stands.
	/// </summary>
	private void delete(IEnumerable<MailItem> items, bool permanently)
		=> UIUtils.DeleteItemsWithUndo(items.ToList(), permanently, UIUtils.IsFusePressed, ParentForm);

	private void moveToArchive() => MailClient.UI.Mail.CommonOperations.MoveToArchive(ActiveItems);

	private void moveToFolder() => MoveOrCopyToFolder(true);

	private void copyToFolder() => MoveOrCopyToFolder(false);

	private void MoveOrCopyToFolder(bool move)
	{
		// Read once, so the dialog and the operation work on the same messages.
		var mails = ActiveItems;
		// Returns before the folder dialog when there is nothing to move or copy.
		if (mails.Count == 0)
			return;

		Folder? target = null;
		using (var form = new formSelectFolder(null, FolderType.Mail, false, false))
		{
			// Any result other than OK leaves target null, which ends the method below.
			if (form.ShowDialog(TopLevelControl) == DialogResult.OK)
				target = form.SelectedFolder;
		}
		if (target == null)
			return;

		try
		{
			// The callback receives the long operation's cancellation token and passes it on to
			// every MoveRange or CopyRange call.
			FormLongOperation.InitOperation(move ? MailClient.Resources.UI.Forms.MovingItems : MailClient.Resources.UI.Forms.CopyingItems, cancellationToken =>
			{
				// MoveRange and CopyRange are called on the source folder's collection, so mails
				// are grouped by folder. Three mails from one folder and two from another make two
				// calls.
				foreach (var group in mails.GroupBy(m => m.Folder).ToList())
				{
					if (move)
						group.Key.MailItems.MoveRange(group, target, cancellationToken, null);
					else
						group.Key.MailItems.CopyRange(group, target, cancellationToken, null);
				}
			});
		}
		catch (System.Reflection.TargetInvocationException ex) when (ex.InnerException is OperationException operationException)
		{
			// Failures in the callback arrive wrapped in TargetInvocationException; only an inner
			// OperationException is caught and shown by its message, and any other exception
			// propagates.
			MessageBox.Show(operationException.Message, MailClient.Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
