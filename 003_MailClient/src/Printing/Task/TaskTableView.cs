/*
 * Renders tasks as one HTML table: a title, then a row per task with a completion icon, percent
 * complete, summary and, when needed, location. A first pass over Values decides whether any task
 * has a location. That choice sets both the header columns and every row, so all rows have the
 * same cell count. The tick icon is embedded in the CSS as base64 data.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using MailClient.Common.UI;
using MailClient.HtmlConversion;
using MailClient.Schedule;
using MailClient.Utils.Text;

namespace MailClient.Printing.Task;

public class TaskTableView : TaskPrintView
{
    public TaskTableView() { }
    public TaskTableView(System.Collections.Generic.List<MailClient.Schedule.Task.ITask> values) : base(values) { }


    /// <summary>
    /// Strips the mnemonic marker and HTML-escapes. It is used for resource labels, while task
    /// fields are only escaped.
    /// </summary>
    private string EscapeString(string str)
    {
        return HtmlConversion.HtmlConversion.HtmlEscape(str.RemoveMnemonic());
    }

    public override void ComposePrintMessage(StreamWriter bodyWriter, StreamWriter styleWriter)
    {
        bodyWriter.WriteLine("<div class=\"page_caption\">");
        bodyWriter.Write("<h1>");
        bodyWriter.Write(EscapeString(Resources.Printing_base.Tasks));
        bodyWriter.WriteLine("</h1>");
        bodyWriter.WriteLine("</div>");
        bodyWriter.WriteLine("<hr />");

        // With no tasks, only the title and rule are written, and no style rules.
        if (Values == null || Values.Count == 0) { return; }

        //is there any location?
        bool showLocation = false;
        // Stops at the first task with a non-empty location.
        foreach (var taskItem in Values)
        {
            if (!string.IsNullOrEmpty(taskItem.Location))
            {
                showLocation = true;
                break;
            }
        }

        var imgStr = StringBuilderCache.Acquire();
        // The 16 by 16 tick image is encoded as base64 PNG into imgStr. If no suitable image
        // exists, the data URL stays empty.
        var img = MultiResImageResources.TickGreen.GetSuitableImageForSize(new Size(16, 16));
        if (img != null)
        {
            img.SaveAsBase64(imgStr, ImageFormat.Png);
        }

        styleWriter.Write(".img_check { width: 16px; height: 16px; background: url(data:image/gif;base64,");
        styleWriter.Write(imgStr);
        styleWriter.Write(") no-repeat;");
        styleWriter.WriteLine("}");

        styleWriter.WriteLine("table {border-collapse: collapse; width: 100%}");
        styleWriter.WriteLine("tbody {border: 1px solid black;}");
        // Cells clip overflow with an ellipsis, and the nowrap class keeps the percent value on
        // one line.
        styleWriter.WriteLine("td { padding: 5px; max-width: 50px; overflow: hidden; text-overflow: ellipsis; vertical-align: top;}");
        styleWriter.WriteLine(".nowrap {  white-space: nowrap;}");

        bodyWriter.WriteLine("<table>");
        bodyWriter.WriteLine("<thead>");
        bodyWriter.WriteLine("<tr>");
        // The first two header cells are blank, above the icon and percent columns.
        bodyWriter.Write("<td>");
        bodyWriter.WriteLine("</td>");
        bodyWriter.Write("<td>");
        bodyWriter.WriteLine("</td>");

        if (showLocation)
        {
            // The title takes 70% of the width beside a 30% location column, or the full width
            // when no task has a location.
            bodyWriter.Write("<td width=\"70%\">");
        }
        else
        {
            bodyWriter.Write("<td width=\"100%\">");
        }

        bodyWriter.Write(EscapeString(Resources.UI_base.Title));
        bodyWriter.WriteLine("</td>");

        if (showLocation)
        {
            bodyWriter.Write("<td width=\"30%\">");
            bodyWriter.Write(EscapeString(Resources.Printing_base.Location));
            bodyWriter.WriteLine("</td>");
        }
        bodyWriter.WriteLine("</tr>");
        bodyWriter.WriteLine("</thead>");

        bodyWriter.WriteLine("<tbody>");

        foreach (MailClient.Schedule.Task.ITask task in Values)
        {
            bodyWriter.WriteLine("<tr>");

            bodyWriter.Write("<td>");
            bodyWriter.Write("<div class=\"");
            // Completed tasks get the img_check class, which carries the tick background; other
            // statuses get img_empty.
            bodyWriter.Write(task.Status == ScheduleStatus.Completed ? "img_check" : "img_empty");
            bodyWriter.Write("\"></div>");
            bodyWriter.WriteLine("</td>");

            bodyWriter.Write("<td class=\"nowrap\">");
            bodyWriter.Write(task.PercentComplete);
            bodyWriter.WriteLine("</td>");

            bodyWriter.Write("<td>");
            bodyWriter.Write(HtmlConversion.HtmlConversion.HtmlEscape(task.Summary));
            bodyWriter.WriteLine("</td>");

            if (showLocation)
            {
                bodyWriter.Write("<td>");
                // Written for every row once any task has a location, so tasks without one get an
                // empty cell.
                bodyWriter.Write(HtmlConversion.HtmlConversion.HtmlEscape(task.Location));
                bodyWriter.WriteLine("</td>");
            }
            bodyWriter.WriteLine("</tr>");
        }
        bodyWriter.WriteLine("</tbody>");
        bodyWriter.WriteLine("</table>");
    }
}
