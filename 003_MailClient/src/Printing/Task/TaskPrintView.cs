/*
 * Base for task print views. It fixes both format flags and implements SortBy by reordering Values
 * in place through TaskSorting.
 */
using System.Collections.Generic;
using MailClient.Schedule.Task;

namespace MailClient.Printing.Task;

public abstract class TaskPrintView : BrowserPrintView<ITask>
{
    protected SortParameter sortParam;

    public TaskPrintView() { }
    public TaskPrintView(List<ITask> values) : base(values) { }

    public override SortParameter SortBy
    {
        get
        {
            return sortParam;
        }
        set
        {
            // The key is stored even when it has no case below; such keys leave the order
            // unchanged.
            sortParam = value;
            // Sorting happens only here, so a list assigned to Values later is not re-sorted until
            // SortBy is set again.
            switch (value)
            {
                case SortParameter.Start:
                    TaskSorting.SortByStart(this.Values);
                    break;
                case SortParameter.Due:
                    TaskSorting.SortByDue(this.Values);
                    break;
                case SortParameter.Percentage:
                    TaskSorting.SortByPercentage(this.Values);
                    break;
                case SortParameter.Location:
                    TaskSorting.SortByLocation(this.Values);
                    break;
                case SortParameter.Summary:
                    TaskSorting.SortBySummary(this.Values);
                    break;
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
