/*
 * Shared state of every print view: the items to print, an abstract sort key, and the page numbers
 * chosen for printing.
 */
using System.Collections.Generic;

namespace MailClient.Printing;

public abstract class PrintView<T> : IPrintView
{
    private List<T> values = new List<T>();
    public List<T> Values
    {
        get { return values; }
        set { values = value; }
    }

    public abstract SortParameter SortBy
    {
        get;
        set;
    }

    public IEnumerable<int> PagesToPrint { get; set; } = System.Array.Empty<int>();

    public PrintView() { }
    public PrintView(List<T> values)
    {
        // Keeps the caller's list reference.
        this.values = values;
    }
}
