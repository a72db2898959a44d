/*
 * Sorts an event list in place by start, end, location or summary, using each field's CompareTo.
 * List.Sort is not stable, so events with equal keys may change their relative order.
 */
using MailClient.Schedule.Event;

namespace MailClient.Printing.Event;

public static class EventSorting
{
    public static void SortByStart(List<IEvent> list)
    {
        list.Sort((t1,
                   t2) => t1.Start.CompareTo(t2.Start));
    }

    public static void SortByEnd(List<IEvent> list)
    {
        list.Sort((t1,
                   t2) => t1.End.CompareTo(t2.End));
    }

    public static void SortByLocation(List<IEvent> list)
    {
        list.Sort((t1,
                   t2) => t1.Location.CompareTo(t2.Location));
    }

    public static void SortBySummary(List<IEvent> list)
    {
        list.Sort((t1,
                   t2) => t1.Summary.CompareTo(t2.Summary));
    }
}
