/*
 * Fills the event form's controls from an IEvent and, on save, gathers them back through
 * SaveDataToEventWithDescription. LoadDataFromEvent sets shared fields (organizer, attendees,
 * descriptionToLoad, locationAttendee) and then takes one of two paths: read-only labels when
 * displayMode is not Normal, or editable fields otherwise. SaveDataToEvent and SaveDataToTempEvent
 * first read the description editor's HTML through two nested asynchronous callbacks, so onSuccess
 * runs only after both results arrive. SaveDataToEvent passes the evnt field by ref with
 * saveToFolder true, and SaveDataToTempEvent passes a local copy or null with saveToFolder false.
 */
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Protocols.Gdata;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Event;
using MailClient.Schedule.Recurrence;
using MailClient.Schedule.TimeZone;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Utils;
using System;
using System.Linq;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

public partial class formEvent
{
	private void LoadDataFromEvent(IEvent evnt)
	{
		// A bare "mailto:" address counts as no organizer.
		if (evnt.OrganizerAddress != null && evnt.OrganizerAddress.OriginalString != "mailto:")
		{
			// The organizer's matching attendee entry, if any, supplies type, role and part
			// status; otherwise they default to individual, optional participant and needs-action.
			Attendee attendee = evnt.Attendees.FirstOrDefault(delegate(Attendee a)
			{
				return UriCompare.UriEquals(a.AttendeeAddress, evnt.OrganizerAddress);
			});
			organizer = new Attendee(evnt.OrganizerDisplayName ?? string.Empty, evnt.OrganizerAddress, attendee?.Type ?? new AttendeeType(StandardAttendeeType.Individual), attendee?.Role ?? new AttendeeRole(StandardAttendeeRole.OptionalParticipant), attendee?.PartStatus ?? new AttendeePartStatus(StandardAttendeePartStatus.NeedsAction), isRsvp: false, new Uri[0], new Uri[0], evnt.OrganizerSentBy);
		}
		else if (evnt.Attendees.Count > 0)
		{
			// Attendees with no usable organizer get one through SetNewOrganizer.
			SetNewOrganizer();
		}
		// Appends to the attendees list rather than replacing it.
		attendees.AddRange(evnt.Attendees.ToList());
		if (evnt.HasReminder)
		{
			TimeSpan reminderAdvance = evnt.ReminderAdvance;
			// A ReminderAdvance of -1 ticks means no fixed advance, so it is derived from
			// NextReminder: a start of 10:00 with a next reminder of 09:45 in the start zone gives
			// 15 minutes.
			if (reminderAdvance.Ticks != -1)
			{
				combo_General_Reminder.SelectedAdvance = evnt.ReminderAdvance;
			}
			else
			{
				combo_General_Reminder.SelectedAdvance = evnt.Start - TimeZoneConvert.ConvertTimeFromUtc(evnt.NextReminder, evnt.StartTimeZone);
			}
		}
		descriptionToLoad = evnt.Description.DetectAndReplaceLinks();
		if (!string.IsNullOrEmpty(evnt.Summary))
		{
			base.Text = string.Concat(evnt.Summary, " - ", defaultTitle);
		}
		if (editRecurrence)
		{
			comboRecurrence.LoadData(evnt.Recurrence, evnt.StartTimeZone);
		}
		controlAttachments.LoadAttachments(evnt);
		if (evnt.OnlineMeetingUri != null && evnt.OnlineMeetingUri.Scheme != "zaltavik")
		{
			LinkLabelOnlineMeeting.Text = evnt.OnlineMeetingUri.AbsoluteUri;
		}
		// Both Private and Confidential tick the private box, but only Private maps to visibility
		// index 2; Public is 1 and anything else, Confidential included, is 0.
		check_General_Private.Checked = evnt.Class.Class == StandardScheduleClass.Private || evnt.Class.Class == StandardScheduleClass.Confidential;
		if (evnt.Class.Class == StandardScheduleClass.Private)
		{
			combo_Google_Visibility.SelectedIndex = 2;
		}
		else if (evnt.Class.Class == StandardScheduleClass.Public)
		{
			combo_Google_Visibility.SelectedIndex = 1;
		}
		else
		{
			combo_Google_Visibility.SelectedIndex = 0;
		}
		bool flag = evnt.IsAllDay();
		// Any non-Normal mode shows the event as labels in the advanced layout and hides the link
		// that switches to it.
		if (displayMode != DisplayMode.Normal)
		{
			setFormMode(FormMode.Advanced);
			linkLabel_AdvancedOptions.Visible = false;
			SetAttachmentsLabel(evnt.Attachments.Count == 0);
			selectableLabel_ReadOnly_Summary.Text = evnt.Summary;
			if (string.IsNullOrEmpty(evnt.Location))
			{
				selectableLabel_ReadOnly_Location.Visible = label_Location.Visible = linkLabel_ReadOnly_Location.Visible = false;
			}
			else if (Uri.TryCreate(evnt.Location, UriKind.Absolute, out var result))
			{
				linkLabel_ReadOnly_Location.Visible = true;
				selectableLabel_ReadOnly_Location.Visible = false;
				linkLabel_ReadOnly_Location.Text = result.AbsoluteUri;
			}
			else
			{
				linkLabel_ReadOnly_Location.Visible = false;
				selectableLabel_ReadOnly_Location.Visible = true;
				selectableLabel_ReadOnly_Location.Text = evnt.Location;
			}
			// Fixed time labels are used except for a non-master occurrence in Attendee mode,
			// which gets the time and zone pickers instead.
			if (displayMode != DisplayMode.Attendee || evnt.Type == RecurringItemType.Master)
			{
				if (flag)
				{
					selectableLabel_ReadOnly_Start.Text = evnt.StartLocal.ToSafeString("D");
					selectableLabel_ReadOnly_Start.Text = selectableLabel_ReadOnly_Start.Text + " (" + MailClient.Resources.Storage.Application.Schedule.AllDay + ")";
				}
				else
				{
					selectableLabel_ReadOnly_Start.Text = evnt.StartLocal.ToSafeString("F");
				}
				// An end of DateTime.MaxValue hides the end row entirely.
				if (evnt.EndLocal == DateTime.MaxValue)
				{
					selectableLabel_ReadOnly_End.Visible = label_End.Visible = false;
				}
				else
				{
					selectableLabel_ReadOnly_End.Visible = true;
					if (flag)
					{
						// All-day ends are exclusive, so one second is taken off: an end at
						// midnight starting the 4th displays as the 3rd.
						selectableLabel_ReadOnly_End.Text = evnt.EndLocal.AddSeconds(-1.0).ToSafeString("D");
					}
					else
					{
						selectableLabel_ReadOnly_End.Text = evnt.EndLocal.ToSafeString("F");
					}
				}
			}
			else
			{
				comboBoxTimeZone_StartTimezone.AddTimeZone(evnt.StartTimeZone);
				comboBoxTimeZone_StartTimezone.AddTimeZone(evnt.EndTimeZone);
				comboBoxTimeZone_EndTimezone.AddTimeZone(evnt.StartTimeZone);
				comboBoxTimeZone_EndTimezone.AddTimeZone(evnt.EndTimeZone);
				comboBoxTimeZone_StartTimezone.SelectedTimeZone = evnt.StartTimeZone;
				comboBoxTimeZone_EndTimezone.SelectedTimeZone = evnt.EndTimeZone;
				Start = evnt.Start;
				End = evnt.End;
				check_General_AllDay.Checked = flag;
				// The zone pickers appear when either zone differs from local, unless the event is
				// all-day with both zones floating.
				if ((!evnt.StartTimeZone.Equals(TimeZoneInfo.Local) || !evnt.EndTimeZone.Equals(TimeZoneInfo.Local)) && (!evnt.IsAllDay() || !evnt.StartTimeZone.Equals(TimeZoneConvert.Floating) || !evnt.EndTimeZone.Equals(TimeZoneConvert.Floating)))
				{
					showTimeZoneUI();
				}
				// Both flags are cleared once start, end and all-day are set.
				changingEndTime = changingStartTime = false;
			}
			bool visible = !string.IsNullOrEmpty(evnt.Description);
			text_General_Description.Visible = label_Description.Visible = visible;
			if (evnt.Attendees.Count == 0)
			{
				label_Participants.Visible = tableLayout_Participants.Visible = false;
				// Collapses the row below the participants label.
				int row = tableLayout_Main.GetRow(label_Participants);
				tableLayout_Main.RowStyles[row + 1].Height = 0f;
			}
			else
			{
				LoadAttendees();
				// Without a description, the participants area is stretched to fill the form and
				// the description row is shrunk to zero height.
				if (!visible)
				{
					int row2 = tableLayout_Main.GetRow(tableLayout_Participants);
					tableLayout_Main.RowStyles[row2].SizeType = SizeType.Percent;
					tableLayout_Main.RowStyles[row2].Height = 100f;
					row2 = tableLayout_Participants.GetRow(controlDisplayContactContainer);
					tableLayout_Participants.RowStyles[row2].SizeType = SizeType.Percent;
					tableLayout_Participants.RowStyles[row2].Height = 100f;
					controlDisplayContactContainer.Dock = DockStyle.Fill;
					row2 = tableLayout_Main.GetRow(text_General_Description);
					tableLayout_Main.RowStyles[row2].SizeType = SizeType.Absolute;
					tableLayout_Main.RowStyles[row2].Height = 0f;
				}
			}
			// Only non-ReadOnly modes, reaching here as Attendee, expose participation status,
			// category and show-as.
			if (displayMode != DisplayMode.ReadOnly)
			{
				combo_ReadOnly_ParticipationStatus.Status = attendee.PartStatus.PartStatus;
				combo_General_Category.SetItemAsSource(evnt, ItemType.Event);
				combo_General_ShowAs.SelectedIndex = TransparencyToShowAsIndex(evnt.Transparency);
			}
		}
		else
		{
			text_General_Summary.Text = evnt.Summary;
			// A location attendee is recognised by its Location type and a display name equal to
			// the location text.
			locationAttendee = evnt.Attendees.FirstOrDefault((Attendee a) => a.Type.Type == StandardAttendeeType.Location && a.DisplayName == evnt.Location);
			if (locationAttendee != null)
			{
				text_General_Location.AddUri(locationAttendee.DisplayName, locationAttendee.AttendeeAddress, selected: true);
			}
			else
			{
				text_General_Location.Text = evnt.Location;
			}
			combo_General_ShowAs.SelectedIndex = TransparencyToShowAsIndex(evnt.Transparency);
			// Both flags stay raised while all-day, zones and times are set, then lowered.
			changingEndTime = changingStartTime = true;
			check_General_AllDay.Checked = flag;
			comboBoxTimeZone_StartTimezone.AddTimeZone(evnt.StartTimeZone);
			comboBoxTimeZone_StartTimezone.AddTimeZone(evnt.EndTimeZone);
			comboBoxTimeZone_EndTimezone.AddTimeZone(evnt.StartTimeZone);
			comboBoxTimeZone_EndTimezone.AddTimeZone(evnt.EndTimeZone);
			comboBoxTimeZone_StartTimezone.SelectedTimeZone = evnt.StartTimeZone;
			comboBoxTimeZone_EndTimezone.SelectedTimeZone = evnt.EndTimeZone;
			if (evnt.Type != RecurringItemType.Master)
			{
				Start = evnt.Start;
				End = evnt.End;
			}
			else
			{
				// A master shows its recurrence's first occurrence: a 09:00 start with a one-hour
				// duration ends at 10:00.
				Start = evnt.Recurrence.RecurrenceStart;
				End = evnt.Recurrence.RecurrenceStart + evnt.Recurrence.RecurrenceDuration;
			}
			if ((!evnt.StartTimeZone.Equals(TimeZoneInfo.Local) || !evnt.EndTimeZone.Equals(TimeZoneInfo.Local)) && (!evnt.IsAllDay() || !evnt.StartTimeZone.Equals(TimeZoneConvert.Floating) || !evnt.EndTimeZone.Equals(TimeZoneConvert.Floating)))
			{
				showTimeZoneUI();
			}
			changingEndTime = changingStartTime = false;
			if (evnt != null)
			{
				combo_General_Category.SetItemAsSource(evnt, ItemType.Event);
			}
			else
			{
				combo_General_Category.SetSource(evnt.CategoryNames, ItemType.Event);
			}
			LoadAttendees();
			// The advanced layout opens whenever any field it holds has content, including a
			// non-default visibility on a Google calendar account.
			if (check_General_Private.Checked || combo_General_Category.SelectedItem != null || controlAttachments.ItemsCount > 0 || evnt.Description.NotNullOrEmpty() || combo_General_Category.AllSelectedItems.Count > 0 || (stripButtonEventFolders_Folder.SelectedFolder?.Account is GdataCalendarAccount && combo_Google_Visibility.SelectedIndex > 0))
			{
				setFormMode(FormMode.Advanced);
			}
		}
	}

	private void SaveDataToEvent(Action<EventItem> onSuccess)
	{
		// Read-only forms, and unchanged events already stored in a physical folder, skip saving
		// and pass the current evnt straight to onSuccess.
		if (displayMode == DisplayMode.ReadOnly || (!Changed && evnt != null && evnt.Folder != null && evnt.Folder.IsPhysical))
		{
			Changed = false;
			onSuccess(evnt);
		}
		else if (text_General_Description.Visible)
		{
			// Inner HTML is fetched first and cleaned document HTML inside its callback, so both
			// strings exist when saving runs.
			text_General_Description.WebBrowser.GetInnerHtml(delegate(string innerHtmlText)
			{
				text_General_Description.WebBrowser.GetCleanedDocumentHtml(delegate(string innerDocumentHtml)
				{
					// Passing evnt by ref lets the save routine replace the form's event field.
					SaveDataToEventWithDescription(innerHtmlText, innerDocumentHtml, onSuccess, saveToFolder: true, ref evnt);
				}, CefWebBrowserEx.HtmlCleanType.EXCLUDE_DESCRIPTION_AND_SIGNATURE);
			});
		}
		else
		{
			// A hidden description editor saves with empty HTML strings.
			SaveDataToEventWithDescription(string.Empty, string.Empty, onSuccess, saveToFolder: true, ref evnt);
		}
	}

	private void SaveDataToTempEvent(Action<EventItem> onSuccess)
	{
		// Returns without calling onSuccess when a read-only form has no event.
		if (displayMode == DisplayMode.ReadOnly && evnt == null)
		{
			return;
		}
		if (text_General_Description.Visible)
		{
			text_General_Description.WebBrowser.GetInnerHtml(delegate(string innerHtmlText)
			{
				text_General_Description.WebBrowser.GetCleanedDocumentHtml(delegate(string innerDocumentHtml)
				{
					EventItem tempEventItem = null;
					if (displayMode == DisplayMode.Attendee && evnt != null)
					{
						// In Attendee mode the temporary item is a copy of evnt made with temp
						// false; other modes pass null.
						tempEventItem = new EventItem(evnt, temp: false);
					}
					// saveToFolder false keeps the result out of any folder, and the ref targets a
					// local, so evnt itself is left untouched.
					SaveDataToEventWithDescription(innerHtmlText, innerDocumentHtml, onSuccess, saveToFolder: false, ref tempEventItem);
				}, CefWebBrowserEx.HtmlCleanType.EXCLUDE_DESCRIPTION_AND_SIGNATURE);
			});
		}
		else
		{
			EventItem tempEventItem = null;
			// Without the description editor, both Attendee and ReadOnly modes copy evnt with temp
			// true.
			if (displayMode == DisplayMode.Attendee || displayMode == DisplayMode.ReadOnly)
			{
				if (evnt != null)
				{
					tempEventItem = new EventItem(evnt, temp: true);
				}
			}
			SaveDataToEventWithDescription(string.Empty, string.Empty, onSuccess, saveToFolder: false, ref tempEventItem);
		}
	}
}
