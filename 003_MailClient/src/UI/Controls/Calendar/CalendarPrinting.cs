/*
 * Builds and carries the settings used when a calendar is printed. CalendarPaintOptions keeps
 * separate day-view and week-view values for time range, granularity and whether to use the
 * calendar's own range, and its IsDayView flag picks which set the combined properties return.
 * CreatePaintOptions fills one instance from Program.Settings with PaintToPrinter set.
 * CalendarPrintEventArgs bundles those options with the page event, fonts, page number and
 * selected events for a print callback.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using MailClient.Schedule.Event;
using MailClient.UI.Forms;

namespace MailClient.UI.Controls.Calendar
{
	/// <summary>
	/// Receives specific options for painting an event on a calendar.
	/// </summary>
	public class CalendarPaintOptions
	{
		private Rectangle clipRectangle;
		public Rectangle ClipRectangle
		{
			get { return clipRectangle; }
			set { clipRectangle = value; }
		}

		public bool IsDayView { get; set; }

		public bool PaintToPrinter { get; set; }

		/// <summary>
		/// Granularity, PaintFrom, PaintTo and UseCalendarRange read IsDayView on every access, so
		/// flipping IsDayView switches all four at once without copying any values.
		/// </summary>
		public int Granularity
		{
			get { return IsDayView ? DayGranularity : WeekGranularity; }
		}

		public int DayGranularity { get; set; }

		public int WeekGranularity { get; set; }

		public DateTime PaintFrom
		{
			get { return IsDayView ? DayPaintFrom : WeekPaintFrom; }
		}

		public DateTime PaintTo
		{
			get { return IsDayView ? DayPaintTo : WeekPaintTo; }
		}

		public DateTime WeekPaintFrom { get; set; }

		public DateTime WeekPaintTo { get; set; }

		public DateTime DayPaintFrom { get; set; }

		public DateTime DayPaintTo { get; set; }

		public bool UseCalendarRange
		{
			get { return IsDayView ? DayUseCalendarRange : WeekUseCalendarRange; }
		}

		public bool WeekUseCalendarRange { get; set; }

		public bool DayUseCalendarRange { get; set; }

		public bool WeekOnlyWorkdays { get; set; }

		public bool MonthOnlyWorkdays { get; set; }

		public bool MonthPrintLandscape { get; set; }

		public bool OneMonthPerPage { get; set; }

		public bool PrintInGrayscale { get; set; }



		public static CalendarPaintOptions CreatePaintOptions()
		{
			// The general calendar granularity is passed to both print-specific getters, so week
			// and day granularity are looked up with the same argument.
			int granularity = Program.Settings.CalendarGranularity;

			int weekGranularity = Program.Settings.GetPrintWeekCalendarGranularity(granularity);
			int dayGranularity = Program.Settings.GetPrintDayCalendarGranularity(granularity);

			// The week start setting is requested with the work-day start as its argument and must
			// match "H:mm" in the invariant culture, such as "8:00" or "16:30"; anything else,
			// such as "8.00", falls back to 08:00 on DateTime.MinValue's date.
			if (!DateTime.TryParseExact(Program.Settings.GetPrintWeekPrintFrom(Program.Settings.WorkDayStart), "H:mm", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out DateTime weekPrintFrom))
			{
				weekPrintFrom = DateTime.MinValue.AddHours(8);
			}
 
			if (!DateTime.TryParseExact(Program.Settings.GetPrintWeekPrintTo(Program.Settings.WorkDayEnd), "H:mm", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out DateTime weekPrintTo))
			{
				// A week end string that fails to parse becomes 16:30 on DateTime.MinValue's date,
				// built as 16 hours plus 30 minutes.
				weekPrintTo = DateTime.MinValue.AddHours(16).AddMinutes(30);
			}
			
			// The day-view range repeats the week-view parsing with its own settings, so the two
			// views can cover different hours while sharing the same 08:00 and 16:30 fallbacks.
			if (!DateTime.TryParseExact(Program.Settings.GetPrintDayPrintFrom(Program.Settings.WorkDayStart), "H:mm", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out DateTime dayPrintFrom))
			{
				dayPrintFrom = DateTime.MinValue.AddHours(8);
			}
 
			if (!DateTime.TryParseExact(Program.Settings.GetPrintDayPrintTo(Program.Settings.WorkDayEnd), "H:mm", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out DateTime dayPrintTo))
			{
				dayPrintTo = DateTime.MinValue.AddHours(16).AddMinutes(30);
			}

			CalendarPaintOptions options = new CalendarPaintOptions
			{
				PaintToPrinter = true,
				WeekGranularity = weekGranularity,
				DayGranularity = dayGranularity,
				WeekPaintFrom = weekPrintFrom,
				WeekPaintTo = weekPrintTo,
				DayPaintFrom = dayPrintFrom,
				DayPaintTo = dayPrintTo,
				DayUseCalendarRange = Program.Settings.PrintDayUseCalendarRange,
				WeekUseCalendarRange = Program.Settings.PrintWeekUseCalendarRange,
				WeekOnlyWorkdays = Program.Settings.PrintWeekPrintOnlyWorkdays,
				MonthOnlyWorkdays = Program.Settings.PrintMonthPrintOnlyWorkdays,
				MonthPrintLandscape = Program.Settings.PrintMonthLandscape,
				OneMonthPerPage = Program.Settings.PrintExactlyOneMonthPerPage,
				PrintInGrayscale = Program.Settings.PrintInGrayscale
			};

			return options;
		}
	}

	/// <summary>
	/// Contains data about a printed event.
	/// </summary>
	public class CalendarPrintEventArgs : EventArgs
	{
		/// <summary>
		/// These four fields are fixed at construction, while Page and SelectedEvents stay writable
		/// after the object is created.
		/// </summary>
		public readonly CalendarPaintOptions Options;
		public readonly PrintPageEventArgs PrintPageEventArgs;
		public readonly Font HeaderFont;
		public readonly Font Font;
		/// <summary>
		/// Identifies the printed page.
		/// </summary>
		public int Page;

		/// <summary>
		/// Information about all selected events.
		/// </summary>
		public IList<IEvent> SelectedEvents;

		/// <summary>
		/// Arguments are stored exactly as given, with no checks, so null options, fonts or event
		/// lists pass straight through to whoever reads them.
		/// </summary>
		public CalendarPrintEventArgs(PrintPageEventArgs e, CalendarPaintOptions options, Font headerFont, Font font, int page, IList<IEvent> selectedEvents)
		{
			Options = options;
			PrintPageEventArgs = e;
			HeaderFont = headerFont;
			Font = font;
			Page = page;
			SelectedEvents = selectedEvents;
		}
	}
}
