/*
 * Turns the appointment form's fields into a stored calendar event, as one part of the partial
 * form class. The save routine first reduces the edited body to the text or HTML it will store. It
 * then branches on the display mode. An organizer can rewrite every field of the loaded item, or
 * have a new item composed, while an attendee only changes their own response and personal fields.
 * Folder callbacks are detached for the length of a folder save. ItemSaved and the onSuccess
 * callback run only when no check has stopped the save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.HtmlConversion;
using MailClient.Protocols;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Event;
using MailClient.Schedule.Recurrence;
using MailClient.Schedule.TimeZone;
using MailClient.Storage.Application;
using MailClient.Storage.Schedule;
using MailClient.Resources;
using MailClient.Storage.Application.Event;
using ScheduleUtils = MailClient.Schedule.ScheduleUtils;
using MailClient.Protocols.Gdata;
using MailClient.Accounts;
using MailClient.Protocols.ZaltaVex;
using MailClient.Protocols.OnlineMeeting;
using MailClient.Protocols.CalDav;

namespace MailClient.UI.Forms
{
    /// <summary>
    /// The appointment form.
    /// </summary>
    public partial class formEvent : BorderlessBaseFormWithToolbar
    {
        /// <summary>
        /// Validates the form and writes it into evnt, which is either the caller's existing item
        /// or a new one it creates. With saveToFolder set, it also stores or moves the item in the
        /// folder picked in the toolbar. Every failed check shows a message box and returns early,
        /// so neither ItemSaved nor onSuccess runs. A display mode other than Organizer or Attendee
        /// writes nothing, but still reaches the success path at the end.
        /// </summary>
        private void SaveDataToEventWithDescription(string innerHtmlText, string innerDocumentHtml, Action<EventItem> onSuccess, bool saveToFolder, ref EventItem evnt)
        {
            try
            {
                // The plain-text form decides which HTML to keep. For "Hello" the plain text
                // equals the input, so that input is kept as it is. For "<b>Hi</b>" the plain text
                // is "Hi", which differs, so the full document HTML is stored instead.
                string body = HtmlConversion.HtmlConversion.MakePlainTextFromHtml(innerHtmlText, false);
                string content = innerHtmlText == body ? innerHtmlText : innerDocumentHtml;
                // When the account cannot hold HTML, the plain text is escaped so that it still
                // reads correctly as HTML content.
                if (!SupportsHtml)
                    content = HtmlConversion.HtmlConversion.HtmlEscape(body);

                // Folder callbacks stay detached while the folder is changed here. The finally
                // block reattaches them only while Changed is still set, which is the case after
                // an early return or a failed store.
                if (saveToFolder)
                    DetachFolderCallbacks();

                DateTime utcOffsetStart;
                DateTime utcOffsetEnd;
                TimeZoneInfo timeZoneInfoStart;
                TimeZoneInfo timeZoneInfoEnd;

                if (displayMode == DisplayMode.Organizer)
                {
                    // The picker's minimum value means no date was entered. It becomes
                    // default(DateTime), and that skips the end-before-start check below.
                    utcOffsetStart = DateTime.SpecifyKind(Start, DateTimeKind.Unspecified);
                    if (utcOffsetStart == DateTimePicker.MinimumDateTime) utcOffsetStart = default(DateTime);

                    utcOffsetEnd = DateTime.SpecifyKind(End, DateTimeKind.Unspecified);
                    if (utcOffsetEnd == DateTimePicker.MinimumDateTime) utcOffsetEnd = default(DateTime);

                    timeZoneInfoStart = StartTimezone;
                    timeZoneInfoEnd = EndTimezone;

                    // Both ends are compared in UTC because they may lie in different zones. For
                    // example, a start of 10:00 at UTC+2 is 08:00 UTC and an end of 09:00 UTC is
                    // 09:00 UTC. That passes, even though 09:00 is earlier than 10:00 on the
                    // clock.
                    if (utcOffsetStart != default(DateTime) && utcOffsetEnd != default(DateTime) &&
                        TimeZoneConvert.ConvertTimeToTimeZone(timeZoneInfoStart, utcOffsetStart, TimeZoneInfo.Utc) >
                        TimeZoneConvert.ConvertTimeToTimeZone(timeZoneInfoEnd, utcOffsetEnd, TimeZoneInfo.Utc))
                    {
                        Common.UI.MessageBox.Show(this, Resources.UI_base.TheEndDateYouEnteredOccurs,
                            Application.ProductName.EnsureNotNull(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (saveToFolder)
                    {
                        // A missing folder falls back to the default calendar. If even that is
                        // null, the save quietly stops.
                        if (stripButtonEventFolders_Folder.SelectedFolder == null)
                        {
                            stripButtonEventFolders_Folder.SelectedFolder = UIUtils.GetDefaultFolderCalendar();
                            if (stripButtonEventFolders_Folder.SelectedFolder == null) return;
                        }

                        // A ghost folder cannot take the item. The picker is reset to the form's
                        // folder if that folder is physical, and otherwise to the default
                        // calendar.
                        if (stripButtonEventFolders_Folder.SelectedFolder.IsGhost)
                        {
                            Common.UI.MessageBox.Show(this, Resources.UI_base.CannotSaveItemIntoSpecifiedFolder, Resources.UI.Forms.FolderHasBeenDeleted, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            stripButtonEventFolders_Folder.SelectedFolder = (folder != null && folder.IsPhysical) ? folder : UIUtils.GetDefaultFolderCalendar();
                            return;
                        }
                    }

                     
                    // Recurrence fields are only validated when the recurrence combo was edited.
                    if (comboRecurrence.Changed)
                    {
                        if (!comboRecurrence.CheckRecurrenceFields(true))
                            return;
                    }

                    // Text still typed in the attendee box is turned into attendees before the
                    // attendee list is read below.
                    if (controlAttendeeTextBox.Text.Length > 0)
                    {
                        controlAttendeeTextBox.ConvertTextIntoAttendees();
                    }

                    // The attendee list must not be null, because both the merge loop and the
                    // composer read it.
                    attendees ??= new List<Attendee>();
                    ScheduleTransparency showAs = ShowAsIndexToTransparency(combo_General_ShowAs.SelectedIndex);

                    if (evnt != null)
                    {
                        evnt.BeginUpdate();

                        bool prevIsAllDay = ScheduleUtils.IsAllDay(evnt);
                        // Despite its name, this flag is true when the item's stored start zone
                        // differs from the zone chosen now.
                        bool prevStartTimezoneEqual = !evnt.StartTimeZone.Equals(timeZoneInfoStart);

                        // Both zones become floating only when all-day is switched on now and the
                        // item was not all-day before. An item that was already all-day keeps the
                        // zones picked in the form.
                        if (check_General_AllDay.Checked && prevIsAllDay != check_General_AllDay.Checked)
                        {
                            timeZoneInfoStart = timeZoneInfoEnd = TimeZoneConvert.Floating;
                        }

                        evnt.StartTimeZone = timeZoneInfoStart;
                        evnt.EndTimeZone = timeZoneInfoEnd;

                        // The rule is rewritten when the recurrence was edited, or when the start
                        // zone changed, so that the rule is expressed in the new zone.
                        if (editRecurrence && (comboRecurrence.Changed || prevStartTimezoneEqual))
                        {
                            comboRecurrence.SaveRecurrenceRule(evnt.Recurrence, evnt.StartTimeZone);
                        }

                        // A recurring item with an Until value above MinValue is rejected when
                        // that Until falls before the item's start, converted to UTC.
                        if (editRecurrence && evnt.Recurrence.Frequency != default &&
                            evnt.Recurrence.Until > DateTime.MinValue &&
                            evnt.Recurrence.Until < TimeZoneConvert.ConvertTimeToUtc(evnt.Start, timeZoneInfoStart))
                        {
                            Common.UI.MessageBox.Show(this, Resources.UI.Forms.EventRecurrenceUntilBeforeStart,
                                Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        // Items of type Exception keep their stored start and end. The times
                        // entered here are written only to other items.
                        if (evnt.Type != RecurringItemType.Exception)
                        {
                            evnt.Start = utcOffsetStart;
                            evnt.End = utcOffsetEnd;
                        }

                        evnt.Summary = text_General_Summary.Text;
                        evnt.Location = text_General_Location.Text;

                        // The description is only replaced when it was edited and actually
                        // differs, so an untouched body is never rewritten.
                        if (DescriptionChanged && evnt.Description != content)
                        {
                            evnt.Description = content;
                        }
                        // On Gdata calendars the visibility combo decides the class: index 0 gives
                        // Public, index 1 gives Default, and any other index gives Private. Other
                        // accounts use the private checkbox, which gives Private or Default.
                        if (stripButtonEventFolders_Folder.SelectedFolder?.Account is GdataCalendarAccount)
                        {
                            evnt.Class = combo_Google_Visibility.SelectedIndex == 0
                                ? new ScheduleClass(StandardScheduleClass.Public)
                                : (combo_Google_Visibility.SelectedIndex == 1
                                    ? new ScheduleClass(StandardScheduleClass.Default) 
                                    : new ScheduleClass(StandardScheduleClass.Private));
                        }
                        else
                        {
                            evnt.Class = check_General_Private.Checked ? 
                                new ScheduleClass(StandardScheduleClass.Private) :
                                new ScheduleClass(StandardScheduleClass.Default);
                        }
                        evnt.Transparency = showAs;
                        evnt.ReminderAdvance = combo_General_Reminder.SelectedAdvance;

                        // Organizer fields are copied only when scheduling was changed and an
                        // organizer is set.
                        if (SchedulingChanged && organizer != null)
                        {
                            evnt.OrganizerDisplayName = organizer.DisplayName;
                            evnt.OrganizerAddress = organizer.AttendeeAddress;
                            evnt.OrganizerSentBy = organizer.SentBy;
                        }

                        // The online-meeting account is invited only when both the toolbar toggle
                        // and the menu option are checked.
                        if (stripButton_OnlineMeeting.Checked && menuItem_OnlineMeetingProperties_InviteOnlineMeetingAccount.Checked)
                        {
                            AddOnlineMeetingAttendee();
                        }

                        // For a CalDav item carrying the DeliveringReceiving flag, the attendee
                        // list is replaced as a whole. Each attendee is copied with
                        // ScheduleAgent.Client.
                        if (evnt.Flags.HasFlag(ScheduleObjectFlags.DeliveringReceiving) && folder?.Account is CalDavAccount)
                        {
                            evnt.Attendees.Clear();
                            foreach (var a in attendees.Select(a => a.WithScheduleAgent(ScheduleAgent.Client)).ToList())
                            {
                                evnt.Attendees.Add(a);
                            }
                        }
                        else if (SchedulingChanged)
                        {
                            // The merge keeps matched attendees as their stored objects, adds the
                            // new ones and drops the rest. For example, existing {A,B} with form
                            // {B,C} gives: B matched and taken out of the clone, C added, then A,
                            // the only one left in the clone, removed, which leaves {B,C}.
                            var evntAttendees = evnt.Attendees;
                            var evntAttendeesClone = new List<Attendee>(evnt.Attendees);
                            foreach (Attendee attendee in attendees)
                            {
                                bool found = false;

                                foreach (Attendee a in evntAttendeesClone)
                                {
                                    if (Equals(a, attendee))
                                    {
                                        found = true;
                                        // Taking the match out of the clone stops one stored
                                        // attendee from matching two form entries. It also leaves
                                        // only the attendees that need removing.
                                        evntAttendeesClone.Remove(a);
                                        break;
                                    }
                                }

                                if (!found)
                                {
                                    Attendee newAttendee = attendee;
                                    // On CalDav accounts a newly added attendee is stored with
                                    // ScheduleAgent.Client.
                                    if (folder?.Account is CalDavAccount)
                                    {
                                        newAttendee = attendee.WithScheduleAgent(ScheduleAgent.Client);
                                    }
                                    evntAttendees.Add(newAttendee);
                                }
                            }

                            foreach (Attendee attendee in evntAttendeesClone)
                            {
                                evntAttendees.Remove(attendee);
                            }
                        }

                        // Remove categories
                        evnt.CategoryNames.Clear();

                        // Adding categories to the item
                        foreach (string category in combo_General_Category.AllSelectedItems.Where(i => i != null).Cast<string>())
                        {
                            // Categories are rebuilt from scratch, so any category unselected in
                            // the combo disappears from the item.
                            evnt.CategoryNames.Add(category);
                        }

                        // Set attachments
                        try
                        {
                            // An attachment that fails only raises a warning, and the rest of the
                            // save goes on.
                            controlAttachments.SaveAttachments(evnt);
                        }
                        catch
                        {
                            Common.UI.MessageBox.Show(this, Resources.UI.Forms.OneOrMoreAttachmentEvent,
                                Resources.UI.Forms.AttachmentOpeningFailed, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                        }

                        // If the online meeting cannot be scheduled, the update ends through
                        // EndUpdateWithRevert instead of EndUpdate, and nothing is stored.
                        if (!ScheduleOnlineMeeting(evnt, stripButtonEventFolders_Folder.SelectedFolder))
                        {
                            evnt.EndUpdateWithRevert();
                            return;
                        }

                        evnt.EndUpdate();

                        if (saveToFolder)
                        {
                            // An item already in a physical folder is moved out of the form's
                            // folder when another folder is selected. An item not yet stored is
                            // added to the selected folder.
                            if (evnt.Folder.IsPhysical)
                            {
                                if (folder != stripButtonEventFolders_Folder.SelectedFolder &&
                                    stripButtonEventFolders_Folder.SelectedFolder != null)
                                {
                                    folder.EventItems.Move(evnt, stripButtonEventFolders_Folder.SelectedFolder);
                                }
                            }
                            else
                            {
                                stripButtonEventFolders_Folder.SelectedFolder?.EventItems.Add(evnt);
                            }
                        }
                    }
                    else
                    {
                        // The two times are ordered so that start is never after end. For example,
                        // 14:00 to 12:00 becomes 12:00 to 14:00, and equal values stay as they
                        // are.
                        DateTime start = utcOffsetStart < utcOffsetEnd ? utcOffsetStart : utcOffsetEnd;
                        DateTime end = utcOffsetStart < utcOffsetEnd ? utcOffsetEnd : utcOffsetStart;

                        // A new all-day item always uses floating zones, whatever zones the form
                        // shows.
                        if (check_General_AllDay.Checked)
                        {
                            timeZoneInfoStart = timeZoneInfoEnd = TimeZoneConvert.Floating;
                        }

                        // The form's folder follows the picker. The organizer is set again for
                        // that folder's account when one exists.
                        if (folder != stripButtonEventFolders_Folder.SelectedFolder && stripButtonEventFolders_Folder.SelectedFolder != null)
                        {
                            folder = stripButtonEventFolders_Folder.SelectedFolder;
                            if (organizer != null) SetNewOrganizer();
                        }

                        if (stripButton_OnlineMeeting.Checked && menuItem_OnlineMeetingProperties_InviteOnlineMeetingAccount.Checked)
                        {
                            AddOnlineMeetingAttendee();
                        }

                        // On CalDav accounts every attendee of a new item gets
                        // ScheduleAgent.Client. The list field itself is replaced.
                        if (folder?.Account is CalDavAccount)
                        {
                            attendees = attendees.Select(a => a.WithScheduleAgent(ScheduleAgent.Client)).ToList();
                        }

                        ScheduleClass visibility;
                        if (stripButtonEventFolders_Folder.SelectedFolder?.Account is GdataCalendarAccount)
                        {
                            visibility = combo_Google_Visibility.SelectedIndex == 0
                                            ? new ScheduleClass(StandardScheduleClass.Public)
                                            : (combo_Google_Visibility.SelectedIndex == 1
                                                ? new ScheduleClass(StandardScheduleClass.Default)
                                                : new ScheduleClass(StandardScheduleClass.Private));
                        }
                        else
                        {
                            visibility = check_General_Private.Checked ? 
                                new ScheduleClass(StandardScheduleClass.Private) :
                                new ScheduleClass(StandardScheduleClass.Default);
                        }

                        // Start and end are each passed twice: once as an Unspecified clock time
                        // and once converted to UTC in its own zone. The organizer name and
                        // address are passed only when scheduling changed and an organizer exists.
                        IEvent repeatingEvent = new EventComposer(null, null, DateTime.UtcNow, DateTime.SpecifyKind(start, DateTimeKind.Unspecified),
                            TimeZoneConvert.ConvertTimeToUtc(start, timeZoneInfoStart), timeZoneInfoStart,
                            DateTime.SpecifyKind(end, DateTimeKind.Unspecified),
                            TimeZoneConvert.ConvertTimeToUtc(end, timeZoneInfoEnd), timeZoneInfoEnd,
                            ScheduleStatus.Confirmed, text_General_Summary.Text, content,
                            text_General_Location.Text, null,
                            new List<string>(combo_General_Category.AllSelectedItems.Where(i => i != null).Cast<string>()),
                            attendees, SchedulingChanged && organizer != null ? organizer.DisplayName : string.Empty,
                            SchedulingChanged && organizer != null ? organizer.AttendeeAddress : null,
                            visibility, showAs, combo_General_Reminder.SelectedAdvance, default,
                            DateTime.MinValue, DateTime.MinValue, timeZoneInfoStart, null)
                        {
                            // SentBy is set whenever an organizer exists, even when scheduling was
                            // not changed.
                            OrganizerSentBy = organizer != null ? organizer.SentBy : null
                        };
                        try
                        {
                            controlAttachments.SaveAttachments(repeatingEvent);
                        }
                        catch
                        {
                            Common.UI.MessageBox.Show(this, Resources.UI.Forms.OneOrMoreAttachmentEvent,
                                Resources.UI.Forms.AttachmentOpeningFailed, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                        }

                        EventItem e = new EventItem(repeatingEvent, false);
                        // The new item is marked DeliveringReceiving, the same flag the
                        // existing-item branch tests for CalDav attendees.
                        e.Flags |= ScheduleObjectFlags.DeliveringReceiving;

                        // This reads the form's evnt field, not the parameter. When the form
                        // already holds an item, the recurrence rule is always written into the
                        // new one.
                        bool updateRecurrence = this.evnt != null;
                        // Because evnt is a ref parameter, the caller's variable holds the new
                        // item from here on. That includes the returns made by the checks that
                        // follow.
                        evnt = e;

                        if ((editRecurrence && comboRecurrence.Changed) || updateRecurrence)
                        {
                            comboRecurrence.SaveRecurrenceRule(e.Recurrence, timeZoneInfoStart);
                        }

                        if (editRecurrence && evnt.Recurrence.Frequency != default &&
                            evnt.Recurrence.Until > DateTime.MinValue &&
                            evnt.Recurrence.Until < TimeZoneConvert.ConvertTimeToUtc(evnt.Start, timeZoneInfoStart))
                        {
                            Common.UI.MessageBox.Show(this, Resources.UI.Forms.EventRecurrenceUntilBeforeStart,
                                Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        // A failed online-meeting setup stops the save before the item is stored.
                        if (!ScheduleOnlineMeeting(e, folder))
                        {
                            return;
                        }

                        try
                        {
                            // Only storage and IO failures are handled here. Any other exception
                            // leaves through the outer handlers.
                            if (saveToFolder)
                                folder.EventItems.Add(e);
                        }
                        catch (Exception exception) when (exception is Storage.Application.OperationException || exception is IOException)
                        {
                            // The caller's variable is cleared. An item that already got an Oid is
                            // removed again, so no half-stored copy stays in the folder.
                            evnt = null;

                            if (e.DataObject.Oid != default)
                            {
                                folder.EventItems.Remove(e);
                            }

                            Common.UI.MessageBox.Show(this, exception.Message, Resources.UI.Controls_base.ItemSavingFailed, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);

                            // Changed is set again so that the form still counts as unsaved and
                            // the finally block reattaches the folder callbacks.
                            Changed = true;
                            return;
                        }
                    }
                }
                else if (displayMode == DisplayMode.Attendee)
                {
                    if (saveToFolder)
                    {
                        // A null selection counts as not a ghost in attendee mode.
                        if (stripButtonEventFolders_Folder.SelectedFolder?.IsGhost ?? false)
                        {
                            Common.UI.MessageBox.Show(this, Resources.UI_base.CannotSaveItemIntoSpecifiedFolder, Resources.UI.Forms.FolderHasBeenDeleted, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            stripButtonEventFolders_Folder.SelectedFolder = (folder != null && folder.IsPhysical) ? folder : UIUtils.GetDefaultFolderCalendar();
                            return;
                        }
                    }

                    // The response is built from the form's attendee and the status picked in the
                    // combo. The form's attendee itself is not changed.
                    Attendee newAttendee = attendee.WithPartStatus(new AttendeePartStatus(combo_ReadOnly_ParticipationStatus.Status));

                    // Declining an invitation that was still NeedsAction removes the item from the
                    // folder instead of updating it.
                    if (saveToFolder && 
                        attendee.PartStatus.PartStatus == StandardAttendeePartStatus.NeedsAction &&
                        newAttendee.PartStatus.PartStatus == StandardAttendeePartStatus.Declined)
                    {
                        // remove event if we declined an invitation
                        folder.EventItems.Remove(evnt);
                    }
                    else
                    {
                        // anything else
                        evnt.BeginUpdate();

                        ISchedulingAccount account;
                        Attendee attendee;

                        // As in organizer mode, items of type Exception keep their stored times.
                        if (evnt.Type != RecurringItemType.Exception)
                        {
                            DateTime dateTimeStart = DateTime.SpecifyKind(Start, DateTimeKind.Unspecified);
                            if (dateTimeStart == DateTimePicker.MinimumDateTime) dateTimeStart = default;

                            DateTime dateTimeEnd = DateTime.SpecifyKind(End, DateTimeKind.Unspecified);
                            if (dateTimeEnd == DateTimePicker.MinimumDateTime) dateTimeEnd = default;

                            timeZoneInfoStart = StartTimezone;
                            timeZoneInfoEnd = EndTimezone;

                            if (dateTimeStart != default(DateTime) && dateTimeEnd != default(DateTime) &&
                                TimeZoneConvert.ConvertTimeToTimeZone(timeZoneInfoStart, dateTimeStart, TimeZoneInfo.Utc) >
                                TimeZoneConvert.ConvertTimeToTimeZone(timeZoneInfoEnd, dateTimeEnd, TimeZoneInfo.Utc))
                            {
                                Common.UI.MessageBox.Show(this, Resources.UI_base.TheEndDateYouEnteredOccurs, Application.ProductName ?? string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            bool prevIsAllDay = ScheduleUtils.IsAllDay(evnt);

                            // Floating zones are applied only when all-day is newly switched on.
                            if (check_General_AllDay.Checked && prevIsAllDay != check_General_AllDay.Checked)
                            {
                                timeZoneInfoStart = timeZoneInfoEnd = TimeZoneConvert.Floating;
                            }

                            evnt.StartTimeZone = timeZoneInfoStart;
                            evnt.EndTimeZone = timeZoneInfoEnd;

                            evnt.Start = dateTimeStart;
                            evnt.End = dateTimeEnd;
                        }

                        // The SentBy address comes from the account only when the user's role on
                        // the item is Attendee, the matched attendee equals the form's attendee,
                        // and an account was found.
                        if (evnt.GetScheduleUserRole(out account, out attendee) == ScheduleUserRole.Attendee && Equals(attendee, this.attendee) && account != null)
                        {
                            // Set the correct sent by attribute
                            newAttendee = newAttendee.WithSentBy(account.SentByAddress);
                        }

                        // Set reminder time
                        evnt.ReminderAdvance = combo_General_Reminder.SelectedAdvance;

                        // Remove categories
                        evnt.CategoryNames.Clear();

                        // Adding categories to the item
                        foreach (string category in combo_General_Category.AllSelectedItems.Where(i => i != null).Cast<string>())
                        {
                            evnt.CategoryNames.Add(category);
                        }
                        evnt.Transparency = ShowAsIndexToTransparency(combo_General_ShowAs.SelectedIndex);
                        evnt.Class = check_General_Private.Checked ? 
                            new ScheduleClass(StandardScheduleClass.Private) :
                            new ScheduleClass(StandardScheduleClass.Default);

                        // Now save or update the event
                        evnt.Attendees.Remove(this.attendee);
                        // The old entry is removed before the new one is added, so the item holds
                        // this attendee once, now with the new status.
                        evnt.Attendees.Add(newAttendee);

                        evnt.EndUpdate();

                        if (saveToFolder)
                        {
                            // Save the edited item into folder
                            if (evnt.Folder.IsPhysical)
                            {
                                if (folder != stripButtonEventFolders_Folder.SelectedFolder)
                                {
                                    if (stripButtonEventFolders_Folder.SelectedFolder != null)
                                    {
                                        // In attendee mode the item is only moved when it already
                                        // lives in a physical folder and another folder is
                                        // selected.
                                        folder.EventItems.Move(evnt, stripButtonEventFolders_Folder.SelectedFolder);
                                    }
                                    else
                                    {
                                        stripButtonEventFolders_Folder.SelectedFolder?.EventItems.Add(evnt);
                                    }
                                }
                            }
                        }
                    }
                }

                // Clearing Changed marks the form as saved and also stops the finally block from
                // reattaching callbacks.
                if (saveToFolder)
                    Changed = false;
            }
            catch (Storage.Application.OperationException exception)
            {
                // Storage errors from any step show their own message and skip ItemSaved and
                // onSuccess.
                Common.UI.MessageBox.Show(exception.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            finally
            {
                // The non-short-circuit & gives the same result here as && would for two booleans.
                if (Changed & saveToFolder)
                    AttachFolderCallbacks();
            }

            if(saveToFolder)
                ItemSaved?.Invoke(this, EventArgs.Empty);
            onSuccess(evnt);
        }
    }
}
