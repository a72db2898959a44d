/*
 * Turns pointer motion over the week grid into a small state machine driven by Mode: a click
 * becomes a drag and then a new selection, a press on an existing event becomes a resize or a
 * move, and with no button pressed the pointer gets hover feedback. Hover sets the cursor and
 * resizeDirection; a later move with the left button reads that cursor to pick ResizingUp or
 * ResizingBottom. MouseMove and MouseDrag share the fields internalSelectedStartDate/EndDate,
 * startTimeBeforeMove, lastClickLocation and Dragging. Each resize step is wrapped in
 * ParentControl.BeginUpdate/EndUpdate and followed by EventsChanged and ResortCachedEvents.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using MailClient.Utils;
using MailClient.Schedule.Event;
using MailClient.Storage.Application.Event;
using MailClient.UI.Controls.DetailControls;
using MailClient.Storage.Schedule.Data;
using MailClient.Common.UI;

namespace MailClient.UI.Controls.Calendar
{
	/// <summary>
	/// View implementation for displaying weeks as week.
	/// </summary>
	public partial class WeekCalendarView : CalendarView
	{
		#region Public Methods
		/// <summary>
		/// Acts on the left button only when the parent control is writable; with no button pressed
		/// it does hover handling instead.
		/// </summary>
		public override void MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && !ParentControl.ReadOnly)
			{
				// The first qualifying move only promotes the click to a drag, so creation starts
				// on a later move.
				if (this.Mode == UserMode.ClickedInCorrectArea)
				{
					this.Mode = UserMode.DraggedInCorrectArea;
				}
				else if (this.Mode == UserMode.DraggedInCorrectArea)
				{
					// Creating needs a writable target folder; otherwise Mode stays
					// DraggedInCorrectArea.
					if (ParentControl.FolderNew != null && !ParentControl.FolderNew.IsReadOnly)
					{
						this.Mode = UserMode.Creating;
					}
				}
				else if (this.Mode == UserMode.Creating)
				{
					DateTime dateTime;
					// The hour-grid lookup (false) is tried first; if it misses, the second lookup
					// (true) is handled in whole days.
					if (GetDateTime(e.X, e.Y, false, out dateTime))
					{
						this.Mode = UserMode.Creating;
						TextBox.Visible = false;
						// internalSelectedStartDate is the anchor and the end follows the pointer,
						// but SetSelectedDate always gets the earlier value first: anchor 10:00
						// and pointer 8:00 give SetSelectedDate(8:00, 10:00).
						if (dateTime != internalSelectedStartDate)
						{
							internalSelectedEndDate = dateTime;
							if (internalSelectedStartDate < internalSelectedEndDate)
							{
								this.ParentControl.SetSelectedDate(internalSelectedStartDate, internalSelectedEndDate);
							}
							else
							{
								this.ParentControl.SetSelectedDate(internalSelectedEndDate, internalSelectedStartDate);
							}
						}
					}
					else if (GetDateTime(e.X, e.Y, true, out dateTime))
					{
						this.Mode = UserMode.Creating;
						TextBox.Visible = false;
						if (dateTime != internalSelectedStartDate)
						{
							// Dragging forward puts the end one day past the hit day: anchor Mon
							// 00:00 and pointer on Wed give an end of Thu 00:00, covering Mon to
							// Wed.
							if (dateTime >= internalSelectedStartDate)
							{
								internalSelectedEndDate = dateTime + new TimeSpan(1, 0, 0, 0);
							}
							else
							{
								// When dragging backward from a selection that is exactly one day
								// long, the start moves to that day's end, so the anchor day stays
								// inside the reversed range.
								if (internalSelectedEndDate - internalSelectedStartDate == new TimeSpan(1, 0, 0, 0))
								{
									internalSelectedStartDate += new TimeSpan(1, 0, 0, 0);
								}
								internalSelectedEndDate = dateTime;
							}
						}
						else
						{
							// Back on the anchor day, the end is reset to one day after it; if the
							// end lay before the anchor, the start first takes that earlier value.
							if (internalSelectedEndDate < dateTime)
							{
								internalSelectedStartDate = internalSelectedEndDate;
							}
							internalSelectedEndDate = dateTime + new TimeSpan(1, 0, 0, 0);
						}
					}

					// Repaints and refocuses even when neither lookup hit.
					ParentControl.Invalidate();
					ParentControl.Focus();
				}
				else if (this.Mode == UserMode.SelectedExisting)
				{
					if (this.ParentControl.SelectedEvent != null && !this.ParentControl.SelectedEvent.Folder.IsReadOnly)
					{
						// A resize cursor here was set by the hover branch, so the press began on
						// an event edge; Up maps to ResizingUp and Down to ResizingBottom.
						if (ParentControl.Cursor == Cursors.SizeNS || ParentControl.Cursor == Cursors.SizeWE)
						{
							ParentControl.BalloonManager.HideBalloon();
							switch (resizeDirection)
							{
								case ResizeDirection.Up:
									this.Mode = UserMode.ResizingUp;
									break;
								case ResizeDirection.Down:
									this.Mode = UserMode.ResizingBottom;
									break;
							}

							this.ParentControl.SelectedEventsBeginUpdate();
						}
						else if (Dragging)
						{
							this.Mode = UserMode.Moving;
						}
					}
					else
					{
						// With no writable selected event, holding the disjoint modifier while
						// sweeping adds each event passed over to the selection, and never adds
						// one twice.
						if (Control.ModifierKeys.IsDisjointModifier())
						{
							EventItem event_ = GetEventAtLocation(e.Location);
							if (event_ != null && !ParentControl.SelectedEvents.Contains(event_))
							{
								ParentControl.AddSelectedEvent(event_);
							}
						}
					}
				}
				else if (this.Mode == UserMode.ResizingUp)
				{
					ParentControl.BeginUpdate();
					if (!CalendarUtils.IsMultiday(ParentControl.SelectedEvent))
					{
						DateTime dateTime;
						if (GetDateTime(e.X, e.Y, true, out dateTime))
						{
							// Pulling the top edge past the end flips the event and switches to
							// ResizingBottom: event 9:00–10:00 with the pointer at 11:00 becomes
							// 10:00–11:00. If the pointer equals the end exactly, the times stay
							// but the mode still flips.
							if (ParentControl.SelectedEvent.EndLocal - dateTime <= TimeSpan.Zero)
							{
								if (ParentControl.SelectedEvent.EndLocal != dateTime)
								{
									ParentControl.SetStartAndEndLocalForSelectedEvent(ParentControl.SelectedEvent.EndLocal, new DateTime(dateTime.Ticks, DateTimeKind.Local));
								}
								EventsChanged();
								this.Mode = UserMode.ResizingBottom;
							}
							else
							{
								// Rebuilding from Ticks marks the value as Local without
								// converting it.
								ParentControl.SetLocalStartForSelectedEvent(new DateTime(dateTime.Ticks, DateTimeKind.Local));
								EventsChanged();
							}
						}
					}
					else
					{
						DateTime dateTime;
						if (GetDateTime(e.X, e.Y, true, out dateTime))
						{
							// Above WeekMainVerticalPosition only the hit day is used, and the
							// event keeps its own start time of day.
							if (e.Y < WeekMainVerticalPosition)
							{
								dateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, ParentControl.SelectedEvent.StartLocal.Hour, ParentControl.SelectedEvent.StartLocal.Minute, ParentControl.SelectedEvent.StartLocal.Second, ParentControl.SelectedEvent.StartLocal.Millisecond);
							}

							// Crossing past the end collapses the event to two whole days around
							// the end date: end Wed 15:00 gives Tue 00:00 to Thu 00:00.
							if (ParentControl.SelectedEvent.EndLocal - dateTime <= TimeSpan.Zero)
							{
								ParentControl.SetStartAndEndLocalForSelectedEvent(new DateTime(ParentControl.SelectedEvent.EndLocal.Year, ParentControl.SelectedEvent.EndLocal.Month, ParentControl.SelectedEvent.EndLocal.Day) - TimeSpan.FromDays(1), new DateTime(ParentControl.SelectedEvent.EndLocal.Year, ParentControl.SelectedEvent.EndLocal.Month, ParentControl.SelectedEvent.EndLocal.Day).AddDays(1));
								this.Mode = UserMode.ResizingBottom;
							}
							else
							{
								ParentControl.SetLocalStartForSelectedEvent(new DateTime(dateTime.Ticks, DateTimeKind.Local));
							}
							EventsChanged();
						}
					}

					// Runs after either branch so cached ordering matches the new times before
					// EndUpdate.
					ParentControl.ResortCachedEvents();
					ParentControl.EndUpdate();
				}
				else if (this.Mode == UserMode.ResizingBottom)
				{
					ParentControl.BeginUpdate();
					DateTime localEnd;
					EventItem event_ = ParentControl.SelectedEvent;
					if (!CalendarUtils.IsMultiday(event_))
					{
						if (GetDateTime(e.X, e.Y, true, out localEnd))
						{
							// Crossing the start turns the event into a GridHeight-minute block,
							// which ends at the old end if the pointer equals the start and at the
							// old start otherwise, then switches to ResizingUp. With GridHeight
							// 30, 9:00–10:00 and the pointer at 8:00, the result is 8:30–9:00.
							if (localEnd - event_.StartLocal <= TimeSpan.Zero)
							{
								if (localEnd == event_.StartLocal)
								{
									ParentControl.SetStartAndEndLocalForSelectedEvent(event_.EndLocal - new TimeSpan(0, ParentControl.GridHeight, 0), event_.EndLocal);
								}
								else
								{
									ParentControl.SetStartAndEndLocalForSelectedEvent(event_.StartLocal - new TimeSpan(0, ParentControl.GridHeight, 0), event_.StartLocal);
								}
								this.Mode = UserMode.ResizingUp;
							}
							else
							{
								ParentControl.SetLocalEndForSelectedEvent(new DateTime(localEnd.Ticks, DateTimeKind.Local));
							}

							EventsChanged();
						}
					}
					else
					{
						if (GetDateTime(e.X, e.Y, true, out localEnd))
						{
							if (e.Y < WeekMainVerticalPosition)
							{
								localEnd = new DateTime(localEnd.Year, localEnd.Month, localEnd.Day, event_.EndLocal.Hour, event_.EndLocal.Minute, event_.EndLocal.Second, event_.EndLocal.Millisecond, event_.EndLocal.Kind);
								// An end at exactly midnight is the exclusive end of the previous
								// day, so one day is added to keep the hit day included: end Fri
								// 00:00 with the pointer on Wed gives Thu 00:00.
								if (event_.EndLocal.Hour == 0 && event_.EndLocal.Minute == 0 && event_.EndLocal.Second == 0 && event_.EndLocal.Millisecond == 0)
								{
									localEnd = localEnd.AddDays(1);
								}
							}

							// Crossing the start collapses the event to the single whole hit day,
							// and resizing continues from the top edge.
							if (localEnd - event_.StartLocal <= TimeSpan.Zero)
							{
								ParentControl.SetStartAndEndLocalForSelectedEvent(new DateTime(localEnd.Year, localEnd.Month, localEnd.Day), new DateTime(localEnd.Year, localEnd.Month, localEnd.Day) + new TimeSpan(1, 0, 0, 0, 0));
								this.Mode = UserMode.ResizingUp;
							}
							else
							{
								ParentControl.SetLocalEndForSelectedEvent(localEnd);
							}

							EventsChanged();
						}
					}

					ParentControl.ResortCachedEvents();
					ParentControl.EndUpdate();
				}
				else if (this.Mode == UserMode.Moving)
				{
					// change from widget to drag if we are outside of this control
					if ((OperatingSystem.IsMacOS() ? !ParentControl.IsMacDnDInProgress : !ParentControl.ClientRectangle.Contains(e.Location)))
					{
						// Returns at once, so no time shift is applied on this event.
						SwitchFromMovingToDrag();
						return;
					}

					if (!CalendarUtils.IsMultiday(ParentControl.SelectedEvent))
					{
						DateTime position;
						// This first lookup only checks that the pointer is on the hour grid. The
						// second takes the Y of the original start plus the vertical pointer
						// delta, so the event keeps its offset from the grab point: start at
						// y=200, click at y=210 and pointer at y=250 look up y=240.
						if (GetDateTime(e.X, e.Y, false, out position))
						{
							GetDateTime(e.X, GetHourY(startTimeBeforeMove, false, SnapToGridMode.Minute) + (e.Y - lastClickLocation.Y), false, SnapToGridMode.Line, false, out position);
							if (draggingSelectedEventWithItsSecondPart)
							{
								// if we are dragging an event with mouse over its second part, move also the date to the previous day
								position -= TimeSpan.FromDays(1);
							}

							// Every selected event moves by the delta computed for the first one,
							// so their spacing is kept.
							var firstEvent = ParentControl.SelectedEvents.First();
							if (firstEvent != null)
							{
								MoveEventsBy(ParentControl.SelectedEvents.ToArray(), position - firstEvent.StartLocal);
							}
						}
					}
					else
					{
						DateTime currentDateDrag;
						// Y=1 picks the day from the column only; the move in days is the
						// difference between the pointer's column date and the click column's
						// date, times of day ignored.
						if (GetDateTime(e.X, 1, true, out currentDateDrag))
						{
							DateTime startDateDrag;
							GetDateTime(lastClickLocation.X, 1, true, out startDateDrag);
							int days = (new DateTime(currentDateDrag.Year, currentDateDrag.Month, currentDateDrag.Day) - new DateTime(startDateDrag.Year, startDateDrag.Month, startDateDrag.Day)).Days;

							DateTime destinationDate = startTimeBeforeMove + new TimeSpan(days, 0, 0, 0);
							DateTime destinationTime;
							// The time is read in the first day column at the original start's Y
							// plus the vertical delta; above WeekMainVerticalPosition the event's
							// own start time is kept instead.
							GetDateTime(hoursPanelWidth + 1, GetHourY(startTimeBeforeMove, true, SnapToGridMode.Minute) + (e.Y - lastClickLocation.Y), out destinationTime);
							DateTime destination;
							if (e.Y < WeekMainVerticalPosition)
							{
								destination = new DateTime(destinationDate.Year, destinationDate.Month, destinationDate.Day, this.ParentControl.SelectedEvent.StartLocal.Hour, this.ParentControl.SelectedEvent.StartLocal.Minute, this.ParentControl.SelectedEvent.StartLocal.Second);
							}
							else
							{
								destination = new DateTime(destinationDate.Year, destinationDate.Month, destinationDate.Day, destinationTime.Hour, destinationTime.Minute, destinationTime.Second);
							}

							var firstEvent = ParentControl.SelectedEvents.First();
							if (firstEvent != null)
							{
								MoveEventsBy(ParentControl.SelectedEvents, destination - firstEvent.StartLocal);
							}
						}
					}
				}
			}
			else if (e.Button == MouseButtons.None)
			{
				EventItem event_ = GetEventAtLocation(e.Location);
				if (event_ != null)
				{
					if (!CalendarUtils.IsMultiday(event_)) // singleday
					{
						DateTime dateTime;
						GetDateTime(e.X, e.Y, false, out dateTime);
						DateTime endTime;
						// A midnight end is pulled back one minute so its bottom edge lands on the
						// event's own day rather than at the top of the next column.
						if (event_.EndLocal.Hour == 0 && event_.EndLocal.Minute == 0 && event_.EndLocal.Second == 0 && event_.EndLocal.Millisecond == 0)
						{
							endTime = event_.EndLocal - TimeSpan.FromMinutes(1);
						}
						else
						{
							endTime = event_.EndLocal;
						}

						Point startPoint;
						Point endPoint;
						// An event crossing midnight is drawn in two parts; the hovered date picks
						// either the first part, ending at 23:59:59, or the second, starting at
						// 00:00.
						if (!CalendarUtils.SpansLocalMidnight(event_))
						{
							GetLocation(event_.StartLocal, out startPoint);
							GetLocation(endTime, out endPoint);
						}
						else
						{
							if (dateTime.Date == event_.StartLocal.Date)
							{
								GetLocation(event_.StartLocal, out startPoint);
								GetLocation(new DateTime(event_.StartLocal.Year, event_.StartLocal.Month, event_.StartLocal.Day, 23, 59, 59), out endPoint);
							}
							else
							{
								GetLocation(new DateTime(event_.EndLocal.Year, event_.EndLocal.Month, event_.EndLocal.Day, 0, 0, 0), out startPoint);
								GetLocation(endTime, out endPoint);
							}
						}

						// Very short events are widened to minEventHeight so their edge zones
						// remain reachable.
						if (endPoint.Y - startPoint.Y < minEventHeight)
						{
							endPoint = new Point(endPoint.X, startPoint.Y + minEventHeight);
						}

						// A 5-pixel band at the top or bottom of a writable event sets the resize
						// cursor and resizeDirection, which the left-button branch reads.
						if (e.Y < startPoint.Y + 5 && !event_.Folder.IsReadOnly)
						{
							ParentControl.Cursor = Cursors.SizeNS;
							resizeDirection = ResizeDirection.Up;
						}
						else if (e.Y > endPoint.Y - 5 && !event_.Folder.IsReadOnly)
						{
							ParentControl.Cursor = Cursors.SizeNS;
							resizeDirection = ResizeDirection.Down;
						}
						else
						{
							ParentControl.Cursor = CommonUIUtils.HandCursor;
							RectangleF eventRect = new RectangleF();
							if (CalendarUtils.SpansLocalMidnight(event_))
							{
								if (dateTime.Date != event_.StartLocal.Date)
								{
									eventRect = GetEventRectangle(event_, false, true);
								}
								else
								{
									eventRect = GetEventRectangle(event_, false);
								}
							}
							else
							{
								eventRect = GetEventRectangle(event_, false);
							}
							// The balloon anchor is clipped to the main area's top and to the
							// parent's bottom.
							eventRect.Y = Math.Max(eventRect.Y, WeekMainVerticalPosition);
							eventRect.Height = endPoint.Y - eventRect.Y;
							var size = new SizeF(eventRect.Width, Math.Min(eventRect.Height, ParentControl.Bottom - eventRect.Top));
							this.ParentControl.BalloonManager.ShowBalloon<ControlBalloonScheduleDetail>(event_, this.ParentControl, new Rectangle(new Point((int)eventRect.Location.X, (int)eventRect.Location.Y), size.ToSize()), BalloonDetail.BalloonAlignment.Right);
						}
					}
					else // multiday
					{
						bool continuesLeft;
						bool startsLeft;
						bool continuesRight;
						bool startsRight;
						bool endsRight;
						Rectangle eventRect;
						GetMultiDayEventRectangle(event_, out continuesLeft, out startsLeft, out continuesRight, out startsRight, out endsRight, out eventRect, null);

						// Multiday bars use 5-pixel zones on the left and right edges; Up stands
						// for the left edge and Down for the right.
						if (e.X >= eventRect.X && e.X < eventRect.X + 5)
						{
							ParentControl.Cursor = Cursors.SizeWE;
							resizeDirection = ResizeDirection.Up;
						}
						else if (e.X > eventRect.Right - 5 && e.X <= eventRect.Right)
						{
							ParentControl.Cursor = Cursors.SizeWE;
							resizeDirection = ResizeDirection.Down;
						}
						else
						{
							ParentControl.Cursor = CommonUIUtils.HandCursor;

							// Start and end are clamped to the shown week so the balloon anchor
							// stays on screen.
							DateTime start = event_.StartLocal;
							if (start < WeekStartDate)
							{
								start = WeekStartDate;
							}
							int leftX = GetXByDateTime(start);

							DateTime end = event_.EndLocal;
							if (end > WeekEndDate)
							{
								end = WeekEndDate;
							}
							int rightX = GetXByDateTime(end);

							Rectangle eventControlRect = new Rectangle();
							eventControlRect.X = leftX;
							eventControlRect.Y = weekHeaderHeight;
							// The height reaches down to this event's row in the multiday band.
							eventControlRect.Height = (multidayEventOrders[event_] + 1) * multidayEventHeight;
							eventControlRect.Width = rightX - leftX;

							var size = new Size(eventControlRect.Width, Math.Min(eventControlRect.Height, ParentControl.Bottom - eventControlRect.Top));
							ParentControl.BalloonManager.ShowBalloon<ControlBalloonScheduleDetail>(event_, this.ParentControl, new Rectangle(eventControlRect.Location, size), BalloonDetail.BalloonAlignment.Bottom);
						}
					}
				}
				else
				{
					ParentControl.Cursor = Cursors.Default;
					
					DateTime dayDateTime;
					// Over an empty header cell, a day with a forecast gets a weather balloon.
					if (e.Y < weekHeaderHeight && GetDateTime(e.X, e.Y, true, out dayDateTime))
					{
						var day = new DateOnly(dayDateTime.Year, dayDateTime.Month, dayDateTime.Day);
						if (ParentControl.IsWeatherEnabled && ParentControl.DayForecasts.ContainsKey(day))
						{
							var column = GetColumn(e.X, e.Y);
							if (column >= 0)
							{
								// The last column has no next column, so its right edge comes from
								// InnerWidth; the anchor is a scaled 16-pixel square placed 6
								// pixels inside that edge.
								int columnEndX = column < internalVisibleDays.Count ? GetColumnX(column + 1) - 1 : InnerWidth - 1;
								int size = ScaleUtils.Scale(this.ParentControl, 16);
								var bounds = new Rectangle(columnEndX - size - 6, 0, size, weekHeaderHeight);
								ParentControl.BalloonManager.ShowBalloon<ControlBalloonWeatherDetail>(ParentControl.DayForecasts[day], this.ParentControl, bounds, BalloonDetail.BalloonAlignment.Top);
								return;
							}
						}
					}

					// Reached for every other empty spot; the return after the weather balloon
					// skips it.
					ParentControl.BalloonManager.HideBalloonWithTimeout();
				}
			}
		}

		/// <summary>
		/// Starts moving a writable selected event once a drag begins.
		/// </summary>
		public override void MouseDrag(object sender, MouseEventArgs e)
		{
			// A resize cursor means the drag is a resize, which MouseMove handles.
			if (ParentControl.Cursor == Cursors.SizeNS || ParentControl.Cursor == Cursors.SizeWE)
			{
				return;
			}
			if (this.Mode == UserMode.SelectedExisting)
			{
				if (this.ParentControl.SelectedEvent != null && !this.ParentControl.SelectedEvent.Folder.IsReadOnly)
				{
					ParentControl.BalloonManager.HideBalloon();
					// With the copy modifier, the event under the pointer joins the selection and
					// the selection is cloned before the move begins.
					if (Control.ModifierKeys.IsDragDropCopyModifier())
					{
						EventItem event_ = GetEventAtLocation(e.Location);
						if (event_ != null)
						{
							ParentControl.AddSelectedEvent(event_);
						}
						CloneSelectedEvents();
					}

					Dragging = true;
					this.Mode = UserMode.Moving;
					ParentControl.SelectedEventsBeginUpdate();
				}
			}
		}

		/// <summary>
		/// This view does nothing once an outside drag-and-drop finishes.
		/// </summary>
		public override void OnDragDropFinished(object data, DragDropEffects result)
		{
		}
		#endregion
	}
}
