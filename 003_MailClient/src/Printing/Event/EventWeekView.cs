/*
 * Prints a week calendar layout by handing each page to a WeekCalendarView. It keeps a running
 * page count and updates the shared paint options' clip rectangle every page. It passes the event
 * list along, or null when that list is empty.
 */
using System.Drawing;
using System.Drawing.Printing;
using MailClient.Common.UI;
using MailClient.Schedule.Event;
using MailClient.UI.Controls.Calendar;

namespace MailClient.Printing.Event;

public class EventWeekView : DocumentPrintView<IEvent>
{
    private readonly WeekCalendarView calendarView;
    private readonly CalendarPaintOptions paintOptions;

    public EventWeekView(
        WeekCalendarView calendarView,
        CalendarPaintOptions paintOptions)
    {
        this.paintOptions = paintOptions;
        this.calendarView = calendarView;
    }

    /// <summary>
    /// The order is fixed at Start, and assignments are ignored.
    /// </summary>
    public override SortParameter SortBy
    {
        get { return SortParameter.Start; }
        set { }
    }

    protected override void OnBeginPrint(PrintEventArgs e)
    {
        // Restarts page numbering at 1 for every print or preview run.
        this.pageCount = 0;
    }

    protected override void OnPrintPage(PrintPageEventArgs e)
    {
        // Moves the origin to the margin corner so the clip rectangle below can start at 0,0.
        e.Graphics.TranslateTransform(e.MarginBounds.Left, e.MarginBounds.Top);

        this.pageCount++;

        this.paintOptions.ClipRectangle = new Rectangle(0, 0,
                                                        e.MarginBounds.Width, e.MarginBounds.Height);
        this.calendarView.PaintToPrinter(this,
                                         new CalendarPrintEventArgs(e, this.paintOptions,
                                                                    FontCache.CreateFont(this.largeFont, FontStyle.Bold),
                                                                    this.baseFont, this.pageCount,
                                                                    this.Values.Count > 0 ? this.Values : null));
    }
}
