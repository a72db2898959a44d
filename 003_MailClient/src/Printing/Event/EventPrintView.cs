/*
 * Base for event views that print as drawn documents. Setting SortBy sorts the shared Values list
 * in place by start, end, location or summary. Any other parameter is stored but leaves the order
 * unchanged.
 */
using MailClient.Schedule;
using MailClient.Schedule.Event;

namespace MailClient.Printing.Event;

public abstract class EventPrintView : DocumentPrintView<IEvent>
{
    private SortParameter sortParam;

    public EventPrintView()
    {
    }

    public EventPrintView(List<IEvent> values) : base(values)
    {
    }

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
                    break;
                case SortParameter.Due:
                    EventSorting.SortByEnd(this.Values);
                    break;
                case SortParameter.Location:
                    EventSorting.SortByLocation(this.Values);
                    break;
                case SortParameter.Summary:
                    EventSorting.SortBySummary(this.Values);
                    break;
            }
        }
    }
}
