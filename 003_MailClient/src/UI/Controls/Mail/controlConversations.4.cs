/*
 * Handles drag-and-drop, context menus and filter menus for the conversation grid. Mail dragged
 * within FolderNew onto a grid grouped by Flag or Category is dropped onto a conversation row,
 * which copies that row's flag state or category names to the dropped mail. Category commands on
 * conversation rows are widened to every message in those conversations before the base class
 * applies them. The watch-for-reply and snooze menus are rebuilt each time they open from the
 * current selection and computed times, and their click handlers write the chosen time to the
 * selected mail. The filter menu items act as toggles, with at most one checked at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using MailClient.Common.UI.Controls;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Conversation;
using static MailClient.Storage.Application.Folder;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Filter;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Query;
using MailClient.Storage.Query;
using MailClient.Storage.Views;
using MailClient.Attachments;
using MailClient.Categories;
using MailClient.Mail;
using MailClient.Settings;
using MailClient.UI.Categories;
using MailClient.UI.Commands;
using MailClient.UI.DataObjects;
using MailClient.UI.Forms;
using static MailClient.QuickActions.QuickAction;
using MailClient.Utils;

namespace MailClient.UI.Controls.Mail 
{
    public partial class controlConversations : controlConversationsNonGenericParent, ICategoryGroupEditable, IControlWithPopup
    {
        /// <summary>
        /// Mail dragged from FolderNew may only be moved, and only while the grid is both sorted
        /// and grouped by Flag or Category, since only those groupings have a drop action in
        /// controlMessages_DragDrop. Mail from other folders keeps the effect the base class chose,
        /// and dropped files or file promises are copied.
        /// </summary>
        protected override void UpdateDragDropEffect(DragEventArgs e)
        {
            base.UpdateDragDropEffect(e);

            if (MailDataObject.IsMailDataObject(e.Data))
            {
                if (Equals(MailDataObject.GetSourceFolder(e.Data), FolderNew))
                {
                    if (DataGrid.SortColumnIndex >= 0 && DataGrid.UseGroups)
                    {
                        // Grouping by any other column has no drop action for mail from FolderNew,
                        // so the drop is refused.
                        if (DataGrid.SortColumn.Name == "Flag" ||
                            DataGrid.SortColumn.Name == "Category")
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                        }
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
            }
            else if (FileDataObject.IsFileDataObject(e.Data) || FileDataObject.IsFilePromise(e.Data))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Applies the target conversation's grouping value to the dropped mail, under the same
        /// FolderNew and grouping rules as UpdateDragDropEffect. Bit 8 of KeyState is the Ctrl key
        /// in WinForms drag events, so nothing happens if Ctrl is held. The drop point arrives in
        /// screen coordinates and is converted to grid coordinates to find the row under the
        /// cursor, and only a ConversationItem row is acted on.
        /// </summary>
        private void controlMessages_DragDrop(object sender, DragEventArgs e)
        {
            if (MailDataObject.IsMailDataObject(e.Data) && ((e.KeyState & 8) == 0) && Equals(MailDataObject.GetSourceFolder(e.Data), FolderNew) && DataGrid.UseGroups)
            {
                if (DataGrid.GetItem(DataGrid.PointToClient(new Point(e.X, e.Y)), true) is ConversationItem conversationItem)
                {
                    if (DataGrid.SortColumn.Name == "Flag")
                    {
                        // Each dropped MailItem is given the target conversation's IsFlagged
                        // value, so dropping into the flagged group flags the mail and dropping
                        // into the unflagged group clears the flag.
                        foreach (IMail eachMail in MailDataObject.GetMails(e.Data))
                        {
                            if (eachMail is MailItem mailItem)
                            {
                                mailItem.Flagged = conversationItem.IsFlagged;
                            }
                        }
                    }
                    else if (DataGrid.SortColumn.Name == "Category")
                    {
                        // Mail items are collected first so CommonOperations.SetCategories
                        // receives the whole batch in one call, with the conversation's category
                        // names.
                        var mailItems = new List<ICategorizableItem>();

                        foreach (MailItem eachMailItem in MailDataObject.GetMails(e.Data))
                        {
                            if (eachMailItem is MailItem mailItem)
                            {
                                mailItems.Add(mailItem);
                            }
                            else
                            {
                                eachMailItem.CategoryNames.UnionWith(conversationItem.CategoryNames);
                            }
                        }

                        // Skips the call when no MailItem was dropped.
                        if (mailItems.Count > 0)
                            CommonOperations.SetCategories(mailItems, conversationItem.CategoryNames);
                    }
                }
            }
        }

        private void menuItem_Context_CreateMeetingFromMessage_Click(object sender, EventArgs e)
        {
            CreateMeetingFromCurrentMessage(true);
        }

        private void menuItem_Context_CreateTaskFromMessage_Click(object sender, EventArgs e)
        {
            CreateTaskFromCurrentMessage(true);
        }

        private void messageDetail_CurrentMailChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Expands conversation items to all distinct messages sorted alongside ordinary mail items.
        /// </summary>
        private IEnumerable<ICategorizableItem> ExpandCategorizableItems(IEnumerable<ICategorizableItem> items)
        {
            // A set, so a message is kept once even if several input conversations or a plain
            // MailItem in the input refer to it.
            var distinctItems = new HashSet<ICategorizableItem>();

            // Conversations are grouped by folder so each folder runs one query for all of its
            // conversation ids rather than one query per conversation.
            foreach (var grouping in items.OfType<ConversationItem>().GroupBy(i => i.Folder))
            {
                // Each folder's matching messages are ordered by received date before they are
                // added to the set.
                foreach (var message in grouping.Key.CreateFilteredFolder(new ConversationIdQuery(grouping.Select(i => i.ConversationId).ToArray()), false).MailItems.OrderBy(new OrderModifier(ConversationSort.ReceivedDate)))
                    distinctItems.Add(message);
            }

            // Plain MailItems are merged in through Union, which also drops any that a
            // conversation already supplied. Items that are neither ConversationItem nor MailItem
            // are left out. Because the method is an iterator, the folder queries run only when
            // the caller starts enumerating.
            foreach (var item in distinctItems.Union(items.OfType<MailItem>()))
                yield return item;
        }

        /// <summary>
        /// Category commands on conversation rows are applied to every message in those
        /// conversations, not only to the row object.
        /// </summary>
        public override void GroupCategorize(IEnumerable<ICategorizableItem> items, params CategoryItem[] categories)
        {
            base.GroupCategorize(ExpandCategorizableItems(items), categories);
        }

        public override void GroupUncategorize(IEnumerable<ICategorizableItem> items, params CategoryItem[] categories)
        {
            base.GroupUncategorize(ExpandCategorizableItems(items), categories);
        }

        public override void GroupToggleCategory(IEnumerable<ICategorizableItem> items, CategoryItem category)
        {
            base.GroupToggleCategory(ExpandCategorizableItems(items), category);
        }

        /// <summary>
        /// Returns whether anything changed. Non-conversation items are handled by the base class.
        /// For a conversation, every message in it gets exactly the selected categories, but only
        /// when the conversation's current names differ from the selection.
        /// </summary>
        protected override bool UpdateCategories(ICategorizableItem categorizableItem, ICollection<string> selectedCategories)
        {
            if (!(categorizableItem is ConversationItem conversationItem))
                return base.UpdateCategories(categorizableItem, selectedCategories);

            // When the sets are already equal, no messages are loaded and the method returns
            // false.
            if (!categorizableItem.CategoryNames.SetEquals(selectedCategories))
            {
                MailItemCollection items = conversationItem.Folder.CreateFilteredFolder(new ConversationIdQuery(conversationItem.ConversationId), false).MailItems;
                items.SetItemsCategories(items.ToList(), selectedCategories);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets up the watch-for-reply submenu from the selected items. isWatching becomes true if
        /// any scanned item has NotifyWhenReplied set. notifyWhenNotRepliedTime holds the last
        /// non-null NotifyWhenNotReplied value seen.
        /// </summary>
        private void menuItem_Context_WatchForReply_DropDownOpening(object sender, EventArgs e)
        {
            bool isWatching = false;
            DateTime? notifyWhenNotRepliedTime = null;
            bool multipleWatching = false;

            // idx counts the scanned items and is used afterwards to tell whether more than one
            // item was scanned.
            int idx = 0;
            foreach (var eachSelectedMail in GetActionableItems(true, false, false, false,
                new ItemFlagsQuery(ItemFlags.IsWaitingReply), -1))
            {
                isWatching |= eachSelectedMail.NotifyWhenReplied != null;
                if (eachSelectedMail.NotifyWhenNotReplied != null)
                {
                    notifyWhenNotRepliedTime = eachSelectedMail.NotifyWhenNotReplied;
                }
                
                idx++;
                // Once a second item has been scanned and both flags are already set, later items
                // cannot change the menu state, so the scan stops early.
                if (idx > 1 && isWatching && notifyWhenNotRepliedTime != null)
                {
                    break;
                }

                if (idx == 1000)
                {
                    // Limit performance penalty
                    isWatching = false;
                    notifyWhenNotRepliedTime = null;
                }
            }

            // With more than one item, there is no single item whose not-replied time could be
            // shown, so the current-setting entry is hidden below.
            if (idx > 1)
            {
                multipleWatching = true;
            }

            // The current-setting entry only shows a time and is never clickable.
            menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting.Enabled = false;
            menuItem_Context_WatchForReply_NotifyWhenReplied.Checked = isWatching;
            menuItem_Context_WatchForReply_NotifyWhenNotReplied_NoNotification.Checked = notifyWhenNotRepliedTime == null;
            // A time equal to default(DateTime) is not shown as checked. When shown, it takes the
            // already-notified text instead of a date.
            menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting.Checked =
                notifyWhenNotRepliedTime != null && notifyWhenNotRepliedTime.Value != default(DateTime);
            // The separator and Stop Watching appear only when some form of watching is active.
            menuItem_Context_WatchForReply_Separator1.Visible = menuItem_Context_WatchForReply_StopWatching.Visible =
                isWatching || notifyWhenNotRepliedTime != null;

            if (notifyWhenNotRepliedTime != null && !multipleWatching)
            {
                menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting.Visible =
                    menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting.Visible = true;
                // A real time is converted to local time for display. For example, a stored UTC
                // time of 14:00 appears as 16:00 in a UTC+2 zone.
                menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting.Text =
                    notifyWhenNotRepliedTime.Value != default(DateTime) 
                        ? DateTimeUtils.DateTimeToString2(notifyWhenNotRepliedTime.Value.ToLocalTime(), true) 
                        : MailClient.Resources.UI.Forms.WatchForNotRepliedAlreadyNotified;
            }
            else
            {
                menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting.Visible =
                    menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting.Visible = false;
            }
        }

        private void menuItem_Context_WatchForReply_Click(object sender, EventArgs e)
        {
            // Passes the opposite of the current check state, so clicking a checked entry stops
            // watching and clicking an unchecked one starts it.
            WatchForReply(true, !menuItem_Context_WatchForReply_NotifyWhenReplied.Checked);
        }

        /// <summary>
        /// Sets or clears the reply-watch marker on the selected mail, one message per
        /// conversation. The licensing check applies only when turning watching on, so it can
        /// always be turned off.
        /// </summary>
        public void WatchForReply(bool fromContext, bool watchForReply)
        {
            if (watchForReply && Program.LicensingManager.IsFeatureRestricted(this, Licensing.Restrictions.FeatureRestriction.RestrictedFeature.WatchForReply))
            {
                return;
            }

            // Items are grouped by ConversationId and only the last of each group is changed. For
            // example, three selected messages from one conversation and one from another give two
            // updates.
            foreach (var eachMail in GetActionableItems(fromContext, false, false, false,
                new ItemFlagsQuery(ItemFlags.IsWaitingReply), -1)
                .GroupBy(g => g.DataObject.ConversationId).Select(g => g.Last()))
            {
                // DateTime.MinValue serves as the watching marker and null clears it.
                eachMail.NotifyWhenReplied = watchForReply ? DateTime.MinValue : null;
            }

            // The Waiting Reply special folder is shown in every main form when watching starts.
            // When watching stops, it is hidden only if it has become empty.
            foreach (var eachForm in UIUtils.FindMainForms())
            {
                if (watchForReply)
                {
                    eachForm.ShowSpecialFolder(SpecialFolderType.WaitingReply);
                }
                else
                {
                    eachForm.HideSpecialFolderIfEmpty(SpecialFolderType.WaitingReply);
                }
            }
        }

        /// <summary>
        /// Works out the time for the PickADateAndTime option. The later-today entry is shown only
        /// when that time has the same day-of-month as the current UTC date.
        /// </summary>
        private void menuItem_Context_WatchForReply_NotifyWhenNotReplied_DropDownOpening(object sender, EventArgs e)
        {
            object noNotificationSetting =
                Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.PickADateAndTime;
            DateTime notifyNotRepliedTime =
                Reminders.Common.GetNotifyTimeWhenNotRepliedFromOption(noNotificationSetting, default);

            menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Visible =
                notifyNotRepliedTime.Day == DateTime.UtcNow.Day;
        }

        /// <summary>
        /// Handles every not-replied time entry. The date picker entry opens a dialog and converts
        /// the chosen local time to UTC, then returns so the Tag path below does not also run.
        /// </summary>
        private void menuItem_Context_WatchForNotRepliedSetTime(object sender, EventArgs e)
        {
            DateTime? time = null;
            var clickedMenuItem = (ToolStripMenuItem)sender;
            if (clickedMenuItem == menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime)
            {
                using (var form = new formDateTimeSelect(formDateTimeSelect.DateTimeSelectFormMode.WatchForReplyNotifyWhenNotReplied))
                {
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        WatchForNotRepliedReply(true, form.SelectedDate.ToUniversalTime());
                    }
                }

                return;
            }

            // Other entries carry an option in Tag that is turned into a time. An entry with no
            // Tag leaves the time null, which clears the not-replied notification.
            if (clickedMenuItem?.Tag != null)
            {
                time = Reminders.Common.GetNotifyTimeWhenNotRepliedFromOption(clickedMenuItem.Tag, default);
            }

            WatchForNotRepliedReply(true, time);
        }

        /// <summary>
        /// Same flow as WatchForReply, but sets NotifyWhenNotReplied on the last message of each
        /// conversation. A null time clears it and skips the licensing check.
        /// </summary>
        public void WatchForNotRepliedReply(bool fromContext, DateTime? notificationTime)
        {
            if (notificationTime != null && Program.LicensingManager.IsFeatureRestricted(this, Licensing.Restrictions.FeatureRestriction.RestrictedFeature.WatchForReply))
            {
                return;
            }

            foreach (var eachMail in GetActionableItems(fromContext, false, false, false,
                new ItemFlagsQuery(ItemFlags.IsWaitingReply), -1)
                .GroupBy(g => g.DataObject.ConversationId).Select(g => g.Last()))
            {
                eachMail.NotifyWhenNotReplied = notificationTime;
            }

            foreach (var eachForm in UIUtils.FindMainForms())
            {
                if (notificationTime != null)
                {
                    eachForm.ShowSpecialFolder(SpecialFolderType.WaitingReply);
                }
                else
                {
                    eachForm.HideSpecialFolderIfEmpty(SpecialFolderType.WaitingReply);
                }
            }
        }

        private void menuItem_Context_WatchForReply_StopWatching_Click(object sender, EventArgs e)
        {
            StopWatchingForReply();
        }

        /// <summary>
        /// Clears notifications on selected items that have any reply notification, then hides the
        /// Waiting Reply folder in each main form if it is now empty.
        /// </summary>
        public void StopWatchingForReply()
        {
            // The matching items are copied to a list first, so the whole set is taken before any
            // ClearNotifications call runs.
            foreach (var eachMail in GetActionableItems(true, false, false, false,
                new HasReplyNotificationQuery(), -1).ToList())
            {
                eachMail.ClearNotifications();
            }

            foreach (var eachForm in UIUtils.FindMainForms())
            {
                eachForm.HideSpecialFolderIfEmpty(SpecialFolderType.WaitingReply);
            }
        }

        /// <summary>
        /// Rebuilds the snooze submenu each time it opens, so the times shown are current. Each
        /// entry's Tag stores the computed time that menuItem_Context_Snooze_Option_Click passes to
        /// Snooze.
        /// </summary>
        private void menuItem_Context_Snooze_DropDownOpening(object sender, EventArgs e)
        {
            var laterToday = Reminders.Common.GetSnoozeTimeFromOption(Reminders.Common.SnoozeOptions.LaterToday);
            // Later Today can have no time, and then its entry is hidden.
            if (!laterToday.HasValue)
            {
                menuItem_Context_Snooze_LaterToday.Visible = false;
            }
            else
            {
                menuItem_Context_Snooze_LaterToday.Visible = true;
                menuItem_Context_Snooze_LaterToday.Text = Reminders.Common.GetSnoozeText(Reminders.Common.SnoozeOptions.LaterToday) 
                                                          + $" ({DateTimeUtils.ToDayAndTimeFormatString(laterToday.Value)})";
                menuItem_Context_Snooze_LaterToday.Tag = laterToday.Value;
            }

            var tomorrow = Reminders.Common.GetSnoozeTimeFromOption(Reminders.Common.SnoozeOptions.Tomorrow);
            // Tomorrow is never hidden here. If it has no time, its text ends in empty parentheses
            // and its Tag is null.
            menuItem_Context_Snooze_Tomorrow.Text = Reminders.Common.GetSnoozeText(Reminders.Common.SnoozeOptions.Tomorrow) 
                                                    + $" ({tomorrow?.ToDayAndTimeFormatString()})";
            menuItem_Context_Snooze_Tomorrow.Tag = tomorrow;
            
            var laterThisWeek = Reminders.Common.GetSnoozeTimeFromOption(Reminders.Common.SnoozeOptions.LaterThisWeek);
            // Later This Week and This Weekend are hidden when no time is computed for them, the
            // same way as Later Today.
            if (!laterThisWeek.HasValue)
            {
                menuItem_Context_Snooze_LaterThisWeek.Visible = false;
            }
            else
            {
                menuItem_Context_Snooze_LaterThisWeek.Visible = true;
                menuItem_Context_Snooze_LaterThisWeek.Text = Reminders.Common.GetSnoozeText(Reminders.Common.SnoozeOptions.LaterThisWeek)
                                                             + $" ({DateTimeUtils.ToDayAndTimeFormatString(laterThisWeek.Value)})";
                menuItem_Context_Snooze_LaterThisWeek.Tag = laterThisWeek.Value;
            }
            
            var thisWeekend = Reminders.Common.GetSnoozeTimeFromOption(Reminders.Common.SnoozeOptions.ThisWeekend);
            if (!thisWeekend.HasValue)
            {
                menuItem_Context_Snooze_ThisWeekend.Visible = false;
            }
            else
            {
                menuItem_Context_Snooze_ThisWeekend.Visible = true;
                menuItem_Context_Snooze_ThisWeekend.Text = Reminders.Common.GetSnoozeText(Reminders.Common.SnoozeOptions.ThisWeekend) 
                                                           + $" ({DateTimeUtils.ToDayAndTimeFormatString(thisWeekend.Value)})";
                menuItem_Context_Snooze_ThisWeekend.Tag = thisWeekend.Value;
            }
            
            var nextWeek = Reminders.Common.GetSnoozeTimeFromOption(Reminders.Common.SnoozeOptions.NextWeek);
            // Next Week is handled like Tomorrow and stays visible even with no time.
            menuItem_Context_Snooze_NextWeek.Text = Reminders.Common.GetSnoozeText(Reminders.Common.SnoozeOptions.NextWeek) 
                                                    + $" ({nextWeek?.ToDayAndTimeFormatString()})";
            menuItem_Context_Snooze_NextWeek.Tag = nextWeek;
        }

        private void menuItem_Context_Snooze_Option_Click(object sender, EventArgs e)
        {
            // Snoozes until the time stored in the clicked entry's Tag by the dropdown handler. A
            // null Tag is passed on as null.
            Snooze((DateTime?)((ToolStripItem)sender)?.Tag);
        }

        private void menuItem_Context_Snooze_PickDateAndTime_Click(object sender, EventArgs e)
        {
            // The picker starts at the Later Today time, or at Tomorrow when Later Today has none.
            // If both are null, GetValueOrDefault gives DateTime.MinValue.
            var pickedDateTime =
                Reminders.Common.GetSnoozeTimeFromOption(
                    Reminders.Common.SnoozeOptions.LaterToday);
            if (pickedDateTime == null)
            {
                pickedDateTime =
                    Reminders.Common.GetSnoozeTimeFromOption(
                        Reminders.Common.SnoozeOptions.Tomorrow);
            }

            using (var formSnoozeDateTime =
                   new formDateTimeSelect(formDateTimeSelect.DateTimeSelectFormMode.Snooze))
            {
                formSnoozeDateTime.SelectedDate = pickedDateTime.GetValueOrDefault();
                if (formSnoozeDateTime.ShowDialog(this) == DialogResult.OK)
                {
                    // Snooze runs only when the dialog is confirmed with OK.
                    Snooze(formSnoozeDateTime.SelectedDate);
                }
            }
        }

        private void menuStripFilterContext_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The base handler builds the filter menu, using a factory that creates a conversation
            // view for the folder.
            OnMenuStripFilterContext_Opening(menuStripFilterContext, menuItem_Filter_Tag, (folder, ct) => folder.CreateConversationView(this, ct));
        }

        /// <summary>
        /// Each filter item toggles. Clicking the checked item removes the filter. Clicking any
        /// other item unchecks all filter items, checks this one and applies its query, labelled
        /// with the item's text.
        /// </summary>
        private void menuItem_Filter_Flagged_Click(object sender, EventArgs e)
        {
            if (menuItem_Filter_Flagged.Checked)
            {
                DismissFilter();
            }
            else
            {
                ResetFilterContextChecked();
                menuItem_Filter_Flagged.Checked = true;
                var query = new ItemFlagsQuery(ItemFlags.IsFlagged);

                ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
            }
        }

        /// <summary>
        /// Same toggle pattern, using the shared UnreadAndNotSnoozedQuery.Query instance instead of
        /// an ItemFlagsQuery.
        /// </summary>
        private void menuItem_Filter_Unread_Click(object sender, EventArgs e)
        {
            if (menuItem_Filter_Unread.Checked)
            {
                DismissFilter();
            }
            else
            {
                ResetFilterContextChecked();
                menuItem_Filter_Unread.Checked = true;
                var query = UnreadAndNotSnoozedQuery.Query;

                ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
            }
        }

        /// <summary>
        /// Same toggle pattern, filtering on the HasAttachment flag.
        /// </summary>
        private void menuItem_Filter_WithAttachments_Click(object sender, EventArgs e)
        {
            if (menuItem_Filter_WithAttachments.Checked)
            {
                DismissFilter();
            }
            else
            {
                ResetFilterContextChecked();
                menuItem_Filter_WithAttachments.Checked = true;
                var query = new ItemFlagsQuery(ItemFlags.HasAttachment);

                ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
            }
        }

        /// <summary>
        /// Same toggle pattern, filtering on the IsMessageEncrypted flag.
        /// </summary>
        private void menuItem_Filter_Encrypted_Click(object sender, EventArgs e)
        {
            if (menuItem_Filter_Encrypted.Checked)
            {
                DismissFilter();
            }
            else
            {
                ResetFilterContextChecked();
                menuItem_Filter_Encrypted.Checked = true;
                var query = new ItemFlagsQuery(ItemFlags.IsMessageEncrypted);

                ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
            }
        }
        
        /// <summary>
        /// Same toggle pattern, filtering on the IsMessageSigned flag.
        /// </summary>
        private void menuItem_Filter_Signed_Click(object sender, EventArgs e)
        {
            if (menuItem_Filter_Signed.Checked)
            {
                DismissFilter();
            }
            else 
            {
                ResetFilterContextChecked();
                menuItem_Filter_Signed.Checked = true;
                var query = new ItemFlagsQuery(ItemFlags.IsMessageSigned);

                ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
            }
        }

        /// <summary>
        /// Same toggle pattern, filtering on the ContainsInvitation flag.
        /// </summary>
        private void menuItem_Filter_Invitations_Click(object sender, EventArgs e)
        {
            if (menuItem_Filter_Invitations.Checked)
            {
                DismissFilter();
            }
            else
            {
                ResetFilterContextChecked();
                menuItem_Filter_Invitations.Checked = true;
                var query = new ItemFlagsQuery(ItemFlags.ContainsInvitation);

                ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
            }
        }
    }
}
