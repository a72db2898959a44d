/*
 * Draws events that cross local midnight as two pieces, turns pointer positions into dates with
 * optional grid snapping, finds the event under a point, and handles wheel zoom, vertical
 * scrolling and horizontal touch paging. The GetDateTime overloads narrow down to one worker, and
 * GetEventAtLocation uses it in minute mode to choose between timed and multi-day hit-testing.
 * zoomInternal and scrollVertically both turn a scrollbar value into a start hour through
 * TransformScrollbarValueToStartHour and then refresh the scrollbar. Horizontal panning changes
 * touchScrollOffset; checkTouchScrollBoundaries pages the visible days once the offset reaches a
 * full HorizontalScrollWidth, and TouchScrollTimerTick animates the offset toward zero or a full
 * page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Utils;
using MailClient.Common.UI;
using MailClient.Common.UI.Gestures;
using MailClient.Schedule;
using MailClient.Schedule.Event;
using MailClient.Schedule.TimeZone;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Schedule;

namespace MailClient.UI.Controls.Calendar
{
	public partial class WeekCalendarView : CalendarView
	{
		/// <summary>
		/// Prints an event into graphics
		/// </summary>
		/// <param name="graphics">Graphics to print into</param>
		/// <param name="myevent">Event to be printed</param>
		private void DrawSpanningEvent(Graphics graphics, EventItem myevent)
		{
			// With no paintOptions the view paints to the screen, and grayscale is possible only
			// when printing.
			bool paintToPrinter = paintOptions != null && paintOptions.PaintToPrinter;
			bool monochromePrinting = paintOptions != null && paintOptions.PaintToPrinter && paintOptions.PrintInGrayscale;

			// Both flag sets end overflowing text with an ellipsis; the second adds WordBreak and
			// leaves out NoPrefix and PreserveGraphicsClipping.
			const TextFormatFlags textFormatFlags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.NoPadding;
			const TextFormatFlags textFormatFlagsNoWrap = TextFormatFlags.EndEllipsis | TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl | TextFormatFlags.NoPadding;

			// Printing uses a unit scale, while the screen uses the parent control's scale factor.
			SizeF factor = paintToPrinter ? new SizeF(1f, 1f) : ScaleUtils.GetScaleFactor(ParentControl);

			// The selection highlight is never printed.
			bool eventSelected = ParentControl.SelectedEventsContainsItem(myevent) && !paintToPrinter;

			Color textColor = GetEventContentTextColor(myevent, eventSelected, currentColors, monochromePrinting);
			Color backgroundColor = GetEventBackgroundColor(myevent, eventSelected, currentColors, monochromePrinting);


			// The private italic font takes precedence over the strikethrough used for cancelled
			// events.
			Font font;
			if (myevent != null && (myevent.Flags & MailClient.Storage.Schedule.ScheduleObjectFlags.Private) != 0)
				font = fontCaptionItalic;
			else if (myevent != null && myevent.Status == ScheduleStatus.Cancelled)
				font = fontCaptionSemiboldStrikethrough;
			else
				font = fontCaptionSemibold;

			DateTime start;
			DateTime end;

			// When the UTC start lies after the UTC end, start and end are swapped on the event
			// itself, each converted into the other end's time zone.
			if (myevent != null && myevent.StartUtc > myevent.EndUtc)
			{
				var originalStart = myevent.Start;
				myevent.Start = DateTime.SpecifyKind(TimeZoneConvert.ConvertTimeToTimeZone(myevent.EndTimeZone, myevent.End, myevent.StartTimeZone), DateTimeKind.Unspecified);
				myevent.End = DateTime.SpecifyKind(TimeZoneConvert.ConvertTimeToTimeZone(myevent.StartTimeZone, originalStart, myevent.EndTimeZone), DateTimeKind.Unspecified);
			}

			// A null event is the placeholder for the current selection, so its times come from
			// the internal selected range.
			if (myevent != null)
			{
				start = myevent.StartLocal;
				end = myevent.EndLocal;
			}
			else
			{
				start = internalSelectedStartDate;
				end = internalSelectedEndDate;
			}

			// The title falls back to NoTitle, or to the EnterTitle prompt while a new event is
			// being created without an event object.
			string summary = MailClient.Schedule.Resources.UI_base.NoTitle;
			if (myevent != null)
			{
				if (!string.IsNullOrEmpty(myevent.Summary))
					summary = myevent.Summary;
			}
			else if (Mode == UserMode.Creating)
				summary = Resources.UI.Controls.controlCalendar_base.EnterTitle;

			// Starting event
			DateTime relativeEventStart;
			DateTime relativeEventEnd;
			bool allDay;

			int location;
			RectangleF eventRectangle;

			// With its last flag false, this call returns the piece on the event's starting day.
			GetEventRectangle(myevent, false, false, out relativeEventStart, out relativeEventEnd, out allDay, out location, out eventRectangle);
			Brush eventRectangleFillBrush = null;

			// The corner radius is 8 on screen and 4 on paper, or 0 when rounded rectangles are
			// turned off; only the ending piece uses it.
			int roundRectangleBgRadius;
			if (ParentControl.DrawRoundRectangles)
				roundRectangleBgRadius = paintToPrinter ? 4 : 8;
			else
				roundRectangleBgRadius = 0;

			// The starting piece is drawn only when its rectangle has area and its start day is
			// visible, or when it is the placeholder.
			if (eventRectangle.Width > 0 && eventRectangle.Height > 0 && (myevent == null || internalVisibleDays.Contains(myevent.StartLocal.Date)))
			{
				eventRectangleFillBrush = GetEventBackgroundBrush(myevent, eventRectangle, eventSelected, currentColors, monochromePrinting);

				// On paper the fill is one unit narrower and shorter than on screen.
				if (paintToPrinter)
					graphics.FillRectangle(eventRectangleFillBrush, eventRectangle.X, (int)eventRectangle.Y, (int)eventRectangle.Width - 1, eventRectangle.Height - 1);
				else
					graphics.FillRectangle(eventRectangleFillBrush, eventRectangle.X, (int)eventRectangle.Y, (int)eventRectangle.Width, eventRectangle.Height);

				drawCategoryLine(graphics, myevent, eventRectangle, eventHeaderHeight);

				DrawEventBorder(graphics, myevent, eventRectangle, eventSelected, true, false);
				// Text is not drawn for a selected existing event while Mode is Editing.
				if (myevent == null || !eventSelected || Mode != UserMode.Editing)
					DrawEventItemContent(graphics, myevent, factor, start, end, ref eventRectangle, textFormatFlagsNoWrap, textFormatFlags, paintToPrinter, summary, textColor, backgroundColor, font);
			}

			// Ending event
			GetEventRectangle(myevent, false, true, out relativeEventEnd, out relativeEventStart, out allDay, out location, out eventRectangle);
			// The ending piece belongs to the event's end day and is drawn only when that date is
			// visible; it gets rounded corners through FillRoundRectangle.
			if (eventRectangle.Width > 0 && eventRectangle.Height > 0 && (myevent == null || internalVisibleDays.Contains(myevent.End.Date)))
			{
				// The brush from the starting piece is disposed before it is replaced, and the
				// last brush is disposed at the end of the method.
				eventRectangleFillBrush?.Dispose();
				eventRectangleFillBrush = GetEventBackgroundBrush(myevent, eventRectangle, eventSelected, currentColors, monochromePrinting);

				if (paintToPrinter)
					graphics.FillRoundRectangle(eventRectangleFillBrush, eventRectangle.X, eventRectangle.Y, (int)eventRectangle.Width - 1, (int)eventRectangle.Height - 1, roundRectangleBgRadius, false, true);
				else
					graphics.FillRoundRectangle(eventRectangleFillBrush, eventRectangle.X, eventRectangle.Y, (int)eventRectangle.Width, (int)eventRectangle.Height, roundRectangleBgRadius, false, true);

				drawCategoryLine(graphics, myevent, eventRectangle, eventHeaderHeight);

				DrawEventBorder(graphics, myevent, eventRectangle, eventSelected, false, true);
				if (myevent == null || !eventSelected || Mode != UserMode.Editing)
				{
					DrawEventBorder(graphics, myevent, eventRectangle, eventSelected, true, true);
					DrawEventItemContent(graphics, myevent, factor, start, end, ref eventRectangle, textFormatFlagsNoWrap, textFormatFlags, paintToPrinter, summary, textColor, backgroundColor, font);
				}
			}
			eventRectangleFillBrush?.Dispose();
		}

		/// <summary>
		/// Returns the number of pixels required for representing the given duration
		/// </summary>
		/// <param name="duration">The duration, whose height is computed</param>
		/// <returns></returns>
		private int GetHeightInPixelsFromDuration(TimeSpan duration)
		{
			// Only the difference between two Y positions one duration apart matters, so any base
			// date gives the same height.
			DateTime z = new DateTime(1, 1, 1, 0, 0, 0); // Arbitrary date
			return GetHourY(z + duration, false, SnapToGridMode.Minute) - GetHourY(z, false, SnapToGridMode.Minute);
		}

		/// <summary>
		/// Returns corresponding dates to the given position in unsnapped values (increments of one minute)
		/// </summary>
		protected bool GetDateTimeByClickBypassGranularity(int x, int y, out DateTime ret)
		{
			// GetColumn gives -1 outside the day columns, and points at or above
			// WeekMainVerticalPosition lie in the header area, so both fail.
			int row = GetColumn(x, y);
			if (row == -1 || y <= WeekMainVerticalPosition)
			{
				ret = default;
				return false;
			}

			// The time is computed just from relative position of the hour in the visible part of time of the control
			float t = (float)(y - WeekMainVerticalPosition + ScrollBar.Value) / virtualHeight;

			// Example: if virtualHeight is 1440 and y minus the top plus the scroll value is 720,
			// t is 0.5 and the result is 12:00 on that column's day.
			TimeSpan delta = new TimeSpan((long)(TimeSpan.TicksPerDay * t));
			ret = VisibleDays[row] + delta;
			return true;
		}

		/// <summary>
		/// Returns corresponding dates to the given position
		/// </summary>
		protected bool GetDateTime(int x, int y, out DateTime ret)
		{
			// Defaults: the multi-day area is accepted, times snap to the nearest line, and
			// boundaries are checked.
			return GetDateTime(x, y, true, SnapToGridMode.Line, out ret);
		}

		/// <summary>
		/// Returns corresponding dates to the given position
		/// </summary>
		protected bool GetDateTime(int x, int y, bool includeMultiDayArea, out DateTime ret)
		{
			return GetDateTime(x, y, includeMultiDayArea, SnapToGridMode.Line, out ret);
		}

		/// <summary>
		/// Returns corresponding dates to the given position
		/// </summary>
		protected bool GetDateTime(int x, int y, bool includeMultiDayArea, SnapToGridMode mode, out DateTime ret)
		{
			return GetDateTime(x, y, includeMultiDayArea, mode, true, out ret);
		}
		/// <summary>
		/// Worker overload: it maps the column to a VisibleDays entry and the scrolled Y offset to
		/// a time of day.
		/// </summary>
		protected bool GetDateTime(int x, int y, bool includeMultiDayArea, SnapToGridMode mode, bool checkBoundaries, out DateTime ret)
		{
			int row = GetColumn(x, y);
			// Without the multi-day area, a point in the header fails, unless boundary checks are
			// turned off.
			if (row == -1 || (!includeMultiDayArea && checkBoundaries && y <= WeekMainVerticalPosition))
			{
				ret = default;
				return false;
			}

			// In the header no time can be read, so the result is either midnight of the column's
			// day or, with includeMultiDayArea false, y is moved to the first row of the timed
			// grid.
			if (checkBoundaries && y <= WeekMainVerticalPosition)
			{ // No detection on the multi-day event area as we do not know in which day we are
				if (includeMultiDayArea)
				{
					// By default we assign it the start date of the week
					ret = VisibleDays[row];
					return true;
				}

				y = WeekMainVerticalPosition + 1; // This will cut the hight to one row => day start
			}

			// And we have to offset it by initial hour shown
			int newY = y - WeekMainVerticalPosition + ScrollBar.Value;

			float gridHeight;
			int hour, minutes;
			if (mode == SnapToGridMode.Rectangle)
			{
				// gridHeight is the number of pixels per grid step. Example: virtualHeight 2880
				// with GridHeight 30 gives 60 px; newY 150 floors to step 2, which is 01:00.
				gridHeight = virtualHeight * ParentControl.GridHeight / (float)(24 * 60);
				int time = (int)((int)(newY / gridHeight) * ParentControl.GridHeight);
				hour = time / 60;
				minutes = time - hour * 60;

				// Reaching hour 24 is returned as midnight of the next day; without boundary
				// checks the time is simply added, so it can run past the day.
				if (hour > 23 && checkBoundaries)
					ret = VisibleDays[row].AddDays(1.0);
				else
					ret = VisibleDays[row] + new TimeSpan(hour, minutes, 0);
			}
			else if (mode == SnapToGridMode.Line)
			{
				gridHeight = virtualHeight * ParentControl.GridHeight / (float)(24 * 60);
				// Line mode rounds to the nearest grid line: newY 170 with 60 px steps gives 2.83,
				// rounded to 3, which is 01:30.
				int time = (int)(Math.Round(newY / gridHeight) * ParentControl.GridHeight);
				hour = time / 60;
				minutes = time - hour * 60;

				if (hour > 23 && checkBoundaries)
					ret = VisibleDays[row].AddDays(1.0);
				else
					ret = VisibleDays[row] + new TimeSpan(hour, minutes, 0);
			}
			else
			{ // Minutes
				// Minute mode applies no snapping, the same as
				// GetDateTimeByClickBypassGranularity.
				float t = (float)newY / virtualHeight;

				TimeSpan delta = new TimeSpan((long)(TimeSpan.TicksPerDay * t));

				ret = VisibleDays[row] + delta;
			}
			return true;
		}

		public override EventItem GetEventAtLocation(Point location)
		{
			// With no event list to search, nothing can be hit.
			if (ParentControl.EventsToShow == null)
				return null;

			// The multi-day area is excluded here, so points in the header, and points outside any
			// column, go to the multi-day branch below.
			if (GetDateTime(location.X, location.Y, false, SnapToGridMode.Minute, out DateTime clickedTime))
			{
				// The clicked time is cut to whole seconds before it is compared with event times.
				DateTime clickedDateTime = new DateTime(clickedTime.Year, clickedTime.Month, clickedTime.Day, clickedTime.Hour, clickedTime.Minute, clickedTime.Second);
				// The selected events come first, followed by the remaining events to show
				List<EventItem> eventsSortedComposition = new List<EventItem>();

				// SelectedEvents events have bigger priority than event to show
				foreach (EventItem eventToShow in ParentControl.SelectedEvents)
				{
					// Selected events are tested first, and only if they are also shown, so a
					// selected event wins where events overlap.
					if (ParentControl.EventsToShow.Contains(eventToShow))
						eventsSortedComposition.Add(eventToShow);
				}
				foreach (EventItem eventToShow in ParentControl.EventsToShow)
				{
					if (!eventsSortedComposition.Contains(eventToShow))
						eventsSortedComposition.Add(eventToShow);
				}

				foreach (EventItem myEvent in eventsSortedComposition)
				{
					//consider only non multidays
					if (CalendarUtils.IsMultiday(myEvent))
						continue;

					// An event crossing local midnight has a second rectangle on its end day. A
					// point on that date is tested against the stored RelativePosition2 and
					// RelativeWidth2 horizontally and against the event's time range vertically.
					if (CalendarUtils.SpansLocalMidnight(myEvent))
					{
						// This is special situation as the event actually spans two rectangles and we have to find in which one we are

						// Is the clicked time on the same day as the event itself (is it the ending rectangle)?
						if (clickedTime.Date == myEvent.EndLocal.Date)
						{
							var eventInfo = eventsSizesAndLocations[myEvent];

							float x = GetColumnX(GetColumn(location.X, location.Y)) + (int)(eventInfo.RelativePosition2 * WeekColumnClientWidth);
							float width = (int)(WeekColumnClientWidth * eventInfo.RelativeWidth2);

							// Location is inside the rectangle
							if (clickedDateTime >= myEvent.StartLocal && clickedDateTime <= myEvent.EndLocal && location.X >= x && location.X < x + width)
								return myEvent;
							else
								continue;
						}
					}

					// All other cases use the rectangle of the starting piece.
					var r = GetEventRectangle(myEvent, false);
					float leftX = r.X;
					float newWidth = r.Width;

					if (location.Y >= r.Y && location.Y <= r.Bottom && location.X >= leftX && location.X < leftX + newWidth)
						return myEvent;
				}
			}
			else
			{
				// Special case - for the Multiday events
				foreach (EventItem myevent in ParentControl.EventsToShow)
				{
					if (!CalendarUtils.IsMultiday(myevent))
						continue;

					Rectangle rect = new Rectangle();

					// The event is clamped to the week's bounds; an event lying wholly outside the
					// week gives to < from and is skipped.
					DateTime from = myevent.StartLocal < WeekStartDate ? WeekStartDate : myevent.StartLocal;
					DateTime to = myevent.EndLocal > WeekEndDate ? WeekEndDate : myevent.EndLocal;

					if (to < from)
						continue;

					rect.X = GetXByDateTime((DateTime)from);
					// The width leaves freeRightEventSpaceScaled pixels free on the right.
					rect.Width = ((int)GetXByDateTime((DateTime)to) - rect.X) - freeRightEventSpaceScaled;

					// The row index comes from multidayEventOrders and is 0 when the event has
					// none; each row is multidayEventHeight + 1 pixels below the week header.
					multidayEventOrders.TryGetValue(myevent, out int tmpArrayPosition);
					rect.Y = weekHeaderHeight + 1 + tmpArrayPosition * (multidayEventHeight + 1);
					rect.Height = multidayEventHeight;

					if (rect.Contains(location))
					{
						return myevent;
					}
				}
			}

			return null;
		}

		public override void MouseWheel(object sender, MouseEventArgs e)
		{
			// Control plus the wheel zooms through a ZoomHandler that is created on first use and
			// then reused; otherwise the wheel is forwarded to the scrollbar.
			if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control)
			{
				(zoomHandler ?? (zoomHandler = new ZoomHandler(zoomInternal))).MouseWheel(sender, e);
			}
			else
			{
				ScrollBar.OnForwardedMouseWheel(e, 1, 1);
			}
		}

		private void zoomInternal(int steps)
		{
			// We only change between fixed grids
			int[] grids = { 5, 10, 15, 20, 30, 45, 60, 90, 120, 240 };
			// The index moves to the first entry not less than the current GridHeight. Example:
			// GridHeight 15 gives index 2, and one step in gives 20 minutes.
			int index = 0;
			while (grids[index] < ParentControl.GridHeight)
			{
				index++;
			}
			index += steps;
			// The new index is clamped to the ends of the grids array.
			if (index < 0)
				index = 0;
			else if (index >= grids.Length - 1)
				index = grids.Length - 1;

			int oldVal = ScrollBar.Value;

			// This forces the grid to force a repaint after grid change
			ParentControl.BeginUpdate();
			ParentControl.GridHeight = grids[index];
			Program.Settings.CalendarGranularity = grids[index];
			ParentControl.EndUpdate();

			RefreshScrollbarProperties();

			//Show at least last event if it's out of bounds, don't allow showing unsued areas
			ScrollBar.Value = Math.Max(0, Math.Min(ScrollBar.Value, ScrollBar.Maximum - ScrollBar.LargeChange));

			// WeekStartHour is set only when the clamp changed the scroll value.
			if (ScrollBar.Value != oldVal)
				WeekStartHour = TransformScrollbarValueToStartHour(ScrollBar.Value);

			ParentControl.Invalidate();
		}

		private void scrollVertically(int pixels)
		{
			// The old start hour is kept so the moved amount can be worked out after the change.
			TimeSpan originalWeekStartHour = weekStartHour;

			int newValue = ScrollBar.Value + pixels;
			if (newValue < ScrollBar.Minimum)
				newValue = ScrollBar.Minimum;
			else if (newValue > ScrollBar.Maximum - ScrollBar.LargeChange)
				newValue = ScrollBar.Maximum - ScrollBar.LargeChange;

			weekStartHour = TransformScrollbarValueToStartHour(newValue);

			// DO NOT ASSIGN IT TO THE SCROLLBAR DIRECTLY - there is the whole logic with drag events which needs the WeekStartHour - assigning it will assign it to the whole event containing the last invalidated GMT state which messes up the whole thing!

			if (Mode == UserMode.Moving)
			{
				// While events are being moved, the scrolled time is truncated toward zero to
				// whole grid steps. Example: 40 minutes with GridHeight 15 gives 40 / 15 = 2, so
				// 30 minutes. Selected timed events and startTimeBeforeMove are shifted by that
				// amount.
				TimeSpan delta = TimeSpan.FromMinutes((int)(weekStartHour - originalWeekStartHour).TotalMinutes / ParentControl.GridHeight * ParentControl.GridHeight);
				ParentControl.BeginUpdate();
				startTimeBeforeMove += delta;
				foreach (EventItem myevent in ParentControl.SelectedEvents)
				{
					if (CalendarUtils.IsMultiday(myevent))
						continue;

					TimeSpan eventDuration = myevent.EndLocal - myevent.StartLocal;
					myevent.SetStartAndEndLocal(myevent.StartLocal + delta, myevent.StartLocal + delta + eventDuration);
					// The cached events are resorted after every moved event.
					ParentControl.ResortCachedEvents();
				}

				EventsChanged();
				ParentControl.EndUpdate();
			}

			ParentControl.Invalidate();
			RefreshScrollbarProperties();
		}

		public override void Zoom(double ratio)
		{
			// NOT SUPPORTED
		}

		public override void Pan(PanState state, PanDirection direction, int pixels)
		{
			// Starting a pan first commits or cancels any inline editing.
			if (state == PanState.Start)
			{
				if (Mode == UserMode.InitialEditing || Mode == UserMode.Editing)
				{
					SaveOrCancelCurrentEvent();
					ParentControl.Invalidate();
				}
			}

			if (direction == PanDirection.Vertical)
			{
				// Vertical pans scroll opposite to the finger's movement.
				scrollVertically(-pixels);
			}
			else if (state == PanState.InProgress)
			{
				// Horizontal drags are ignored while the paging animation is running. A negative
				// offset previews the previous period and a positive offset previews the next one.
				if (!ParentControl.timerTouchScroll.Enabled)
				{
					touchScrollOffset -= pixels;
					if (touchScrollOffset < 0)
					{
						ParentControl.PreviewEventsFromNextTimePeriod = false;
						ParentControl.PreviewEventsFromPreviousTimePeriod = true;
					}
					else if (touchScrollOffset > 0)
					{
						ParentControl.PreviewEventsFromNextTimePeriod = true;
						ParentControl.PreviewEventsFromPreviousTimePeriod = false;
					}
					checkTouchScrollBoundaries();
					ParentControl.Invalidate();
				}
			}
			else if (state == PanState.Fling)
			{

				// A fling starts the paging animation at most once until the pan ends: negative
				// pixels page right, toward the next period, and positive pixels page left.
				if (!ParentControl.timerTouchScroll.Enabled && !inertiaScrollStepStarted)
				{
					if (pixels < 0)
					{
						inertiaScrollStepStarted = true;
						touchScrollHorizontalDirection = TouchScrollHorizontalDirection.Right;
						ParentControl.PreviewEventsFromNextTimePeriod = true;
						ParentControl.PreviewEventsFromPreviousTimePeriod = false;
						ParentControl.timerTouchScroll.Start();
					}
					else if (pixels > 0)
					{
						inertiaScrollStepStarted = true;
						ParentControl.PreviewEventsFromNextTimePeriod = false;
						ParentControl.PreviewEventsFromPreviousTimePeriod = true;
						touchScrollHorizontalDirection = TouchScrollHorizontalDirection.Left;
						ParentControl.timerTouchScroll.Start();
					}
				}

			}
			else if (state == PanState.End)
			{
				if ((touchScrollOffset != 0) && !ParentControl.timerTouchScroll.Enabled)
				{
					// Example with HorizontalScrollWidth 700: an offset of -400 goes Left to a
					// full previous page, -200 goes Right back to 0, 200 goes Left back to 0, and
					// 400 goes Right to a full next page.
					if (touchScrollOffset < -(HorizontalScrollWidth / 2) ||
						 (touchScrollOffset > 0 && touchScrollOffset < HorizontalScrollWidth / 2))
						touchScrollHorizontalDirection = TouchScrollHorizontalDirection.Left;
					else
						touchScrollHorizontalDirection = TouchScrollHorizontalDirection.Right;

					ParentControl.timerTouchScroll.Start();
				}
				inertiaScrollStepStarted = false;
			}
		}

		bool checkTouchScrollBoundaries()
		{
			// Once the offset reaches a full width, every visible day moves forward by 1 day in
			// Day mode or by 7 otherwise, the width is taken off the offset so it stays in range,
			// and the folder query is refreshed.
			if (touchScrollOffset >= HorizontalScrollWidth)
			{
				List<DateTime> visibleDays = new List<DateTime>(VisibleDays);
				for (int i = 0; i < visibleDays.Count; i++)
					visibleDays[i] += new TimeSpan(this.actualRealMode == RealMode.Day ? 1 : 7, 0, 0, 0);

				touchScrollOffset -= HorizontalScrollWidth;
				ParentControl.SetVisibleDays(visibleDays.ToArray());
				ParentControl.UpdateFolderQuery();

				return true;
			}
			else if (touchScrollOffset <= -HorizontalScrollWidth)
			{
				List<DateTime> visibleDays = new List<DateTime>(VisibleDays);

				for (int i = 0; i < visibleDays.Count; i++)
					visibleDays[i] -= new TimeSpan(this.actualRealMode == RealMode.Day ? 1 : 7, 0, 0, 0);

				touchScrollOffset += HorizontalScrollWidth;
				ParentControl.SetVisibleDays(visibleDays.ToArray());
				ParentControl.UpdateFolderQuery();

				return true;
			}
			return false;
		}

		public override void TouchScrollTimerTick()
		{
			// Each tick moves the offset by a fourteenth of the width, never overshooting 0 or a
			// full page in either direction, so a complete page takes about 14 ticks.
			if (touchScrollHorizontalDirection == TouchScrollHorizontalDirection.Left)
			{
				if (touchScrollOffset < 0)
					touchScrollOffset = Math.Max(touchScrollOffset - HorizontalScrollWidth / 14, -HorizontalScrollWidth);
				else
					touchScrollOffset = Math.Max(touchScrollOffset - HorizontalScrollWidth / 14, 0);
			}
			else
			{
				if (touchScrollOffset < 0)
					touchScrollOffset = Math.Min(touchScrollOffset + HorizontalScrollWidth / 14, 0);
				else
					touchScrollOffset = Math.Min(touchScrollOffset + HorizontalScrollWidth / 14, HorizontalScrollWidth);
			}

			checkTouchScrollBoundaries();
			// When the offset settles at zero, the timer stops and both previews are turned off.
			if (touchScrollOffset == 0)
			{
				ParentControl.timerTouchScroll.Stop();
				ParentControl.PreviewEventsFromNextTimePeriod = false;
				ParentControl.PreviewEventsFromPreviousTimePeriod = false;
				checkTouchScrollBoundaries();
			}
			ParentControl.Invalidate();
		}


		private void SaveOrCancelCurrentEvent()
		{
			// Editing saves the changes. InitialEditing creates the new event unless the text box
			// still shows only its placeholder, in which case the draft is dropped and the view
			// returns to browsing.
			if (Mode == UserMode.Editing)
			{
				SaveActual();
				Mode = UserMode.SelectedExisting;
			}
			else if (Mode == UserMode.InitialEditing)
			{
				if (!TextBox.IsPlaceholderActive)
				{
					ParentControl.SelectedEvent = CreateNewFromActual();

					RefreshEvents();

					TextBox.Visible = false;
					Mode = UserMode.SelectedExisting;
				}
				else
				{
					TextBox.Visible = false;
					Mode = UserMode.Browsing;
				}

				ParentControl.Focus();
			}
		}


		private TimeSpan TransformScrollbarValueToStartHour(int newValue)
		{
			// This maps a scroll value to a time of day in proportion to virtualHeight,
			// multiplying before dividing in long arithmetic. Example: virtualHeight 2400 and a
			// value of 600 give a quarter day, which is 06:00.
			return new TimeSpan(newValue * TimeSpan.TicksPerDay / virtualHeight);
		}


	}
}
