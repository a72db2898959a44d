using static MailClient.Reminders.Common;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using MailClient.Licensing.Restrictions;
using MailClient.Mail;
using MailClient.Mail.Classification;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Query;
using MailClient.Common.UI;
using MailActionType = MailClient.UI.Mail.CommonOperations.MailActionType;

namespace MailClient.UI.Forms;

/// <summary>
/// The state of the mail window and the handlers of its menus that the other parts wire up.
/// </summary>
partial class formMail
{
	/// <summary>The mail shown, when the window shows a single mail.</summary>
	private IMail? mail;

	/// <summary>The stored mail shown (null for a conversation or a mail that is not stored).</summary>
	private MailItem? storedMail;

	/// <summary>The conversation shown, when the window shows a conversation.</summary>
	private ConversationItem? conversation;

	/// <summary>The stored mail or conversation shown, for tagging.</summary>
	private StoredItem? messageItem;

	/// <summary>The view the mail was opened from, for moving to the previous or next item.</summary>
	private IViewProvider? viewProvider;

	private ViewModifiers viewModifiers;

	private SortField[] sortFields = [];

	/// <summary>The mails of the view the window was opened from (a single-mail window).</summary>
	private ICollectionView<MailItem>? mailItemsView;

	/// <summary>The conversations of the view the window was opened from (a conversation window).</summary>
	private ICollectionView<ConversationItem>? conversationItemsView;

	/// <summary>The open single-mail windows with their mail, so that opening a mail again brings its window up.</summary>
	private static List<Tuple<IMail, formMail>>? openedMailForms;

	/// <summary>The open conversation windows with their conversation.</summary>
	private static List<Tuple<ConversationItem, formMail>>? openedConversationForms;

	/// <summary>Puts the categories into the drop-down of the "Mark" button.</summary>
	private readonly MailClient.UI.Categories.MarkButtonCategoriesHelper markButtonCategoryMenu;

	/// <summary>Set once the window has loaded.</summary>
	private bool loaded;

	/// <summary>The mails the menu actions work on: the mail shown or the mails of the conversation.</summary>
	private IEnumerable<MailItem> ActiveItems => storedMail != null ? new[] { storedMail } : conversation != null ? getConversationMails() : Enumerable.Empty<MailItem>();

	private void ReplyWithQuickTextsOpening(object sender, EventArgs e)
	{
		ReplyWithQuickTextsOpeningWithAction(MailActionType.ReplyWithQuickText, sender);
	}

	private void ReplyAllWithQuickTextsOpening(object sender, EventArgs e)
	{
		ReplyWithQuickTextsOpeningWithAction(MailActionType.ReplyAllWithQuickText, sender);
	}

	/// <summary>
	/// Rebuilds the quick-text submenu on every opening, so that it lists the current quick texts;
	/// an empty list gets a disabled placeholder.
	/// </summary>
	private void ReplyWithQuickTextsOpeningWithAction(MailActionType action, object sender)
	{
		if (sender is not ToolStripMenuItemEx menuItem)
			return;

		menuItem.DropDownItems.Clear();
		menuItem.DropDownItems.AddRange(Program.Snippets.QuickTextMenuItems(quickText => PerformMailAction(action, quickText)));
		if (menuItem.DropDownItems.Count == 0)
			menuItem.DropDownItems.Add(new ToolStripMenuItemEx(MailClient.Resources.UI.Forms.NoQuickTextFound) { Enabled = false });
	}

	private void menuItem_ReplyAll_ReplyWithAI_Click(object sender, EventArgs e)
	{
		menuItem_ReplyWithAI(MailActionType.ReplyAllWithAI, sender, e);
	}

	/// <summary>
	/// Replies with a text written by the AI. The variant is the clicked item's Tag; "reply to
	/// contact" first asks for the contact.
	/// </summary>
	private void menuItem_ReplyWithAI(MailActionType action, object sender, EventArgs e)
	{
		if (Program.LicensingManager.IsFeatureRestricted(this, FeatureRestriction.RestrictedFeature.AI, false))
		{
			MailClient.Licensing.zaltaVikLicenseSource.ShowAIFeatureRestrictedDialog(this);
			return;
		}

		if (sender is not ToolStripMenuItemEx menuItem)
			return;

		string? contactInfo = null;
		if (menuItem.Tag is MailClient.Protocols.AI.ReplyWithAI variant && variant == MailClient.Protocols.AI.ReplyWithAI.ReplyToContact)
		{
			using var selectContact = new formSelectContact(formSelectContact.SelectContactType.ChooseContact, false);
			if (selectContact.ShowDialog(this) == DialogResult.OK && selectContact.SelectedContact is { } contact)
			{
				contactInfo = contact.Name?.DisplayName ?? string.Empty;
				if (contact.PrimaryEmail != null)
					contactInfo += $" ({contact.PrimaryEmail.Email})";
			}
		}

		PerformMailAction(action, menuItem.Tag, contactInfo);
	}

	private void stripButton_Delete_Click(object sender, EventArgs e)
	{
		// Shift deletes permanently; on macOS the extra modifier asks for the alternative delete.
		bool alternative = RuntimeInformation.IsOSPlatform(OSPlatform.OSX) && Control.ModifierKeys.HasDisjointModifier();
		delete(ModifierKeys.HasFlag(Keys.Shift), alternative ? false : null);
	}

	private void menuItem_Actions_Snooze_DropDownOpening(object sender, EventArgs e)
	{
		FillSnoozeItems(menuItem_Actions_Snooze_LaterToday, menuItem_Actions_Snooze_Tomorrow, menuItem_Actions_Snooze_LaterThisWeek,
			menuItem_Actions_Snooze_ThisWeekend, menuItem_Actions_Snooze_NextWeek, menuItem_Actions_Snooze_Separator2, menuItem_Actions_Snooze_Unsnooze);
	}

	private void stripButton_Snooze_DropDownOpening(object sender, System.ComponentModel.CancelEventArgs e)
	{
		FillSnoozeItems(menuItem_Snooze_LaterToday, menuItem_Snooze_Tomorrow, menuItem_Snooze_LaterThisWeek,
			menuItem_Snooze_ThisWeekend, menuItem_Snooze_NextWeek, menuItem_Snooze_SeparatorUnsnooze, menuItem_Snooze_Unsnooze);
	}

	/// <summary>
	/// Puts the snooze times into the option items (their Tag), hides the options that have no
	/// time today, and shows "unsnooze" only for mails that were snoozed.
	/// </summary>
	private void FillSnoozeItems(ToolStripItem laterToday, ToolStripItem tomorrow, ToolStripItem laterThisWeek,
		ToolStripItem thisWeekend, ToolStripItem nextWeek, ToolStripItem unsnoozeSeparator, ToolStripItem unsnooze)
	{
		SetSnoozeItem(laterToday, MailClient.Reminders.Common.SnoozeOptions.LaterToday, MailClient.Resources.UI.Reminders.SnoozeButtonLaterToday);
		SetSnoozeItem(tomorrow, MailClient.Reminders.Common.SnoozeOptions.Tomorrow, MailClient.Resources.UI.Reminders.SnoozeButtonTomorrow);
		SetSnoozeItem(laterThisWeek, MailClient.Reminders.Common.SnoozeOptions.LaterThisWeek, MailClient.Resources.UI.Reminders.SnoozeButtonLaterThisWeek);
		SetSnoozeItem(thisWeekend, MailClient.Reminders.Common.SnoozeOptions.ThisWeekend, MailClient.Resources.UI.Reminders.SnoozeButtonThisWeekend);
		SetSnoozeItem(nextWeek, MailClient.Reminders.Common.SnoozeOptions.NextWeek, MailClient.Resources.UI.Reminders.SnoozeButtonNextWeek);

		bool everSnoozed = ActiveItems.Any(m => m.EverSnoozed);
		unsnoozeSeparator.Visible = unsnooze.Visible = everSnoozed;
		// The unsnooze item carries no time.
		unsnooze.Tag = null;
	}

	private static void SetSnoozeItem(ToolStripItem item, MailClient.Reminders.Common.SnoozeOptions option, string text)
	{
		var time = MailClient.Reminders.Common.GetSnoozeTimeFromOption(option);
		item.Visible = time.HasValue;
		if (time.HasValue)
		{
			item.Text = text + " (" + MailClient.Utils.DateTimeUtils.ToDayAndTimeFormatString(time.Value) + ")";
			item.Tag = time.Value;
		}
	}

	/// <summary>
	/// The button itself snoozes until later today (or tomorrow when today is almost over); for a
	/// snoozed mail it unsnoozes.
	/// </summary>
	private void menuItem_Snooze_Click(object sender, EventArgs e)
	{
		DateTime? snoozeTo = null;
		if (!ActiveItems.Any(m => m.EverSnoozed))
		{
			snoozeTo = MailClient.Reminders.Common.GetSnoozeTimeFromOption(MailClient.Reminders.Common.SnoozeOptions.LaterToday)
				?? MailClient.Reminders.Common.GetSnoozeTimeFromOption(MailClient.Reminders.Common.SnoozeOptions.Tomorrow);
		}
		Snooze(snoozeTo);
	}

	private void stripButton_Snooze_Click(object sender, EventArgs e)
	{
		menuItem_Snooze_Click(sender, e);
	}

	/// <summary>
	/// The option items carry their time in Tag (set when the menu opens); "unsnooze" has none.
	/// </summary>
	private void menuItem_Snooze_Option_Click(object sender, EventArgs e)
	{
		Snooze((sender as ToolStripItem)?.Tag as DateTime?);
	}

	private void menuItem_Snooze_PickDateAndTime_Click(object sender, EventArgs e)
	{
		var initial = MailClient.Reminders.Common.GetSnoozeTimeFromOption(MailClient.Reminders.Common.SnoozeOptions.LaterToday)
			?? MailClient.Reminders.Common.GetSnoozeTimeFromOption(MailClient.Reminders.Common.SnoozeOptions.Tomorrow);
		using var dialog = new formDateTimeSelect(formDateTimeSelect.DateTimeSelectFormMode.Snooze);
		dialog.SelectedDate = initial.GetValueOrDefault(DateTime.Now.AddHours(1));
		if (dialog.ShowDialog(this) == DialogResult.OK)
			Snooze(dialog.SelectedDate);
	}

	/// <summary>
	/// Snoozes the mails until the given time, or unsnoozes them for null; the main windows show or
	/// hide their snoozed folder to match.
	/// </summary>
	private void Snooze(DateTime? snoozeUntil)
	{
		if (snoozeUntil != null && Program.LicensingManager.IsFeatureRestricted(this, FeatureRestriction.RestrictedFeature.Snooze, true))
			return;

		var mails = ActiveItems.ToList();
		if (mails.Count == 0)
			return;
		foreach (var item in mails)
			item.Snooze(snoozeUntil);

		foreach (var mainForm in UIUtils.FindMainForms())
		{
			if (snoozeUntil.HasValue)
				mainForm.ShowSpecialFolder(SpecialFolderType.Snoozed);
			else
				mainForm.HideSpecialFolderIfEmpty(SpecialFolderType.Snoozed);
		}

		// A snoozed mail leaves the inbox, so the window closes.
		if (snoozeUntil.HasValue)
			Close();
	}

	private void menuItem_Context_WatchForReply_DropDownOpening(object sender, EventArgs e)
	{
		var target = storedMail ?? getConversationMails().LastOrDefault(m => m.Flags.HasFlag(MailClient.Storage.Mail.MailFlags.ToBeFollowedUp));
		var notifyWhenReplied = target?.NotifyWhenReplied;
		var notifyWhenNotReplied = target?.NotifyWhenNotReplied;

		// DateTime.MinValue in NotifyWhenReplied means watching is on.
		menuItem_Context_WatchForReply_NotifyWhenReplied.Checked = notifyWhenReplied == DateTime.MinValue;
		menuItem_Context_WatchForReply_NotifyWhenNotReplied_NoNotification.Checked = notifyWhenNotReplied == null;
		menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting.Checked = notifyWhenNotReplied != null && notifyWhenNotReplied.Value != DateTime.MinValue;
		menuItem_Context_WatchForReply_Separator1.Visible =
			menuItem_Context_WatchForReply_StopWatching.Visible = notifyWhenReplied.HasValue || notifyWhenNotReplied.HasValue;

		bool hasTime = notifyWhenNotReplied.HasValue;
		menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting.Visible =
			menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting.Visible = hasTime;
		if (hasTime)
		{
			// DateTime.MinValue means the reminder was already given; other values are UTC times.
			menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting.Text = notifyWhenNotReplied!.Value == DateTime.MinValue
				? MailClient.Resources.UI.Forms.WatchForNotRepliedAlreadyNotified
				: MailClient.Utils.DateTimeUtils.ToDayAndTimeFormatString(notifyWhenNotReplied.Value.ToLocalTime());
		}
	}

	/// <summary>
	/// Turns "notify when replied" on or off for the mail (for a conversation, its newest mail
	/// that waits for a reply).
	/// </summary>
	private void menuItem_Context_WatchForReply_Click(object sender, EventArgs e)
	{
		var target = storedMail ?? getConversationMails().LastOrDefault(m => m.Flags.HasFlag(MailClient.Storage.Mail.MailFlags.ToBeFollowedUp));
		if (target == null)
			return;

		bool turnOn = target.NotifyWhenReplied != DateTime.MinValue;
		if (turnOn && Program.LicensingManager.IsFeatureRestricted(this, FeatureRestriction.RestrictedFeature.WatchForReply, true))
			return;

		target.NotifyWhenReplied = turnOn ? DateTime.MinValue : null;
		foreach (var mainForm in UIUtils.FindMainForms())
		{
			if (turnOn)
				mainForm.ShowSpecialFolder(SpecialFolderType.WatchingForReply);
			else
				mainForm.HideSpecialFolderIfEmpty(SpecialFolderType.WatchingForReply);
		}
	}

	/// <summary>
	/// Hides "later today" when its time would fall on another day.
	/// </summary>
	private void menuItem_Context_WatchForReply_NotifyWhenNotReplied_DropDownOpening(object sender, EventArgs e)
	{
		var laterToday = MailClient.Reminders.Common.GetNotifyTimeWhenNotRepliedFromOption(menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Tag);
		menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Visible =
			laterToday != DateTime.MinValue && laterToday.ToLocalTime().Date == DateTime.Now.Date;
	}

	/// <summary>
	/// Lists the classifications with the one of the mail(s) checked; mixed mails check none.
	/// </summary>
	private void menuItem_Actions_Classification_DropDownOpening(object sender, EventArgs e)
	{
		if (sender is not ToolStripMenuItem menuItem)
			return;

		menuItem.DropDownItems.ClearAndDispose();
		var mails = ActiveItems.ToList();
		if (mails.Count == 0)
			return;

		MailClassification? classification = mails[0].Classification;
		if (mails.Any(m => m.Classification != classification))
			classification = null;

		menuItem.DropDown.SuspendLayout();
		foreach (var available in Enum.GetValues(typeof(MailClassification)).Cast<MailClassification>()
			.Except(new[] { MailClassification.Unknown })
			.OrderBy(c => c.GetNaturalOrder()))
		{
			menuItem.DropDownItems.Add(new ToolStripMenuItemEx(available.GetDisplayName())
			{
				Tag = available,
				Checked = classification == available,
			});
		}
		menuItem.DropDown.ResumeLayout();
	}

	/// <summary>
	/// Reclassifies the mail(s); picking the current classification again does nothing unless Ctrl
	/// is held.
	/// </summary>
	private void menuItem_Action_Classification_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		if (e.ClickedItem is not ToolStripMenuItemEx { Tag: MailClassification target } clicked)
			return;

		var mails = ActiveItems.ToList();
		if (mails.Count == 0)
			return;

		bool ctrlPressed = Control.ModifierKeys.HasFlag(Keys.Control);
		bool shiftPressed = Control.ModifierKeys.HasFlag(Keys.Shift);
		if (clicked.Checked && !ctrlPressed)
			return;

		if (MailClient.UI.Mail.Classification.CommonOperations.CanReclassifyMessagesFromContextMenu(this, target))
			MailClient.UI.Mail.Classification.CommonOperations.ReclassifyMessages(this, null, mails, null, null, target, ctrlPressed, shiftPressed);
	}
}
