/*
 * Renders tasks as an HTML detail listing: a title section, then for each task a shaded caption
 * with its summary and a two-column table of labelled fields. Markup goes to bodyWriter and CSS
 * rules go to styleWriter, which the caller combines. Rows with nothing to show (no location, no
 * description or no categories) are left out. Start and due dates fall back to an unspecified
 * label.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MailClient.Categories;
using MailClient.HtmlConversion;
using MailClient.Schedule;
using MailClient.UI.Categories;
using MailClient.Utils;

namespace MailClient.Printing.Task;

public class TaskDetailView : TaskPrintView
{
    public TaskDetailView() { }
    public TaskDetailView(List<MailClient.Schedule.Task.ITask> values) : base(values) { }


    /// <summary>
    /// Used for resource labels. It strips the mnemonic marker before HTML-escaping, while most
    /// task data is escaped directly without this step.
    /// </summary>
    private string EscapeString(string str)
    {
        return HtmlConversion.HtmlConversion.HtmlEscape(str.RemoveMnemonic());
    }

    public override void ComposePrintMessage(StreamWriter bodyWriter, StreamWriter styleWriter)
    {
        //title
        bodyWriter.WriteLine("<section class=\"one\">");
        bodyWriter.Write("<h1>");
        bodyWriter.Write(EscapeString(Resources.Printing_base.Tasks));
        bodyWriter.WriteLine("</h1>");
        bodyWriter.WriteLine("<hr />");
        bodyWriter.WriteLine("</section>");

        // With no tasks, the output is the title alone and no style rules are written.
        if (Values == null || Values.Count == 0) { return; }

        // Divs and cells are clipped to one line with an ellipsis. The wrap class lifts that limit
        // so a description cell can span several lines.
        styleWriter.WriteLine(".two { column-count: 1; }");
        styleWriter.WriteLine(".one { column-count: 1; }");
        styleWriter.WriteLine("div { text-overflow: ellipsis; white-space: nowrap; overflow: hidden;}");
        styleWriter.WriteLine(".task_group { background-color: black; color: white; font-size: 16pt; min-width: 20px; display: inline-block; padding: 0px 5px 0px 5px;}");
        styleWriter.WriteLine(".task_caption { background-color: lightgray;  font-size: 12pt; padding: 2px 5px 2px 5px;}");
        styleWriter.WriteLine(".group_container { margin: 10px 0px 10px 0px; break-after: avoid; }");
        styleWriter.WriteLine(".task_content { margin: 6px 0px 8px 5px;}");
        // Keeps each task block from being split across a column break.
        styleWriter.WriteLine(".task { break-inside: avoid-column; }");
        styleWriter.WriteLine(".members_left { float: left; margin-right: 10px }");
        styleWriter.WriteLine("table,td,tr {margin: 0; padding: 0; border-spacing: 0;}");
        styleWriter.WriteLine("td {font-family: 'Segoe UI', Helvetica; font-size: 10pt; padding-right: 15px; vertical-align:top; text-overflow: ellipsis; white-space: nowrap; overflow: hidden; }");
        styleWriter.WriteLine("td.wrap {text-overflow: initial; white-space: initial; overflow: initial; }");
        //Main

        bodyWriter.WriteLine("<section class=\"two\">");

        // Each task yields a div.task that holds the caption div and a div.task_content around the
        // field table.
        foreach (MailClient.Schedule.Task.ITask task in this.Values)
        {            
            bodyWriter.Write("<div class=\"task\">");
            // The summary goes through EscapeString, so a mnemonic marker in it is stripped as it
            // is in labels.
            bodyWriter.Write("<div class=\"task_caption\">");
            //Summary
            bodyWriter.Write(EscapeString(task.Summary));
            bodyWriter.WriteLine("</div>");

            bodyWriter.WriteLine("<div class=\"task_content\">");
            bodyWriter.Write("<table class=\"task_table\">");
            bodyWriter.Write("<tbody>");
            bodyWriter.Write("<tr>");
            bodyWriter.Write("<td>");
            bodyWriter.Write(EscapeString(Resources.Printing_base.Start));

                       
            bodyWriter.WriteLine("</td>");
            bodyWriter.Write("<td>");
            // A start of DateTime.MinValue means no start date and prints the unspecified label.
            // Otherwise the local time is formatted with the general short pattern "g".
            bodyWriter.Write(HtmlConversion.HtmlConversion.HtmlEscape(task.StartLocal != System.DateTime.MinValue ? task.StartLocal.ToSafeString("g") : Resources.Printing_base.UnSpecified));
            bodyWriter.WriteLine("</td>");
            bodyWriter.WriteLine("</tr>");
            bodyWriter.Write("<tr>");
            bodyWriter.Write("<td>");
            bodyWriter.Write(EscapeString(Resources.Printing_base.SortDue));

            bodyWriter.WriteLine("</td>");
            bodyWriter.Write("<td>");
            // The due date follows the same rule, using EndLocal.
            bodyWriter.Write(HtmlConversion.HtmlConversion.HtmlEscape(task.EndLocal != System.DateTime.MinValue ? task.EndLocal.ToSafeString("g") : Resources.Printing_base.UnSpecified));
            bodyWriter.WriteLine("</td>");
            bodyWriter.WriteLine("</tr>");
            //Completed
            bodyWriter.Write("<tr>");
            bodyWriter.Write("<td>");
            bodyWriter.Write(EscapeString(Resources.Printing_base.PercentCompleted));
            bodyWriter.WriteLine("</td>");
            bodyWriter.Write("<td>");
            // Written as is and followed by a percent sign, so a value of 40 prints as 40%.
            bodyWriter.Write(task.PercentComplete);
            bodyWriter.Write("%");
            bodyWriter.WriteLine("</td>");
            bodyWriter.WriteLine("</tr>");

            //Date completed
            if (task.Completed != System.DateTime.MaxValue)
            {
                // This row appears only when Completed is not DateTime.MaxValue, which the code
                // treats as unset. The date is printed in short form.
                bodyWriter.Write("<tr>");
                bodyWriter.Write("<td>");
                bodyWriter.Write(EscapeString(Resources.Printing_base.Completed2));
                bodyWriter.WriteLine("</td>");
                bodyWriter.Write("<td>");
                bodyWriter.Write(HtmlConversion.HtmlConversion.HtmlEscape(task.Completed == System.DateTime.MaxValue ? Resources.Printing_base.UnSpecified : DateTimeUtils.ToShortDateString(task.Completed)));
                bodyWriter.WriteLine("</td>");
                bodyWriter.WriteLine("</tr>");
            }

            //Location
            if (!string.IsNullOrEmpty(task.Location))
            {
                // Location and description rows appear only for non-empty values.
                bodyWriter.WriteLine("<tr>");
                bodyWriter.Write("<td>");
                bodyWriter.Write(EscapeString(Resources.UI.Forms.Location));
                bodyWriter.WriteLine("</td>");
                bodyWriter.Write("<td>");
                bodyWriter.Write(HtmlConversion.HtmlConversion.HtmlEscape(task.Location));
                bodyWriter.WriteLine("</td>");
                bodyWriter.WriteLine("</tr>");
            }

            //Description
            if (!string.IsNullOrEmpty(task.Description))
            {
                bodyWriter.WriteLine("<tr>");
                bodyWriter.Write("<td>");
                bodyWriter.Write(EscapeString(Resources.UI.Forms.Description));
                bodyWriter.WriteLine("</td>");
                bodyWriter.Write("<td class=\"wrap\">");
                // The description may hold HTML. It is reduced to plain text first and then
                // escaped, so none of its markup reaches the page.
                bodyWriter.Write(HtmlConversion.HtmlConversion.HtmlEscape(HtmlConversion.HtmlConversion.MakePlainTextFromHtml(task.Description, false)));
                bodyWriter.WriteLine("</td>");
                bodyWriter.WriteLine("</tr>");
            }

            //Category
            List<string> categories = ((IEnumerable<CategoryItem>)CommonOperations.GetDisplayCategories(task, null, true, false)).Select(c => c.DisplayName).ToList();

            // Display names come from the task's categories, and with none the row is omitted. Two
            // categories, Work and Urgent, print as Work, Urgent.
            if (categories.Count > 0)
            {
                bodyWriter.WriteLine("<tr>");
                bodyWriter.Write("<td>");
                bodyWriter.Write(EscapeString(Resources.Printing_base.Category));
                bodyWriter.WriteLine("</td>");
                bodyWriter.Write("<td>");
                string groups = categories.JoinCollectionFast(", ");                
                bodyWriter.Write(HtmlConversion.HtmlConversion.HtmlEscape(groups));
                bodyWriter.WriteLine("</td>");
                bodyWriter.WriteLine("</tr>");
            }

            //Table end
            bodyWriter.WriteLine("</tbody>");
            // Closes the table, the content div and the task div, in reverse order of opening.
            bodyWriter.WriteLine("</table>");
            bodyWriter.WriteLine("</div>");
            bodyWriter.WriteLine("</div>");
        }
        
        // Closes the section opened before the loop.
        bodyWriter.WriteLine("</section>");
    }
}
