/*
 * Handles the message list's context-menu and drop-down events: watching for replies, snoozing,
 * delayed sending, quick filters, column and preview options, and replies built from quick texts.
 * Most action handlers read the current selection through GetSelectedMessagesList(true), stop when
 * it returns null, change each message, and then update the mail main forms. Snooze items get
 * their computed DateTime in Tag when the snooze drop-down opens, and the shared click handler
 * reads it back, so the opening handler must run before a click. The filter handlers toggle:
 * clicking a checked item dismisses the filter, and any other click clears all checks and applies
 * one new Filter.
 */
using SnoozeOptions = MailClient.Reminders.Common.SnoozeOptions;
using MailNotificationNotifyWhenNotRepliedOptions = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions;
using MailClient.Accounts;
using MailClient.Common;
using MailClient.Common.UI.Controls;
using MailClient.HtmlOperations;
using MailClient.Licensing;
using MailClient.Licensing.Restrictions;
using MailClient.Mail;
using static MailClient.Reminders.Common;
using MailClient.Resources.Categories;
using MailClient.Resources.UI.Controls;
using MailClient.Settings;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Data;
using MailClient.Storage.Filter;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Mail.Query;
using MailClient.Storage.Query;
using MailClient.Storage.Task;
using MailClient.Storage.Views;
using MailClient.UI.Controls.Calendar;
using MailClient.UI.Controls.ToolStripMenuItems;
using MailClient.UI.Forms;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Classification;
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace MailClient.UI.Controls.Mail;

using CommonOperations = UI.Mail.CommonOperations;

public partial class controlMessages : controlMessagesNonGenericParent, IControlWithPopup
{

    #region Watch for replies

    /// <summary>
    /// Shows the "later today" item only when the one-day notify time has the same day-of-month as
    /// the current UTC time. Only the Day property is compared, not the month or year.
    /// </summary>
    private void menuItem_Context_WatchForReply_NotifyWhenNotReplied_DropDownOpening(object sender,
        EventArgs e)
    {
        var soonOption = (MailNotificationNotifyWhenNotRepliedOptions)MailNotificationNotifyWhenNotRepliedOptions.OneDay;

        var soonTime = MailClient.Reminders.Common.GetNotifyTimeWhenNotRepliedFromOption(soonOption, default);
        menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Visible =
            soonTime.Day == DateTime.UtcNow.Day;
    }

    /// <summary>
    /// Shared click handler for the notify-when-not-replied items. The pick-date item opens a
    /// dialog and converts the chosen local time to UTC. Cancelling the dialog changes nothing, and
    /// the early return keeps the Tag path below from running for that item.
    /// </summary>
    private void menuItem_Context_WatchForNotRepliedSetTime(object sender, EventArgs e)
    {
        DateTime? notificationTime = null;
        var menu = (ToolStripMenuItem)sender;
        if (menu == menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime)
        {
            using var dlg = new formDateTimeSelect(formDateTimeSelect.DateTimeSelectFormMode.WatchForReplyNotifyWhenNotReplied);
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                var date = dlg.SelectedDate;
                WatchForNotRepliedReply(date.ToUniversalTime());
            }
            return;
        }
        // Any other item turns its Tag option into a time. An item with no Tag leaves
        // notificationTime null, so the call below clears NotifyWhenNotReplied and may hide the
        // special folder.
        if (menu?.Tag != null)
        {
            var tag = menu.Tag;
            notificationTime = MailClient.Reminders.Common.GetNotifyTimeWhenNotRepliedFromOption(tag, default);
        }

        WatchForNotRepliedReply(notificationTime);
    }

    /// <summary>
    /// Only setting a time is checked against the licence restriction. Passing null to clear the
    /// watch always goes through, so a restricted user can still turn watching off.
    /// </summary>
    public void WatchForNotRepliedReply(DateTime? notificationTime)
    {
        if (notificationTime.HasValue &&
            Program.LicensingManager.IsFeatureRestricted(this, FeatureRestriction.RestrictedFeature.WatchForReply, true))
        {
            return;
        }

        var messages = GetSelectedMessagesList(true);
        if (messages == null)
        {
            return;
        }

        // Only selected messages whose Flags include FirstUnreadItem are updated. Other selected
        // messages keep their current NotifyWhenNotReplied value.
        foreach (var message in messages.Where(i => i.Flags.HasFlag(MailFlags.FirstUnreadItem)))
        {
            message.NotifyWhenNotReplied = notificationTime;
        }

        // Every mail main form is updated. A set time shows the WatchForReply special folder, and
        // a cleared time hides it only when it has become empty.
        foreach (var mainForm in UIUtils.FindMainForms(Storage.Application.ItemType.Mail))
        {
            if (notificationTime.HasValue)
            {
                mainForm.ShowSpecialFolder(SpecialFolderType.WatchForReply);
            }
            else
            {
                mainForm.HideSpecialFolderIfEmpty(SpecialFolderType.WatchForReply);
            }
        }
    }

    private void menuItem_Context_WatchForReply_StopWatching_Click(object sender, EventArgs e)
    {
        StopWatchingForReply();
    }

    /// <summary>
    /// Unlike WatchForNotRepliedReply, this calls ClearNotifications on every selected message
    /// without checking flags. It then asks each mail main form to hide the WatchForReply folder if
    /// that folder is now empty.
    /// </summary>
    public void StopWatchingForReply()
    {
        var messages = GetSelectedMessagesList(true);
        if (messages == null)
        {
            return;
        }

        foreach (var message in messages)
        {
            message.ClearNotifications();
        }

        foreach (var mainForm in UIUtils.FindMainForms(Storage.Application.ItemType.Mail))
        {
            mainForm.HideSpecialFolderIfEmpty(SpecialFolderType.WatchForReply);
        }
    }

    #endregion

    #region Snooze

    /// <summary>
    /// The snooze times depend on the current time, so they are recomputed each time the menu
    /// opens. Each label gets the option text plus the formatted time, and Tag gets the DateTime
    /// that menuItem_Context_Snooze_Option_Click reads.
    /// </summary>
    private void menuItem_Context_Snooze_DropDownOpening(object sender, EventArgs e)
    {
        var laterTodayDateTime = MailClient.Reminders.Common.GetSnoozeTimeFromOption(SnoozeOptions.LaterToday);
        // LaterToday, LaterThisWeek and ThisWeekend can yield no time. Their items are then
        // hidden, and the stale Tag from an earlier opening stays in place but cannot be clicked.
        if (!laterTodayDateTime.HasValue)
        {
            menuItem_Context_Snooze_LaterToday.Visible = false;
        }
        else
        {
            menuItem_Context_Snooze_LaterToday.Visible = true;
            menuItem_Context_Snooze_LaterToday.Text =
                $"{MailClient.Reminders.Common.GetSnoozeText(SnoozeOptions.LaterToday)} ({laterTodayDateTime.Value.ToDayAndTimeFormatString()})";
            menuItem_Context_Snooze_LaterToday.Tag = laterTodayDateTime.Value;
        }

        // Tomorrow and NextWeek are always shown. GetValueOrDefault would turn a null result into
        // DateTime's default value instead of hiding the item.
        var tomorrowDateTime = MailClient.Reminders.Common.GetSnoozeTimeFromOption(SnoozeOptions.Tomorrow).GetValueOrDefault();
        menuItem_Context_Snooze_Tomorrow.Text =
            $"{MailClient.Reminders.Common.GetSnoozeText(SnoozeOptions.Tomorrow)} ({tomorrowDateTime.ToDayAndTimeFormatString()})";
        menuItem_Context_Snooze_Tomorrow.Tag = tomorrowDateTime;

        var laterThisWeekDateTime = MailClient.Reminders.Common.GetSnoozeTimeFromOption(SnoozeOptions.LaterThisWeek);
        if (!laterThisWeekDateTime.HasValue)
        {
            menuItem_Context_Snooze_LaterThisWeek.Visible = false;
        }
        else
        {
            menuItem_Context_Snooze_LaterThisWeek.Visible = true;
            menuItem_Context_Snooze_LaterThisWeek.Text =
                $"{MailClient.Reminders.Common.GetSnoozeText(SnoozeOptions.LaterThisWeek)} ({laterThisWeekDateTime.Value.ToDayAndTimeFormatString()})";
            menuItem_Context_Snooze_LaterThisWeek.Tag = laterThisWeekDateTime.Value;
        }

        var thisWeekendDateTime = MailClient.Reminders.Common.GetSnoozeTimeFromOption(SnoozeOptions.ThisWeekend);
        if (!thisWeekendDateTime.HasValue)
        {
            menuItem_Context_Snooze_ThisWeekend.Visible = false;
        }
        else
        {
            menuItem_Context_Snooze_ThisWeekend.Visible = true;
            menuItem_Context_Snooze_ThisWeekend.Text =
                $"{MailClient.Reminders.Common.GetSnoozeText(SnoozeOptions.ThisWeekend)} ({thisWeekendDateTime.Value.ToDayAndTimeFormatString()})";
            menuItem_Context_Snooze_ThisWeekend.Tag = thisWeekendDateTime.Value;
        }

        var nextWeekDateTime = MailClient.Reminders.Common.GetSnoozeTimeFromOption(SnoozeOptions.NextWeek).GetValueOrDefault();
        menuItem_Context_Snooze_NextWeek.Text =
            $"{MailClient.Reminders.Common.GetSnoozeText(SnoozeOptions.NextWeek)} ({nextWeekDateTime.ToDayAndTimeFormatString()})";
        menuItem_Context_Snooze_NextWeek.Tag = nextWeekDateTime;
    }

    private void menuItem_Context_Snooze_Option_Click(object sender, EventArgs e)
    {
        // The Tag is cast straight to DateTime?, so a null Tag gives a null snooze time. A Tag of
        // any other type would throw InvalidCastException.
        Snooze((DateTime?)((ToolStripItem)sender)?.Tag);
    }

    /// <summary>
    /// Preselects the "later today" time in the dialog, or the "tomorrow" time when "later today"
    /// yields none. If the dialog is cancelled, nothing is snoozed.
    /// </summary>
    private void menuItem_Context_Snooze_PickDateAndTime_Click(object sender, EventArgs e)
    {
        var laterTodayDateTime = MailClient.Reminders.Common.GetSnoozeTimeFromOption(SnoozeOptions.LaterToday);
        if (!laterTodayDateTime.HasValue)
        {
            laterTodayDateTime = MailClient.Reminders.Common.GetSnoozeTimeFromOption(SnoozeOptions.Tomorrow);
        }

        using var dlg = new formDateTimeSelect(formDateTimeSelect.DateTimeSelectFormMode.Snooze);
        dlg.SelectedDate = laterTodayDateTime.GetValueOrDefault();

        if (dlg.ShowDialog(this) == DialogResult.OK)
            Snooze(dlg.SelectedDate);
    }

    #endregion

    #region Send later

    /// <summary>
    /// Sets the send time to now for each selected message whose CanChangeSendAfter allows it. It
    /// then starts sending once per distinct non-null account.
    /// </summary>
    private void menuItem_Context_SendLater_SendNow_Click(object sender, EventArgs e)
    {
        var messages = GetSelectedMessagesList(true);
        if (messages == null)
        {
            return;
        }

        foreach (var message in messages)
        {
            if (message.CanChangeSendAfter)
                BaseCommonOperations.ChangeSendDateTime(message, DateTime.UtcNow);
        }

        // Distinct prevents duplicate sends: three selected messages from two accounts give two
        // Send calls. An account is sent even when none of its selected messages could be changed.
        foreach (var account in messages.Select(i => i.Account).Where(a => a != null).Distinct())
        {
            Program.AccountManager.Send(account);
        }
    }

    /// <summary>
    /// The dialog is shown first, and the selection is read only after OK. The chosen local time is
    /// converted to UTC once, and messages whose send time cannot change are skipped without
    /// notice.
    /// </summary>
    private void menuItem_Context_SendLater_ChangeDateTime_Click(object sender, EventArgs e)
    {
        using var form = new formDateTimeSelect(formDateTimeSelect.DateTimeSelectFormMode.DelayedSend);
        if (form.ShowDialog(this) == DialogResult.OK)
        {
            var dateTime = form.SelectedDate.ToUniversalTime();
            var messages = GetSelectedMessagesList(true);
            if (messages == null)
            {
                return;
            }

            foreach (var message in messages)
            {
                if (message.CanChangeSendAfter)
                    BaseCommonOperations.ChangeSendDateTime(message, dateTime);
            }
        }
    }

    #endregion

    #region Filter

    /// <summary>
    /// Delegates to the shared opening logic and passes the tag item. The factory builds a mail
    /// view for the given folder with cancellation token ct, so the category list is not limited to
    /// this folder.
    /// </summary>
    private void menuStripFilterContext_Opening(object sender, CancelEventArgs e)
    {
        OnMenuStripFilterContext_Opening(menuStripFilterContext, menuItem_Filter_Tag,
                                         (folder, ct) =>
                                             // We want all existing categories, regardless of whether they are used in this folder, so use mail folder
                                             folder.CreateMailView(this, ct));
    }


    /// <summary>
    /// Each flag filter follows the same toggle. If the item is already checked, clicking it again
    /// dismisses the filter and returns. Otherwise ResetFilterContextChecked clears every other
    /// check first, so at most one filter item is checked, and the filter is named after the menu
    /// item's text.
    /// </summary>
    private void menuItem_Filter_Flagged_Click(object sender, EventArgs e)
    {
        if (menuItem_Filter_Flagged.Checked)
        {
            DismissFilter();
            return;
        }

        ResetFilterContextChecked();
        menuItem_Filter_Flagged.Checked = true;
        var query = new ItemFlagsQuery(ItemFlags.Flagged);
        ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
    }

    private void menuItem_Filter_Unread_Click(object sender, EventArgs e)
    {
        if (menuItem_Filter_Unread.Checked)
        {
            DismissFilter();
            return;
        }

        ResetFilterContextChecked();
        menuItem_Filter_Unread.Checked = true;
        // Unread uses a shared static query that combines unread with not snoozed, rather than a
        // single ItemFlagsQuery, so snoozed unread mail is left out.
        var query = UnreadAndNotSnoozedQuery.Query;
        ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
    }

    private void menuItem_Filter_WithAttachments_Click(object sender, EventArgs e)
    {
        if (menuItem_Filter_WithAttachments.Checked)
        {
            DismissFilter();
            return;
        }

        ResetFilterContextChecked();
        menuItem_Filter_WithAttachments.Checked = true;
        var query = new ItemFlagsQuery(ItemFlags.Attachment);
        ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
    }

    private void menuItem_Filter_Encrypted_Click(object sender, EventArgs e)
    {
        if (menuItem_Filter_Encrypted.Checked)
        {
            DismissFilter();
            return;
        }

        ResetFilterContextChecked();
        menuItem_Filter_Encrypted.Checked = true;
        var query = new ItemFlagsQuery(ItemFlags.Encrypted);
        ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
    }

    private void menuItem_Filter_Signed_Click(object sender, EventArgs e)
    {
        if (menuItem_Filter_Signed.Checked)
        {
            DismissFilter();
            return;
        }

        ResetFilterContextChecked();
        menuItem_Filter_Signed.Checked = true;
        var query = new ItemFlagsQuery(ItemFlags.Signed);
        ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
    }

    private void menuItem_Filter_TrackingPixel_Click(object sender, EventArgs e)
    {
        if (menuItem_Filter_TrackingPixel.Checked)
        {
            DismissFilter();
            return;
        }

        ResetFilterContextChecked();
        menuItem_Filter_TrackingPixel.Checked = true;
        var query = new ItemFlagsQuery(ItemFlags.TrackingPixel);
        ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
    }

    /// <summary>
    /// Forwards category changes on the tag filter item to the shared handler, which is where a tag
    /// filter is built from the chosen categories.
    /// </summary>
    private void menuItem_Filter_TagOption_CategoriesChanged(object sender, EventArgs e)
    {
        OnMenuItem_Filter_Tag_CategoriesChanged(menuItem_Filter_Tag, e);
    }


    private void menuItem_Filter_Invitations_Click(object sender, EventArgs e)
    {
        if (menuItem_Filter_Invitations.Checked)
        {
            DismissFilter();
            return;
        }

        ResetFilterContextChecked();
        menuItem_Filter_Invitations.Checked = true;
        var query = new ItemFlagsQuery(ItemFlags.Invitation);
        ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
    }

    /// <summary>
    /// Clicking the tag item itself only turns an active tag filter off, closing the filter menu
    /// first. When the item is unchecked, a click does nothing here.
    /// </summary>
    private void menuItem_Filter_Tag_Click(object sender, EventArgs e)
    {
        if (menuItem_Filter_Tag.Checked)
        {
            menuStripFilterContext?.Close();
            DismissFilter();
        }
    }

    private void menuItem_Filter_WithNote_Click(object sender, EventArgs e)
    {
        if (menuItem_Filter_WithNote.Checked)
        {
            DismissFilter();
            return;
        }

        ResetFilterContextChecked();
        menuItem_Filter_WithNote.Checked = true;
        var query = new ItemFlagsQuery(ItemFlags.Note);
        ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
    }

    #endregion

    #region DropDown

    /// <summary>
    /// Flips the avatar item's check and passes the negation of the new state to
    /// ChangeAvatarVisibility. If behaviourHandler is not a MailItemBehaviour, the as-cast passes
    /// null.
    /// </summary>
    private void AvatarMenuItem_Click(object sender, EventArgs e)
    {
        avatarMenuItem.Checked = !avatarMenuItem.Checked;
        AvatarUtils.ChangeAvatarVisibility<MailItem, MailItem>(this, !avatarMenuItem.Checked,
                                                               this.behaviourHandler as MailItemBehaviour);
    }

    /// <summary>
    /// Checks only the item whose int Tag equals the current PreviewMaxNumberOfLines. Items with
    /// non-int tags, or a handler that is not a MailItemBehaviour, leave every item unchecked.
    /// </summary>
    private void menuItemPreview_DropDownOpening(object sender, EventArgs e)
    {
        foreach (ToolStripMenuItem item in ((ToolStripMenuItem)sender)?.DropDownItems)
        {
            switch (item.Tag)
            {
                case int i when (behaviourHandler as MailItemBehaviour)?.PreviewMaxNumberOfLines == i:
                    item.Checked = true;
                    break;
                default:
                    item.Checked = false;
                    break;
            }
        }
    }

    /// <summary>
    /// The base opening logic runs first. Classification is offered only for a Folder that is not
    /// shared with the user, and only while classification tabs are enabled. Any other Folder
    /// object counts as false.
    /// </summary>
    protected override void menuColumns_Opening(object sender, CancelEventArgs e)
    {
        base.menuColumns_Opening(sender, e);
        bool useClassification;
        if (Folder is Folder folder)
            useClassification = !folder.Flags.HasFlag(FolderFlags.SharedWithMeFolder) &&
                                UI.Mail.Classification.CommonOperations.TabsEnabled;
        else
            useClassification = false;

        // The separator shows when either group below it is visible. The avatar and preview items
        // apply only in multi-line layout.
        previewSeparator.Visible = DataGrid.MultiLine || useClassification;
        classificationsMenuItem.Visible = useClassification;
        avatarMenuItem.Visible = previewMenuItem.Visible = DataGrid.MultiLine;

        // Check column if exists
        if (DataGrid.MultiLine)
        {
            // The avatar item is checked only when the multi-line column setup has an "Avatar"
            // column and the behaviour's ShowAvatar is true.
            var column = ColumnConfigMultiline.Columns.Where(c => c.Name == "Avatar").FirstOrDefault();

            if (this.behaviourHandler is MailItemBehaviour itemBehaviourAvatar)
            {
                avatarMenuItem.Checked = (column != null && itemBehaviourAvatar.ShowAvatar);
            }
        }
    }


    /// <summary>
    /// Only int tags carry a preview line count, which is written to the MailItemBehaviour. Clicks
    /// on items with any other tag are ignored.
    /// </summary>
    private void menuItemPreview_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
        switch (e.ClickedItem?.Tag)
        {
            case int previewNumberOfLines:
                if (this.behaviourHandler is MailItemBehaviour behaviourHandler)
                {
                    behaviourHandler.PreviewMaxNumberOfLines = previewNumberOfLines;
                }

                break;
        }
    }

    #endregion

    #region Quick Replies

    private void ReplyWithQuickTextsOpening(object sender, EventArgs e)
    {
        ReplyWithQuickTextsOpeningWithAction(CommonOperations.MailActionType.ReplyWithQuickText, sender);
    }

    private void ReplyAllWithQuickTextsOpening(object sender, EventArgs e)
    {
        ReplyWithQuickTextsOpeningWithAction(CommonOperations.MailActionType.ReplyAllWithQuickText, sender);
    }

    /// <summary>
    /// Rebuilds the quick-text submenu each time it opens, so it matches the current snippets. Each
    /// item's callback captures action, so the same list serves both reply and reply-all. When no
    /// items are produced, a disabled placeholder item keeps the submenu from opening empty.
    /// </summary>
    private void ReplyWithQuickTextsOpeningWithAction(CommonOperations.MailActionType action, object sender)
    {
        if (sender is not ToolStripMenuItemEx replyMenuItem)
        {
            return;
        }

        replyMenuItem.DropDownItems.Clear();
        var childItems = replyMenuItem.DropDownItems;

        var items = Program.Snippets.QuickTextMenuItems(quickText => { ReplyWithQuickText(action, quickText); });

        childItems.AddRange(items);
        if (replyMenuItem.DropDownItems.Count == 0)
        {
            var item = new ToolStripMenuItemEx(MailClient.Resources.UI.Forms.NoQuickTextFound);
            item.Enabled = false;
            replyMenuItem.DropDownItems.Add(item);
        }
    }

    /// <summary>
    /// Runs the reply action with the selected snippet passed as its last argument, so the reply is
    /// built from that quick text.
    /// </summary>
    private void ReplyWithQuickText(CommonOperations.MailActionType action, Snippet quickText)
    {
        this.PerformMailAction(true, action, null, null, true, quickText);
    }


    #endregion
}
