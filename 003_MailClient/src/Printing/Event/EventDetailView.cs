/*
 * Writes an event list as HTML for printing, one boxed block per event. ComposePrintMessage fills
 * two writers at once: markup goes to bodyWriter and the CSS for it goes to styleWriter. Events
 * appear in the order of Values, so any SortBy set on the base class has already fixed the
 * sequence. Each block always has Start and End rows. Location, Description and Category rows are
 * added only when that field has content.
 */
using MailClient.Categories;
using MailClient.HtmlConversion;
using MailClient.Schedule;
using MailClient.Schedule.Event;
using MailClient.UI.Categories;
using MailClient.Utils;
using Res = MailClient.Resources.Printing_base;
using ResUi = MailClient.Resources.UI_base;
using LResUi = MailClient.Resources.UI.Forms;

namespace MailClient.Printing.Event;

public class EventDetailView : EventBrowserPrintView
{
    public EventDetailView()
    {
    }

    public EventDetailView(List<IEvent> values) : base(values)
    {
    }

    /// <summary>
    /// Removes the mnemonic marker from resource labels before HTML-escaping them. Event data such
    /// as Summary and Location skips this step and is only escaped.
    /// </summary>
    private string EscapeString(string str)
    {
        return HtmlConversion.HtmlConversion.HtmlEscape(str.RemoveMnemonic());
    }

    public override void ComposePrintMessage(StreamWriter bodyWriter, StreamWriter styleWriter)
    {
        // The heading is written before the empty check, so an empty or null list still prints a
        // titled page with nothing under it.
        bodyWriter.WriteLine("<section class=\"one\">");
        bodyWriter.Write("<h1>");
        bodyWriter.Write(EscapeString(Res.Events));
        bodyWriter.WriteLine("</h1>");
        bodyWriter.WriteLine("<hr />");
        bodyWriter.WriteLine("</section>");

        if (Values == null || Values.Count == 0)
        {
            return;
        }

        // Styles are emitted only when there is at least one event. The div and td rules clip long
        // text on one line, and td.wrap later undoes that for the description cell.
        styleWriter.WriteLine(".two { column-count: 1; }");
        styleWriter.WriteLine(".one { column-count: 1; }");
        styleWriter.WriteLine("div { text-overflow: ellipsis; white-space: nowrap; overflow: hidden;}");
        styleWriter.WriteLine(
            ".meeting_group { background-color: black; color: white; font-size: 16pt; min-width: 20px; display: inline-block; padding: 0px 5px 0px 5px;}");
        styleWriter.WriteLine(".meeting_caption { background-color: lightgray;  font-size: 12pt; padding: 2px 5px 2px 5px;}");
        styleWriter.WriteLine(".group_container { margin: 10px 0px 10px 0px; break-after: avoid; }");
        styleWriter.WriteLine(".meeting_content { margin: 6px 0px 8px 5px;}");
        styleWriter.WriteLine(".meeting { break-inside: avoid-column; }");
        styleWriter.WriteLine(".members_left { float: left; margin-right: 10px }");
        styleWriter.WriteLine("table,td,tr {margin: 0; padding: 0; border-spacing: 0;}");
        styleWriter.WriteLine(
            "td {font-family: 'Segoe UI', Helvetica; font-size: 10pt; padding-right: 15px; vertical-align:top; text-overflow: ellipsis; white-space: nowrap; overflow: hidden; }");
        styleWriter.WriteLine(
            "td.wrap {text-overflow: initial; white-space: initial; overflow: initial; }");
        bodyWriter.WriteLine("<section class=\"two\">");
        // Each event becomes a caption div plus a two-column table of label and value rows. The
        // meeting class keeps a block from splitting across columns.
        foreach (IEvent event1 in Values)
        {
            bodyWriter.Write("<div class=\"meeting\">");
            bodyWriter.Write("<div class=\"meeting_caption\">");
            bodyWriter.Write(HtmlConversion.HtmlConversion.HtmlEscape(event1.Summary));
            bodyWriter.WriteLine("</div>");
            bodyWriter.WriteLine("<div class=\"meeting_content\">");
            bodyWriter.Write("<table class=\"meeting_table\">");
            bodyWriter.Write("<tbody>");

            bodyWriter.Write("<tr>");
            bodyWriter.Write("<td>");
            bodyWriter.Write(EscapeString(Res.Start));
            bodyWriter.WriteLine("</td>");
            bodyWriter.Write("<td>");
            // DateTime.MinValue marks a missing start, which prints as the unspecified label.
            // All-day events print only the date, and other events use the general "g" pattern.
            bodyWriter.Write(EscapeString(event1.StartLocal != DateTime.MinValue
                                              ? event1.IsAllDay()
                                                    ? event1.StartLocal.ToShortDateString()
                                                    : event1.StartLocal.ToSafeString("g")
                                              : Res.UnSpecified));
            bodyWriter.WriteLine("</td>");
            bodyWriter.WriteLine("</tr>");

            bodyWriter.Write("<tr>");
            bodyWriter.Write("<td>");
            bodyWriter.Write(EscapeString(Res.End));
            bodyWriter.WriteLine("</td>");
            bodyWriter.Write("<td>");
            // For all-day events, one millisecond is removed before formatting. An end of midnight
            // on the 2nd becomes 23:59:59.999 on the 1st, so the 1st is printed as the last day.
            bodyWriter.Write(HtmlConversion.HtmlConversion.HtmlEscape(event1.EndLocal != DateTime.MinValue
                                                                          ? event1.IsAllDay()
                                                                              ? event1.EndLocal.AddMilliseconds(-1)
                                                                                  .ToShortDateString()
                                                                              : event1.EndLocal.ToSafeString("g")
                                                                          : Res.UnSpecified));
            bodyWriter.WriteLine("</td>");
            bodyWriter.WriteLine("</tr>");

            if (!string.IsNullOrEmpty(event1.Location))
            {
                bodyWriter.WriteLine("<tr>");
                bodyWriter.Write("<td>");
                bodyWriter.Write(EscapeString(LResUi.Location));
                bodyWriter.WriteLine("</td>");
                bodyWriter.Write("<td>");
                bodyWriter.Write(HtmlConversion.HtmlConversion.HtmlEscape(event1.Location));
                bodyWriter.WriteLine("</td>");
                bodyWriter.WriteLine("</tr>");
            }

            // The description is first reduced from HTML to plain text, then escaped. The wrap
            // class lets it run over several lines instead of being clipped.
            if (!string.IsNullOrEmpty(event1.Description))
            {
                bodyWriter.WriteLine("<tr>");
                bodyWriter.Write("<td>");
                bodyWriter.Write(EscapeString(LResUi.Description));
                bodyWriter.WriteLine("</td>");
                bodyWriter.Write("<td class=\"wrap\">");
                bodyWriter.Write(HtmlConversion.HtmlConversion.HtmlEscape(
                                     HtmlConversion.HtmlConversion.MakePlainTextFromHtml(event1.Description, false)));
                bodyWriter.WriteLine("</td>");
                bodyWriter.WriteLine("</tr>");
            }

            // Category display names are collected first so the row can be left out when the list
            // is empty. The names are then shown joined by ", ".
            List<string> categories = CommonOperations.GetDisplayCategories(event1, null, true, false)
                .Select(c => c.DisplayName)
                .ToList();

            if (categories.Count > 0)
            {
                bodyWriter.WriteLine("<tr>");
                bodyWriter.Write("<td>");
                bodyWriter.Write(EscapeString(Res.Category));
                bodyWriter.WriteLine("</td>");
                bodyWriter.Write("<td>");
                string categoriesString =
                    string.Join(", ", categories);
                bodyWriter.Write(HtmlConversion.HtmlConversion.HtmlEscape(categoriesString));
                bodyWriter.WriteLine("</td>");
                bodyWriter.WriteLine("</tr>");
            }

            bodyWriter.WriteLine("</tbody>");
            bodyWriter.WriteLine("</table>");
            bodyWriter.WriteLine("</div>");
            //end of meeting
            bodyWriter.WriteLine("</div>");
        }

        bodyWriter.WriteLine("</section>");
    }
}
