/*
 * Writes the events as one HTML table with a row per event. The Location column appears only if at
 * least one event has a location.
 */
using MailClient.HtmlConversion;
using MailClient.Schedule.Event;
using MailClient.Utils;
using Res = MailClient.Resources.Printing_base;
using ResUi = MailClient.Resources.UI_base;

namespace MailClient.Printing.Event;

internal class EventTableView : EventBrowserPrintView
{
    public EventTableView()
    {
    }

    public EventTableView(List<IEvent> values) : base(values)
    {
    }

    private string EscapeString(string str)
    {
        return HtmlConversion.HtmlConversion.HtmlEscape(str.RemoveMnemonic());
    }

    public override void ComposePrintMessage(StreamWriter bodyWriter, StreamWriter styleWriter)
    {
        // The heading and rule are written before the empty check, so an empty list still prints a
        // titled page.
        bodyWriter.WriteLine("<div class=\"page_caption\">");
        bodyWriter.Write("<h1>");
        bodyWriter.Write(EscapeString(Res.Events));
        bodyWriter.WriteLine("</h1>");
        bodyWriter.WriteLine("</div>");
        bodyWriter.WriteLine("<hr />");

        if (Values == null || Values.Count == 0)
        {
            return;
        }

        // This scan runs before any markup is written, because the header row must know whether to
        // include the Location column.
        bool locationCheck = false;
        foreach (IEvent event1 in Values)
        {
            if (!string.IsNullOrEmpty(event1.Location))
            {
                locationCheck = true;
            }
        }

        styleWriter.WriteLine("table {border-collapse: collapse; width: 100%; border: 1px solid black;}");
        styleWriter.WriteLine(
            "td { padding: 5px; max-width: 50px; overflow: hidden; text-overflow: ellipsis; vertical-align: top;}");
        // Displaying thead as a table header group makes the header repeat on each printed page.
        // The tr rule keeps a row from splitting across pages.
        styleWriter.WriteLine("thead { display: table-header-group; }");
        styleWriter.WriteLine("tr { page-break-inside: avoid; }");
        styleWriter.WriteLine(".nowrap {  white-space: nowrap;}");
        bodyWriter.WriteLine("<table>");
        bodyWriter.WriteLine("<thead>");
        bodyWriter.WriteLine("<tr>");
        // Start and End take a fifth of the width each, and the same goes for Location when shown.
        // Title takes what is left.
        bodyWriter.Write("<td width=\"20%\">");
        bodyWriter.Write(EscapeString(Res.Start2));
        bodyWriter.WriteLine("</td>");
        bodyWriter.Write("<td width=\"20%\">");
        bodyWriter.Write(EscapeString(Res.End));
        bodyWriter.WriteLine("</td>");
        bodyWriter.Write("<td>");
        bodyWriter.Write(EscapeString(ResUi.Title));
        bodyWriter.WriteLine("</td>");
        if (locationCheck)
        {
            bodyWriter.Write("<td width=\"20%\">");
            bodyWriter.Write(EscapeString(Res.Location));
            bodyWriter.WriteLine("</td>");
        }

        bodyWriter.WriteLine("</tr>");
        bodyWriter.WriteLine("</thead>");
        bodyWriter.WriteLine("<tbody>");
        foreach (IEvent event1 in Values)
        {
            bodyWriter.WriteLine("<tr>");
            bodyWriter.Write("<td class=\"nowrap\">");
            // Missing dates print as the unspecified label. All-day events show only the date, and
            // the nowrap class keeps each date on one line.
            bodyWriter.Write(HtmlConversion.HtmlConversion.HtmlEscape(event1.StartLocal != DateTime.MinValue
                                                                          ? event1.IsAllDay()
                                                                              ? event1.StartLocal.ToShortDateString()
                                                                              : event1.StartLocal.ToSafeString("g")
                                                                          : Res.UnSpecified));
            bodyWriter.WriteLine("</td>");
            bodyWriter.Write("<td class=\"nowrap\">");
            // For all-day events, removing one millisecond turns midnight on the 2nd into the 1st,
            // so the table shows the last day actually covered.
            bodyWriter.Write(HtmlConversion.HtmlConversion.HtmlEscape(event1.EndLocal != DateTime.MinValue
                                                                          ? event1.IsAllDay()
                                                                              ? event1.EndLocal.AddMilliseconds(-1)
                                                                                  .ToShortDateString()
                                                                              : event1.EndLocal.ToSafeString("g")
                                                                          : Res.UnSpecified));
            bodyWriter.WriteLine("</td>");
            bodyWriter.Write("<td>");
            bodyWriter.Write(HtmlConversion.HtmlConversion.HtmlEscape(event1.Summary));
            bodyWriter.WriteLine("</td>");

            // This check must match the header condition so every row has the same number of
            // cells.
            if (locationCheck)
            {
                bodyWriter.Write("<td>");
                bodyWriter.Write(HtmlConversion.HtmlConversion.HtmlEscape(event1.Location));
                bodyWriter.WriteLine("</td>");
            }

            bodyWriter.WriteLine("</tr>");
        }

        bodyWriter.WriteLine("</tbody>");
        bodyWriter.WriteLine("</table>");
    }
}
