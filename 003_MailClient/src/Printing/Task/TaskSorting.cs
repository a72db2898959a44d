/*
 * Sorts a task list in place by one field, ascending; a null list is left alone.
 */
using System.Collections.Generic;
using MailClient.Schedule.Task;

namespace MailClient.Printing.Task;

public static class TaskSorting
{
    public static void SortByStart(List<ITask> list)
    {
        // List.Sort is not stable, so tasks with equal keys may change their relative order.
        if (list != null) list.Sort((t1, t2) => t1.Start.CompareTo(t2.Start));
    }

    public static void SortByDue(List<ITask> list)
    {
        if (list != null) list.Sort((t1, t2) => t1.End.CompareTo(t2.End));
    }

    public static void SortByPercentage(List<ITask> list)
    {
        if (list != null) list.Sort((t1, t2) => t1.PercentComplete.CompareTo(t2.PercentComplete));
    }

    public static void SortBySummary(List<ITask> list)
    {
        if (list != null) list.Sort((t1, t2) => t1.Summary.CompareTo(t2.Summary));
    }

    public static void SortByLocation(List<ITask> list)
    {
        // string.Compare accepts null locations and orders them before any text.
        if (list != null) list.Sort((t1, t2) => string.Compare(t1.Location, t2.Location));
    }
}
