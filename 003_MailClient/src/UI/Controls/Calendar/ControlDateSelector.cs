/*
 * Draws a grid of month calendars, fitting as many months as the client area holds, and turns
 * clicks, the mouse wheel, arrow buttons and drag-and-drop into navigation or changes on an
 * attached controlCalendar. Setting StartMonthDate or assigning a calendar recomputes the visible
 * date range, which rebuilds an event view from the current folder; changes in that view clear a
 * cached set of dates with events and repaint. OnPaint rebuilds that set when needed and draws
 * each month through drawOneMonth. OnLayout computes the month counts and padding that painting
 * and hit testing share. Until AssignCalendar is called, months are not drawn and clicks are
 * ignored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlToolStrip;
using static MailClient.Common.UI.Marshalling;
using MailClient.Common.UI.Themes;
using MailClient.Schedule.Recurrence;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Query;
using MailClient.Storage.Schedule.Query;
using MailClient.Storage.Views;
using MailClient.UI.DataObjects;
using MailClient.Utils;

namespace MailClient.UI.Controls.Calendar
{
	/// <summary>
	/// Passes itself as the dispatcher argument of CreateEventView, so it implements IUIDispatcher
	/// by posting work to its own UI thread.
	/// </summary>
	public class ControlDateSelector : Common.UI.Controls.NonFlickeringUserControl, IUIDispatcher
	{
		#region Private consts

		/// <summary>
		/// Cell size of one day, set by calculateDimensions from the measured day font with scaled
		/// minimums; monthWidth is always seven day widths.
		/// </summary>
		private int dayWidth;
		private int dayHeight;
		private int monthWidth;
		/// <summary>
		/// Header and full month heights are recomputed in OnLayout; monthheight always reserves
		/// six week rows, whatever the month needs.
		/// </summary>
		private int monthHeaderHeight;
		private int monthheight;
		private int weekNumberWidth;
		private Font fontMonth;
		private Font fontDays;
		private Font fontDaysBold;
		private Font fontDaysCaption;
		private Font fontWeekNumbers;
		/// <summary>
		/// Horizontal offset that centres the month grid, computed in OnLayout and used by
		/// painting, hit testing and arrow placement.
		/// </summary>
		private int leftPadding;
		/// <summary>
		/// Month columns and rows in the grid; they stay 0 until the first OnLayout and are at
		/// least 1 afterwards.
		/// </summary>
		private int countHorizontal;
		private int countVertical;
		/// <summary>
		/// Leftover wheel delta below one 120-unit notch, carried between OnMouseWheel calls.
		/// </summary>
		private int scrollDelta;
		private int fontDaysCaptionHeight;

		#endregion

		#region Properties

		/// <summary>
		/// Backed by the shared application setting, so changing it affects every instance; the
		/// setter does not relayout or repaint by itself.
		/// </summary>
		public bool ShowWeekNumbers
		{
			get
			{
				if (UIUtils.DesignMode)
				{
					return true;
				}

				return Program.Settings.ShowWeekNumbers;
			}
			set
			{
				Program.Settings.ShowWeekNumbers = value;
			}
		}

		int HorizontalSpacing => ScaleUtils.Scale(this, 20);
		int VerticalSpacing => ScaleUtils.Scale(this, 10);

		public DateTime VisibleStartDate
		{
			get;
			private set;
		}

		public DateTime VisibleEndDate
		{
			get;
			private set;
		}

		/// <summary>
		/// First day of the month after the last visible month: with March shown first and three
		/// months visible, this is 1 June. Returns DateTime.MaxValue when the addition would pass
		/// the DateTime range.
		/// </summary>
		public DateTime CurrentMonthEndDate
		{
			get
			{
				try
				{
					return startMonthDate.AddMonths(VisibleMonths);
				}
				catch (ArgumentOutOfRangeException)
				{
					return DateTime.MaxValue;
				}
			}
		}

		/// <summary>
		/// Set while a plain click pushes a date into the calendar, so calendar_SelectedDateChanged
		/// updates the selection without scrolling the grid.
		/// </summary>
		private bool changingDateExplicitly;
		private IViewProvider baseFolder;
		/// <summary>
		/// Provider whose version event is currently subscribed, kept so the next UpdateFolderQuery
		/// can unsubscribe from it even after Folder has changed.
		/// </summary>
		private IViewProvider? oldFolder;
		private DateTime startMonthDate;
		private DateTime selectedEndDate;
		private DateTime selectedStartDate;
		private controlCalendar? calendar;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime StartMonthDate
		{
			get
			{
				return startMonthDate;
			}
			set
			{
				// Snaps to the first of the month and keeps the time of day: 17 May 10:30 minus 16
				// days gives 1 May 10:30.
				startMonthDate = value - new TimeSpan(value.Day - 1, 0, 0, 0);
				RefreshVisibleStartEnd();
				Invalidate();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime SelectedStartDate
		{
			get
			{
				return selectedStartDate;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime SelectedEndDate
		{
			get
			{
				return selectedEndDate;
			}
		}

		protected int VisibleMonths => countHorizontal * countVertical;

		#endregion
		#region Events

		/// <summary>
		/// Both events start with an empty delegate, so raising them never needs a null check.
		/// </summary>
		public event EventHandler<DateTime> DateChanged = delegate { };

		public event EventHandler ClickedClientArea = delegate { };

		#endregion
		#region Constructor

		public ControlDateSelector()
		{
			InitializeComponent();

			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);

			// The fonts must exist before calculateDimensions measures text with fontDays.
			StartMonthDate = DateTime.Now.Date - new TimeSpan(DateTime.Now.Day - 1, 0, 0, 0);
			setFonts();
			if (!UIUtils.DesignMode)
			{
				controlButtonRight.ImageList = MailClient.MultiResImageResources.Next;
				controlButtonLeft.ImageList = MailClient.MultiResImageResources.Previous;
				controlButtonRight.ImageMiddleColor = controlButtonLeft.ImageMiddleColor = Color.FromArgb(105, 107, 108);
			}

			calculateDimensions();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Assigning null runs UpdateFolderQuery, which unsubscribes from the previous
				// provider and disposes the event view; nothing happens if no folder was set.
				Folder = null;
			}

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public void AssignCalendar(controlCalendar calendar)
		{
			// Both calendar events go to the same handler, which realigns the grid and selection;
			// calling it right away syncs to the calendar's current state before the visible range
			// is computed.
			this.calendar = calendar;
			this.calendar.SelectedDateChanged += new EventHandler(calendar_SelectedDateChanged);
			this.calendar.ShowWorkDaysChanged += new EventHandler(calendar_SelectedDateChanged);

			calendar_SelectedDateChanged(null, EventArgs.Empty);

			RefreshVisibleStartEnd();
		}

		#endregion

		#region Item event providers

		private Object? viewVersionId;
		private HashSet<DateTime>? cachedDatesWithEvents;
		private ICollectionView<EventItem>? cachedEvents;

		/// <summary>
		/// Updates query that obtains events from the server.
		/// </summary>
		internal void UpdateFolderQuery()
		{
			// An empty interval list is used while both visible dates are still DateTime.MinValue,
			// which is the case before a calendar has been assigned.
			var timeIntervals = VisibleStartDate == DateTime.MinValue && VisibleEndDate == DateTime.MinValue ? Array.Empty<TimeInterval>() :
			[
				new TimeInterval(VisibleStartDate, VisibleEndDate)
			];

			if (oldFolder != null)
			{
				// Unsubscribing uses the old cachedEvents, so it must come before that view is
				// disposed and replaced.
				DetachCallbacks(oldFolder);
			}

			cachedEvents?.Dispose();
			// Cleared so the next OnPaint rebuilds the bold-date set from the new view.
			cachedDatesWithEvents = null;
			oldFolder = baseFolder;

			if (baseFolder != null)
			{
				cachedEvents = baseFolder.CreateEventView(
					this,
					CancellationToken.None,
					timeIntervals,
					ScheduleSort.Start,
					ScheduleSort.Folder,
					ScheduleSort.End,
					ScheduleSort.Summary,
					ScheduleSort.Uid,
					ScheduleSort.RecurrenceId);

				AttachCallbacks(baseFolder);
				// Repaint is posted through SafeBeginInvoke, so this method can run off the UI
				// thread.
				this.SafeBeginInvoke(() => Invalidate());
			}
		}

		private void AttachCallbacks(IViewProvider viewProvider)
		{
			viewProvider.ViewVersionIdChanged += ViewProvider_ViewVersionIdChanged;

			if (cachedEvents != null)
			{
				cachedEvents.CollectionChanged += cachedEvents_CollectionChanged;
			}
		}

		private void DetachCallbacks(IViewProvider viewProvider)
		{
			viewProvider.ViewVersionIdChanged -= ViewProvider_ViewVersionIdChanged;

			if (cachedEvents != null)
			{
				cachedEvents.CollectionChanged -= cachedEvents_CollectionChanged;
			}
		}

		private void ViewProvider_ViewVersionIdChanged(object? sender, EventArgs e)
		{
			// Reassigning the same provider makes the Folder setter see a new version id and
			// rebuild the query.
			if (!object.Equals(viewVersionId, baseFolder.ViewVersionId))
			{
				Folder = baseFolder;
			}
		}

		private void cachedEvents_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs<EventItem> e)
		{
			// Runs on the UI thread; clearing the cache makes the next paint recompute which dates
			// have events.
			this.SafeBeginInvoke(() =>
			{
				Invalidate();
				cachedDatesWithEvents = null;
			});
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets or sets calendar viewing base folder.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IViewProvider Folder
		{
			get
			{
				return baseFolder;
			}
			set
			{
				// update folder version if folder id is still same but events have updated for the folder.
				if (!ReferenceEquals(baseFolder, value) || (value != null && !object.Equals(value.ViewVersionId, viewVersionId)))
				{
					baseFolder = value;
					// Saved so a later version change on the same provider can be detected, both
					// here and in ViewProvider_ViewVersionIdChanged.
					viewVersionId = value?.ViewVersionId;
					UpdateFolderQuery();
				}
			}
		}

		#endregion

		#region Helper functions

		/// <summary>
		/// Visible range starts at the week start on or before the first visible month and ends
		/// after the week rows GetMonthRowCount reports for the month after the last visible one;
		/// with 5 rows that is 34 days after it. Each call requeries the folder.
		/// </summary>
		private void RefreshVisibleStartEnd()
		{
			if (calendar == null)
			{
				return;
			}

			DateTime lstart = startMonthDate;
			DayOfWeek monthFirstDay = calendar.WeekFirstDayOfWeek;
			while (lstart.DayOfWeek != monthFirstDay)
			{
				lstart = lstart.AddDays(-1);
			}
			VisibleStartDate = lstart;

			DateTime lend = VisibleStartDate.AddMonths(VisibleMonths);

			int rowcount = lend.GetMonthRowCount(calendar.WeekFirstDayOfWeek);

			VisibleEndDate = lend.AddDays(rowcount * 7 - 1);

			UpdateFolderQuery();
		}

		/// <summary>
		/// A DPI change resizes the fonts, so fonts and cell dimensions are rebuilt in that order.
		/// </summary>
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);
			setFonts();
			calculateDimensions();
		}

		/// <summary>
		/// On macOS the caption font is 7 points instead of 8; the caption height is cached for the
		/// header height in OnLayout.
		/// </summary>
		[MemberNotNull(new[] { nameof(fontMonth), nameof(fontDays), nameof(fontDaysCaption), nameof(fontDaysBold), nameof(fontWeekNumbers) })]
		private void setFonts()
		{
			bool isOsFont = OperatingSystem.IsMacOS();
			fontMonth = this.ScaleFont(this.Font.FontFamily.Name.TryCreateSemiboldFont(9.0f));
			fontDays = this.ScaleFont(this.Font.FontFamily.CreateFont(8.0f));
			fontDaysCaption = this.ScaleFont(this.Font.FontFamily.Name.TryCreateSemiboldFont(isOsFont ? 7 : 8));
			fontDaysBold = this.ScaleFont(this.Font.FontFamily.CreateFont(8.0f, FontStyle.Bold));
			fontWeekNumbers = this.ScaleFont(this.Font.FontFamily.CreateFont(8.0f));
			fontDaysCaptionHeight = fontDaysCaption.Height;
		}

		#endregion

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// The set holds each local date from an event's start date up to the day before its
			// end date: 3rd 10:00 to 5th 09:00 marks the 3rd and 4th. An event within one day
			// marks only its start.
			if (cachedDatesWithEvents == null)
			{
				cachedDatesWithEvents = new HashSet<DateTime>();

				if (cachedEvents is not null)
				{
					foreach (var eventItem in cachedEvents)
					{
						var eventStart = eventItem.StartLocal.Date;
						var eventLength = (eventItem.EndLocal.Date - eventStart).Days;

						cachedDatesWithEvents.Add(eventStart);

						for (int i = 0; i < eventLength; i++)
						{
							cachedDatesWithEvents.Add(eventStart.AddDays(i));
						}
					}
				}
			}

			// Months are laid out row by row; if AddMonths leaves the DateTime range, the rest of
			// that row is skipped.
			for (int y = 0; y < countVertical; y++)
			{
				for (int x = 0; x < countHorizontal; x++)
				{
					DateTime monthstart;
					try
					{
						monthstart = startMonthDate.AddMonths(y * countHorizontal + x);
					}
					catch (ArgumentOutOfRangeException)
					{
						break;
					}

					drawOneMonth(e.Graphics, x, y, monthstart, cachedDatesWithEvents);
				}
			}
		}

		private void drawOneMonth(Graphics g, int xPos, int yPos, DateTime monthstart, HashSet<DateTime> currentDates)
		{
			if (calendar == null)
			{
				return;
			}

			var theme = ThemeManager.Instance.GetActiveTheme(this);
			bool showWeekNumbers = ShowWeekNumbers;

			// Each column step is one month width, the spacing and, when shown, the week number
			// column that sits left of the day grid.
			int xPosReal = leftPadding + (xPos * (monthWidth + HorizontalSpacing + (showWeekNumbers ? weekNumberWidth : 0)));
			int yPosReal = Padding.Top + (yPos * (monthheight + VerticalSpacing));

			var dpiScale = ScaleUtils.GetScaleFactor(Parent);

			// Write month and year.

			string strmonth = monthstart.ToSafeString("MMMM");
			strmonth = strmonth.FirstLetterUpper();
			strmonth += " " + monthstart.Year;

			// The month title is centred between the two arrow buttons.
			TextRendererEx.DrawText(g, strmonth, fontMonth, new Rectangle(xPosReal + controlButtonLeft.Width, yPosReal, monthWidth - controlButtonLeft.Width - controlButtonRight.Width + (showWeekNumbers ? weekNumberWidth : 0), controlButtonLeft.Height), theme.DateSelectorInactiveForeground, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			string[] shortDayNames;

			// Find the beginning of the week containing the start of the month.

			DateTime dt = monthstart;
			DayOfWeek firstDayOfWeek = calendar.WeekFirstDayOfWeek;
			// dt becomes the first cell of the grid, which may fall in the previous month.
			while (dt.DayOfWeek != firstDayOfWeek)
			{
				dt = dt.AddDays(-1);
			}

			if (showWeekNumbers)
			{
				xPosReal += weekNumberWidth;
			}

			int rowcount = monthstart.GetMonthRowCount(calendar.WeekFirstDayOfWeek);

			int topPosReal = yPosReal + monthHeaderHeight;

			if (showWeekNumbers)
			{
				// Vertical line separating week numbers from day cells, as tall as the month's
				// actual row count.
				using (var weekNumberLinePen = new Pen(theme.DateSelectorVerticalDelimiterLineBetweenWeekNumbers))
				{
					g.DrawLine(weekNumberLinePen, (xPosReal) - 1, topPosReal + 2, (xPosReal) - 1, topPosReal + (dayHeight * rowcount) + 1);
				}

				var weekNumberForegroundColor = theme.DateSelectorWeekNumbers;

				for (int j = 0; j < rowcount; j++)
				{
					// Each row's week number is taken from the first date of that row.
					int weeknumber = dt.AddDays(j * 7).GetWeekNumber(calendar.WeekFirstDayOfWeek);
					var rectangle = new Rectangle(xPosReal - dayWidth - 2, yPosReal + monthHeaderHeight + j * dayHeight + 1,
						dayWidth, dayHeight);

					TextRendererEx.DrawText(g, weeknumber.ToString(), fontWeekNumbers, rectangle, weekNumberForegroundColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
				}
			}

			DateTime now = DateTime.Now.Date;
			shortDayNames = DateTimeUtils.CurrentDateTimeFormat.ShortestDayNames;

			for (int i = 0; i < 7; i++)
			{
				// Day names are looked up by each column's DayOfWeek, so caption order follows
				// WeekFirstDayOfWeek.
				int j = (int)dt.AddDays(i).DayOfWeek;

				string day = shortDayNames[j];
				TextRendererEx.DrawText(g, day.ToUpper(), fontDaysCaption, new Rectangle(xPosReal + (i * dayWidth), yPosReal + controlButtonLeft.Height + dpiScale.Scale(10), dayWidth, fontDaysCaptionHeight), theme.DateSelectorInactiveForeground, TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPadding);
			}

			// Selection pass: month view highlights selectedStartDate through selectedEndDate,
			// other views highlight calendar.VisibleDays. Consecutive selected cells in a row
			// merge into one shape: columns 1 to 3 and 5 selected give two shapes, covering 1 to 3
			// and 5.
			using (var selectionBorderPen = new Pen(theme.DateSelectorSelectionBorder))
			{
				for (int y = 0; y < rowcount; y++)
				{
					int rowStartBlock = -1;
					int rowEndBlock = -1;

					for (int i = 0; i < 7; i++)
					{
						DateTime cdt;
						try
						{
							cdt = dt.AddDays(y * 7 + i);
						}
						catch (ArgumentOutOfRangeException)
						{
							break;
						}

						bool isSelected = false;

						if (calendar.ActualViewType == controlCalendar.ViewType.Month)
						{
							// draw selection in month view
							if (cdt >= selectedStartDate && cdt <= selectedEndDate)
							{
								isSelected = true;
							}
						}
						else
						{
							if (calendar.VisibleDays.Contains(cdt))
							{
								isSelected = true;
							}
						}

						if (isSelected)
						{
							if (rowStartBlock == -1)
							{
								rowStartBlock = i;
							}

							rowEndBlock = i;
						}

						// A run is flushed when an unselected cell ends it or at the last column.
						if (!isSelected || i == 6)
						{
							if (rowStartBlock >= 0)
							{
								var rect = new Rectangle(xPosReal + rowStartBlock * dayWidth, topPosReal + y * dayHeight + dpiScale.Scale(2), dayWidth * (rowEndBlock - rowStartBlock + 1), dayHeight);

								using (var brush = rect.CreateLinearGradientBrush(theme.DateSelectorSelectionBackgroundStart, theme.DateSelectorSelectionBackgroundEnd, LinearGradientMode.Vertical))
								{
									if (theme.UseRoundedCornersForDateSelector)
									{
										// A radius of half the height gives the selection rounded
										// ends.
										g.FillRoundRectangle(brush, rect.X, rect.Y, rect.Width, rect.Height, rect.Height / 2);
									}
									else
									{
										g.FillRectangle(brush, rect);
									}
								}

								if (theme.UseRoundedCornersForDateSelector)
								{
									g.DrawRoundRectangle(selectionBorderPen, rect.X, rect.Y, rect.Width, rect.Height, rect.Height / 2);
								}
								else
								{
									g.DrawRectangle(selectionBorderPen, rect);
								}

								// Reset so the next run in the row starts fresh.
								rowStartBlock = rowEndBlock = -1;
							}
						}
					}
				}
			}

			var isMacOs = OperatingSystem.IsMacOS();

			// Write days to the calendar.

			for (int y = 0; y < rowcount; y++)
			{
				for (int i = 0; i < 7; i++)
				{
					DateTime cdt;
					// Weekday index of the column: with Monday (1) as first day, column 6 gives
					// (6+1)%7 = 0, Sunday, used to index WorkDays.
					var cday = (i + (int)calendar.WeekFirstDayOfWeek) % 7;

					try
					{
						cdt = dt.AddDays(y * 7 + i);
					}
					catch (ArgumentOutOfRangeException)
					{
						break;
					}

					Color foregroundColor;
					bool dayOfWeekNotRelated = false;

					// Colour priority: today, then days of this month dimmed when not a work day,
					// then all days outside the month dimmed.
					if (cdt == now)
					{
						foregroundColor = theme.CalendarColors.HeaderTodayCircleFontColor;
					}
					else if (dayOfWeekNotRelated || cdt.Month == monthstart.Month)
					{
						if (!calendar.WorkDays[cday])
						{
							foregroundColor = theme.DateSelectorInactiveForeground;
						}
						else
						{
							foregroundColor = theme.DateSelectorForeground;
						}
					}
					else
					{
						foregroundColor = theme.DateSelectorInactiveForeground;
					}

					// Today and dates in the event set are drawn bold.
					var fontUsed = (cdt == now || currentDates.Contains(cdt)) ? fontDaysBold : fontDays;
					var rectangle = new Rectangle(xPosReal + (i * dayWidth), topPosReal + (y * dayHeight) + dpiScale.Scale(1), dayWidth, dayHeight);
					rectangle.Y += (isMacOs == true ? 1 : 0);

					if (cdt == now)
					{
						using (Brush nowbrush = new SolidBrush(ThemeManager.Instance.GetActiveTheme(this).CalendarColors.HeaderTodayCircleColor))
						{
							// Anti-aliasing is switched on only for the circle and reset
							// afterwards, so later drawing keeps default smoothing.
							g.SmoothingMode = SmoothingMode.AntiAlias;

							if (isMacOs)
							{
								g.FillEllipse(nowbrush, new RectangleF(0, 0, 1, 1).ResizeToFit(rectangle).Center(rectangle));
							}
							else
							{
								g.FillEllipse(nowbrush, new Rectangle(rectangle.X + dpiScale.Scale(1), rectangle.Y, rectangle.Width - dpiScale.Scale(5), rectangle.Width - dpiScale.Scale(5)));
							}

							g.SmoothingMode = SmoothingMode.Default;
						}
					}

					TextRendererEx.DrawText(g, cdt.Day.ToString(), fontUsed, rectangle, foregroundColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
				}
			}
		}

		#endregion

		#region Control resize and paint helpers

		/// <summary>
		/// Puts the right arrow at the right edge of the last month column, adjusted by the arrow
		/// image padding; if it would not fit inside Width, the position falls back to one computed
		/// from Right.
		/// </summary>
		public void RecalculateRightArrowLocation(bool showWeekNumbers)
		{
			int locationRight = 0;
			locationRight += GetWidthBetweenArrowHeadAndBorder(false);
			locationRight += leftPadding + (countHorizontal * (monthWidth + HorizontalSpacing)) - HorizontalSpacing - controlButtonRight.Width + (showWeekNumbers ? countHorizontal * weekNumberWidth : 0);
			if (locationRight + controlButtonRight.Width <= Width)
			{
				controlButtonRight.Location = new Point(locationRight, Padding.Top);
			}
			else
			{
				controlButtonRight.Location = new Point(Right - controlButtonRight.Width, Padding.Top);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			// Only left clicks that land on a day cell act; any modifier combination other than
			// exactly Ctrl or exactly Shift is handled as a plain click.
			if (calendar != null && e.Button == MouseButtons.Left)
			{
				if (getDateByClick(e.X, e.Y, out var datetimeclicked))
				{
					if (ModifierKeys == Keys.Control)
					{
						// toggling visibility of days
						if (calendar.ActualViewType == controlCalendar.ViewType.Month)
						{
							// In month view Ctrl+click switches to day view on that date, batched
							// between BeginUpdate and EndUpdate.
							calendar.BeginUpdate();
							calendar.SelectedDate = datetimeclicked;
							calendar.ActualViewType = controlCalendar.ViewType.Day;
							calendar.EndUpdate();
						}
						else if (calendar.ActualViewType != controlCalendar.ViewType.Month)
						{
							calendar.ToggleVisibleDay(datetimeclicked);
							Invalidate();
						}
					}
					else if (ModifierKeys == Keys.Shift)
					{
						if (calendar.ActualViewType != controlCalendar.ViewType.Month)
						{
							var visibilityMin = DateTime.MaxValue;
							var visibilityMax = DateTime.MinValue;

							foreach (var vd in calendar.VisibleDays)
							{
								if (vd < visibilityMin)
								{
									visibilityMin = vd;
								}

								if (vd > visibilityMax)
								{
									visibilityMax = vd;
								}
							}

							// Shift+click before the earliest visible day extends the start; any
							// other click sets the end to the clicked day, which can shrink the
							// range.
							if (datetimeclicked < visibilityMin)
							{
								calendar.SetVisibleDaysRange(datetimeclicked, visibilityMax);
							}
							else
							{
								calendar.SetVisibleDaysRange(visibilityMin, datetimeclicked);
							}
							Invalidate();
						}
					}
					else
					{
						changingDateExplicitly = true;
						// Selects the clicked day as a one-day range ending at the next midnight.
						calendar.SetSelectedDate(datetimeclicked, datetimeclicked.AddDays(1));
						changingDateExplicitly = false;
						if (DateChanged != null)
							DateChanged(this, datetimeclicked);
					}

					// Raised after any click that hit a day cell, whatever the modifiers.
					if (ClickedClientArea != null)
						ClickedClientArea(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Repaints on focus changes.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			Invalidate();
			base.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			Invalidate();
			base.OnLostFocus(e);
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			monthHeaderHeight = controlButtonLeft.Height + fontDaysCaptionHeight + ScaleUtils.Scale(this, 10);
			monthheight = 6 * dayHeight + monthHeaderHeight;
			bool showWeekNumbers = ShowWeekNumbers;

			int countHorizontalOld = countHorizontal;
			int countVerticalOld = countVertical;

			// Counts how many months fit, at least one each way. Example: width 400, no padding,
			// month 154, spacing 20, week column 16 give (400+20)/190 = 2 columns and leftPadding
			// (400-360)/2 = 20.
			countHorizontal = Math.Max((ClientSize.Width + HorizontalSpacing - Padding.Horizontal) / (monthWidth + HorizontalSpacing + (showWeekNumbers ? weekNumberWidth : 0)), 1);
			countVertical = Math.Max((ClientSize.Height + VerticalSpacing - Padding.Top) / (monthheight + VerticalSpacing), 1);

			leftPadding = Math.Max((ClientSize.Width - (countHorizontal * (monthWidth + HorizontalSpacing + (showWeekNumbers ? weekNumberWidth : 0)) - HorizontalSpacing + Padding.Horizontal)) / 2, 0) + Padding.Left;
			RecalculateLeftArrowLocation();
			RecalculateRightArrowLocation(showWeekNumbers);

			// The visible range and folder query are rebuilt only when the grid size in months
			// changes.
			if (countVerticalOld != countVertical || countHorizontalOld != countHorizontal)
			{
				RefreshVisibleStartEnd();
			}
		}

		/// <summary>
		/// this function gets the width of empty space around bold part of arrow head including borders
		/// </summary>
		/// <param name="isPreviousArrow">true for previous arrow, false for next arrow</param>
		/// <returns>width of space in pixels</returns>
		private int GetWidthBetweenArrowHeadAndBorder(bool isPreviousArrow)
		{
			int result = 0;
			Size realImageSize = ScaleUtils.Scale(this, controlButtonLeft.ImageSize);
			// Snaps the scaled image width to the nearest of 16, 20, 24, 28 or 32; ties go to the
			// larger size, so 22 picks 24.
			switch (new List<int>() { 16, 20, 24, 28, 32 }.Aggregate((x, y) => Math.Abs(x - realImageSize.Width) < Math.Abs(y - realImageSize.Width) ? x : y))
			{
				case 16: result = isPreviousArrow ? 6 : 4; break;
				case 20: result = isPreviousArrow ? 5 : 3; break;
				case 24: result = isPreviousArrow ? 3 : 1; break;
				case 28: result = 4; break;
				case 32: result = isPreviousArrow ? 8 : 4; break;
			}
			return result;
		}

		/// <summary>
		/// this function changes the position of left arrow button to make it as close as possible to the calendar but not out of control
		/// has to be executed every time the control is resized or positions of some other object changes (different size of arrow buttons, week numbers switch)
		/// </summary>
		private void RecalculateLeftArrowLocation()
		{
			int locationRight = 0;
			locationRight += GetWidthBetweenArrowHeadAndBorder(true);
			// Subtracts the blank margin around the image inside the button so the arrow head
			// lines up with the grid's left edge.
			locationRight += (controlButtonLeft.Width - ScaleUtils.Scale(this, controlButtonLeft.ImageSize.Width)) / 2;
			// If that would put the button left of the control, it is pinned at x = 1.
			if ((leftPadding + 1 - locationRight) >= 0)
			{
				controlButtonLeft.Location = new Point(leftPadding + 1 - locationRight, Padding.Top);
			}
			else
			{
				controlButtonLeft.Location = new Point(1, Padding.Top); // there is no space for arrows so lets put it closer to the control border
			}
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			// Size of a single month column, with its header, six rows and spacing.
			int headerHeight = controlButtonLeft.Height + fontDaysCaptionHeight + ScaleUtils.Scale(this, 10);
			int monthHeight = 6 * dayHeight + headerHeight + VerticalSpacing;
			return new Size(monthWidth + HorizontalSpacing + (ShowWeekNumbers ? weekNumberWidth : 0), monthHeight + Padding.Vertical);
		}

		public Size GetPreferredSizeForMultipleCalendars(Size proposedSize)
		{
			int monthheight = this.monthheight + VerticalSpacing;
			// Fits as many whole month rows as the proposed height allows, at least one: month 150
			// plus spacing 10 in a height of 500 gives 3 rows, 480 plus vertical padding. Uses
			// monthheight from the last OnLayout.
			int rowsCount = (proposedSize.Height - Padding.Top) / monthheight;
			return new Size(monthWidth + HorizontalSpacing + (ShowWeekNumbers ? weekNumberWidth : 0), Math.Max(1, rowsCount) * monthheight + Padding.Vertical);
		}

		#endregion

		#region Helper functions & private variables

		private void calculateDimensions()
		{
			// Measures a two-digit sample so cells fit day numbers; minimums are 22 by 16 scaled
			// pixels, and the week column is at least 16 pixels.
			Size newSize = TextRenderer.MeasureText("22", fontDays);
			dayWidth = Math.Max(ScaleUtils.Scale(this, 22), newSize.Width);
			dayHeight = Math.Max(ScaleUtils.Scale(this, 16), newSize.Height);

			newSize = TextRenderer.MeasureText("22", fontWeekNumbers);
			weekNumberWidth = Math.Max(16, newSize.Width);

			monthWidth = 7 * dayWidth;
		}

		/// <summary>
		/// Reverses the drawOneMonth layout to map a point to a date; returns false in gaps,
		/// headers, empty trailing rows or outside the grid. Example: leftPadding 20, week column
		/// 16, month 154, spacing 20, x = 230 gives 194, column 1, offset 4, day column 0.
		/// </summary>
		private bool getDateByClick(int x, int y, out DateTime datetimeclicked)
		{
			datetimeclicked = DateTime.MinValue;

			int xindex, yindex;
			int xoffset, yoffset;
			int monthIndex, dayIndex;
			int dayX, dayY;

			int appliedWeekWidth = ShowWeekNumbers ? weekNumberWidth : 0;

			if (x < leftPadding + appliedWeekWidth)
			{
				return false;
			}

			x -= (leftPadding + appliedWeekWidth);

			xindex = x / (monthWidth + appliedWeekWidth + HorizontalSpacing);
			xoffset = x - (xindex * (monthWidth + appliedWeekWidth + HorizontalSpacing));

			if (xoffset >= monthWidth || xindex >= countHorizontal)
			{
				return false;
			}

			if (y < Padding.Top)
			{
				return false;
			}

			y -= Padding.Top;

			yindex = y / (monthheight + VerticalSpacing);
			yoffset = y - (yindex * (monthheight + VerticalSpacing));
			if (yoffset >= monthheight || yindex >= countVertical)
			{
				return false;
			}

			yoffset -= monthHeaderHeight;
			if (yoffset < 0)
			{
				return false;
			}

			monthIndex = (yindex * countHorizontal) + xindex;
			dayX = xoffset / dayWidth;
			dayY = yoffset / dayHeight;
			dayIndex = (dayY * 7) + dayX;

			try
			{
				DayOfWeek monthFirstDay = calendar!.WeekFirstDayOfWeek;
				DateTime targetDate = startMonthDate.AddMonths(monthIndex);
				int rowcount = targetDate.GetMonthRowCount(calendar.WeekFirstDayOfWeek);
				// Rows past the month's actual row count are blank because monthheight reserves
				// six rows.
				if (yoffset >= rowcount * dayHeight)
				{// this is last empty pixels(where there are no days) under calendar in last row of dates
					return false;
				}

				while (targetDate.DayOfWeek != monthFirstDay)
				{
					targetDate = targetDate.AddDays(-1);
				}

				datetimeclicked = targetDate.AddDays(dayIndex);
			}
			catch (ArgumentOutOfRangeException)
			{
				return false;
			}

			return true;
		}

		#endregion

		#region Event handlers

		/// <summary>
		/// Arrow buttons move one month; stepping past the DateTime range is ignored.
		/// </summary>
		private void controlButtonLeft_Click(object? sender, EventArgs e)
		{
			try
			{
				StartMonthDate = StartMonthDate.AddMonths(-1);
			}
			catch (ArgumentOutOfRangeException)
			{
				// ignore
			}
		}

		private void controlButtonRight_Click(object? sender, EventArgs e)
		{
			try
			{
				StartMonthDate = StartMonthDate.AddMonths(1);
			}
			catch (ArgumentOutOfRangeException)
			{
				// ignore
			}
		}

		/// <summary>
		/// Only stores the range and repaints; it does not notify the calendar.
		/// </summary>
		public void SetSelectedStartAndEnd(DateTime start, DateTime end)
		{
			selectedStartDate = start;
			selectedEndDate = end;
			Invalidate();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// A notch is 120 units and wheel down is negative, so -120 moves one month forward;
			// two +60 events move back one month on the second, leaving 0.
			scrollDelta += e.Delta;
			int lines = -scrollDelta / 120;
			scrollDelta %= 120;

			try
			{
				StartMonthDate = StartMonthDate.AddMonths(lines);
			}
			catch (ArgumentOutOfRangeException)
			{
				// ignore
			}

			// Marked handled so the wheel is not passed on further.
			if (e is HandledMouseEventArgs handledMouseEventArgs)
			{
				handledMouseEventArgs.Handled = true;
			}

			base.OnMouseWheel(e);
		}

		private void ControlDateSelector_DragEnter(object? sender, DragEventArgs e)
		{
			if (ScheduleDataObject.IsScheduleDataObject(e.Data!))
			{
				// Bit 8 of KeyState is the Ctrl key, which turns the drag into a copy.
				e.Effect = (e.KeyState & 8) != 0 ? DragDropEffects.Copy : DragDropEffects.Move;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Shifts dropped schedule items so the first lands on the target day and the others keep
		/// their day offset from it, each keeping its time of day and duration. Example: items on
		/// the 3rd and 5th dropped on the 10th go to the 10th and 12th. Any exception is swallowed.
		/// </summary>
		private void ControlDateSelector_DragDrop(object? sender, DragEventArgs e)
		{
			Point point = PointToClient(new Point(e.X, e.Y));

			if (getDateByClick(point.X, point.Y, out var targetDay))
			{
				try
				{
					if (e.Data is BaseDataObject dataObject && ScheduleDataObject.IsScheduleDataObject(dataObject))
					{
						var firstDay = DateTime.MinValue;

						// iterate trough schedule items that user wants to move
						foreach (var item in ScheduleDataObject.GetScheduleObjects(dataObject))
						{
							if (firstDay == DateTime.MinValue)
							{
								firstDay = item.StartLocal;
							}

							// calculate how much we need to move in time to cover the item that user wants to move
							var offset = new DateTime(item.StartLocal.Year, item.StartLocal.Month, item.StartLocal.Day) - new DateTime(firstDay.Year, firstDay.Month, firstDay.Day);
							var lengthOfItem = item.EndLocal - item.StartLocal;

							// calculate where we want to be? we do conversions to get only date
							// and not time!
							var shiftedDate = targetDay + offset;

							// keep the time but update the date
							item.StartLocal = new DateTime(shiftedDate.Year, shiftedDate.Month, shiftedDate.Day, item.StartLocal.Hour, item.StartLocal.Minute, item.StartLocal.Second, DateTimeKind.Local);
							item.EndLocal = item.StartLocal + lengthOfItem;
						}
					}
				}
				catch
				{
					// ignore
				}
			}
		}

		private void calendar_SelectedDateChanged(object? sender, EventArgs e)
		{
			// No range yet means the calendar has not set its visible part, so nothing is synced.
			if (calendar!.VisiblePartStart == DateTime.MinValue)
			{
				return;
			}

			if (!changingDateExplicitly)
			{
				// When the calendar's visible part is not fully inside the grid, the month with
				// the most visible days is found and centred. Example: 28 Jan to 10 Feb gives Jan
				// 3 and Feb 9 days, so with three months the grid starts at January.
				if ((StartMonthDate > calendar.VisiblePartStart) || (CurrentMonthEndDate < calendar.VisiblePartEnd))
				{
					var maxstart = new DateTime(calendar.VisiblePartStart.Year, calendar.VisiblePartStart.Month, 1);
					var maxdays = 0;

					// The year bound stops AddMonths from running past the DateTime range.
					for (var vm = new DateTime(calendar.VisiblePartStart.Year, calendar.VisiblePartStart.Month, 1); (vm <= calendar.VisiblePartEnd) && (vm.Year < 9998); vm = vm.AddMonths(1))
					{
						var monthend = vm.AddMonths(1).AddDays(-1);
						var visibledays = (int)((monthend < calendar.VisiblePartEnd ? monthend : calendar.VisiblePartEnd) - (vm < calendar.VisiblePartStart ? calendar.VisiblePartStart : vm)).TotalDays;
						if (visibledays > maxdays)
						{
							maxdays = visibledays;
							maxstart = vm;
						}
					}

					StartMonthDate = maxstart.AddMonthsSafe(-1 * ((VisibleMonths - 1) / 2));
				}
			}
			// The highlighted range always follows the calendar, even when the grid did not
			// scroll.
			SetSelectedStartAndEnd(calendar.VisiblePartStart, calendar.VisiblePartEnd);
		}

		#endregion

		/// <summary>
		/// Posts the delegate asynchronously; CheckAccess is true only on this control's UI thread.
		/// </summary>
		void IUIDispatcher.Dispatch(Delegate methodDelegate, params object[] parameters)
		{
			this.SafeBeginInvoke(() =>
				methodDelegate.DynamicInvoke(parameters));
		}

		bool IUIDispatcher.CheckAccess() => !this.SafeInvokeRequired();

		#region Component Designer generated code

		private IContainer? components;
		private ControlToolStripButton controlButtonLeft;
		private ControlToolStripButton controlButtonRight;

		/// <summary>
		/// Creates the two arrow buttons, wires their clicks and enables drops so the drag handlers
		/// run.
		/// </summary>
		[MemberNotNull(nameof(controlButtonLeft), nameof(controlButtonRight))]
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ControlDateSelector));
			this.controlButtonRight = new ControlToolStripButton();
			this.controlButtonLeft = new ControlToolStripButton();
			this.SuspendLayout();
			// 
			// controlButtonRight
			// 
			resources.ApplyResources(this.controlButtonRight, "controlButtonRight");
			this.controlButtonRight.CanUseNativeControl = false;
			this.controlButtonRight.Name = "controlButtonRight";
			this.controlButtonRight.Style = ButtonDisplayStyle.Image;
			this.controlButtonRight.Click += new EventHandler(this.controlButtonRight_Click);
			// 
			// controlButtonLeft
			// 
			resources.ApplyResources(this.controlButtonLeft, "controlButtonLeft");
			this.controlButtonLeft.CanUseNativeControl = false;
			this.controlButtonLeft.Name = "controlButtonLeft";
			this.controlButtonLeft.Style = ButtonDisplayStyle.Image;
			this.controlButtonLeft.Click += new EventHandler(this.controlButtonLeft_Click);
			// 
			// ControlDateSelector
			// 
			this.AllowDrop = true;
			resources.ApplyResources(this, "$this");
			this.BackColor = Color.Transparent;
			this.Controls.Add(this.controlButtonRight);
			this.Controls.Add(this.controlButtonLeft);
			this.Name = "ControlDateSelector";
			this.DragDrop += new DragEventHandler(this.ControlDateSelector_DragDrop);
			this.DragEnter += new DragEventHandler(this.ControlDateSelector_DragEnter);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
