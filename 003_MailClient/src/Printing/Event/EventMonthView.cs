/*
 * Prints a month calendar grid by handing each page to a MonthCalendarView. The constructor takes
 * the view and a shared CalendarPaintOptions. Every page updates the options' clip rectangle and
 * passes a running page number to the calendar painter.
 */
using System.Drawing.Printing;
using MailClient.Schedule.Event;
using MailClient.UI.Controls.Calendar;
using MailClient.Common.UI;
using System.Drawing;

namespace MailClient.Printing.Event;

public class EventMonthView : DocumentPrintView<IEvent>
{
    private readonly MonthCalendarView calendarView;
    private readonly CalendarPaintOptions paintOptions;

    public EventMonthView(
        MonthCalendarView calendarView,
        CalendarPaintOptions paintOptions)
    {
        this.paintOptions = paintOptions;
        this.calendarView = calendarView;
    }

    /// <summary>
    /// The order is fixed at Start, and setting it has no effect.
    /// </summary>
    public override SortParameter SortBy
    {
        get { return SortParameter.Start; }
        set { }
    }

    /// <summary>
    /// Resets the counter so that each print or preview run numbers its pages from 1.
    /// </summary>
    protected override void OnBeginPrint(PrintEventArgs e)
    {
        this.pageCount = 0;
    }

    protected override void OnPrintPage(PrintPageEventArgs e)
    {
        // Moves the origin to the top-left margin corner. Because of this, the clip rectangle
        // below starts at 0,0 and not at the margin offsets.
        e.Graphics.TranslateTransform(e.MarginBounds.Left, e.MarginBounds.Top);

        this.pageCount++;

        this.paintOptions.ClipRectangle = new Rectangle(0, 0,
                                                        e.MarginBounds.Width, e.MarginBounds.Height);
        // An empty Values list is passed on as null instead of an empty list.
        this.calendarView.PaintToPrinter(this,
                                         new CalendarPrintEventArgs(e, this.paintOptions,
                                                                    FontCache.CreateFont(this.largeFont, FontStyle.Bold),
                                                                    this.baseFont, this.pageCount,
                                                                    this.Values.Count > 0 ? this.Values : null));
    }
}
