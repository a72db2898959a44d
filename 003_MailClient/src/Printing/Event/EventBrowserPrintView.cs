/*
 * Base class for event views that render through the browser print path. Setting SortBy reorders
 * the shared Values list in place, so the order chosen there is the order subclasses later write
 * out. It also fixes link and text handling for every event view: NoLinks returns true and
 * PlainText returns false.
 */
using MailClient.Schedule;
using MailClient.Schedule.Event;

namespace MailClient.Printing.Event;

public abstract class EventBrowserPrintView : BrowserPrintView<IEvent>
{
    private SortParameter sortParam;

    public EventBrowserPrintView()
    {
    }

    public EventBrowserPrintView(List<IEvent> values) : base(values)
    {
    }

    /// <summary>
    /// The stored value and the list order can differ. Any SortParameter outside the four cases is
    /// stored, but Values keeps its current order.
    /// </summary>
    public override SortParameter SortBy
    {
        get { return this.sortParam; }
        set
        {
            this.sortParam = value;
            switch (value)
            {
                case SortParameter.Start:
                    EventSorting.SortByStart(this.Values);
                    return;
                case SortParameter.Due:
                    EventSorting.SortByEnd(this.Values);
                    return;
                case SortParameter.Location:
                    EventSorting.SortByLocation(this.Values);
                    return;
                case SortParameter.Summary:
                    EventSorting.SortBySummary(this.Values);
                    return;
            }
        }
    }

    public override bool NoLinks()
    {
        return true;
    }

    public override bool PlainText()
    {
        return false;
    }
}
