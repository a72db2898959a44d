/*
 * Builds and wires the menus of the mail list and keeps the typed links to the selected mail and
 * its detail view. The constructor fills a filter menu and a row context menu from the item
 * fields, attaches their handlers, and then hands each menu to the list. Both menus are registered
 * in one container that Dispose releases. The bound detail view is stored twice: once by the base
 * class, and once as a mail detail view for mail-specific use. The selected rows are turned into
 * mails through their conversation item, both for opening them and for the current mail.
 */
using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Storage.Application.Mail;
using MailClient.UI.Controls.ControlMessageDetail;
using MailClient.UI.Controls.ToolStripMenuItems;
using static MailClient.Reminders.Common;

namespace MailClient.UI.Controls.Mail;

/// <summary>
/// The flat list of mails (one row a mail): its construction, its menus (the filter menu and
/// the snooze, watch-for-reply, send-later and quick-reply items of the context menu, whose
/// handlers are in controlMessages.Events), the selected mail and its detail view.
/// </summary>
public partial class controlMessages
{
	/// <summary>
	/// Owns the two context menus, because they are created with this container, and is disposed
	/// with the control.
	/// </summary>
	private readonly IContainer components = new Container();

	/// <summary>
	/// The detail view bound to the list, when it shows mails.
	/// </summary>
	internal ControlMailDetail? messageDetail;

	/// <summary>
	/// The row menu: quick-text replies, snooze, watch-for-reply and send-later; it becomes the
	/// data grid's context menu.
	/// </summary>
	private readonly ContextMenuStripEx menuStripContext;
	/// <summary>
	/// The menu of filter options, handed to FilterContextMenuStrip in the constructor.
	/// </summary>
	private readonly ContextMenuStripEx menuStripFilterContext;

	private readonly ToolStripMenuItemEx menuItem_Filter_Flagged = new ToolStripMenuItemEx(MailClient.Resources.UI_base.Flag);
	private readonly ToolStripMenuItemEx menuItem_Filter_Unread = new ToolStripMenuItemEx(MailClient.Resources.UI.Controls_base.Unread);
	private readonly ToolStripMenuItemEx menuItem_Filter_WithAttachments = new ToolStripMenuItemEx(MailClient.Resources.UI_base.Attachment);
	private readonly ToolStripMenuItemEx menuItem_Filter_Encrypted = new ToolStripMenuItemEx(MailClient.Resources.UI.Controls_base.Encrypted2);
	private readonly ToolStripMenuItemEx menuItem_Filter_Signed = new ToolStripMenuItemEx(MailClient.Resources.UI.Controls_base.Signed);
	private readonly ToolStripMenuItemEx menuItem_Filter_TrackingPixel = new ToolStripMenuItemEx(MailClient.Resources.UI.Controls_base.TrackingPixel);
	private readonly ToolStripMenuItemEx menuItem_Filter_Invitations = new ToolStripMenuItemEx("Invitations");
	private readonly ToolStripMenuItemEx menuItem_Filter_WithNote = new ToolStripMenuItemEx(MailClient.Resources.UI.Forms.Notes);
	private readonly ToolStripSelectCategory menuItem_Filter_Tag = new ToolStripSelectCategory { Text = MailClient.Resources.UI_base.Tag };

	private readonly ToolStripMenuItemEx menuItem_Context_Snooze = new ToolStripMenuItemEx(MailClient.Resources.UI.Notifications.Snooze);
	/// <summary>
	/// The snooze labels come from GetSnoozeText, which is imported statically from the reminders
	/// code, so they match the texts the reminders use for the same options.
	/// </summary>
	private readonly ToolStripMenuItemEx menuItem_Context_Snooze_LaterToday = new ToolStripMenuItemEx(GetSnoozeText(SnoozeOptions.LaterToday));
	private readonly ToolStripMenuItem menuItem_Context_Snooze_Tomorrow = new ToolStripMenuItem(GetSnoozeText(SnoozeOptions.Tomorrow));
	private readonly ToolStripMenuItem menuItem_Context_Snooze_LaterThisWeek = new ToolStripMenuItem(GetSnoozeText(SnoozeOptions.LaterThisWeek));
	private readonly ToolStripMenuItem menuItem_Context_Snooze_ThisWeekend = new ToolStripMenuItem(GetSnoozeText(SnoozeOptions.ThisWeekend));
	private readonly ToolStripMenuItem menuItem_Context_Snooze_NextWeek = new ToolStripMenuItem(GetSnoozeText(SnoozeOptions.NextWeek));
	private readonly ToolStripMenuItemEx menuItem_Context_Snooze_PickDateAndTime = new ToolStripMenuItemEx(MailClient.Resources.UI.Reminders.SnoozeButtonPickDateAndTime);
	private readonly ToolStripMenuItem menuItem_Context_Snooze_Unsnooze = new ToolStripMenuItem(MailClient.Resources.UI.Reminders.SnoozeButtonUnsnooze);

	private readonly ToolStripMenuItemEx menuItem_Context_WatchForReply = new ToolStripMenuItemEx(MailClient.Resources.UI.Notifications.WatchForReply);
	private readonly ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied = new ToolStripMenuItemEx(MailClient.Resources.UI.Notifications.WatchForReply);
	/// <summary>
	/// This option and the fixed-time options built in the constructor carry a
	/// MailNotificationNotifyWhenNotRepliedOptions value in Tag. The pick-date item below has none.
	/// </summary>
	private readonly ToolStripMenuItemEx menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday = new ToolStripMenuItemEx(GetSnoozeText(SnoozeOptions.LaterToday)) { Tag = MailNotificationNotifyWhenNotRepliedOptions.Today };
	private readonly ToolStripMenuItem menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime = new ToolStripMenuItem(MailClient.Resources.UI.Reminders.SnoozeButtonPickDateAndTime);
	private readonly ToolStripMenuItemEx menuItem_Context_WatchForReply_StopWatching = new ToolStripMenuItemEx(MailClient.Resources.UI.Forms.WatchForReplyButtonStopWatchingForReply);

	private readonly ToolStripMenuItemEx menuItem_Context_SendLater = new ToolStripMenuItemEx("Send later");
	private readonly ToolStripMenuItemEx menuItem_Context_SendLater_SendNow = new ToolStripMenuItemEx("Send now");
	private readonly ToolStripMenuItemEx menuItem_Context_SendLater_ChangeDateTime = new ToolStripMenuItemEx(MailClient.Resources.UI.MassMail.DateAndTime);

	/// <summary>
	/// Two items with the same label, one for reply and one for reply-all, each told apart by its
	/// own DropDownOpening handler.
	/// </summary>
	private readonly ToolStripMenuItemEx menuItem_Context_Reply_ReplyWithQuickText = new ToolStripMenuItemEx(MailClient.Resources.UI.Controls_base.QuickText);
	private readonly ToolStripMenuItemEx menuItem_Context_ReplyAll_ReplyWithQuickText = new ToolStripMenuItemEx(MailClient.Resources.UI.Controls_base.QuickText);

	/// <summary>
	/// Raised after another mail was selected (or the selected one was replaced).
	/// </summary>
	public event EventHandler<EventArgs>? SelectedMessageChanged;

	/// <summary>
	/// Raised before the selection changes.
	/// </summary>
	public event EventHandler<EventArgs>? SelectedMessageChanging;

	/// <summary>
	/// Each menu is filled and wired before it is assigned to the list. BehaviourHandler is created
	/// last, with this control passed in.
	/// </summary>
	public controlMessages()
	{
		// Passing components registers the menu in the container, so Dispose(bool) disposes it.
		menuStripFilterContext = new ContextMenuStripEx(components);
		menuStripFilterContext.Items.AddRange(new ToolStripItem[]
		{
			menuItem_Filter_Flagged, menuItem_Filter_Unread, menuItem_Filter_WithAttachments, menuItem_Filter_Encrypted,
			menuItem_Filter_Signed, menuItem_Filter_TrackingPixel, menuItem_Filter_Invitations, menuItem_Filter_WithNote, menuItem_Filter_Tag,
		});
		menuStripFilterContext.Opening += menuStripFilterContext_Opening;
		menuItem_Filter_Flagged.Click += menuItem_Filter_Flagged_Click;
		menuItem_Filter_Unread.Click += menuItem_Filter_Unread_Click;
		menuItem_Filter_WithAttachments.Click += menuItem_Filter_WithAttachments_Click;
		menuItem_Filter_Encrypted.Click += menuItem_Filter_Encrypted_Click;
		menuItem_Filter_Signed.Click += menuItem_Filter_Signed_Click;
		menuItem_Filter_TrackingPixel.Click += menuItem_Filter_TrackingPixel_Click;
		menuItem_Filter_Invitations.Click += menuItem_Filter_Invitations_Click;
		menuItem_Filter_WithNote.Click += menuItem_Filter_WithNote_Click;
		menuItem_Filter_Tag.Click += menuItem_Filter_Tag_Click;
		// Besides Click, the tag item reports changes to its chosen category names through its own
		// event.
		menuItem_Filter_Tag.CategoryNamesChanged += menuItem_Filter_TagOption_CategoriesChanged;
		FilterContextMenuStrip = menuStripFilterContext;

		menuItem_Context_Snooze.DropDownItems.AddRange(new ToolStripItem[]
		{
			menuItem_Context_Snooze_LaterToday, menuItem_Context_Snooze_Tomorrow, menuItem_Context_Snooze_LaterThisWeek,
			menuItem_Context_Snooze_ThisWeekend, menuItem_Context_Snooze_NextWeek, new ToolStripSeparator(),
			menuItem_Context_Snooze_PickDateAndTime, new ToolStripSeparator(), menuItem_Context_Snooze_Unsnooze,
		});
		menuItem_Context_Snooze.DropDownOpening += menuItem_Context_Snooze_DropDownOpening;
		// These six options share one click handler. The pick-date item is left out because it has
		// its own handler, and the separators take no clicks.
		foreach (ToolStripItem option in new ToolStripItem[] { menuItem_Context_Snooze_LaterToday, menuItem_Context_Snooze_Tomorrow, menuItem_Context_Snooze_LaterThisWeek, menuItem_Context_Snooze_ThisWeekend, menuItem_Context_Snooze_NextWeek, menuItem_Context_Snooze_Unsnooze })
			option.Click += menuItem_Context_Snooze_Option_Click;
		menuItem_Context_Snooze_PickDateAndTime.Click += menuItem_Context_Snooze_PickDateAndTime_Click;

		menuItem_Context_WatchForReply_NotifyWhenNotReplied.DropDownItems.AddRange(new ToolStripItem[]
		{
			new ToolStripMenuItemEx("30 min") { Tag = MailNotificationNotifyWhenNotRepliedOptions.In30Minutes },
			new ToolStripMenuItemEx("1 h") { Tag = MailNotificationNotifyWhenNotRepliedOptions.In1Hour },
			new ToolStripMenuItemEx("3 h") { Tag = MailNotificationNotifyWhenNotRepliedOptions.In3Hours },
			menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday,
			new ToolStripMenuItemEx(GetSnoozeText(SnoozeOptions.Tomorrow)) { Tag = MailNotificationNotifyWhenNotRepliedOptions.Tomorrow },
			new ToolStripMenuItemEx(MailClient.Resources.UI.Forms.BackupFrequency3Days) { Tag = MailNotificationNotifyWhenNotRepliedOptions.In3Days },
			new ToolStripMenuItemEx(MailClient.Resources.UI.Forms.BackupFrequency1Week) { Tag = MailNotificationNotifyWhenNotRepliedOptions.InAWeek },
			menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime,
		});
		// This loop runs after the AddRange above, so all eight entries get the same handler: the
		// three fixed durations, later today, tomorrow, 3 days, a week and pick date-and-time.
		foreach (ToolStripItem option in menuItem_Context_WatchForReply_NotifyWhenNotReplied.DropDownItems)
			option.Click += menuItem_Context_WatchForNotRepliedSetTime;
		menuItem_Context_WatchForReply_NotifyWhenNotReplied.DropDownOpening += menuItem_Context_WatchForReply_NotifyWhenNotReplied_DropDownOpening;
		// Stop-watching sits in the outer drop-down, so the loop above does not reach it; it is
		// wired on its own below.
		menuItem_Context_WatchForReply.DropDownItems.AddRange(new ToolStripItem[]
		{
			menuItem_Context_WatchForReply_NotifyWhenNotReplied, new ToolStripSeparator(), menuItem_Context_WatchForReply_StopWatching,
		});
		menuItem_Context_WatchForReply_StopWatching.Click += menuItem_Context_WatchForReply_StopWatching_Click;

		menuItem_Context_SendLater.DropDownItems.AddRange(new ToolStripItem[] { menuItem_Context_SendLater_SendNow, menuItem_Context_SendLater_ChangeDateTime });
		menuItem_Context_SendLater_SendNow.Click += menuItem_Context_SendLater_SendNow_Click;
		menuItem_Context_SendLater_ChangeDateTime.Click += menuItem_Context_SendLater_ChangeDateTime_Click;

		// The drop-downs are filled with the quick texts when they open.
		menuItem_Context_Reply_ReplyWithQuickText.DropDownItems.Add(string.Empty);
		// A menu item with no children shows no drop-down and raises no DropDownOpening. These
		// empty placeholder entries give each quick-text item a drop-down so that its opening
		// handler runs.
		menuItem_Context_ReplyAll_ReplyWithQuickText.DropDownItems.Add(string.Empty);
		menuItem_Context_Reply_ReplyWithQuickText.DropDownOpening += ReplyWithQuickTextsOpening;
		menuItem_Context_ReplyAll_ReplyWithQuickText.DropDownOpening += ReplyAllWithQuickTextsOpening;

		menuStripContext = new ContextMenuStripEx(components);
		menuStripContext.Items.AddRange(new ToolStripItem[]
		{
			menuItem_Context_Reply_ReplyWithQuickText, menuItem_Context_ReplyAll_ReplyWithQuickText, new ToolStripSeparator(),
			menuItem_Context_Snooze, menuItem_Context_WatchForReply, menuItem_Context_SendLater,
		});
		// Rechecked on every opening: Send later is shown only if at least one actionable item has
		// CanChangeSendAfter. With no actionable items, Any returns false and the item is hidden.
		menuStripContext.Opening += (s, e) => menuItem_Context_SendLater.Visible = GetActionableItems(true).Any(m => m.CanChangeSendAfter);
		DataGrid.ContextMenuStrip = menuStripContext;

		avatarMenuItem.Click += AvatarMenuItem_Click;
		previewMenuItem.DropDownOpening += menuItemPreview_DropDownOpening;
		previewMenuItem.DropDownItemClicked += menuItemPreview_DropDownItemClicked;

		// Creates the behaviour object with this control, so it can reach the list's members
		// through messagesControl.
		BehaviourHandler = new MailItemBehaviour(this);
	}

	/// <summary>
	/// The container, and with it both menus, is disposed only when disposing is true. The base
	/// class is disposed in both cases.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
			components.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// The detail view bound to the list; it shows the selected mail.
	/// </summary>
	public override ControlMessageDetail.ControlMessageDetail? BoundMessageDetail
	{
		get => base.BoundMessageDetail;
		set
		{
			// The base class keeps the view. The field keeps the same view only if it is a
			// ControlMailDetail, and is null for any other kind of detail view.
			base.BoundMessageDetail = value;
			messageDetail = value as ControlMailDetail;
		}
	}

	/// <summary>
	/// The focused mail, or null.
	/// </summary>
	[Browsable(false)]
	public MailItem? CurrentMessage => CurrentItem.conversationItem;

	/// <summary>
	/// Opens the selected mails (from a context menu: the mails the menu was opened for).
	/// </summary>
	public void PerformOpenAction(bool context)
	{
		// From a context menu the active items are opened, otherwise the selection. Rows without a
		// conversation item are dropped: three selected rows, one of them without a mail, open two
		// mails.
		List<MailItem> mails = (context ? ActiveItems : SelectedItems).Select(i => i.conversationItem).Where(m => m != null).ToList();
		MailClient.UI.Mail.CommonOperations.OpenMultiple(mails, ParentForm, Folder, ViewModifiers);
	}

	/// <summary>
	/// Applies the setting of complete or short dates to the date columns.
	/// </summary>
	public void UpdateDateSettings()
	{
		// "g" is the .NET general date with short time. The other format string is passed to the
		// columns as it stands.
		string format = Program.Settings.ShowCompleteDate ? "g" : "[smart2]";
		foreach (DataGridColumn column in DataGrid.Columns)
		{
			// Only the received, sent and delivered columns are changed; every other column keeps
			// its format.
			if (column.Name == MailItemBehaviour.ReceivedColumnName || column.Name == MailItemBehaviour.SentColumnName || column.Name == MailItemBehaviour.DeliveredColumnName)
				column.DateTimeFormat = format;
		}
		// Changing a column's format does not repaint the grid by itself, so rows already drawn
		// would keep the old dates until the next redraw.
		DataGrid.Invalidate();
	}

	protected partial class MailItemBehaviour
	{
		/// <summary>
		/// A typed link back to the mail list, set from the same control that is passed to the base
		/// constructor.
		/// </summary>
		private readonly controlMessages messagesControl;

		public MailItemBehaviour(controlMessages parentControl)
			: base(parentControl)
		{
			messagesControl = parentControl;
		}
	}
}
