/*
 * Handles the scheduling side of the event editor form. Online meeting code adds the provider
 * account as an attendee and turns menu check states into OnlineMeetingOptions before scheduling.
 * Start and End map event times onto paired date and time pickers, clamped to their ranges, and
 * keep lastSuccessfulTimeDuration updated so the end follows the start when the start moves.
 * Several dirty flags combine into Changed, which the closing handler uses to decide whether to
 * ask about saving. Folder remove and refresh notifications are marshalled to the UI thread, set
 * itemDeleted or itemModified, and then CheckItemValidity warns the user and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.OnlineMeeting;
using MailClient.Attachments;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Controls.DateTimePicker;
using MailClient.Common.UI.Forms;
using MailClient.HtmlConversion;
using MailClient.Protocols.OnlineMeeting;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.OnlineMeeting;
using MailClient.Schedule.Recurrence;
using MailClient.Schedule.TimeZone;
using MailClient.Settings.Client;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Event;
using MailClient.UI.Controls;
using MailClient.UI.Controls.TextBox;
using MailClient.Utils;
using Microsoft.Win32;

namespace MailClient.UI.Forms
{
	public partial class formEvent : BorderlessBaseFormWithToolbar
	{
		#region Methods
		/// <summary>
		/// Adds the selected provider's account as a required individual attendee with NeedsAction
		/// status. The address is the configured email address when the configuration exposes one,
		/// otherwise the credential username, prefixed with mailto:. Any exception, such as the Uri
		/// constructor rejecting the string, is swallowed and the attendee list is left as it was.
		/// </summary>
		private void AddOnlineMeetingAttendee()
		{
			try
			{
				var account = (comboBox_OnlineMeetingProviders.SelectedItem as UIOnlineMeetingProvider)?.Provider;

				// The blank-username check also applies to configurations that carry an email
				// address, because it runs before the address is chosen.
				if (account == null || String.IsNullOrWhiteSpace(account.Configuration.Credentials.Username))
				{
					return;
				}

				Uri usernameUri;

				if (account.Configuration is IAccountConfigurationWithEmailAddress config)
				{
					usernameUri = new Uri("mailto:"+config.EmailAddress);
				}
				else
				{
					usernameUri = new Uri("mailto:"+account.Configuration.Credentials.Username);
				}

				// Prevents a second copy of the host when this runs again for the same provider;
				// addresses are compared with UriCompare.UriEquals rather than by reference.
				if (attendees.Any(a=>MailClient.Utils.UriCompare.UriEquals(a.AttendeeAddress, usernameUri)))
				{
					return;
				}

				// Marks scheduling as dirty so Changed, and therefore the save prompt on closing,
				// takes the new attendee into account.
				SchedulingChanged = true;

				attendees.Add(new Attendee(null, usernameUri, new AttendeeType(StandardAttendeeType.Individual), new AttendeeRole(StandardAttendeeRole.RequiredParticipant), new AttendeePartStatus(StandardAttendeePartStatus.NeedsAction), true));
			}
			catch
			{
				return;
			}
		}

		/// <summary>
		/// Returns true when the online meeting toggle is off or no provider entry is selected, so
		/// the caller's save goes ahead. Returns false after opening provider settings when the
		/// selected entry has no provider. Otherwise returns the result of
		/// CommonOperations.ScheduleOnlineMeeting.
		/// </summary>
		private bool ScheduleOnlineMeeting(EventItem eventItem, Folder folder)
		{
			if (stripButton_OnlineMeeting.Checked)
			{
				var selectedProvider = comboBox_OnlineMeetingProviders.SelectedItem as UIOnlineMeetingProvider;

				if (selectedProvider != null)
				{
					var provider = selectedProvider.Provider;

					if (provider == null)
					{
						UIUtils.OpenOnlineMeetingProvidersSettings(true);
						return false;
					}

					// Each checked menu item ORs one flag into the options. The custom password
					// comes from the menu item's Tag and is null when the Tag is not a string.
					var options = new OnlineMeetingOptions();

					if (menuItem_OnlineMeetingProperties_Recording.Checked)
					{
						options.OnlineMeetingProperties |= OnlineMeetingProperties.RecordingEnabled;
					}

					if (menuItem_OnlineMeetingProperties_LobbyMode.Checked)
					{
						options.OnlineMeetingProperties |= OnlineMeetingProperties.AnyoneCanJoin;
					}

					if (menuItem_OnlineMeetingProperties_SetCustomPassword.Checked)
					{
						options.OnlineMeetingProperties |= OnlineMeetingProperties.RequiresCustomPassword;
						options.RequestedPassword = menuItem_OnlineMeetingProperties_SetCustomPassword.Tag as string;
					}

					if (menuItem_OnlineMeetingProperties_UseServerPassword.Checked)
					{
						options.OnlineMeetingProperties |= OnlineMeetingProperties.RequiresServerPassword;
					}

					if (menuItem_OnlineMeetingProperties_InviteOnlineMeetingAccount.Checked)
					{
						options.OnlineMeetingProperties |= OnlineMeetingProperties.InviteHost;
					}

					var scheduled = UI.Schedule.CommonOperations.ScheduleOnlineMeeting(eventItem, folder, provider, options);

					// Only after a successful schedule on a form without HTML support: the
					// description is flattened to plain text and then HTML-escaped.
					if (scheduled && !SupportsHtml)
					{
						eventItem.Description = HtmlConversion.HtmlConversion.HtmlEscape(HtmlConversion.HtmlConversion.MakePlainTextFromHtml(eventItem.Description, false));
					}

					return scheduled;
				}
			}

			return true;
		}

		/// <summary>
		/// In Attendee display mode the organizer's control is created first. All attendee
		/// addresses then go into one FindMultipleContactsByEmail call, and the controls are built
		/// in attendee order from that result. SuspendLayout and ResumeLayout make the container
		/// lay out once instead of once per control.
		/// </summary>
		private void LoadAttendees()
		{
			controlDisplayContactContainer.SuspendLayout();
			if (displayMode == DisplayMode.Attendee && organizer != null)
			{
				ControlDisplayContact controlDisplayContact = createDisplayControlForAttendee(new ControlAttendeeTextBox.AttendeeInfo(organizer), null);

				setupAttendeeControl(controlDisplayContact, organizer);
			}

			List<AccountManager.FindContactQuery> queries = new List<AccountManager.FindContactQuery>();

			foreach (Attendee attendee in attendees)
			{
				var attendeeEmailAddress = attendee.AttendeeAddress.IsAbsoluteUri && attendee.AttendeeAddress.Scheme.Equals("mailto", StringComparison.InvariantCultureIgnoreCase) ? attendee.AttendeeAddress.OriginalString.Substring(7) : attendee.AttendeeAddress.OriginalString;

				queries.Add(new AccountManager.FindContactQuery(attendeeEmailAddress, null));
			}

			var contacts = Program.AccountManager.FindMultipleContactsByEmail(queries);

			foreach (Attendee attendee in attendees)
			{
				ControlDisplayContact controlDisplayContact = createDisplayControlForAttendee(new ControlAttendeeTextBox.AttendeeInfo(attendee), contacts);

				setupAttendeeControl(controlDisplayContact, attendee);
			}
			controlDisplayContactContainer.ResumeLayout();
		}

		/// <summary>
		/// All-day returns midnight of the picked date. Otherwise it combines the date from the
		/// date picker with the time of day from the time picker, with Kind Unspecified because the
		/// zone is held separately in StartTimezone.
		/// </summary>
		private DateTime Start
		{
			get
			{
				if (check_General_AllDay.Checked)
				{
					return date_General_StartDate.Value.Date;
				}
				var outlook = date_General_StartDate.Value.Date  + date_General_StartTime.Value.TimeOfDay;

				return DateTime.SpecifyKind(outlook, DateTimeKind.Unspecified);
			}
			set
			{
				// Clamps the value into the picker's MinDate..MaxDate range, because a WinForms
				// DateTimePicker throws ArgumentOutOfRangeException for an out-of-range Value.
				var d = value < date_General_StartDate.MinDate ? date_General_StartDate.MinDate : value;
				d = d > date_General_StartDate.MaxDate ? date_General_StartDate.MaxDate : d;
				date_General_StartDate.Value = d;

				if (check_General_AllDay.Checked)
				{
					// In all-day mode the hidden time picker is set to workDayStart, so StartLocal
					// reads that time once all-day is unchecked.
					date_General_StartTime.Value = date_General_StartTime.MinDate + workDayStart;
				}
				else
				{
					date_General_StartTime.Value = d;
				}

				// Reads back through the getter, so the recurrence control receives the clamped
				// and recombined value, not the raw argument.
				comboRecurrence.Start = Start;
				storeLastSuccessfulDuration();
			}
		}

		/// <summary>
		/// Start expressed in the machine's local zone. All-day values skip conversion, and the
		/// setter converts from local into StartTimezone before writing.
		/// </summary>
		private DateTime StartLocal
		{
			get
			{
				if (check_General_AllDay.Checked)
				{
					return Start;
				}

				return TimeZoneConvert.ConvertTimeToLocalTimeZone(StartTimezone, Start);
			}
			set
			{
				if (check_General_AllDay.Checked)
				{
					Start = value;
					return;
				}

				Start = TimeZoneConvert.ConvertTimeToTimeZone(TimeZoneInfo.Local, value, StartTimezone);
			}
		}
		
		private TimeZoneInfo StartTimezone
		{
			get => comboBoxTimeZone_StartTimezone.SelectedTimeZone;
			set => comboBoxTimeZone_StartTimezone.SelectedTimeZone = value;
		}

		/// <summary>
		/// All-day End is exclusive: the picked date plus one day. A single-day event whose end
		/// picker shows the start date therefore ends at the next midnight, a duration of one day.
		/// </summary>
		private DateTime End
		{
			get
			{
				if (check_General_AllDay.Checked)
				{
					return date_General_EndDate.Value.Date.AddDays(1);
				}
				var outlook = date_General_EndDate.Value.Date + date_General_EndTime.Value.TimeOfDay;

				return DateTime.SpecifyKind(outlook, DateTimeKind.Unspecified);
			}
			set
			{
				var d = value;
				if (check_General_AllDay.Checked)
				{
					// The setter reverses the getter by subtracting a day. The lower clamp is
					// MinDate plus one day so that the subtraction cannot go below the picker's
					// minimum.
					d = value < (date_General_EndDate.MinDate.AddDays(1)) ? date_General_EndDate.MinDate.AddDays(1) : value;
					d = d > date_General_EndDate.MaxDate ? date_General_EndDate.MaxDate : d;
					date_General_EndDate.Value = d.AddDays(-1);

					date_General_EndTime.Value = date_General_EndTime.MinDate + workDayEnd;
				}
				else
				{
					d = value < date_General_EndDate.MinDate ? date_General_EndDate.MinDate : value;
					d = d > date_General_EndDate.MaxDate ? date_General_EndDate.MaxDate : d;
					// Both pickers receive the same clamped value; the date picker supplies the
					// date part and the time picker the time part.
					date_General_EndDate.Value = date_General_EndTime.Value = d;
				}

				comboRecurrence.End = End;
				storeLastSuccessfulDuration();
			}
		}

		/// <summary>
		/// Mirrors StartLocal for the end, using EndTimezone.
		/// </summary>
		private DateTime EndLocal
		{
			get
			{
				if (check_General_AllDay.Checked)
				{
					return End;
				}

				return TimeZoneConvert.ConvertTimeToLocalTimeZone(EndTimezone, End);
			}
			set
			{
				if (check_General_AllDay.Checked)
				{
					End = value;
					return;
				}

				End = TimeZoneConvert.ConvertTimeToTimeZone(TimeZoneInfo.Local, value, EndTimezone);
			}
		}
		
		private TimeZoneInfo EndTimezone
		{
			get => comboBoxTimeZone_EndTimezone.SelectedTimeZone;
			set => comboBoxTimeZone_EndTimezone.SelectedTimeZone = value;
		}

		private new void Folder_RemoveItems(object sender, ItemEventArgs<EventItem> e)
		{
			// Folder notifications may arrive off the UI thread, so the check is posted to it. The
			// event matches if it is in the removed set or its parent item is. When the form is
			// hidden, only the flag is recorded.
			Marshalling.SafeBeginInvoke(this, () =>
			{
				if (e.Items.Contains(evnt) || evnt.ParentItem != null && e.Items.Contains(evnt.ParentItem as EventItem))
				{
					itemDeleted = true;
					if (Visible)
					{
						CheckItemValidity();
					}
				}
			});
		}

		private new void Folder_RefreshItems(object sender, ItemPropertyChangedEventArgs<EventItem> e)
		{
			// Property changes that are not relevant, and changes touching nothing but
			// categoryNames, are filtered out before any marshalling.
			if (!UI.Schedule.CommonOperations.RelevantPropertyChange(e.PropertyNames))
			{
				return;
			}

			if (e.PropertyNames.Count == 1 && e.PropertyNames.Contains("categoryNames"))
			{
				return;
			}

			Marshalling.SafeBeginInvoke(this, () =>
			{
				if (e.Items.Contains(evnt) || evnt.ParentItem != null && e.Items.Contains(evnt.ParentItem as EventItem))
				{
					itemModified = true;
					if (Visible)
					{
						CheckItemValidity();
					}
				}
			});
		}

		/// <summary>
		/// True if any of the four sources is dirty. Assigning false clears all four; assigning
		/// true sets only anythingChanged and leaves the others as they are.
		/// </summary>
		private bool Changed
		{
			get => anythingChanged || comboRecurrence.Changed || schedulingChanged || DescriptionChanged;
			set
			{
				if (!value)
				{
					anythingChanged = false;
					comboRecurrence.Changed = false;
					schedulingChanged = false;
					DescriptionChanged = false;
				}
				else
				{
					anythingChanged = true;
				}
			}
		}

		private bool SchedulingChanged
		{
			get => schedulingChanged;
			set => schedulingChanged = value;
		}

		private bool DescriptionChanged { get; set; }

		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			// Refuses the drop when attachments are unsupported or the item is read-only for a
			// reason; otherwise the attachments control sets the effect. The base handler runs in
			// both cases.
			if (UnsupportedFields.HasFlag(MailClient.Schedule.Event.UnsupportedFields.Attachments) || UnsupportedFields.HasFlag(MailClient.Schedule.Event.UnsupportedFields.ReadOnlyForReason))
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
			// Pasting is skipped while the attachments control reports its own drag, and when
			// attachments are unsupported or the item is read-only. The effect becomes None only
			// after a successful paste.
			if (!controlAttachments.Dragging && !UnsupportedFields.HasFlag(MailClient.Schedule.Event.UnsupportedFields.Attachments) && !UnsupportedFields.HasFlag(MailClient.Schedule.Event.UnsupportedFields.ReadOnlyForReason) && controlAttachments.PasteFromDataObject(drgevent.Data))
			{
				drgevent.Effect = DragDropEffects.None;
			}

			base.OnDragDrop(drgevent);
		}
		
		protected override void OnDpiChanged(DpiChangedEventArgs e)
		{
			base.OnDpiChanged(e);

			// origMinWidth is cleared to -1 before setFormSize runs at the new scale.
			origMinWidth = -1;
			setFormSize();
		}

		/// <summary>
		/// A culture change refreshes the time format and reloads the quick text and signature
		/// drop-downs.
		/// </summary>
		private void Instance_CultureChanged(object sender, EventArgs e)
		{
			refreshLayout();
			ReloadDropDownButtonQuickText();
			ReloadDropDownButtonSignature();
		}

		protected new void SystemEvents_LocaleChanged(object sender, EventArgs e)
		{
			// Marshalled with SafeInvoke because system locale events can be raised off the UI
			// thread; only the time format is refreshed.
			Marshalling.SafeInvoke(this, () =>
			{
				refreshLayout();
			});
		}

		private void refreshLayout()
		{
			// Both time pickers use the culture's short time pattern, so the same time shows in
			// 12-hour or 24-hour form depending on culture.
			var shortPattern = DateTimeUtils.CurrentDateTimeFormat.ShortTimePattern;
			date_General_StartTime.CustomFormat = shortPattern;
			date_General_EndTime.CustomFormat = shortPattern;
		}

		private void formEvent_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (Changed)
			{
				DialogResult dialogResult;

				// During Windows shutdown there is no prompt and the changes are saved as if the
				// user answered Yes.
				if (CloseReason == CloseReason.WindowsShutDown)
				{
					dialogResult = DialogResult.Yes;
				}
				else
				{
					dialogResult = MailClient.Common.UI.MessageBox.Show(this, Resources.UI.Forms.DoYouWantToSaveChanges, Resources.UI.Forms.SaveChanges, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				}
				
				if (dialogResult == DialogResult.Cancel)
				{
					e.Cancel = true;
				}
				else if (dialogResult == DialogResult.Yes)
				{
					// The close is cancelled so the save can finish asynchronously; the callback
					// calls Close again, which re-enters this handler. Answering No lets the close
					// go ahead without saving.
					e.Cancel = true;
					SaveDataToEvent(a => Close());
				}
			}

			try
			{
				// An ObjectDisposedException is ignored only while Marshalling.ShuttingDown is
				// true; at other times it propagates.
				Program.OnlineMeetingManager.OnlineMeetingProvidersConfigurations.CollectionChanged -= OnlineMeetingProviders_CollectionChanged;
			}
			catch (ObjectDisposedException) when (Marshalling.ShuttingDown)
			{
				// Ignore during shutdown.
			}
		}

		private void date_General_StartDate_ValueChanged(object sender, EventArgs e)
		{
			if (changingStartTime)
			{
				return;
			}
			// changingEndTime stops the end-date handler from treating the End assignment below as
			// a user edit.
			changingEndTime = true;

			// Keeps the duration when the start moves: End becomes Start plus the last duration,
			// or the folder's default meeting length when the duration holds the MinValue
			// sentinel. For example, a 09:00–10:00 event whose start moves to 11:00 gets an end of
			// 12:00.
			End = DateTimeUtils.DateTimeSafeAddTimeSpan(Start, lastSuccessfulTimeDuration == TimeSpan.MinValue ? folder.DefaultMeetingLength : lastSuccessfulTimeDuration);

			changingEndTime = false;
			Changed = true;

			comboRecurrence.Start = Start;
			storeLastSuccessfulDuration();
		}

		private void date_General_EndDate_ValueChanged(object sender, EventArgs e)
		{
			if (changingEndTime)
			{
				return;
			}

			// A user edit to the end records the new duration, so the next start change keeps it.
			Changed = true;
			storeLastSuccessfulDuration();
			comboRecurrence.End = End;
		}

		private void storeLastSuccessfulDuration()
		{
			// Strip kind explicitly - CLR doesn't check kind match on MinValue in TS ops, causing exceptions we don't want.
			var startCopy = DateTime.SpecifyKind(Start, DateTimeKind.Unspecified);
			// The picker's MinimumDateTime counts as "unset" here.
			startCopy = startCopy == System.Windows.Forms.DateTimePicker.MinimumDateTime ? default : startCopy;
			var endCopy = DateTime.SpecifyKind(End, DateTimeKind.Unspecified);
			endCopy = endCopy == System.Windows.Forms.DateTimePicker.MinimumDateTime ? default : endCopy;

			// A duration is recorded only when both values are set and the start is strictly
			// before the end. If the end is dragged before the start, the previous duration is
			// kept.
			if (startCopy != default && endCopy != default && startCopy < endCopy)
			{
				lastSuccessfulTimeDuration = endCopy - startCopy;
			}
		}

		private void check_General_AllDay_CheckedChanged(object sender, EventArgs e)
		{
			UpdateAllDayFieldsVisibility();

			// All-day switches both zones to floating, disables the time and zone controls, and
			// fixes the remembered duration at one day.
			if (check_General_AllDay.Checked)
			{
				date_General_StartTime.Enabled = false;
				date_General_EndTime.Enabled = false;
				comboBoxTimeZone_StartTimezone.Enabled = false;
				comboBoxTimeZone_EndTimezone.Enabled = false;
				comboBoxTimeZone_StartTimezone.SelectedTimeZone = TimeZoneConvert.Floating;
				comboBoxTimeZone_EndTimezone.SelectedTimeZone = TimeZoneConvert.Floating;
				lastSuccessfulTimeDuration = TimeSpan.FromDays(1);
			}
			else
			{
				date_General_StartTime.Enabled = true;
				date_General_EndTime.Enabled = true;
				comboBoxTimeZone_StartTimezone.Enabled = true;
				comboBoxTimeZone_EndTimezone.Enabled = true;
				comboBoxTimeZone_StartTimezone.SelectedTimeZone = TimeZoneInfo.Local;
				comboBoxTimeZone_EndTimezone.SelectedTimeZone = TimeZoneInfo.Local;
				// When the All Day event is removed, use the default meeting length as we don't save the last successful duration.
				EndLocal = StartLocal + folder.DefaultMeetingLength;
				// The MinValue sentinel makes the next start-date change fall back to the folder's
				// default meeting length.
				lastSuccessfulTimeDuration = TimeSpan.MinValue;
			}

			// Recurrence is updated after the pickers change, so it sees the values as they are
			// after the toggle.
			comboRecurrence.Start = Start;
			comboRecurrence.End = End;

			Changed = true;
		}

		private void itemControl_Changed(object sender, EventArgs e)
		{
			Changed = true;
		}

		private void text_General_Description_Modified(object sender, EventArgs e)
		{
			DescriptionChanged = true;
		}

		private void text_General_Summary_TextChanged(object sender, MailClient.Common.UI.Controls.ControlTextBox.TextChangedEventArgs e)
		{
			// The window title becomes "summary - defaultTitle", or just defaultTitle when the
			// summary is empty.
			if (String.IsNullOrEmpty(text_General_Summary.Text))
			{
				Text = defaultTitle;
			}
			else
			{
				Text = text_General_Summary.Text + " - " + defaultTitle;
			}

			Changed = true;
		}

		private void controlAttachments_AttachmentsChanged(object sender, EventArgs e)
		{
			controlAttachments.Visible = controlAttachments.HasItems;
			Changed = true;
			// Adding an attachment switches the form to Advanced mode, because SetAttachmentsLabel
			// hides all attachment UI in any other mode.
			if (controlAttachments.HasItems && formMode != FormMode.Advanced)
			{
				setFormMode(FormMode.Advanced);
			}

			SetAttachmentsLabel();
			setFormSize();
		}

		private void toolStripButton_BrowseFiles_Click(object sender, EventArgs e)
		{
			controlAttachments.ShowAddDialog();
		}

		private void stripButton_Attachment_Click(object sender, EventArgs e)
		{
			controlAttachments.ShowAddDialog();
		}

		private void UpdateAllDayFieldsVisibility()
		{
			bool isAllDayEvent = check_General_AllDay.Checked;
			date_General_StartTime.Visible = !isAllDayEvent;
			date_General_EndTime.Visible = !isAllDayEvent;
			// Zone combos show only for timed events once the zone UI is expanded, and the link
			// only before that. The IsDisposed check is needed because showTimeZoneUI disposes the
			// link.
			comboBoxTimeZone_StartTimezone.Visible = !isAllDayEvent && timeZoneUiExpanded;
			comboBoxTimeZone_EndTimezone.Visible = !isAllDayEvent && timeZoneUiExpanded;
			if (!linkLabel_AddTimeZone.IsDisposed)
			{
				linkLabel_AddTimeZone.Visible = !isAllDayEvent && !timeZoneUiExpanded;
			}

			// setFormSize runs only once the window handle exists, so resizing is skipped while
			// the form is still being built.
			if (IsHandleCreated)
			{
				setFormSize();
			}
		}

		private void SetAttachmentsLabel(bool supportsAttachments = true, bool? readOnlyAttachments = null)
		{
			// If the caller doesn't specify an explicit value, deduce from the control state
			readOnlyAttachments ??= controlAttachments.ReadOnly;
			if (readOnlyAttachments.HasValue)
			{
				controlAttachments.ReadOnly = readOnlyAttachments.Value;
			}

			// Outside Advanced mode, or when attachments are unsupported, every attachment element
			// is hidden.
			if (formMode != FormMode.Advanced || !supportsAttachments)
			{
				label_Attachments.Visible = controlAttachments.Visible = toolStripButton_BrowseFiles.Visible = false;
				stripButton_Attachment.Visibility = ToolStripItemVisibility.Hide;
			}
			else
			{
				controlAttachments.Visible = controlAttachments.HasItems;

				// With HTML support the label follows the list's visibility and attachments are
				// added from the strip button, which is hidden when the item is read-only. In
				// plain mode the label also shows for an empty editable list, and the browse
				// button shows only when the item is editable and not in Attendee mode.
				if (SupportsHtml)
				{
					label_Attachments.Visible = controlAttachments.Visible;
					toolStripButton_BrowseFiles.Visible = false;
					stripButton_Attachment.Visibility =
						controlAttachments.ReadOnly || displayMode == DisplayMode.ReadOnly
							? ToolStripItemVisibility.Hide
							: ToolStripItemVisibility.ShowWhenNoOtherControlsAreVisible;
				}
				else
				{
					label_Attachments.Visible = controlAttachments.HasItems ||
						!controlAttachments.ReadOnly && displayMode != DisplayMode.ReadOnly;

					toolStripButton_BrowseFiles.Visible = !controlAttachments.ReadOnly && displayMode != DisplayMode.ReadOnly && displayMode != DisplayMode.Attendee;
				}

				// "Attachments:" label vertical alignment
				if (!SupportsHtml && !controlAttachments.HasItems)
				{
					// Attachment button is the only attachment item
					tableLayout_Main.SetRow(label_Attachments, tableLayout_Main.GetRow(toolStripButton_BrowseFiles));
				}
				else
				{
					tableLayout_Main.SetRow(label_Attachments, tableLayout_Main.GetRow(controlAttachments));
				}

				// Vertically align the text centrally on the row
				int margin = ScaleUtils.Scale(this, 3);

				if (controlAttachments.HasItems)
				{
					label_Attachments.Dock = DockStyle.Top;
					// Centres the label text on the first attachment row. For example, a row
					// height of 24, a label height of 16 and a list top margin of 3 give a top
					// margin of 4 + 3 = 7.
					label_Attachments.Margin = new Padding(
						margin,
						(int)Math.Round((controlAttachments.RowHeight - label_Attachments.Height) / 2f) + controlAttachments.Margin.Top,
						margin, margin);
				}
				else
				{
					label_Attachments.Margin = new Padding(margin);
					label_Attachments.Dock = DockStyle.Fill;
				}
			}
		}

		private void showTimeZoneUI()
		{
			// One-way expansion: the link is removed and disposed, so it cannot be shown again.
			timeZoneUiExpanded = true;

			tableLayout_Main.SuspendLayout();

			// Remove the old link and move one of the ComboBoxTimeZones to its place
			linkLabel_AddTimeZone.Visible = false;
			comboBoxTimeZone_StartTimezone.Visible = true;
			comboBoxTimeZone_EndTimezone.Visible = true;
			tableLayout_Main.Controls.Remove(linkLabel_AddTimeZone);
			linkLabel_AddTimeZone.Dispose();

			// Time zone combo boxes occupy two columns
			int correctColumn = tableLayout_Main.GetCellPosition(comboBoxTimeZone_StartTimezone).Column;
			// Moves both zone combos one column right and makes each span two columns, in place of
			// the removed link.
			tableLayout_Main.SetColumn(comboBoxTimeZone_StartTimezone, correctColumn + 1);
			tableLayout_Main.SetColumn(comboBoxTimeZone_EndTimezone, correctColumn + 1);
			tableLayout_Main.SetColumnSpan(comboBoxTimeZone_StartTimezone, 2);
			tableLayout_Main.SetColumnSpan(comboBoxTimeZone_EndTimezone, 2);

			tableLayout_Main.ResumeLayout();
		}

		private void CheckItemValidity()
		{
			// Deletion takes precedence over modification. Changed is cleared before Close so the
			// closing handler does not ask to save an item that is gone or stale.
			if (itemDeleted)
			{
				MailClient.Common.UI.MessageBox.Show(this, Resources.UI.Forms.ThisItemHasBeenDeleted, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Changed = false;
				Close();
			}
			else if (itemModified)
			{
				MailClient.Common.UI.MessageBox.Show(this, Resources.UI.Forms.ThisItemHasBeenUpdated, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Changed = false;
				Close();
			}
		}
		#endregion
	}
}
