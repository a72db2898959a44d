/*
 * Completes the week view's mouse gestures and handles its keyboard input and in-place title
 * editing, all driven by the shared Mode field. MouseUp finishes whatever the mouse-down and
 * mouse-move handlers started: a drag that creates a draft event, a resize, a move, or a click on
 * an already selected event. KeyDown moves or extends the selected time range in grid-cell steps
 * around markSelectionDate, and scrolls WeekStartHour so the active edge stays in view. Enter,
 * typing or a finished drag build a draft event in local time with EventComposer and open the
 * in-place TextBox through LocateAndFillTextbox and ShowTextBox. TextBoxKeyDown then saves the
 * draft, creates the event, or discards the edit.
 */
using System;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Attachments;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Event;
using MailClient.Schedule.Recurrence;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Schedule;
using MailClient.UI.Schedule;
using MailClient.Utils;
using MailClient.Schedule.TimeZone;
using MailClient.Common.UI;

namespace MailClient.UI.Controls.Calendar;

public partial class WeekCalendarView : CalendarView, IDisposable
{
#region Mouse events

		public override void MouseUp(object sender, MouseEventArgs e)
		{
			// The unbraced nested if means the whole else-if chain below binds to the Mode test,
			// so every branch runs only for the left button.
			if (e.Button == MouseButtons.Left)
			if (Mode == UserMode.Creating)
			{
				ParentControl.BalloonManager.ForceHideBalloon();
				Mode = UserMode.InitialEditing;
				DateTime startLocalTime, endLocalTime;
				// A drag can run upward, so the two ends are ordered first; dragging from 14:00
				// back to 10:00 gives a 10:00–14:00 draft.
				if (internalSelectedStartDate <= internalSelectedEndDate)
				{
					startLocalTime = internalSelectedStartDate;
					endLocalTime = internalSelectedEndDate;
				}
				else
				{
					startLocalTime = internalSelectedEndDate;
					endLocalTime = internalSelectedStartDate;
				}

				// Wall-clock times are passed with Kind set to Unspecified, next to their UTC
				// equivalents in the local zone. The reminder advance falls back to a TimeSpan of
				// -1 tick when there is no FolderNew.
				IEvent newItem = new EventComposer(
					null, null,
					DateTime.UtcNow,
					DateTime.SpecifyKind(startLocalTime, DateTimeKind.Unspecified),
					TimeZoneConvert.ConvertTimeToUtc(startLocalTime, TimeZoneInfo.Local), TimeZoneInfo.Local,
					DateTime.SpecifyKind(endLocalTime, DateTimeKind.Unspecified),
					TimeZoneConvert.ConvertTimeToUtc(endLocalTime, TimeZoneInfo.Local), TimeZoneInfo.Local,
					ScheduleStatus.Confirmed, Resources.UI.Controls.controlCalendar_base.NewEvent, "", "", null, null,
					null, "", null,
					new ScheduleClass(StandardScheduleClass.Public), ScheduleTransparency.Opaque,
					ParentControl.FolderNew?.DefaultReminderAdvance ?? new TimeSpan(-1),
					default, default, default, TimeZoneInfo.Local, null);

				// Scrolls the day grid up so the draft's start is visible, but not for all-day
				// items; with WeekStartHour 08:00 and a draft at 06:30, WeekStartHour becomes
				// 06:30.
				if (!ScheduleUtils.IsAllDay(newItem))
				{
					if (newItem.StartLocal.TimeOfDay < WeekStartHour)
					{
						WeekStartHour = newItem.StartLocal.TimeOfDay;
					}
				}

				LocateAndFillTextbox(newItem, true, true);
				ShowTextBox();
				// Selecting the default title lets the first keystroke replace it.
				TextBox.SelectAll();
				ParentControl.Invalidate();
                Program.Telemetry?.AddTimedEntry($"{nameof(UI)}.{nameof(Calendar)}.{nameof(WeekCalendarView)} {nameof(Studies_CustomData.EventCreatedByMouse)}");
			}
			else if (Mode == UserMode.ResizingUp || Mode == UserMode.ResizingBottom)
			{
				// The resize is committed only for events in writable folders.
				if (!ParentControl.SelectedEvent.Folder.IsReadOnly)
				{
					// A resize that collapses the event to zero length is widened to one grid
					// cell; with GridHeight 30 and start = end = 09:00, the end becomes 09:30.
					if (ParentControl.SelectedEvent.StartLocal == ParentControl.SelectedEvent.EndLocal)
					{
						ParentControl.SetLocalEndForSelectedEvent(ParentControl.SelectedEvent.StartLocal +
						                                          new TimeSpan(0, ParentControl.GridHeight, 0));
					}

					Mode = UserMode.SelectedExisting;
					// After a resize or a move, the selected range is set to the event's final
					// extent.
					ParentControl.SetSelectedDate(ParentControl.SelectedEvent.StartLocal,
						ParentControl.SelectedEvent.EndLocal);
					ParentControl.SelectedEventsEndUpdate();
                    Program.Telemetry?.AddTimedEntry($"{nameof(UI)}.{nameof(Calendar)}.{nameof(WeekCalendarView)} {nameof(Studies_CustomData.EventResizedByMouse)}");
				}
			}
			else if (Mode == UserMode.SelectedExisting)
			{
				// With the disjoint modifier held, a click toggles the clicked event's membership
				// in the multi-selection, and the view is invalidated only when an event is
				// removed.
				if(Control.ModifierKeys.IsDisjointModifier())
				{
					var selectedEvent = GetEventAtLocation(e.Location);
					if (selectedEvent != null)
					{
						if (ParentControl.SelectedEventsContainsItem(selectedEvent))
						{
							ParentControl.RemoveSelectedEvent(selectedEvent);
							ParentControl.Invalidate();
						}
						else
						{
							ParentControl.AddSelectedEvent(selectedEvent);
						}
					}
				}
				else if (!selectedExistingOnlyByMouseDown && ParentControl.SelectedEvent != null &&
				         !handlingDoubleClick &&
				         !ParentControl.SelectedEvent.Folder.IsReadOnly &&
				         ParentControl.SelectedEvent.GetScheduleUserRole(out _, out _) == ScheduleUserRole.Owner &&
				         GetSelectedCharByClick(e.X, e.Y, out var charIndex))
				{
					// This branch is reached only when the event was not just selected by this
					// same click, no double-click is in progress, the folder is writable, the user
					// is the Owner, and the click hit a character of the title. The placeholder
					// shown for untitled events is cleared so the user starts from an empty title
					// with the caret at 0.
					if (TextBox.Text.Equals(MailClient.Schedule.Resources.UI_base.NoTitle) &&
					    ParentControl.SelectedEvent.Summary.IsNullOrEmpty())
					{
						TextBox.Text = "";
						charIndex = 0;
					}
					ParentControl.BalloonManager.ForceHideBalloon();
					// Multi-day events are left out of the scroll adjustment; single-day ones
					// scroll up so their start is visible.
					if (!CalendarUtils.IsMultiday(ParentControl.SelectedEvent))
					{
						if (ParentControl.SelectedEvent.StartLocal.TimeOfDay < WeekStartHour)
						{
							WeekStartHour = ParentControl.SelectedEvent.StartLocal.TimeOfDay;
						}
					}
					// The text box is placed over the existing event, and the caret goes to the
					// clicked character with nothing selected.
					LocateAndFillTextbox(ParentControl.SelectedEvent, false, true);
					Mode = UserMode.Editing;
					TextBox.SelectionStart = charIndex;
					TextBox.SelectionLength = 0;
					ShowTextBox();
					ParentControl.Invalidate();
					Program.Telemetry
						?.AddTimedEntry($"UI.Calendar.WeekCalendarView {nameof(Studies_CustomData.EventEditedByMouse)}");
				}

				// Both flags are cleared on every mouse-up in this mode, so each one affects only
				// the mouse-up that follows the press that set it.
				selectedExistingOnlyByMouseDown = false;
				handlingDoubleClick = false;
			}
			else if (Mode == UserMode.Moving)
			{
				// Ends the drag, then aligns the selected range with the moved event's new times.
				Dragging = false;
				Mode = UserMode.SelectedExisting;
				ParentControl.SelectedEventsEndUpdate();
				if (ParentControl.SelectedEvent != null)
				{
					ParentControl.SetSelectedDate(ParentControl.SelectedEvent.StartLocal,
						ParentControl.SelectedEvent.EndLocal);
				}

				selectedExistingOnlyByMouseDown = false;
				ParentControl.Invalidate();
                Program.Telemetry?.AddTimedEntry($"{nameof(UI)}.{nameof(Calendar)}.{nameof(WeekCalendarView)} {nameof(Studies_CustomData.EventMovedByMouse)}");
			}
		}
#endregion

#region Key events
		
		/// <summary>
		/// Arrow keys move the selection by a grid cell vertically or to the next visible day
		/// horizontally; with Shift they grow or shrink the selection at the edge that
		/// markSelectionDate marks. Every arrow key clears the selected event and returns to
		/// Browsing.
		/// </summary>
		public override void KeyDown(object sender, KeyEventArgs e)
		{
			ParentControl.BalloonManager.HideBalloon();
			if (e.KeyCode == Keys.Left)
			{
				int numDays;
				int i = 0;
				// Finds the index of the marked day among VisibleDays; the loop leaves i at Count
				// when that day is not visible.
				for (; i < VisibleDays.Count && VisibleDays[i] != markSelectionDate.Date; i++) { }
				// On the first visible day, the step goes to the previous calendar day. With
				// ShowWorkDaysOnly, non-work days are skipped, using WorkDays indexed by DayOfWeek
				// with day starting at the previous day. From Monday with Monday–Friday as work
				// days, it checks Sunday and then Saturday and stops at Friday, giving numDays 3.
				// The cap of 7 ends the loop when no day is a work day.
				if (i == 0)
				{
					numDays = 1;
					if (ParentControl.ShowWorkDaysOnly)
					{
						int day = (int)markSelectionDate.DayOfWeek - 1;
						if (day < 0) day = 6;
						while(!ParentControl.WorkDays[day] && numDays < 7)
						{
							day--;
							if (day < 0) day = 6;
							numDays++;
						}
					}
				}
				else {
					numDays = (int)(markSelectionDate.Date - VisibleDays[i-1].Date).TotalDays;
				}
				// Left and Right treat the key as shifted only when Shift is the sole modifier,
				// whereas Up and Down accept Shift combined with other modifiers.
				if (e.Modifiers == Keys.Shift)
				{
					// When the active edge is the start, the start moves back. If the moved mark
					// still lies at or after the start, the end shrinks to one cell past the new
					// mark. Otherwise the selection spans from the new mark to the end of the old
					// mark's cell.
					if(ParentControl.SelectedDateStart == markSelectionDate)
					{
						ParentControl.SelectedDateStart = markSelectionDate - new TimeSpan(numDays, 0, 0, 0);
					}
					else if(ParentControl.SelectedDateStart <= (markSelectionDate - new TimeSpan(numDays, 0, 0, 0)))
					{
						// changingSelectedDate is true only while SelectedDateEnd and
						// markSelectionDate are being updated together.
						changingSelectedDate = true;
						ParentControl.SelectedDateEnd = (markSelectionDate - new TimeSpan(numDays, 0, 0, 0)).AddMinutes(ParentControl.GridHeight);
						markSelectionDate = ParentControl.SelectedDateEnd.AddMinutes(-ParentControl.GridHeight);
						changingSelectedDate = false;
						UpdateWeekStartDate(true, true);
						ParentControl.Invalidate();
					}
					else
					{
						ParentControl.SetSelectedDate(markSelectionDate - new TimeSpan(numDays, 0, 0, 0),
							markSelectionDate.AddMinutes(ParentControl.GridHeight));
					}
				}
				else
				{
					// Without Shift, the whole selection moves back by numDays.
					ParentControl.DecreaseSelectedDateBy(new TimeSpan(numDays, 0, 0, 0));
				}

				ParentControl.SelectedEvent = null;
				Mode = UserMode.Browsing;
			}
			else if (e.KeyCode == Keys.Right)
			{
				int numDays;
				int i = VisibleDays.Count - 1;
				for (; i >= 0 && VisibleDays[i] != markSelectionDate.Date; i--) { }
				// This mirrors the Left case: on Friday with Monday–Friday as work days, Saturday
				// and Sunday are skipped and numDays is 3, landing on Monday.
				if (i == VisibleDays.Count - 1)
				{
					numDays = 1;
					if(ParentControl.ShowWorkDaysOnly)
					{
						int day = (int)markSelectionDate.Date.DayOfWeek + 1;
						if (day > 6) day = 0;
						while(!ParentControl.WorkDays[day] && numDays < 7)
						{
							day++;
							if (day > 6) day = 0;
							numDays++;
						}
					}
				}
				else
				{
					numDays = (int)(VisibleDays[i + 1].Date - markSelectionDate.Date).TotalDays;
				}
				if (e.Modifiers == Keys.Shift)
				{
					// The active edge is the end when its last cell starts at markSelectionDate.
					// In that case the end is extended, and the week is reloaded once the mark
					// passes WeekEndDate.
					if (ParentControl.SelectedDateEnd.AddMinutes(-ParentControl.GridHeight) == markSelectionDate)
					{
						ParentControl.SelectedDateEnd = (markSelectionDate + new TimeSpan(numDays, 0, 0, 0)).AddMinutes(ParentControl.GridHeight);
						markSelectionDate = ParentControl.SelectedDateEnd.AddMinutes(-ParentControl.GridHeight);
						if (markSelectionDate > WeekEndDate)
						{
							UpdateWeekStartDate(true, true);
							ParentControl.Invalidate();
						}
					}
					else if (ParentControl.SelectedDateEnd <= (markSelectionDate + new TimeSpan(numDays, 0, 0, 0)))
					{
						// When moving the mark passes the current end, the selection flips so it
						// runs from the old end's last cell to one cell past the new mark.
						ParentControl.SetSelectedDate(
							ParentControl.SelectedDateEnd.AddMinutes(-ParentControl.GridHeight),
							(markSelectionDate + new TimeSpan(numDays, 0, 0, 0)).AddMinutes(ParentControl.GridHeight));
						markSelectionDate = ParentControl.SelectedDateEnd.AddMinutes(-ParentControl.GridHeight);
					}
					else
					{
						ParentControl.SelectedDateStart = markSelectionDate + new TimeSpan(numDays, 0, 0, 0);
					}
				}
				else
				{
					ParentControl.IncreaseSelectedDateBy(new TimeSpan(numDays, 0, 0, 0));
				}

				ParentControl.SelectedEvent = null;
				Mode = UserMode.Browsing;
			}
			else if (e.KeyCode == Keys.Up)
			{
				if ((e.Modifiers & Keys.Shift) != 0)
				{
					if (ParentControl.SelectedDateStart == markSelectionDate)
					{
						// Growing upward is refused when it would cross midnight; with GridHeight
						// 30, a start of 00:00 would step back to 23:30 on the previous date, so
						// nothing changes.
						if (ParentControl.SelectedDateStart.Date ==
						    ParentControl.SelectedDateStart.AddMinutes(-ParentControl.GridHeight).Date)
						{
							ParentControl.SelectedDateStart -= new TimeSpan(0, ParentControl.GridHeight, 0);
							// The test reads the weekStartHour field while the assignment goes
							// through the WeekStartHour property; either way, the grid scrolls up
							// so the new start is visible.
							if (ParentControl.SelectedDateStart - ParentControl.SelectedDateStart.Date <
							    weekStartHour)
							{
								WeekStartHour = ParentControl.SelectedDateStart - ParentControl.SelectedDateStart.Date;
							}
						}
					}
					else
					{
						// When the active edge is the end, Shift+Up shrinks the selection from the
						// bottom, and the mark follows the new last cell.
						ParentControl.SelectedDateEnd -= new TimeSpan(0, ParentControl.GridHeight, 0);
						markSelectionDate = ParentControl.SelectedDateEnd.AddMinutes(-ParentControl.GridHeight);
						if (markSelectionDate - markSelectionDate.Date < weekStartHour)
						{
							WeekStartHour = markSelectionDate - markSelectionDate.Date;
						}
					}
				}
				else if (ParentControl.SelectedDateStart.Date ==
				         ParentControl.SelectedDateStart.AddMinutes(-ParentControl.GridHeight).Date)
				{
					// Plain Up collapses the selection to the single cell just above the current
					// start.
					ParentControl.SetSelectedDate(
						ParentControl.SelectedDateStart.AddMinutes(-ParentControl.GridHeight),
						ParentControl.SelectedDateStart);
					if (ParentControl.SelectedDateStart - ParentControl.SelectedDateStart.Date < weekStartHour)
					{
						WeekStartHour = ParentControl.SelectedDateStart - ParentControl.SelectedDateStart.Date;
					}
				}

				ParentControl.SelectedEvent = null;
				Mode = UserMode.Browsing;
			}
			else if (e.KeyCode == Keys.Down)
			{
				if ((e.Modifiers & Keys.Shift) != 0)
				{
					if (ParentControl.SelectedDateEnd.AddMinutes(-ParentControl.GridHeight) == markSelectionDate)
					{
						// Growing downward is allowed only while the end stays on the same date,
						// so with GridHeight 30 an end of 23:30 cannot step to 00:00.
						if (ParentControl.SelectedDateEnd.Date ==
						    ParentControl.SelectedDateEnd.AddMinutes(ParentControl.GridHeight).Date)
						{
							ParentControl.SelectedDateEnd += new TimeSpan(0, ParentControl.GridHeight, 0);
							markSelectionDate = ParentControl.SelectedDateEnd.AddMinutes(-ParentControl.GridHeight);
							// Scrolls so the end stays inside the window of ShownHours hours. With
							// WeekStartHour 08:00, ShownHours 10 and an end of 18:30,
							// WeekStartHour becomes 08:30.
							if (ParentControl.SelectedDateEnd - ParentControl.SelectedDateEnd.Date >
							    WeekStartHour + new TimeSpan(ParentControl.ShownHours, 0, 0))
							{
								WeekStartHour = (ParentControl.SelectedDateEnd - ParentControl.SelectedDateEnd.Date) -
								                new TimeSpan(ParentControl.ShownHours, 0, 0);
							}
						}
					}
					else
					{
						// When the active edge is the start, Shift+Down shrinks the selection from
						// the top.
						ParentControl.SelectedDateStart += new TimeSpan(0, ParentControl.GridHeight, 0);
						if (markSelectionDate - markSelectionDate.Date >
						    WeekStartHour + new TimeSpan(ParentControl.ShownHours, 0, 0))
						{
							WeekStartHour = (markSelectionDate - markSelectionDate.Date) -
							                new TimeSpan(ParentControl.ShownHours, 0, 0);
						}
					}
				}
				else if (ParentControl.SelectedDateStart.Date ==
				         ParentControl.SelectedDateStart.AddMinutes(ParentControl.GridHeight).Date)
				{
					// Plain Down collapses the selection to the single cell after the current
					// start, provided that cell starts on the same date.
					ParentControl.SetSelectedDate(
						ParentControl.SelectedDateStart.AddMinutes(ParentControl.GridHeight),
						ParentControl.SelectedDateStart.AddMinutes(ParentControl.GridHeight * 2));
					// Scrolls once the end passes the bottom by at least a cell. With
					// WeekStartHour 08:00, ShownHours 10 and GridHeight 30, an end of 18:30 sets
					// WeekStartHour to 08:30.
					if (ParentControl.SelectedDateEnd - ParentControl.SelectedDateEnd.Date >=
					    WeekStartHour + new TimeSpan(ParentControl.ShownHours, 0, 0) +
					    new TimeSpan(0, ParentControl.GridHeight, 0))
					{
						WeekStartHour = (ParentControl.SelectedDateEnd - ParentControl.SelectedDateEnd.Date) -
						                new TimeSpan(ParentControl.ShownHours, 0, 0);
					}
					else if (ParentControl.SelectedDateEnd - ParentControl.SelectedDateEnd.Date ==
					         new TimeSpan(0))
					{
						// An end at exactly midnight, from the day's last cell, shows the bottom
						// of the day; with ShownHours 10, WeekStartHour becomes 14:00.
						WeekStartHour = new TimeSpan(1, 0, 0, 0) -
						                new TimeSpan(ParentControl.ShownHours, 0, 0);
					}
				}

				ParentControl.SelectedEvent = null;
				Mode = UserMode.Browsing;
			}
			else if (e.KeyCode == Keys.PageDown)
			{
				// Page keys move the selection by a whole week.
				ParentControl.IncreaseSelectedDateBy(new TimeSpan(7, 0, 0, 0));
			}
			else if (e.KeyCode == Keys.PageUp)
			{
				ParentControl.DecreaseSelectedDateBy(new TimeSpan(7, 0, 0, 0));
			}
			else if (e.KeyCode == Keys.Home)
			{
				ParentControl.SelectedDate = DateTime.Now;
			}
			else if (e.KeyCode == Keys.Enter && !ParentControl.ReadOnly)
			{
				// Enter opens the full edit dialog only when exactly one existing event is
				// selected. Otherwise, from Browsing or ClickedInCorrectArea, it starts a draft
				// over the selected range in a writable FolderNew.
				if (Mode == UserMode.SelectedExisting && ParentControl.SelectedEvents.Count == 1)
				{
					CommonOperations.ShowEditScheduleObjectDialog(ParentControl.SelectedEvent);
				}
				else if(ParentControl.FolderNew != null && !ParentControl.FolderNew.IsReadOnly)
				{
					if (Mode == UserMode.Browsing || Mode == UserMode.ClickedInCorrectArea)
					{
						ParentControl.BalloonManager.ForceHideBalloon();
						Mode = UserMode.InitialEditing;
						// The control's current range is copied into the internal fields, because
						// the draft and any later commit read those fields.
						internalSelectedStartDate = ParentControl.SelectedDateStart;
						internalSelectedEndDate = ParentControl.SelectedDateEnd;
						DateTime startLocalTime, endLocalTime;
						if (internalSelectedStartDate <= internalSelectedEndDate)
						{
							startLocalTime = internalSelectedStartDate;
							endLocalTime = internalSelectedEndDate;
						}
						else
						{
							startLocalTime = internalSelectedEndDate;
							endLocalTime = internalSelectedStartDate;
						}

						if (ParentControl.SelectedEvent != null)
						{
							ParentControl.SelectedEvent = null;
						}

						IEvent newItem = new EventComposer(
							null, null,
							DateTime.UtcNow,
							DateTime.SpecifyKind(startLocalTime, DateTimeKind.Unspecified),
							TimeZoneConvert.ConvertTimeToUtc(startLocalTime, TimeZoneInfo.Local), TimeZoneInfo.Local,
							DateTime.SpecifyKind(endLocalTime, DateTimeKind.Unspecified),
							TimeZoneConvert.ConvertTimeToUtc(endLocalTime, TimeZoneInfo.Local), TimeZoneInfo.Local,
							ScheduleStatus.Confirmed, Resources.UI.Controls.controlCalendar_base.NewEvent,
							string.Empty, string.Empty, null, null,
							null, string.Empty, null,
							new ScheduleClass(StandardScheduleClass.Public), ScheduleTransparency.Opaque,
							ParentControl.FolderNew?.DefaultReminderAdvance ?? new TimeSpan(-1),
							default, default, default, TimeZoneInfo.Local,
							null);
						// Unlike mouse creation, this scroll adjustment does not exclude all-day
						// drafts.
						if (newItem.StartLocal.TimeOfDay < WeekStartHour)
						{
							WeekStartHour = newItem.StartLocal.TimeOfDay;
						}

						LocateAndFillTextbox(newItem, true, true);
						ShowTextBox();
						ParentControl.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// These return the time and all-day flag recorded at the last right-click.
		/// </summary>
		public override DateTime SelectedDateTimeByRightClick => lastSelectedDateTimeByRightClick;
		public override bool SelectedAllDayByRightClick => lastSelectedAllDayByRightClick;

		/// <summary>
		/// Typing a letter or digit in an idle state starts a draft whose title is that character,
		/// so typing continues straight into the new event's title.
		/// </summary>
		public override void KeyPress(object sender, KeyPressEventArgs e)
		{
			if (Char.IsLetterOrDigit(e.KeyChar) && ParentControl.FolderNew != null && !ParentControl.ReadOnly &&
			    !ParentControl.FolderNew.IsReadOnly)
			{
				if (Mode == UserMode.ClickedInCorrectArea || Mode == UserMode.Browsing ||
				    Mode == UserMode.DraggedInCorrectArea)
				{
					ParentControl.BalloonManager.ForceHideBalloon();
					Mode = UserMode.InitialEditing;
					internalSelectedStartDate = ParentControl.SelectedDateStart;
					internalSelectedEndDate = ParentControl.SelectedDateEnd;
					DateTime startLocalTime, endLocalTime;
					if (internalSelectedStartDate <= internalSelectedEndDate)
					{
						startLocalTime = internalSelectedStartDate;
						// A selection exactly one grid cell long is widened to the folder's
						// DefaultMeetingLength, and the control's range is updated to match. With
						// 09:00–09:30 and a one-hour default, the range becomes 09:00–10:00.
						if (ParentControl.FolderNew != null && internalSelectedEndDate - internalSelectedStartDate == new TimeSpan(0, ParentControl.GridHeight, 0))
						{
							internalSelectedEndDate = endLocalTime = startLocalTime + ParentControl.FolderNew.DefaultMeetingLength;
							ParentControl.SetSelectedDateInternal(startLocalTime, endLocalTime);
						}
						else endLocalTime = internalSelectedEndDate;
					}
					else
					{
						startLocalTime = internalSelectedEndDate;
						if (ParentControl.FolderNew != null && internalSelectedStartDate - internalSelectedEndDate == new TimeSpan(0, ParentControl.GridHeight, 0))
						{
							// In the reversed case the widened end is stored back into
							// internalSelectedStartDate, which keeps the fields in their swapped
							// order.
							internalSelectedStartDate = endLocalTime = startLocalTime + ParentControl.FolderNew.DefaultMeetingLength;
							ParentControl.SetSelectedDateInternal(startLocalTime, endLocalTime);
						}
						else endLocalTime = internalSelectedStartDate;
					}

					if (ParentControl.SelectedEvent != null)
					{
						ParentControl.SelectedEvent = null;
					}

					IEvent newItem = new EventComposer(
						null, null,
						DateTime.UtcNow,
						DateTime.SpecifyKind(startLocalTime, DateTimeKind.Unspecified),
						TimeZoneConvert.ConvertTimeToUtc(startLocalTime, TimeZoneInfo.Local), TimeZoneInfo.Local,
						DateTime.SpecifyKind(endLocalTime, DateTimeKind.Unspecified),
						TimeZoneConvert.ConvertTimeToUtc(endLocalTime, TimeZoneInfo.Local), TimeZoneInfo.Local,
						ScheduleStatus.Confirmed, e.KeyChar.ToString(), string.Empty,
						string.Empty, null, null,
						null, string.Empty, null,
						new ScheduleClass(StandardScheduleClass.Public), ScheduleTransparency.Opaque,
						ParentControl.FolderNew?.DefaultReminderAdvance ?? new TimeSpan(-1),
						default, default, default,
						TimeZoneInfo.Local, null);
					if (newItem.StartLocal.TimeOfDay < WeekStartHour)
					{
						WeekStartHour = newItem.StartLocal.TimeOfDay;
					}

					LocateAndFillTextbox(newItem, true, true);
					// The caret goes after the typed character so later keystrokes append to it.
					TextBox.SelectionStart = TextBox.Text.Length;
					// Refresh repaints at once, so the widened selection is drawn before the text
					// box appears.
					ParentControl.Refresh();
					ShowTextBox();
                    Program.Telemetry?.AddTimedEntry($"{nameof(UI)}.{nameof(Calendar)}.{nameof(WeekCalendarView)} {nameof(Studies_CustomData.EventCreatedByKeyboard)}");
				}
			}
		}

		/// <summary>
		/// Escape discards the in-place edit in both editing modes without saving. Enter without
		/// Shift commits it: SaveActual updates the existing event, while CreateNewFromActual
		/// creates the draft and makes it the selected event before the events are reloaded.
		/// </summary>
		public override void TextBoxKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				Mode = UserMode.Browsing;
				TextBox.Visible = false;
				ParentControl.SelectedEvent = null;
				ParentControl.Invalidate();
				ParentControl.Focus();
			}
			else if (e.KeyCode == Keys.Enter && !e.Shift)
			{
				if (Mode == UserMode.Editing)
				{
					SaveActual();
					Mode = UserMode.SelectedExisting;
					ParentControl.Invalidate();
					ParentControl.Focus();
				}
				else if (Mode == UserMode.InitialEditing)
				{
					Mode = UserMode.SelectedExisting;
					ParentControl.SelectedEvent = CreateNewFromActual();
					RefreshEvents();
					TextBox.Visible = false;
					ParentControl.Invalidate();
					ParentControl.Focus();
				}
			}
		}
		
		
#endregion
	}
