/*
 * Handles a mouse press in the week view, moving the control between its user modes. A right click
 * ends any creating, resizing or moving, and records the date under the pointer for later use. A
 * press on an event first commits any pending text edit, then updates the event selection
 * according to Shift and the other held modifiers. A left press on the grid starts a time-slot
 * selection, or extends one with Shift. A press outside both areas ends editing and clears the
 * selection.
 */
using MailClient.Common.UI;
using MailClient.Schedule.Event;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Schedule;
using MailClient.Utils;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Controls.Calendar
{
	public partial class WeekCalendarView : CalendarView, IDisposable
	{
		public override void MouseDown(object sender, MouseEventArgs e)
		{
			((Control)ParentControl).Focus();
			if (e.Button == MouseButtons.Right)
			{
				((Control)ParentControl).Cursor = Cursors.Default;
				if (Mode == CalendarView.UserMode.Creating)
				{
					Mode = CalendarView.UserMode.Browsing;
					((Control)ParentControl).Invalidate();
				}
				else if (Mode == CalendarView.UserMode.ResizingUp || Mode == CalendarView.UserMode.ResizingBottom)
				{
					// A resize that leaves the event with zero length gives it one grid step. With
					// GridHeight 30, a 9:00–9:00 event becomes 9:00–9:30.
					if (((ScheduleItem<EventItem>)(object)ParentControl.SelectedEvent).StartLocal == ((ScheduleItem<EventItem>)(object)ParentControl.SelectedEvent).EndLocal)
					{
						ParentControl.SetLocalEndForSelectedEvent(((ScheduleItem<EventItem>)(object)ParentControl.SelectedEvent).StartLocal + new TimeSpan(0, ParentControl.GridHeight, 0));
					}
					Mode = CalendarView.UserMode.SelectedExisting;
					ParentControl.SelectedEventsEndUpdate();
					((Control)ParentControl).Invalidate();
				}
				else if (Mode == CalendarView.UserMode.Moving)
				{
					Mode = CalendarView.UserMode.SelectedExisting;
					ParentControl.SelectedEventsEndUpdate();
					selectedExistingOnlyByMouseDown = false;
					((Control)ParentControl).Invalidate();
				}
				lastSelectedAllDayByRightClick = false;
				// Tries the timed grid first, then the all-day area, and falls back to the current
				// SelectedDate. The flag records whether the all-day lookup was the one that
				// matched.
				if (!GetDateTime(e.X, e.Y, false, out lastSelectedDateTimeByRightClick))
				{
					if (GetDateTime(e.X, e.Y, true, out lastSelectedDateTimeByRightClick))
					{
						lastSelectedAllDayByRightClick = true;
					}
					else
					{
						lastSelectedDateTimeByRightClick = ParentControl.SelectedDate;
					}
				}
			}
			else if (e.Button == MouseButtons.Left)
			{
				lastClickLocation = new Point(e.X, e.Y);
			}
			// A right click during a move has already switched to SelectedExisting above. Any
			// other button pressed mid-move stops here, so hit-testing cannot change the
			// selection.
			if (Mode == CalendarView.UserMode.Moving)
			{
				return;
			}
			EventItem eventAtLocation = GetEventAtLocation(e.Location);
			if (eventAtLocation != null)
			{
				if (e.Button == MouseButtons.Left)
				{
					// Kept so that a later drag can be compared with where the event started.
					startTimeBeforeMove = ((ScheduleItem<EventItem>)(object)eventAtLocation).StartLocal;
				}
				// Pressing an event that is already selected while editing only commits the text
				// and returns to the selected state.
				if (ParentControl.SelectedEventsContainsItem(eventAtLocation) && Mode == CalendarView.UserMode.Editing)
				{
					SaveActual();
					Mode = CalendarView.UserMode.SelectedExisting;
					((Control)ParentControl).Invalidate();
					return;
				}
				if (Mode == CalendarView.UserMode.Editing)
				{
					SaveActual();
				}
				else if (Mode == CalendarView.UserMode.InitialEditing)
				{
					// When the placeholder is still showing, nothing was typed, so no event is
					// created and the box is only hidden.
					if (!TextBox.IsPlaceholderActive)
					{
						ParentControl.SelectedEvent = CreateNewFromActual();
						RefreshEvents();
						((Control)TextBox).Visible = false;
						((Control)ParentControl).Invalidate();
						((Control)ParentControl).Focus();
					}
					else
					{
						((Control)TextBox).Visible = false;
					}
				}
				if (e.Button == MouseButtons.Left)
				{
					// For an event crossing local midnight, this records whether the press landed
					// on the later-day part. For 22:00–02:00, pressing at 01:00 on the next day
					// gives a different date, so it is true.
					if (CalendarUtils.SpansLocalMidnight((IEvent)(object)eventAtLocation))
					{
						if (GetDateTime(e.X, e.Y, false, out var clickedDate))
						{
							draggingSelectedEventWithItsSecondPart = clickedDate.Date != ((ScheduleItem<EventItem>)(object)eventAtLocation).StartLocal.Date;
						}
					}
					else
					{
						draggingSelectedEventWithItsSecondPart = false;
					}
				}
				if (!ParentControl.SelectedEventsContainsItem(eventAtLocation))
				{
					// Shift adds the event to the selection. With no disjoint modifier, the event
					// replaces the selection. Otherwise the selection is left as it is, but the
					// mode still becomes SelectedExisting.
					if (Control.ModifierKeys == Keys.Shift)
					{
						ParentControl.AddSelectedEvent(eventAtLocation);
					}
					else if (!KeysExtensions.IsDisjointModifier(Control.ModifierKeys))
					{
						ParentControl.SelectedEvent = eventAtLocation;
					}
					Mode = CalendarView.UserMode.SelectedExisting;
					// When this option is on, the selected date range is set to the event's full
					// start–end span.
					if (ParentControl.SelectedEvent != null && ParentControl.AllowMoveOnMultiDayMouseDownClickToStartDate)
					{
						ParentControl.SetSelectedDate(((ScheduleItem<EventItem>)(object)ParentControl.SelectedEvent).StartLocal, ((ScheduleItem<EventItem>)(object)ParentControl.SelectedEvent).EndLocal);
					}
					// Marks that this press alone made the selection.
					selectedExistingOnlyByMouseDown = true;
				}
				else if (!KeysExtensions.IsDisjointModifier(Control.ModifierKeys) && e.Button == MouseButtons.Left)
				{
					if (Control.ModifierKeys != Keys.Shift)
					{
						ParentControl.SelectedEvent = eventAtLocation;
					}
					else
					{
						ParentControl.AddSelectedEvent(eventAtLocation);
						selectedExistingOnlyByMouseDown = true;
					}
					((Control)ParentControl).Invalidate();
				}
			}
			else if (GetDateTime(e.X, e.Y, true, out var result))
			{
				if (e.Button == MouseButtons.Left)
				{
					if (Mode == CalendarView.UserMode.Editing)
					{
						SaveActual();
					}
					else if (Mode == CalendarView.UserMode.InitialEditing)
					{
						if (!TextBox.IsPlaceholderActive)
						{
							ParentControl.SelectedEvent = CreateNewFromActual();
							RefreshEvents();
							((Control)TextBox).Visible = false;
							((Control)ParentControl).Invalidate();
							((Control)ParentControl).Focus();
						}
						else if (!(result < internalSelectedStartDate) && !(result >= internalSelectedEndDate) && !(internalSelectedEndDate - internalSelectedStartDate > new TimeSpan(1, 0, 0, 0)))
						{
							ParentControl.SelectedEvent = CreateNewFromActual();
							RefreshEvents();
							((Control)TextBox).Visible = false;
							((Control)ParentControl).Invalidate();
							((Control)ParentControl).Focus();
						}
						else
						{
							((Control)TextBox).Visible = false;
							((Control)ParentControl).Invalidate();
						}
					}
					// Snaps to the grid cell under the pointer. A non-Shift click selects a single
					// cell, so 9:00 with GridHeight 30 gives 9:00–9:30.
					if (GetDateTime(e.X, e.Y, false, WeekCalendarView.SnapToGridMode.Rectangle, out DateTime snappedDate))
					{
						Mode = CalendarView.UserMode.ClickedInCorrectArea;
						if (Control.ModifierKeys == Keys.Shift)
						{
							// Shift extends the range from markSelectionDate as the anchor. With
							// the anchor at 10:00, GridHeight 30 and a Shift-click at 8:00, the
							// range is 8:00–10:30. The anchor then moves to SelectedDateEnd plus
							// one step.
							if (snappedDate < markSelectionDate)
							{
								ParentControl.SetSelectedDate(snappedDate, markSelectionDate.AddMinutes(ParentControl.GridHeight));
								markSelectionDate = ParentControl.SelectedDateEnd.AddMinutes(ParentControl.GridHeight);
							}
							else
							{
								ParentControl.SetSelectedDate(markSelectionDate, snappedDate.AddMinutes(ParentControl.GridHeight));
							}
						}
						else
						{
							internalSelectedStartDate = snappedDate;
							internalSelectedEndDate = internalSelectedStartDate + new TimeSpan(0, ParentControl.GridHeight, 0);
							ParentControl.SelectedDate = snappedDate;
						}
						if (ParentControl.SelectedEvent != null)
						{
							ParentControl.SelectedEvent = null;
							((Control)ParentControl).Invalidate();
						}
					}
					else if (GetDateTime(e.X, e.Y, true, out snappedDate))
					{
						Mode = CalendarView.UserMode.ClickedInCorrectArea;
						// In the all-day strip the selection covers the whole day, from midnight
						// to the next midnight.
						internalSelectedStartDate = new DateTime(snappedDate.Year, snappedDate.Month, snappedDate.Day);
						internalSelectedEndDate = internalSelectedStartDate + new TimeSpan(1, 0, 0, 0);
						if (ParentControl.SelectedEvent != null)
						{
							ParentControl.SelectedEvent = null;
							((Control)ParentControl).Invalidate();
						}
						ParentControl.SetSelectedDate(internalSelectedStartDate, internalSelectedEndDate);
					}
					else
					{
						// Reached when neither snapped lookup succeeds. It falls back to browsing,
						// with SelectedDate taken from the earlier all-day lookup.
						Mode = CalendarView.UserMode.Browsing;
						ParentControl.SelectedEvent = null;
						((Control)ParentControl).Invalidate();
						ParentControl.SelectedDate = result;
					}
					((Control)ParentControl).Focus();
				}
			}
			else
			{
				// A press outside the grid and every event commits any edit and drops the
				// selection.
				if (Mode == CalendarView.UserMode.Editing)
				{
					SaveActual();
					Mode = CalendarView.UserMode.Browsing;
					ParentControl.SelectedEvent = null;
					((Control)ParentControl).Invalidate();
					return;
				}
				if (Mode == CalendarView.UserMode.InitialEditing)
				{
					if (!TextBox.IsPlaceholderActive)
					{
						ParentControl.SelectedEvent = CreateNewFromActual();
						RefreshEvents();
						((Control)TextBox).Visible = false;
						((Control)ParentControl).Invalidate();
						((Control)ParentControl).Focus();
					}
					else
					{
						((Control)TextBox).Visible = false;
					}
					// The pending new event is created or discarded above, so the view returns to
					// browsing either way.
					Mode = CalendarView.UserMode.Browsing;
					((Control)ParentControl).Invalidate();
					((Control)ParentControl).Focus();
				}
				else if (Mode == CalendarView.UserMode.SelectedExisting || Mode == CalendarView.UserMode.ClickedInCorrectArea)
				{
					// Leaving the grid cancels a plain selection or a started slot click.
					Mode = CalendarView.UserMode.Browsing;
					ParentControl.SelectedEvent = null;
					((Control)ParentControl).Invalidate();
				}
			}
		}
	}
}
