/*
 * Handles the to-do sidebar's grid and its context menu. A new grid row is built in two steps:
 * NeedItemToAdd asks CreateNewTaskItem for an unsaved TaskItem, and AddingNewItem then stores that
 * same object in the default task folder. The menu handlers filter ActiveItems down to mail or
 * event items and either change them directly or pass them to commands, folder collections and
 * shared operations. Snooze works in two phases: opening the drop-down works out each target time
 * and stores it in the item's Tag, and clicking an entry hands that Tag to Snooze.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;
using MailClient.UI.Controls.ControlSidebar;
using MailClient.UI.Commands;
using MailClient.UI.Forms;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls;
using MailClient.Settings;
using MailClient.Common.UI;
using MailClient.Attachments;
using MailClient.Schedule.Task;
using MailClient.Schedule.Recurrence;
using MailClient.Schedule;
using MailClient.Resources.UI;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.TimeZone;
using MailClient.Storage.Schedule.Data;
using MailClient.Utils;
using MailClient.Collections;
using MailClient.Licensing.Restrictions;
using MailClient.Storage.Schedule;
using MailClient.Storage.Application.Task;
using ReminderCommon = MailClient.Reminders.Common;

namespace MailClient.UI.Controls.RightSpine
{
    public partial class ControlSidebarBoxToDo : ControlSidebarBox
    {
        /// <summary>
        /// Builds an unsaved task whose start and due dates come from user settings. Both dates are
        /// midnight values, or DateTime's default when the setting gives none. For example, with
        /// the Tomorrow option on a Monday, the due date is Tuesday at 00:00.
        /// </summary>
        private TaskItem CreateNewTaskItem(string summary)
        {
            Folder defaultTaskFolder = UIUtils.GetDefaultFolderTask(); 

            DateTime starttime =
                (MailClient.Program.Settings.TasksAutofillStart) ?
                DateTime.Now.Date : default;

            DateTime duetime =
                MailClient.Program.Settings.AgendaDefaultTaskDueDateOption switch
                {
                    AgendaDefaultTaskDueDateOption.Tomorrow => DateTime.Now.Date.AddDays(1),
                    AgendaDefaultTaskDueDateOption.TwoDays => DateTime.Now.Date.AddDays(2),
                    AgendaDefaultTaskDueDateOption.None => default,
                    _ => default
                };

            // Marks both values as Unspecified so they are treated as floating wall-clock times,
            // which matches the TimeZoneConvert.Floating used to convert them to UTC in the
            // constructor call below.
            starttime = DateTime.SpecifyKind(starttime, DateTimeKind.Unspecified);
            duetime = DateTime.SpecifyKind(duetime, DateTimeKind.Unspecified);

            // The reminder advance comes from the default task folder's setting. When no default
            // folder exists, null is passed on.
            var defaultTaskReminderAdvance = MailClient.Abstractions.UI.Schedule.CommonOperations.CalculateReminderAdvance(defaultTaskFolder?.DefaultTaskReminderAdvance);

            // The reminder value computed above is passed in UTC, and DateTime.MaxValue is used
            // when no advance was computed.
            return new TaskItem((ITask) new TaskComposer(null, null, DateTime.UtcNow, starttime, starttime.ConvertTimeToUtc(TimeZoneConvert.Floating), TimeZoneConvert.Floating, duetime, duetime.ConvertTimeToUtc(TimeZoneConvert.Floating), TimeZoneConvert.Floating, DateTime.MaxValue, 0, ScheduleStatus.NeedsAction, summary, string.Empty, string.Empty, null, null, null, string.Empty, null, new ScheduleClass(StandardScheduleClass.Public), ScheduleTransparency.Opaque, new TimeSpan(-1L), defaultTaskReminderAdvance?.ToUniversalTime() ?? DateTime.MaxValue, DateTime.MinValue, DateTime.MinValue, TimeZoneInfo.Local, null, default));
        }

        /// <summary>
        /// Stores the item in the default task folder. If there is no such folder, the item is
        /// silently not stored.
        /// </summary>
        private static void AddItem(TaskItem item)
        {
            Folder defaultTaskFolder = UIUtils.GetDefaultFolderTask();
            defaultTaskFolder?.TaskItems.Add(item);
        }

        private void controlDataGrid_AddingNewItem(object sender, DataGridAddingNewItemEventArgs e)
        {
            // The cast relies on the grid's pending item being the TaskItem supplied by
            // controlDataGrid_NeedItemToAdd.
            AddItem((TaskItem) e.ItemToAdd);
            // Reports the same instance back as the added item, so the grid keeps the object that
            // now lives in the folder.
            e.AddedItem = e.ItemToAdd;
        }

        private void controlDataGrid_NeedItemToAdd(object sender, DataGridNeedItemToAddEventArgs e)
        {
            // In read-only mode e.Item is left unset, so the grid gets no new item to offer.
            if (ReadOnly) return;

            e.Item = CreateNewTaskItem(string.Empty);
        }
        
        public void menuItem_Context_CreateMeetingFromMessage_Click(object sender, EventArgs e)
        {
            if (controlDataGrid.FocusedItem is MailItem templateMail)
            {
                // Uses the calendar of the message's own account and falls back to the default
                // local account when the message has none.
                var defaultFolderCalendar = UIUtils.GetDefaultFolderCalendar(templateMail.GetMailAccount() ?? MailClient.Program.AccountManager.DefaultLocalAccount);

                // Without a default calendar the click does nothing.
                if (defaultFolderCalendar != null)
                {
                    formEvent.ShowEventForm(defaultFolderCalendar, templateMail);
                }
            }
        }

        public void menuItem_Context_CreateTaskFromMessage_Click(object sender, EventArgs e)
        {
            // Only acts when the focused grid item is a message. Other focused items are ignored.
            if (controlDataGrid.FocusedItem is MailItem templateMail)
            {
                var defaultFolderTask = UIUtils.GetDefaultFolderTask(templateMail.GetMailAccount() ?? MailClient.Program.AccountManager.DefaultLocalAccount);

                if (defaultFolderTask != null)
                {
                    MailClient.UI.Forms.formTask.ShowTaskForm(defaultFolderTask, templateMail);
                }
            }
        }

        private void menuItem_Context_Flag_Click(object sender, EventArgs e)
        {
            // Shows the wait cursor while the flag or unflag command runs, and restores the arrow
            // afterwards.
            Cursor.Current = Cursors.WaitCursor;

            List<MailItem> templist = ActiveItems.OfType<MailItem>().ToList();

            // The command toggles the whole selection as one unit. If any selected message is
            // flagged, all are unflagged, and they are flagged only when none is. For example,
            // three messages with one flagged all end up unflagged.
            if (templist.Any(m => m.Flagged))
            {
                new UnflagCommand(templist, false, true, MailClient.Program.LongOperationService).SetUndoIfPossibleAndExecute();
            }
            else
            {
                new FlagCommand(templist, false, true, MailClient.Program.LongOperationService).SetUndoIfPossibleAndExecute();
            }

            Cursor.Current = Cursors.Arrow;
        }

        private void menuItem_Context_MarkAsRead_Click(object sender, EventArgs e)
        {
            List<MailItem> templist = ActiveItems.OfType<MailItem>().ToList();

            // A single message is changed by setting its flag bit directly. Any other count,
            // including zero, goes through a long operation, and zero items simply produce no
            // groups.
            if (templist.Count() == 1)
            {
                templist.First().Flags |= MailFlags.SeenTagged;
            }
            else
            {
                MailClient.Program.LongOperationService.InitOperation(Controls_base.Read, delegate()
                {
                    // Groups the messages by folder so each folder's collection marks its own
                    // messages in one call.
                    templist.GroupBy(m => m.Folder).ToList().ForEach(delegate(IGrouping<Folder, MailItem> g)
                    {
                        g.Key.MailItems.MarkAsRead(g);
                    });
                });
            }
        }

        private void menuItem_Context_MarkAsUnread_Click(object sender, EventArgs e)
        {
            List<MailItem> templist = ActiveItems.OfType<MailItem>().ToList();

            if (templist.Count() == 1)
            {
                // Clears the seen bit and leaves the other flag bits untouched.
                templist.First().Flags &= ~MailFlags.SeenTagged;
            }
            else
            {
                MailClient.Program.LongOperationService.InitOperation(Controls_base.Read, delegate()
                {
                    templist.GroupBy(m => m.Folder).ToList().ForEach(delegate(IGrouping<Folder, MailItem> g)
                    {
                        g.Key.MailItems.MarkAsUnread(g);
                    });
                });
            }
        }

        private void menuItem_Context_EditNote_Click(object sender, EventArgs e)
        {
            var mailItems = ActiveItems.OfType<MailItem>();
            FormEditNote.Show(this, mailItems);
        }

        private void menuItem_Context_EventReminder_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Only menu entries whose Tag holds a TimeSpan set a reminder. Any other entry is
            // ignored.
            if (e.ClickedItem?.Tag is TimeSpan timeSpan)
            {
                try
                {
                    // Copies the event items into a list first, so the loop does not walk the live
                    // ActiveItems sequence while each item is changed.
                    foreach (EventItem eventItem in new List<EventItem>(ActiveItems.OfType<EventItem>()))
                    {
                        eventItem.ReminderAdvance = timeSpan;
                    }
                }
                catch (OperationException ex)
                {
                    // The first failure ends the loop and shows a warning. Items changed before it
                    // keep the new advance.
                    MailClient.Common.UI.MessageBox.Show(this, ex.Message, Controls_base.ItemSavingFailed,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void menuItem_Context_Snooze_DropDownOpening(object sender, EventArgs e)
        {
            // Stays empty, so every label starts directly with the snooze text.
            string tickString = string.Empty;

            // The times are worked out each time the menu opens, so the labels and Tags match the
            // current clock.
            var laterToday = ReminderCommon.GetSnoozeTimeFromOption(ReminderCommon.SnoozeOptions.SnoozeUntilLaterToday);

            // Later-today has no value in some cases, and the entry is then hidden rather than
            // shown with a meaningless time.
            if (!laterToday.HasValue)
            {
                menuItem_Context_Snooze_LaterToday.Visible = false;
            }
            else
            {
                menuItem_Context_Snooze_LaterToday.Visible = true;
                menuItem_Context_Snooze_LaterToday.Text = $"{tickString}{ReminderCommon.GetSnoozeText(ReminderCommon.SnoozeOptions.SnoozeUntilLaterToday)} ({DateTimeUtils.ToDayAndTimeFormatString(laterToday.Value)})";
                // The Tag holds the target time that menuItem_Context_Snooze_Option_Click reads
                // back.
                menuItem_Context_Snooze_LaterToday.Tag = laterToday.Value;
            }

            // The tomorrow entry is always shown. GetValueOrDefault turns a missing value into
            // DateTime's default instead of hiding the entry.
            var tomorrow = ReminderCommon.GetSnoozeTimeFromOption(ReminderCommon.SnoozeOptions.SnoozeUntilTomorrow).GetValueOrDefault();

            menuItem_Context_Snooze_Tomorrow.Text = $"{tickString}{ReminderCommon.GetSnoozeText(ReminderCommon.SnoozeOptions.SnoozeUntilTomorrow)} ({DateTimeUtils.ToDayAndTimeFormatString(tomorrow)})";
            menuItem_Context_Snooze_Tomorrow.Tag = tomorrow;

            var laterThisWeek = ReminderCommon.GetSnoozeTimeFromOption(ReminderCommon.SnoozeOptions.SnoozeUntilLaterThisWeek);

            if (!laterThisWeek.HasValue)
            {
                menuItem_Context_Snooze_LaterThisWeek.Visible = false;
            }
            else
            {
                menuItem_Context_Snooze_LaterThisWeek.Visible = true;
                menuItem_Context_Snooze_LaterThisWeek.Text = $"{tickString}{ReminderCommon.GetSnoozeText(ReminderCommon.SnoozeOptions.SnoozeUntilLaterThisWeek)} ({DateTimeUtils.ToDayAndTimeFormatString(laterThisWeek.Value)})";
                menuItem_Context_Snooze_LaterThisWeek.Tag = laterThisWeek.Value;
            }

            var thisWeekend = ReminderCommon.GetSnoozeTimeFromOption(ReminderCommon.SnoozeOptions.SnoozeUntilThisWeekend);

            if (!thisWeekend.HasValue)
            {
                menuItem_Context_Snooze_ThisWeekend.Visible = false;
            }
            else
            {
                menuItem_Context_Snooze_ThisWeekend.Visible = true;
                menuItem_Context_Snooze_ThisWeekend.Text = $"{tickString}{ReminderCommon.GetSnoozeText(ReminderCommon.SnoozeOptions.SnoozeUntilThisWeekend)} ({DateTimeUtils.ToDayAndTimeFormatString(thisWeekend.Value)})";
                menuItem_Context_Snooze_ThisWeekend.Tag = thisWeekend.Value;
            }

            // The next-week entry, like tomorrow, is always shown and falls back to DateTime's
            // default.
            var nextWeek = ReminderCommon.GetSnoozeTimeFromOption(ReminderCommon.SnoozeOptions.SnoozeUntilNextWeek).GetValueOrDefault();

            menuItem_Context_Snooze_NextWeek.Text = $"{tickString}{ReminderCommon.GetSnoozeText(ReminderCommon.SnoozeOptions.SnoozeUntilNextWeek)} ({DateTimeUtils.ToDayAndTimeFormatString(nextWeek)})";
            menuItem_Context_Snooze_NextWeek.Tag = nextWeek;

            menuItem_Context_Snooze_PickDateAndTime.Text = tickString + MailClient.Resources.UI.Reminders.SnoozeButtonPickDateAndTime;
        }

        private void menuItem_Context_Snooze_Option_Click(object sender, EventArgs e)
        {
            // A boxed DateTime in the Tag unboxes to DateTime?. A null Tag passes null, which
            // Snooze handles as the unsnooze path.
            Snooze((DateTime?)((ToolStripItem)sender)?.Tag);
        }

        private void menuItem_Context_Snooze_PickDateAndTime_Click(object sender, EventArgs e)
        {
            // Presets the dialog to later today, or to tomorrow when later today has no value.
            var snoozeUntil = ReminderCommon.GetSnoozeTimeFromOption(ReminderCommon.SnoozeOptions.SnoozeUntilLaterToday);

            if (!snoozeUntil.HasValue)
            {
                snoozeUntil = ReminderCommon.GetSnoozeTimeFromOption(ReminderCommon.SnoozeOptions.SnoozeUntilTomorrow);
            }

            using var dateTimeSelect = new formDateTimeSelect(formDateTimeSelect.DateTimeSelectFormMode.Snooze);

            dateTimeSelect.SelectedDate = snoozeUntil.GetValueOrDefault();

            if (dateTimeSelect.ShowDialog(this) == DialogResult.OK)
            {
                Snooze(dateTimeSelect.SelectedDate);
            }
        }

        public void Snooze(DateTime? snoozeUntil)
        {
            // The licensing check runs only when a time is being set. Passing null to clear a
            // snooze is never restricted.
            if (snoozeUntil.HasValue && MailClient.Program.LicensingManager.IsFeatureRestricted(this, FeatureRestriction.RestrictedFeature.Snooze, true))
            {
                return;
            }

            // Groups by folder and materializes the groups first, so each folder snoozes its own
            // messages in one call.
            foreach (var group in ActiveItems.OfType<MailItem>().GroupBy(m => m.Folder).ToList())
            {
                group.Key.MailItems.Snooze(group, snoozeUntil);
            }

            foreach (var form in UIUtils.FindMainForms(ItemType.MailItem))
            {
                // After clearing a snooze, the Snoozed special folder is hidden in every main mail
                // form if it is now empty. After setting one, it is shown.
                if (snoozeUntil == null)
                {
                    form.HideSpecialFolderIfEmpty(SpecialFolderType.Snoozed);
                }
                else
                {
                    form.ShowSpecialFolder(SpecialFolderType.Snoozed);
                }
            }
        }

        private void menuItem_Context_MoveToJunk_MoveToJunk_Click(object sender, EventArgs e)
        {
            MoveToJunk(true, MoveToSpamCommand.MoveToSpamType.Standard);
        }

        private void menuItem_Context_MoveToJunk_MoveAndBlacklistEmail_Click(object sender, EventArgs e)
        {
            MoveToJunk(true, MoveToSpamCommand.MoveToSpamType.BlackListEmail);
        }

        private void menuItem_Context_MoveToJunk_MoveAndBlacklistDomain_Click(object sender, EventArgs e)
        {
            MoveToJunk(true, MoveToSpamCommand.MoveToSpamType.BlackListDomain);
        }

        /// <summary>
        /// Collects the mail items in the selection and hands them, with the chosen junk type, to
        /// the shared spam operation.
        /// </summary>
        private void MoveToJunk(bool fromContextMenu, MoveToSpamCommand.MoveToSpamType type)
        {
            List<MailItem> templist = ActiveItems.OfType<MailItem>().ToList();

            // An empty selection returns before the shared operation is called.
            if (templist == null || templist.Count == 0)
                return;

            MailClient.UI.Mail.CommonOperations.MoveToSpam(templist, type);
        }

        public void menuItem_Context_MoveToArchive_Click(object sender, EventArgs e)
        {
            List<MailItem> templist = new List<MailItem>();

            foreach (MailItem mailItem in ActiveItems.OfType<MailItem>())
            {
                // Only messages that carry the "\\Inbox" category name, or whose folder reports
                // itself archivable, are archived. Others in the selection are skipped.
                if (mailItem.CategoryNames.Contains("\\Inbox") || mailItem.Folder.IsArchivableFolder())
                {
                    templist.Add(mailItem);
                }
            }

            // Stops when no selected message qualifies.
            if (templist.Count == 0)
                return;

            MailClient.UI.Mail.CommonOperations.MoveToArchive(templist);
        }

        private void ServerSettings_Imported()
        {
            // This handler can be raised off the UI thread. It re-invokes itself on the control's
            // thread and returns, so the grid setting is applied only once, on that thread.
            if (InvokeRequired)
            {
                this.SafeInvoke(ServerSettings_Imported);
                return;
            }

            // Reapplies the grouping setting after server settings are imported.
            controlDataGrid.UseGroups = MailClient.Program.Settings.ToDoUseGroups;
        }
    }
}
