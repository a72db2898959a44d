/*
 * Event handlers for the task editing form keep its date, reminder, recurrence, progress and
 * attendee controls consistent and raise the Changed flag on edits. Moving the start date shifts
 * the due date by the last remembered whole-day span and shifts the reminder along with it. The
 * guard flags changingStartTime and changingDueTime suppress that shifting when the code sets the
 * dates itself. Closing the form prompts to save pending edits, and Save, Save As, Print and
 * iCalendar forward all go through SaveDataToTask or SaveDataToTempTask callbacks. Attendees are
 * kept in the attendees list and mirrored by ControlDisplayContact controls whose Tag holds the
 * matching Attendee.
 */
namespace MailClient.UI.Forms
{
    using System;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Linq;
    using MailClient.UI.Controls;
    using MailClient.UI.Schedule;
    using MailClient.UI.Themes;
    using MailClient.Storage.Application;
    using MailClient.Mail;
    using MailClient.Accounts;
    using MailClient.Common.UI;
    using MailClient.UI.Controls.TextBox;
    using MailClient.Schedule;
    using MailClient.Schedule.Attendee;
    using MailClient.Common.UI.Controls.DateTimePicker;
    using MailClient.Common.UI.Controls.ControlTextBox;
    using MailClient.Common.UI.Controls.ControlToolStrip;
    using MailClient.Utils;
    using MessageBox = MailClient.Common.UI.MessageBox;
    using DateTimePicker = MailClient.Common.UI.Controls.DateTimePicker.DateTimePicker;

    /// <summary>
    /// Schedule - a task.
    /// </summary>
    public partial class formTask : BorderlessBaseFormWithToolbar
    {
        #region Private Functions

        #region On Form Closing Event
        /// <summary>
        /// 1.) On Form closing event, if changes were made, post a dialog box to confirm save changes.
        /// 2.) Save if instructed to, cancel if instructed to.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void formTask_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Taking focus makes the active control lose focus first, so its Leave and Validating
            // handlers run before the change flags below are read.
            this.Focus();
            // Edits to the recurrence combo count as changes too, because updateControlRecurrence
            // sets its Changed flag whenever the start or due date moves.
            if (this.anythingChanged || this.comboRecurrence.Changed)
            {
                // A read-only target folder cannot take a save, so the form closes without asking
                // and the edits are dropped.
                if (this.stripButtonTaskFolders_Folder.SelectedFolder?.IsReadOnly == true)
                {
                    return;
                }

                DialogResult dialogResult;

                if (this.CloseReason == CloseReason.WindowsShutDown)
                {
                    // Save without asking to avoid blocking the shutdown.
                    dialogResult = DialogResult.Yes;
                }
                else
                {
                    dialogResult =
                        MessageBox.Show(
                            this,
                            Resources.UI.Forms.DoYouWantToSaveChanges,
                            Resources.UI.Forms.SaveChanges,
                            MessageBoxButtons.YesNoCancel,
                            MessageBoxIcon.Question);
                }

                // No returns the default, so the switch does nothing and the form closes without
                // saving.
                switch (dialogResult)
                {
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                    case DialogResult.Yes:
                        // The close is cancelled while the save runs; its callback calls Close
                        // again, which re-enters this handler and closes only if the change checks
                        // above no longer match.
                        e.Cancel = true;
                        this.SaveDataToTask((a) =>
                        {
                            this.Close();
                        });
                        break;
                }
            }
        }
        
        /// <summary>
        /// On form closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void formTask_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.DetachFolderCallbacks();
        }
        #endregion

        #region On Date / Time Changed Events
        // Updates the control recurrence.
        private void date_General_StartDate_ValueChanged(object sender, EventArgs e)
        {
            // The recurrence combo's range is refreshed before the guard below, so it follows
            // every change, including ones made in code.
            this.startEndChanged = true;
            this.updateControlRecurrence();

            // Set while the code moves the dates itself (see the time zone handler), so those
            // changes do not start another shift of the due and reminder dates.
            if (this.changingStartTime)
            {
                return;
            }

            // oldStart is still default before the first start value is recorded, so the first
            // change only stores the value and shifts nothing.
            if (this.oldStart != default(DateTime))
            {
                if (this.Start != default(DateTime))
                {
                    var hasDue = true;
                    if (this.Due == default(DateTime))
                    {
                        hasDue = false;
                    }
                    // The due picker keeps its span from the start. Example: start 3 Mar, due 5
                    // Mar stores two days; moving start to 10 Mar 09:00 sets due to 12 Mar 09:00.
                    // With no stored span the due date is set 30 minutes after the start.
                    if (this.date_General_DueDate.HasValue)
                    {
                        DateTime value;

                        if (this.lastSuccessfulTimeDuration == TimeSpan.MinValue)
                        {
                            var interval = new TimeSpan(0, 30, 0);
                            value = this.Start.DateTimeSafeAddTimeSpan(interval);
                        }
                        else
                        {
                            value = this.Start.DateTimeSafeAddTimeSpan(this.lastSuccessfulTimeDuration);
                        }
                        safeSetDateTimePickerValue(this.date_General_DueDate, null, value);
                        // Read again because the due value was just written and may now be set or
                        // cleared.
                        if (this.Due == default(DateTime))
                        {
                            hasDue = false;
                        }
                    }
                    // calculate reminder date (if exists)
                    if (!hasDue && this.date_General_ReminderDate.HasValue)
                    {
                        var value = DateTimeUtils.SafeAddAndSubtractDate(this.ReminderRaw, this.Start, this.oldStart);
                        safeSetDateTimePickerValue(this.date_General_ReminderDate, this.date_General_ReminderTime, value);
                    }

                    // Remembers the current whole-day span for the next start change.
                    this.storeLastSuccessfulDuration();
                }
            }
            // Recorded last, so the next change is measured against this start.
            this.oldStart = this.Start;
        }

        // Updates the control recurrence.
        private void date_General_DueDate_ValueChanged(object sender, EventArgs e)
        {
            // The due handler mirrors the start handler, but the reminder follows the due date,
            // and the span is stored even when nothing is shifted.
            this.startEndChanged = true;
            this.updateControlRecurrence();

            if (this.changingDueTime)
            {
                return;
            }

            if (this.oldEnd != default(DateTime))
            {
                if (this.Due != default(DateTime))
                {
                    // calculate reminder date (if exists)
                    if (this.date_General_ReminderDate.HasValue)
                    {
                        var value = DateTimeUtils.SafeAddAndSubtractDate(this.ReminderRaw, this.Due, this.oldEnd);
                        safeSetDateTimePickerValue(this.date_General_ReminderDate, this.date_General_ReminderTime, value);
                    }
                }
            }
            this.storeLastSuccessfulDuration();
            // Recorded last, so the next change is measured against this due value.
            this.oldEnd = this.Due;
        }
        
        /// <summary>
        /// Only the date parts are compared, and only a strictly positive span is kept, so equal
        /// days or a due date before the start leave the previous span in place. Example: 3 Mar
        /// 23:00 to 4 Mar 01:00 stores one day.
        /// </summary>
        private void storeLastSuccessfulDuration()
        {
            var START_DATE = this.date_General_StartDate.HasValue ? this.date_General_StartDate.Value.Date : default(DateTime);
            var END_DATE = this.date_General_DueDate.HasValue ? this.date_General_DueDate.Value.Date : default(DateTime);
            if (START_DATE != default(DateTime) && END_DATE != default(DateTime))
            {
                if (START_DATE < END_DATE)
                {
                    this.lastSuccessfulTimeDuration = END_DATE - START_DATE;
                }
            }
        }
        /// <summary>
        /// Clamps the value to the date picker's MinDate and MaxDate, then writes the same value to
        /// the optional time picker, which is not checked against its own range. A null pickerTime
        /// sets only the date.
        /// </summary>
        private void safeSetDateTimePickerValue(DateTimePicker pickerDate, DateTimePicker pickerTime, DateTime value)
        {
            var SAFE_DATE = value;
            if (SAFE_DATE < pickerDate.MinDate)
            {
                SAFE_DATE = pickerDate.MinDate;
            }
            else if (SAFE_DATE > pickerDate.MaxDate)
            {
                SAFE_DATE = pickerDate.MaxDate;
            }
            pickerDate.Value = SAFE_DATE;
            if (pickerTime != null)
            {
                pickerTime.Value = SAFE_DATE;
            }
        }

        /// <summary>
        /// Updates the control recurrence.
        /// </summary>
        private void updateControlRecurrence()
        {
            // With no start the range collapses to a single point: the due date if present,
            // otherwise the current time.
            if (this.Start == default(DateTime))
            {
                if (this.Due == default(DateTime))
                {
                    this.comboRecurrence.Start = this.comboRecurrence.End = DateTime.Now;
                }
                else
                {
                    this.comboRecurrence.Start = this.comboRecurrence.End = this.Due;
                }
            }
            else
            {
                // InvalidOperationException protection
                if (this.Due == default(DateTime) || this.Due < this.Start)
                {
                    this.comboRecurrence.Start = this.comboRecurrence.End = this.Start;
                }
                else
                {
                    this.comboRecurrence.Start = this.Start;
                    this.comboRecurrence.End = this.Due;
                }
            }

            // Marked changed on every call, so the closing handler will prompt even if nothing
            // else was edited.
            this.comboRecurrence.Changed = true;
        }
        #endregion

        #region On Changed Events

        /// <summary>
        /// On Changed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void itemControl_Changed(object sender, EventArgs e)
        {
            this.Changed = true;
        }

        /// <summary>
        /// On Description Modified event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void text_General_Description_Modified(object sender, EventArgs e)
        {
            this.Changed = true;
        }

        /// <summary>
        /// On Changed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void text_General_Subject_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The window title becomes "Subject - default title", or the default title alone when
            // the subject is empty.
            if (string.IsNullOrEmpty(this.text_General_Subject.Text))
            {
                this.Text = this.defaultTitle;
            }
            else
            {
                this.Text = $"{this.text_General_Subject.Text} - {this.defaultTitle}";
            }

            this.Changed = true;
        }

        /// <summary>
        /// On Changed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dtReminder_ValueChanged(object sender, EventArgs e)
        {
            this.Changed = true;
        }

        /// <summary>
        /// On Changed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numPercent_ValueChanged(object sender, EventArgs e)
        {
            this.Changed = true;

            // Percent decides the status index: 100 gives 2, 1 to 99 give 1, 0 gives 0. Because
            // setting the index raises cbStatus_SelectedIndexChanged, which writes the percent
            // back, the 100 case is skipped when index 2 is already selected.
            if (this.numeric_General_Percent.Value == 100 && this.combo_General_Status.SelectedIndex != 2)
            {
                this.combo_General_Status.SelectedIndex = 2;
            }
            else if (this.numeric_General_Percent.Value > 0 && this.numeric_General_Percent.Value < 100)
            {
                this.combo_General_Status.SelectedIndex = 1;
            }
            else if (this.numeric_General_Percent.Value == 0)
            {
                this.combo_General_Status.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// On Status combo box Changed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Changed = true;
            // Status index decides the percent: 2 forces 100, 0 forces 0, and 1 lowers 100 to 50
            // but keeps any value from 0 to 99. Example: with status 2 and 100 percent, choosing 1
            // sets 50, whose percent handler reselects index 1. Other indexes leave the percent
            // unchanged.
            switch (this.combo_General_Status.SelectedIndex)
            {
                case 2:
                    this.numeric_General_Percent.Value = 100;
                    break;
                case 1:
                    if (this.numeric_General_Percent.Value == 100)
                    {
                        this.numeric_General_Percent.Value = 50;
                    }
                    break;
                case 0:
                    this.numeric_General_Percent.Value = 0;
                    break;
            }
        }

        /// <summary>
        /// On Changed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void text_General_Location_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Location edits are handled like any other field edit.
            this.itemControl_Changed(sender, e);
        }

        #endregion Changed Events

        #region Attachments

        /// <summary>
        /// On attachment changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void controlAttachments_AttachmentsChanged(object sender, EventArgs e)
        {
            // The list is shown only while it holds files.
            this.controlAttachments.Visible = this.controlAttachments.HasItems;

            this.Changed = true;

            // Attachments need advanced mode to be visible, so adding one switches the form there.
            if (this.controlAttachments.HasItems && this.formMode != FormMode.Advanced)
            {
                this.setFormMode(FormMode.Advanced);
            }

            // The label and layout depend on the new item count, so they are recomputed after the
            // mode switch.
            this.setAttachmentsLabel();
            this.setFormSize();
        }

        /// <summary>
        /// On Attach click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton_BrowseFiles_Click(object sender, EventArgs e)
        {
            // This button and the toolbar button below open the same add dialog; which one is
            // visible depends on SupportsHtml in setAttachmentsLabel.
            this.controlAttachments.ShowAddDialog();
        }

        /// <summary>
        /// On Attach click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void stripButton_Attachment_Click(object sender, EventArgs e)
        {
            this.controlAttachments.ShowAddDialog();
        }
        #endregion Attachment

        #region Item Validity

        /// <summary>
        /// Check item validity.
        /// </summary>
        private void CheckItemValidity()
        {
            // A deleted item takes precedence over a modified one; either way a warning is shown
            // and the form closes.
            if (this.itemDeleted)
            {
                MessageBox.Show(
                    this,
                    Resources.UI.Forms.ThisItemHasBeenDeleted,
                    Resources.UI.Forms.ErrorTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                // Changed is cleared before Close, which runs the closing handler's change check.
                this.Changed = false;

                this.Close();
            }
            else if (this.itemModified)
            {
                MessageBox.Show(
                    this,
                    Resources.UI.Forms.ThisItemHasBeenUpdated,
                    Resources.UI.Forms.ErrorTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                this.Changed = false;

                this.Close();
            }
        }
        #endregion

        /// <summary>
        /// Set attachments label.
        /// </summary>
        private void setAttachmentsLabel(bool supportsAttachments = true)
        {
            //  set attachments controls
            if (this.formMode != FormMode.Advanced || !supportsAttachments)
            {
                // Outside advanced mode, or when attachments are not supported, every attachment
                // control is hidden.
                this.label_Attachments.Visible =
                this.controlAttachments.Visible = this.toolStripButton_BrowseFiles.Visible = false;

                this.stripButton_Attachment.Visibility = ToolStripItemVisibility.Hidden;

                return;
            }

            //  here is the opposite of the above conditions
            //  advanced mode AND support attachments
            this.controlAttachments.Visible = this.controlAttachments.HasItems;

            // With HTML support, attachments are added from the toolbar button and the label shows
            // only when there are files; without it the label and browse button are always shown.
            if (this.SupportsHtml)
            {
                this.label_Attachments.Visible = this.controlAttachments.Visible;
                this.toolStripButton_BrowseFiles.Visible = false;
                this.stripButton_Attachment.Visibility = ToolStripItemVisibility.Visible;
            }
            else
            {
                this.label_Attachments.Visible = this.toolStripButton_BrowseFiles.Visible = true;
            }

            // With no list to align to, the label moves to the browse button's row; otherwise it
            // sits on the attachment list's row.
            if (!this.SupportsHtml && !this.controlAttachments.HasItems)
            {
                this.tableLayoutPanel_Main.SetRow(this.label_Attachments, this.tableLayoutPanel_Main.GetRow(this.toolStripButton_BrowseFiles));
            }
            else
            {
                this.tableLayoutPanel_Main.SetRow(this.label_Attachments, this.tableLayoutPanel_Main.GetRow(this.controlAttachments));
            }


            var padding = ScaleUtils.Scale(this, 3);
            // With files present the label is pinned to the top and its top margin centres it on
            // the first row. Example: row height 24, label height 15 gives (24-15)/2 = 4.5, which
            // Math.Round takes to 4, plus the list's top margin.
            if (this.controlAttachments.HasItems)
            {
                this.label_Attachments.Dock = DockStyle.Top;
                this.label_Attachments.Margin = new Padding(
                    padding,
                    (int)Math.Round((this.controlAttachments.RowHeight - this.label_Attachments.Height) / 2F) + this.controlAttachments.Margin.Top,
                    padding,
                    padding);
            }
            else
            {
                this.label_Attachments.Margin = new Padding(padding);
                this.label_Attachments.Dock = DockStyle.Fill;
            }
        }

        /// <summary>
        /// Attendees
        /// </summary>
        private void LoadAttendees()
        {
            // One display control is created and added for each attendee already held in the list.
            foreach (Attendee a in this.attendees)
            {
                var ctrl = this.createDisplayControlForAttendee(a);

                this.setupAttendeeControl(ctrl, a);
            }
        }

        private void setupAttendeeControl(ControlDisplayContact ctrl, Attendee att)
        {
            ctrl.AutoSize = true;
            // Removing a contact drops its attendee from the list and disposes the control, which
            // also takes it out of the container and raises ControlRemoved, resizing the form.
            ctrl.NeedsRemove += (object sender2, EventArgs e2) =>
            {
                attendees.Remove(att);
                ctrl.Dispose();
                Changed = true;
                schedulingChanged = true;
            };
            // Adding to the container raises ControlAdded, which resizes the form.
            this.controlDisplayContactContainer.Controls.Add(ctrl);
        }

        private void controlAttendeeTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            Changed = true;
        }

        /// <summary>
        /// Newly typed attendees are merged into the list, creating the list and the organizer on
        /// the first add.
        /// </summary>
        private void controlAttendeeTextBox_AttendeesAdded(object sender, ControlAttendeeTextBox.AttendeesAddedEventArgs e)
        {
            Changed = true;
            schedulingChanged = true;
            foreach (var att in e.Attendees)
            {
                if (this.attendees == null)
                {
                    this.attendees = new List<Attendee>();
                }
                if (this.organizer == null)
                {
                    this.SetNewOrganizer();

                }
                // Duplicates are detected by address with UriCompare.UriEquals, so an address
                // already present gets no second entry or control.
                if (!this.attendees.Any(a => UriCompare.UriEquals(a.AttendeeAddress, att.Attendee.AttendeeAddress)))
                {
                    this.attendees.Add(att.Attendee);
                    var ctrl = this.createDisplayControlForAttendee(att.Attendee);

                    this.setupAttendeeControl(ctrl, att.Attendee);
                }
            }
        }

        private void SetNewOrganizer()
        {
            // Falls back to an empty name and a mailto address built from MailAddress.Invalid when
            // no scheduling account is found, so the organizer always exists after this call.
            var scheduleAccount = ScheduleRole.GetSuitableScheduleAccount(this.folder, this.task);
            this.organizer = new Attendee(
                commonName: scheduleAccount?.UserDisplayName ?? "",
                attendeeAddress: scheduleAccount?.GetPrimaryUserAddress(folder) ?? new Uri("mailto:" + MailAddress.Invalid.Address),
                attendeeType: new AttendeeType(StandardAttendeeType.Individual),
                role: new AttendeeRole(StandardAttendeeRole.Required),
                partStatus: new AttendeePartStatus(StandardAttendeePartStatus.Accepted),
                rsvp: false,
                delegateeUris: new Uri[0],
                delegatorUris: new Uri[0],
                sentBy: scheduleAccount?.SentByAddress);
        }

        private ControlDisplayContact createDisplayControlForAttendee(Attendee attendee)
        {
            ControlDisplayContact ctrl;
            var add = attendee.AttendeeAddress.IsAbsoluteUri && attendee.AttendeeAddress.Scheme.Equals("mailto", StringComparison.InvariantCultureIgnoreCase) ?
                attendee.AttendeeAddress.OriginalString.Substring(7) :
                attendee.AttendeeAddress.OriginalString;
            // Only the first contact found for the address is used; with none, the attendee's own
            // display name is shown.
            var contacts = Program.AccountManager.FindContactByEmail(add).FirstOrDefault();

            if (contacts != null)
            {
                ctrl = new ControlDisplayContact(contacts, add);
            }
            else
            {
                ctrl = new ControlDisplayContact(attendee.DisplayName, add);
            }

            ctrl.PartStatusContextMenu = this.contextMenuPartStatus;
            // The Tag links the control back to its attendee for the part status menu.
            ctrl.Tag = attendee;

            ThemeSetter.SetThemeForControl(ctrl);

            this.setAttendeeControlTextPartStatus(ctrl, attendee);

            return ctrl;
        }

        private void setAttendeeControlTextPartStatus(ControlDisplayContact ctrl, Attendee attendee)
        {
            // Statuses not listed here leave the control's current part status text unchanged.
            switch (attendee.PartStatus.PartStatus)
            {
                case StandardAttendeePartStatus.Accepted:
                    ctrl.PartStatus = Resources.UI.Schedule.Imip_base.Accepted;
                    break;
                case StandardAttendeePartStatus.Declined:
                    ctrl.PartStatus = Resources.UI.Schedule.Imip_base.Declined;
                    break;
                case StandardAttendeePartStatus.NeedsAction:
                    ctrl.PartStatus = Resources.UI.Schedule_base.StatusNeedsAction;
                    break;
                case StandardAttendeePartStatus.Tentative:
                    ctrl.PartStatus = Resources.UI.Schedule_base.StatusTentative;
                    break;
                case StandardAttendeePartStatus.InProcess:
                    ctrl.PartStatus = Resources.UI.Schedule_base.StatusInProcess;
                    break;
                case StandardAttendeePartStatus.Completed:
                    ctrl.PartStatus = Resources.UI.Schedule_base.StatusCompleted;
                    break;
                default:
                    break;
            }
        }

        private void contextMenuPartStatus_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Only a contact control that carries an attendee in its Tag is handled.
            if (this.contextMenuPartStatus.SourceControl is ControlDisplayContact ctrl && ctrl.Tag is Attendee)
            {
                // Menu item tags 0 to 4 map to Accepted, Declined, Tentative, Completed and
                // InProcess; any other tag gives NeedsAction.
                var partStatus = new AttendeePartStatus(StandardAttendeePartStatus.NeedsAction);
                switch (Convert.ToInt32(e.ClickedItem.EnsureNotNull().Tag))
                {
                    case 0:
                        partStatus = new AttendeePartStatus(StandardAttendeePartStatus.Accepted);
                        break;
                    case 1:
                        partStatus = new AttendeePartStatus(StandardAttendeePartStatus.Declined);
                        break;
                    case 2:
                        partStatus = new AttendeePartStatus(StandardAttendeePartStatus.Tentative);
                        break;
                    case 3:
                        partStatus = new AttendeePartStatus(StandardAttendeePartStatus.Completed);
                        break;
                    case 4:
                        partStatus = new AttendeePartStatus(StandardAttendeePartStatus.InProcess);
                        break;
                    default:
                        break;
                }

                // A new Attendee is built with the status and put at the old one's index in the
                // list, and the control's Tag is updated to match.
                var newAtt = ((Attendee)ctrl.Tag).WithPartStatus(partStatus);
                var index = this.attendees.IndexOf((Attendee)ctrl.Tag);
                this.attendees[index] = newAtt;

                ctrl.Tag = newAtt;
                this.setAttendeeControlTextPartStatus(ctrl, newAtt);
                this.schedulingChanged = true;
            }
        }

        private void controlDisplayContactContainer_ControlAdded(object sender, ControlEventArgs e)
        {
            this.setFormSize();
        }

        private void controlDisplayContactContainer_ControlRemoved(object sender, ControlEventArgs e)
        {
            this.setFormSize();
        }

        private void comboBoxTimeZone_EndTimezone_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new time zone can put the start after the due time; the due is then moved to the
            // start, with both guard flags set so the date handlers skip their reminder and span
            // shifting.
            if (this.StartLocal > this.DueLocal)
            {
                this.changingStartTime = this.changingDueTime = true;
                this.DueLocal = this.StartLocal;
                this.changingStartTime = this.changingDueTime = false;
            }

            this.Changed = true;
        }

        private void linkLabel_AdvancedOptions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Advanced mode reveals more fields, so unsupported ones are checked again and the
            // form is resized.
            this.setFormMode(FormMode.Advanced);

            this.CheckUnsupportedFields();

            this.setFormSize();
        }

        private void stripButton_ActionButton_Click(object sender, EventArgs e)
        {
            // Focus is taken first, as in the closing handler, so pending edits are committed
            // before the save; the form closes in the save callback.
            this.Focus();
            this.SaveDataToTask((a) =>
            {
                this.Close();
            });
        }

        private void stripButtonTaskFolders_Folder_FolderChanged(object sender, EventArgs e)
        {
            // The selected folder's account drives recurrence, categories and the tag menu; it is
            // null when no folder is selected.
            var account = stripButtonTaskFolders_Folder.SelectedFolder?.Account;
            this.comboRecurrence.Account = account;

            // HTML editing features, quick texts and signatures are all enabled only when
            // SupportsHtml is true.
            this.text_General_Description.ShowEditItemsInContextMenu =
            this.text_General_Description.UseImageEmoticons =
            this.SupportsHtml;
            this.text_General_Description.WebBrowser.ShortcutsFormattingEnabled =
            this.text_General_Description.AllowImageInsertion =
            this.stripButton_QuickTexts.Enabled =
            this.stripButton_Signatures.Enabled =
            this.text_General_Description.ToolbarVisible =
                this.SupportsHtml;
            // Categories are loaded from the account for a new task, or for an existing task whose
            // folder moved to a different account, keeping the current selections.
            if (this.task == null)
            {
                this.combo_General_Category.SetAccountAsSource(
                    account,
                    this.combo_General_Category.AllSelectedItemsNotNull,
                    ItemType.Tag);
            }
            else if (this.task != null && account != null && this.task.Folder.Account != account)
            {
                this.combo_General_Category.SetAccountAsSource(
                    account,
                    this.combo_General_Category.AllSelectedItemsNotNull,
                    ItemType.Tag);
            }

            //  folder affects categories loaded in the menu
            this.menuItem_Menu_Task_Tag.Accounts = account != null ? new HashSet<IAccount> { account } : null;

            // The comparison with false keeps the save button disabled when no folder is selected
            // as well as when the folder is read-only.
            this.stripButton_ActionButton.Enabled = this.stripButtonTaskFolders_Folder.SelectedFolder?.IsReadOnly == false;
            this.CheckUnsupportedFields();
            this.Changed = true;
        }

        private void text_General_Description_ToolBarChanged(object sender, EventArgs e)
        {
            // Stores the HTML editor's toolbar layout whenever it changes.
            this.toolStripItemsLoader_HtmlEditor.Save();
        }

        private MailClient.Accounts.Mail.MailAccount GetMailAccount()
        {
            // Returns null when the form has no folder.
            if (folder != null)
            {
                return AccountUtils.GetBindingAccount<MailClient.Accounts.Mail.MailAccount>(folder.Account);
            }
            return null;
        }

        private MailAddress GetAttendeeMailAddress(Attendee attendee)
        {
            string email = attendee.AttendeeAddress.OriginalString;

            // Unlike createDisplayControlForAttendee, this prefix check is case-sensitive;
            // addresses without it, or that fail to parse, give null.
            if (email.StartsWith("mailto:") && MailAddress.TryCreateFromDisplay(email.Substring(7), out var addr))
            {
                return addr;
            }
            return null;
        }

        /// <summary>
        /// Lazily yields each attendee's parseable address, skipping the rest; a null list yields
        /// nothing.
        /// </summary>
        private IEnumerable<MailAddress> GetAttendeesMailAddresses()
        {
            if (this.attendees != null)
            {
                foreach (var att in this.attendees)
                {
                    var addr = GetAttendeeMailAddress(att);
                    if (addr != null)
                    {
                        yield return addr;
                    }
                }
            }
        }
        private void CreateReplyForward(IEnumerable<MailAddress> addresses, bool reply, string[] attachments = null)
        {
            string subj;
            // Reply and forward subjects both follow the user's SubjectRepliesStyleOptions
            // setting.
            if (reply)
            {
                subj = text_General_Subject.Text.GenerateReplySubject(Program.Settings.SubjectRepliesStyleOptions);
            }
            else
            {
                subj = text_General_Subject.Text.GenerateForwardSubject(Program.Settings.SubjectRepliesStyleOptions);
            }

            // When the description editor is shown its HTML is read through a callback, so the
            // mail window is created only once the text arrives; otherwise the body is empty.
            if (text_General_Description.Visible)
            {
                text_General_Description.WebBrowser.GetInnerHtml((string innerHtmlText) =>
                {
                    var w = formSendMail.CreateNew(addresses, subj, innerHtmlText, GetMailAccount());
                    if (attachments != null)
                    {
                        w.AddAttachmentsSafe(attachments);
                    }
                    w.Show();
                });
            }
            else
            {
                var w = formSendMail.CreateNew(addresses, subj, string.Empty, GetMailAccount());
                if (attachments != null)
                {
                    w.AddAttachmentsSafe(attachments);
                }
                w.Show();
            }
        }

        #endregion Private Functions

        #region Public Functions

        private void menuItem_Menu_File_Save_Click(object sender, EventArgs e)
        {
            // Saves without closing; the empty callback does nothing afterwards.
            this.SaveDataToTask(a => { });
        }

        private void menuItem_Menu_File_SaveAs_Click(object sender, EventArgs e)
        {
            // A temporary task built from the form is saved to a file, leaving the stored task
            // unchanged.
            this.SaveDataToTempTask((item) =>
            {
                CommonOperations.SaveAs(this, item);
            });
        }

        private void menuItem_Menu_File_Print_Click(object sender, EventArgs e)
        {
            // Printing also uses a temporary task, so unsaved edits are printed.
            this.SaveDataToTempTask((item) =>
            {
                Printing.Task.TaskPrinter.Print(this, item, new Printing.Task.TaskDetailView(), true);
            });
        }

        /// <summary>
        /// On Close event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItem_Menu_File_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void menuItem_Menu_Task_Reply_Click(object sender, EventArgs e)
        {
            // Reply goes only to the organizer; with no organizer or an unparseable address the
            // recipient list is empty.
            var org = this.organizer != null ? GetAttendeeMailAddress(this.organizer) : null;
            var addrs = org != null ? new List<MailAddress>() { org } : new List<MailAddress>();

            this.CreateReplyForward(addrs, true, null);
        }

        private void menuItem_Menu_Task_ReplyAll_Click(object sender, EventArgs e)
        {
            // Reply all puts the organizer first, then every parseable attendee address;
            // duplicates are not removed.
            var addrs = new List<MailAddress>();
            var org = this.organizer != null ? GetAttendeeMailAddress(this.organizer) : null;
            if (org != null)
            {
                addrs.Add(org);
            }
            addrs.AddRange(this.GetAttendeesMailAddresses());

            this.CreateReplyForward(addrs, true, null);
        }

        private void menuItem_Menu_Task_Forward_Click(object sender, EventArgs e)
        {
            // Forward starts with no recipients and the task description as the body.
            this.CreateReplyForward(new List<MailAddress>(), false, null);
        }

        private void menuItem_Menu_Task_ForwardAsICal_Click(object sender, EventArgs e)
        {
            this.SaveDataToTempTask((item) =>
            {
                // The summary is made into a file name; a blank result falls back to the default
                // schedule item name.
                var name = item.Summary.CreateValidFilename();
                if (string.IsNullOrEmpty(name.Trim()))
                {
                    name = Resources.UI.Schedule_base.ScheduleItemFileName;
                }
                // Each export goes in a new temporary subfolder, so equal names do not collide.
                var filename = System.IO.Path.Combine(TemporaryFilesManager.CreateTemporarySubfolder(), name) + ".ics";
                var export = new MailClient.UI.Schedule.IcsExport<IScheduleObject>(
                    new IScheduleObject[] { item },
                    filename,
                    true);
                // The progress dialog is modal and runs the export worker, so the .ics file is
                // written before it is attached to the forward.
                using (var frmProgress = new formProgress(Resources.UI.Schedule_base.SavingICalendarItem, export.ImportDataWorker, true))
                {
                    frmProgress.ShowDialog();
                }
                CreateReplyForward(new List<MailAddress>(), false, new[] { filename });
            });
        }

        #endregion Public Functions
    }
}
