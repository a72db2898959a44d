/*
 * Part of a task editing form. It checks the form's inputs and writes them either into an existing
 * TaskItem or into a newly composed one, optionally placing it in the folder chosen on the
 * toolbar. Date-only pickers are mapped to Start and Due values, with Due held as the day after
 * the picked date. While saving to a folder, folder callbacks are detached and reattached in the
 * finally block. Folder remove and refresh events mark the open item as deleted or modified, drag
 * and drop is routed to the attachment control, and culture or locale changes refresh the reminder
 * time format.
 */
#nullable enable

using MailClient.Accounts;
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.DateTimePicker;
using MailClient.HtmlConversion;
using MailClient.HtmlOperations;
using MailClient.Mail;
using MailClient.Protocols.CalDav;
using MailClient.Resources.UI;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Recurrence;
using MailClient.Schedule.Task;
using MailClient.Schedule.TimeZone;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Schedule;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Schedule;
using MailClient.Storage.Schedule.Data;
using MailClient.UI.Controls;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.Forms;
using MailClient.UI.Schedule;
using MailClient.Utils;
using MailClient.VObject;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MailClient.UI.Forms
{
    public partial class formTask : BorderlessBaseFormWithToolbar
    {
        /// <summary>
        /// Any early return or caught OperationException skips ItemSaved and onSuccess. When task
        /// is null a new TaskItem is built and assigned back through the ref parameter, so
        /// onSuccess receives either the updated or the new item.
        /// </summary>
        private void SaveDataToTaskWithDescription(string innerHtmlText, string innerDocumentHtml, Action<TaskItem?> onSuccess, bool saveToFolder, ref TaskItem? task)
        {
            try
            {
                // If converting to plain text changes nothing (for example "Buy milk"), the inner
                // text is stored as it is; otherwise the full document HTML is kept.
                string plainText = MailClient.HtmlConversion.HtmlConversion.MakePlainTextFromHtml(innerHtmlText);
                string innerDescriptionText = innerHtmlText == plainText ? innerHtmlText : innerDocumentHtml;
                // Without HTML support only the escaped plain text is stored, so any markup is
                // dropped.
                if (!SupportsHtml)
                {
                    innerDescriptionText = MailClient.HtmlConversion.HtmlConversion.HtmlEscape(plainText);
                }

                if (saveToFolder)
                {
                    // Detached before validation so that folder notifications raised by this save
                    // are not handled while it runs; the finally block reattaches them only when
                    // anythingChanged is also set.
                    DetachFolderCallbacks();
                }

                // Due is already exclusive: a picked due date of 5 Mar reads as 6 Mar 00:00, so a
                // start of 7 Mar is rejected below.
                DateTime start = Start;
                DateTime due = Due;

                if (start != default && due != default)
                {
                    if (start > due)
                    {
                        MailClient.Common.UI.MessageBox.Show(this, MailClient.Resources.UI_base.TheDueDateYouEnteredOccurs, Application.ProductName.EnsureNotNull(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // A recurring task needs a start date to anchor the rule.
                if (comboRecurrence.PreviewRule.Frequency != RecurrenceFrequency.None)
                {
                    if (start == default)
                    {
                        MailClient.Common.UI.MessageBox.Show(this, MailClient.Resources.UI.Forms.RecurringTaskMustHaveValidStartValue, Application.ProductName.EnsureNotNull(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                if (start != default && due == default)
                {
                    // A start without a due date is rejected only when UnsupportedFields carries
                    // this flag.
                    if (UnsupportedFields.HasFlag(MailClient.Schedule.Task.UnsupportedFields.DoNotValidateDueWithStartDate))
                    {
                        MailClient.Common.UI.MessageBox.Show(this, MailClient.Resources.UI.Forms.TaskWithStartDateRequiresDueDate, Application.ProductName.EnsureNotNull(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                if (saveToFolder)
                {
                    // With no folder selected, the default task folder is used; if none exists,
                    // the save stops without a message.
                    if (stripButtonTaskFolders_Folder.SelectedFolder == null)
                    {
                        stripButtonTaskFolders_Folder.SelectedFolder = UIUtils.GetDefaultFolderTask();

                        if (stripButtonTaskFolders_Folder.SelectedFolder == null)
                        {
                            return;
                        }
                    }

                    // A ghost folder cannot take the item. The selection is reset to the form's
                    // folder when it is physical, or to the default task folder, and the user has
                    // to save again.
                    if (stripButtonTaskFolders_Folder.SelectedFolder.IsGhost)
                    {
                        MailClient.Common.UI.MessageBox.Show(this, MailClient.Resources.UI_base.CannotSaveItemIntoSpecifiedFolder, MailClient.Resources.UI.Forms.FolderHasBeenDeleted, MessageBoxButtons.OK, MessageBoxIcon.Stop);

                        stripButtonTaskFolders_Folder.SelectedFolder = (folder != null && folder.IsPhysical) ? folder : UIUtils.GetDefaultFolderTask();

                        return;
                    }
                }

                // Recurrence fields are validated only when the recurrence combo reports a change.
                if (comboRecurrence.Changed && !comboRecurrence.CheckRecurrenceFields(true))
                {
                    return;
                }

                if (task != null)
                {
                    // Paired with EndUpdate after the attachments are saved.
                    task.BeginUpdate();
                }

                // Index 0 and any unlisted index map to Tentative.
                var userStatus = combo_General_Status.SelectedIndex switch
                {
                    1 => ScheduleStatus.InProgress,
                    2 => ScheduleStatus.Completed,
                    3 => ScheduleStatus.Cancelled,
                    4 => ScheduleStatus.NeedsAction,
                    _ => ScheduleStatus.Tentative,
                };
                // UserStatus is written back only when it differs from the stored value.
                bool changeUserStatus = task != null && userStatus != task.UserStatus;

                if (controlAttendeeTextBox.Text.Length > 0)
                {
                    // Attendee text that is still pending is converted before the attendee list is
                    // read below.
                    controlAttendeeTextBox.ConvertTextIntoAttendees();
                }

                if (task != null)
                {
                    // Occurrences and exceptions need a start even when the recurrence combo shows
                    // no rule.
                    if (task.Type == RecurringItemType.Occurrence || task.Type == RecurringItemType.Exception)
                    {
                        if (start == default)
                        {
                            MailClient.Common.UI.MessageBox.Show(this, MailClient.Resources.UI.Forms.RecurringTaskOccurrenceMustHaveValidStartValue, Application.ProductName.EnsureNotNull(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }

                    if (editRecurrence && comboRecurrence.Changed)
                    {
                        // The rule is written into the task's existing Recurrence object using the
                        // task's start time zone.
                        comboRecurrence.SaveRecurrenceRule(task.Recurrence!, task.StartTimeZone!);
                    }

                    if (startEndChanged)
                    {
                        // A RecurrenceRule item keeps its own Start and End; only its time zones
                        // are updated.
                        if (task.Type != RecurringItemType.RecurrenceRule)
                        {
                            task.Start = Start;
                            task.End = Due;
                        }

                        task.StartTimeZone = StartTimezone;
                        task.EndTimeZone = DueTimezone;
                    }

                    task.Summary = text_General_Subject.Text;
                    task.Description = innerDescriptionText;
                    task.Location = text_General_Location.Text;
                    task.Class = (check_Private.Checked) ? new ScheduleClass(StandardScheduleClass.Private) : new ScheduleClass(StandardScheduleClass.Public);

                    // Categories are replaced wholesale, and null entries from the combo are
                    // skipped.
                    task.CategoryNames.Clear();

                    foreach (string? category in combo_General_Category.AllSelectedItems)
                    {
                        if (category != null)
                        {
                            task.CategoryNames.Add(category);
                        }
                    }

                    if (date_General_ReminderDate.HasValue)
                    {
                        DateTime reminderDateTime = ReminderRaw;

                        // Without a start the reminder cannot be an advance, so the absolute local
                        // time is stored and HasReminder is cleared.
                        if (start == default)
                        {
                            task.HasReminder = false;
                            task.NextReminderLocal = reminderDateTime;
                        }
                        else if (task.Type == RecurringItemType.RecurrenceRule)
                        {
                            // Set reminder advance based on the original date (to not mess up recurrence)
                            task.ReminderAdvance = TimeZoneConvert.ConvertTimeToLocalTimeZone(task.RecurrenceIdTimeZone, task.Recurrence!.RecurrenceStart) - reminderDateTime;
                        }
                        else
                        {
                            // For example, a local start of 10 Mar 00:00 and a reminder at 9 Mar
                            // 18:00 give an advance of 6 hours.
                            task.ReminderAdvance = task.StartLocal - reminderDateTime;
                        }
                    }
                    else
                    {
                        // An empty reminder date turns the reminder off.
                        task.HasReminder = false;
                    }

                    // Organizer fields are copied only when the scheduling data was changed in the
                    // form.
                    if (schedulingChanged && organizer != null)
                    {
                        task.OrganizerDisplayName = organizer.DisplayName;
                        task.OrganizerAddress = organizer.AttendeeAddress;
                        task.OrganizerSentBy = organizer.SentBy;
                    }

                    if (changeUserStatus)
                    {
                        task.UserStatus = userStatus;
                    }

                    // decimal.ToInt32 truncates toward zero.
                    task.PercentComplete = decimal.ToInt32(numeric_General_Percent.Value);

                    // Ensures the attendee list used by the branches below is not null.
                    if (attendees == null)
                    {
                        attendees = new List<MailClient.Schedule.Attendee.Attendee>();
                    }

                    if (task.Folder.Account is ISchedulingAccount schedulingAccount)
                    {
                        // When the account has a sent-by address and the current user is an
                        // attendee, that attendee is replaced by a copy carrying the sent-by
                        // address. The old entry is removed and the new one added.
                        if (schedulingAccount.SentByAddress != null && task.GetScheduleUserRole(out ISchedulingAccount? user, out Attendee? oldAttendee) == ScheduleUserRole.Attendee && user != null)
                        {
                            Attendee newAttendee = oldAttendee!.WithSentBy(user.SentByAddress!);

                            task.Attendees.Remove(oldAttendee);
                            task.Attendees.Add(newAttendee);
                        }
                    }

                    // For a new item in a CalDAV account, the attendee list is replaced by the
                    // form's list, with each entry marked for client scheduling.
                    if (task.Flags.HasFlag(ScheduleObjectFlags.NewItem) && folder?.Account is CalDavAccount)
                    {
                        task.Attendees.Clear();

                        foreach (Attendee attendee in attendees.Select(a => a.WithScheduleAgent(ScheduleAgent.Client)).ToList())
                        {
                            task.Attendees.Add(attendee);
                        }
                    }
                    else if (schedulingChanged)
                    {
                        // Merge: attendeesToBeRemoved starts as a copy of the stored list. Each
                        // form attendee that is found equal is struck from the copy, each one not
                        // found is added, and whatever is left in the copy is removed. For
                        // example, stored {A,B} and form {B,C} keep B, add C and remove A.
                        ICollection<Attendee> existingAttendees = task.Attendees;
                        ICollection<Attendee> attendeesToBeRemoved = new List<Attendee>(task.Attendees);

                        foreach (Attendee attendee in attendees)
                        {
                            bool contained = false;

                            foreach (Attendee existingAttendee in attendeesToBeRemoved)
                            {
                                if (object.Equals(existingAttendee, attendee))
                                {
                                    contained = true;
                                    // Removing from the collection being enumerated is possible
                                    // only because the loop breaks immediately after.
                                    attendeesToBeRemoved.Remove(existingAttendee);
                                    break;
                                }
                            }

                            if (!contained)
                            {
                                Attendee newAttendee = attendee;

                                // Attendees added to a CalDAV task are marked for client
                                // scheduling.
                                if (folder?.Account is CalDavAccount)
                                {
                                    newAttendee = attendee.WithScheduleAgent(ScheduleAgent.Client);
                                }

                                existingAttendees.Add(newAttendee);
                            }
                        }

                        foreach (Attendee attendee in attendeesToBeRemoved)
                        {
                            existingAttendees.Remove(attendee);
                        }
                    }

                    // An attachment failure only warns; the rest of the save continues.
                    try
                    {
                        controlAttachments.SaveAttachments(task);
                    }
                    catch
                    {
                        MailClient.Common.UI.MessageBox.Show(this, MailClient.Resources.UI.Forms.OneOrMoreAttachmentTask, MailClient.Resources.UI.Forms.AttachmentOpeningFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    task.EndUpdate();

                    // The folder is decided from the form's task field, not the ref parameter.
                    // Items already in a physical folder are moved when the selection differs, and
                    // others are added to the selected folder.
                    if (saveToFolder)
                    {
                        Debug.Assert(stripButtonTaskFolders_Folder.SelectedFolder != null);

                        if (this.task.Folder.IsPhysical)
                        {
                            if (folder != stripButtonTaskFolders_Folder.SelectedFolder && stripButtonTaskFolders_Folder.SelectedFolder != null)
                            {
                                folder.TaskItems.Move(this.task, stripButtonTaskFolders_Folder.SelectedFolder);
                            }
                        }
                        else
                        {
                            stripButtonTaskFolders_Folder.SelectedFolder?.TaskItems.Add(this.task);
                        }
                    }
                }
                else
                {
                    // The shift starts at -1 tick and nextReminder at default; they stay that way
                    // when there is no reminder, and one of them is set otherwise.
                    TimeSpan reminderShift = new(-1);
                    DateTime nextReminder = default;

                    if (date_General_ReminderDate.HasValue)
                    {
                        DateTime reminderDateTime = ReminderRaw;

                        if (start == default)
                        {
                            // Without a start the reminder is absolute, converted from local time
                            // to UTC.
                            nextReminder = MailClient.Schedule.TimeZone.TimeZoneConvert.ConvertTimeToUtc(reminderDateTime, TimeZoneInfo.Local);
                        }
                        else
                        {
                            // With a start, the reminder is stored as an offset before the local
                            // start.
                            reminderShift = StartLocal - reminderDateTime;
                        }
                    }

                    if (folder?.Account is CalDavAccount)
                    {
                        // Reassigns the form's attendee list with every entry marked for client
                        // scheduling.
                        attendees = attendees.Select(a => a.WithScheduleAgent(ScheduleAgent.Client)).ToList();
                    }

                    // Start and due are passed both as Unspecified wall-clock values and as UTC
                    // converted from their own time zones. The timestamp after the due zone is the
                    // current UTC time for a Completed status and DateTime.MaxValue otherwise.
                    ITask taskData = new TaskComposer(
                        null,
                        null,
                        DateTime.UtcNow,
                        DateTime.SpecifyKind(start, DateTimeKind.Unspecified),
                        TimeZoneConvert.ConvertTimeToUtc(start, this.StartTimezone),
                        this.StartTimezone,
                        DateTime.SpecifyKind(due, DateTimeKind.Unspecified),
                        TimeZoneConvert.ConvertTimeToUtc(due, this.DueTimezone),
                        this.DueTimezone,
                        userStatus == ScheduleStatus.Completed
                            ? DateTime.UtcNow
                            : DateTime.MaxValue,
                        decimal.ToInt32(numeric_General_Percent.Value),
                        userStatus,
                        text_General_Subject.Text,
                        innerDescriptionText,
                        text_General_Location.Text,
                        null,
                        new List<string>(combo_General_Category.AllSelectedItems.Where(i => i != null).Cast<string>()),
                        attendees,
                        (schedulingChanged && organizer != null) ? organizer.DisplayName : string.Empty,
                        (schedulingChanged && organizer != null) ? organizer.AttendeeAddress : null,
                        check_Private.Checked ? new ScheduleClass(StandardScheduleClass.Private) : new ScheduleClass(StandardScheduleClass.Public),
                        ScheduleTransparency.Transparent,
                        reminderShift,
                        nextReminder,
                        DateTime.MinValue,
                        DateTime.MinValue,
                        TimeZoneInfo.Local,
                        null,
                        default(DateTime));

                    // The sent-by value is set after composition and is cleared unless the
                    // scheduling data changed.
                    taskData.OrganizerSentBy = schedulingChanged ? organizer?.SentBy : null;

                    try
                    {
                        controlAttachments.SaveAttachments(taskData);
                    }
                    catch
                    {
                        MailClient.Common.UI.MessageBox.Show(this, MailClient.Resources.UI.Forms.OneOrMoreAttachmentTask, MailClient.Resources.UI.Forms.AttachmentOpeningFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    var newTask = new TaskItem(taskData);

                    // The NewItem flag is what the existing-task branch checks on later saves to
                    // rebuild CalDAV attendees.
                    newTask.Flags |= ScheduleObjectFlags.NewItem;
                    // Hands the new item back through the ref parameter, so it reaches onSuccess.
                    task = newTask;

                    if (editRecurrence && comboRecurrence.Changed)
                    {
                        // The recurrence rule can only be saved once the TaskItem, and with it its
                        // Recurrence, exists.
                        comboRecurrence.SaveRecurrenceRule(newTask.Recurrence!, StartTimezone);
                    }

                    // Set only for the no-start reminder case, where nextReminder was computed.
                    if (nextReminder != default)
                    {
                        newTask.NextReminder = nextReminder;
                    }

                    if (saveToFolder)
                    {
                        // The form's folder field follows the selected folder, so later saves
                        // target it.
                        if (folder != stripButtonTaskFolders_Folder.SelectedFolder && stripButtonTaskFolders_Folder.SelectedFolder != null)
                        {
                            folder = stripButtonTaskFolders_Folder.SelectedFolder;
                        }

                        try
                        {
                            folder?.TaskItems.Add(newTask);
                        }
                        catch (OperationException ex)
                        {
                            // If the item was stored and received an Oid before the failure, it is
                            // removed again. Changed is set back so the form still counts as
                            // unsaved.
                            if (newTask.DataObject.Oid != 0)
                            {
                                folder?.TaskItems.Remove(newTask);
                            }

                            MailClient.Common.UI.MessageBox.Show(this, ex.Message, MailClient.Resources.UI.Controls_base.AttachmentSavingFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);

                            // Set changed again
                            this.Changed = true;
                            return;
                        }
                    }
                }

                if (saveToFolder)
                {
                    // The form is marked clean only after a save into a folder.
                    this.Changed = false;
                }
            }
            catch (OperationException ex)
            {
                // Any OperationException from the steps above ends the save without raising
                // ItemSaved or calling onSuccess.
                MailClient.Common.UI.MessageBox.Show(ex.Message, MailClient.Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            finally
            {
                // The non-short-circuit & evaluates both flags but gives the same result as &&.
                if (anythingChanged & saveToFolder)
                {
                    AttachFolderCallbacks();
                }
            }

            // Reached only when every step passed without an early return.
            ItemSaved?.Invoke(this, EventArgs.Empty);

            onSuccess(task);
        }

        private DateTime Start
        {
            get
            {
                // Only the date part of the picker is used, as an Unspecified value; an empty
                // picker yields default(DateTime).
                return (date_General_StartDate.HasValue)
                    ? DateTime.SpecifyKind(date_General_StartDate.Value.Date, DateTimeKind.Unspecified)
                    : default(DateTime);
            }
            set
            {
                // Assigning default clears the picker. Either way the last duration is stored
                // afterwards.
                if (value != default)
                {
                    safeSetDateTimePickerValue(date_General_StartDate, /*time*/null, value);
                }
                else
                {
                    date_General_StartDate.NullableValue = (DateTime?)null;
                }

                storeLastSuccessfulDuration();
            }
        }

        /// <summary>
        /// Converts the form's Start from StartTimezone to the local time zone.
        /// </summary>
        private DateTime StartLocal => TimeZoneConvert.ConvertTimeToLocalTimeZone(StartTimezone, Start);


        private DateTime Due
        {
            get
            {
                // The due date is exclusive: a picked 5 Mar gives 6 Mar 00:00.
                return date_General_DueDate.HasValue ? DateTime.SpecifyKind(date_General_DueDate.Value.Date.AddDays(1d), DateTimeKind.Unspecified) : default(DateTime);
            }
            set
            {
                if (value != default)
                {
                    // Reverses the getter. 6 Mar 00:00 minus one second is 5 Mar 23:59:59, whose
                    // date 5 Mar is shown; 6 Mar 10:00 shows 6 Mar.
                    safeSetDateTimePickerValue(date_General_DueDate, /*time*/null, (value.AddSeconds(-1d)).Date);
                }
                else
                {
                    date_General_DueDate.NullableValue = (DateTime?)null;
                }

                storeLastSuccessfulDuration();
            }
        }

        private DateTime DueLocal
        {
            get { return TimeZoneConvert.ConvertTimeToLocalTimeZone(DueTimezone, Due); }
            set
            {
                // The local value is converted into DueTimezone and then passes through the Due
                // setter, so the same exclusive mapping applies.
                Due = TimeZoneConvert.ConvertTimeToTimeZone(TimeZoneInfo.Local, value, DueTimezone);
            }
        }

        /// <summary>
        /// Combines the reminder date picker's date with the time picker's time of day. It reads
        /// Value directly, so the callers check date_General_ReminderDate.HasValue first.
        /// </summary>
        private DateTime ReminderRaw => DateTime.SpecifyKind(
            date_General_ReminderDate.Value.Date + date_General_ReminderTime.Value.TimeOfDay,
            DateTimeKind.Unspecified);



        /// <summary>
        /// The check runs on the form's thread through SafeBeginInvoke. Removing the parent of the
        /// open item (an occurrence's recurring task) also counts as a deletion.
        /// </summary>
        private void Folder_RemoveItems(object sender, ItemEventArgs<TaskItem> e)
        {
            this.SafeBeginInvoke(() =>
            {
                if (e.Items.Contains(task) ||
                    (task.ParentItem is TaskItem parentItem && e.Items.Contains(parentItem)))
                {
                    itemDeleted = true;

                    // While the form is hidden only the flag is recorded.
                    if (Visible)
                    {
                        CheckItemValidity();
                    }
                }
            });
        }

        private void Folder_RefreshItems(object sender, ItemPropertyChangedEventArgs<TaskItem> e)
        {
            // Irrelevant changes, and a change to categoryNames alone, are filtered on the calling
            // thread before anything is marshaled.
            if (!e.PropertyNames.RelevantPropertyChange() ||
                (e.PropertyNames.Count == 1 && e.PropertyNames.Contains("categoryNames")))
            {
                return;
            }

            this.SafeBeginInvoke(() =>
            {
                if (e.Items.Contains(task) ||
                    (task.ParentItem is TaskItem parentItem && e.Items.Contains(parentItem)))
                {
                    // Marks the open item, or its parent, as modified elsewhere.
                    itemModified = true;

                    if (Visible)
                    {
                        CheckItemValidity();
                    }
                }
            });
        }

        protected override void OnDragEnter(System.Windows.Forms.DragEventArgs drgevent)
        {
            // Drops are refused when attachments are unsupported; otherwise the attachment control
            // decides the effect. The base handler runs in both cases.
            if (UnsupportedFields.HasFlag(MailClient.Schedule.Task.UnsupportedFields.DoesNotSupportAttachments))
            {
                drgevent.Effect = DragDropEffects.None;
            }
            else
            {
                controlAttachments.OnDragEnterFromControl(drgevent);
            }

            base.OnDragEnter(drgevent);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            // Ignored while the attachment control reports its own drag in progress. After a
            // successful paste the effect is set to None.
            if (!controlAttachments.Dragging && !UnsupportedFields.HasFlag(MailClient.Schedule.Task.UnsupportedFields.DoesNotSupportAttachments))
            {
                if (controlAttachments.PasteFromDataObject(drgevent.Data))
                {
                    drgevent.Effect = DragDropEffects.None;
                }
            }

            base.OnDragDrop(drgevent);
        }

        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            // A culture change also reloads the quick text and signature drop-down buttons; a
            // locale change only refreshes the layout.
            refreshLayout();
            ReloadDropDownButtonQuickText();
            ReloadDropDownButtonSignature();
        }

        protected void SystemEvents_LocaleChanged(object sender, EventArgs e)
        {
            refreshLayout();
        }

        private void refreshLayout()
        {
            string dateTimeFormat = DateTimeUtils.CurrentDateTimeFormat.ShortTimePattern;

            // The reminder time picker follows the current short time pattern.
            date_General_ReminderTime.CustomFormat = dateTimeFormat;
        }
    }
}
