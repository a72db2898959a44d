/*
 * Task print preview: adds sort and style choices and, for each change, builds a table or detail
 * task print view from the selected style. The view that results keeps the previous view's values
 * and the chosen sort. The first style shown matches the kind of view the printer was created
 * with.
 */
using System;
using System.Collections.Generic;
using MailClient.Common.UI.Controls.CefWebBrowserEx;

namespace MailClient.UI.Forms.PrintingForms
{
    public class FormTaskPrintPreview : MailClient.UI.Forms.PrintingForms.FormPrintPreviewWebBrowserBase
    {
        private new Printing.PrintView<MailClient.Schedule.Task.ITask> printView;

        [System.ComponentModel.Browsable(false)]
        public override string PageCaption
        {
            get
            {
                return MailClient.Resources.Printing_base.Tasks;
            }
        }

        private readonly string startupView = "tableview";

        /// <summary>
        /// Passes null browser and printer, so printView stays unset and startupView stays
        /// "tableview".
        /// </summary>
        public FormTaskPrintPreview() : base(null, null) {}

        public FormTaskPrintPreview(CefWebBrowserEx baseWebBrowser, Printing.Task.TaskPrinter itemPrinter) : base(baseWebBrowser, itemPrinter)
        {
            // Throws InvalidCastException if the printer's view is not a PrintView of ITask. A
            // TaskDetailView makes the preview open in detail style.
            printView = (Printing.PrintView<MailClient.Schedule.Task.ITask>)itemPrinter.PrintView;
            if (printView is Printing.Task.TaskDetailView)
            {
                startupView = "detailview";
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // The whole setup, including base.OnLoad, the option lists and SetStyle, runs while
            // suspended, so the changes it causes are held until Resume at the end.
            Suspend();
            PrintSelectionVisible = false;
            PrintBackgroundGraphicsVisible = false;
            PrintBackgroundGraphics = true;
            base.OnLoad(e);
            var sortOptions = new List<Tuple<string, object>>
            {
                new Tuple<string, object>(MailClient.Resources.Printing_base.SortStart, MailClient.Printing.SortParameter.Start),
                new Tuple<string, object>(MailClient.Resources.Printing_base.SortDue, MailClient.Printing.SortParameter.Due),
                new Tuple<string, object>(MailClient.Resources.Printing_base.SortPercentage, MailClient.Printing.SortParameter.Percentage),
                new Tuple<string, object>(MailClient.Resources.Printing_base.SortLocation, MailClient.Printing.SortParameter.Location),
                new Tuple<string, object>(MailClient.Resources.UI_base.Title, MailClient.Printing.SortParameter.Summary)
            };

            SetSortOptions(sortOptions);

            var styleOptions = new List<Tuple<string, object>>
            {
                new Tuple<string, object>(MailClient.Resources.Printing_base.StyleTableView, "tableview"),
                new Tuple<string, object>(MailClient.Resources.Printing_base.StyleDetailView, "detailview")
            };

            SetStyleOptions(styleOptions);
            SetStyle(startupView);
            Resume();
        }

        /// <summary>
        /// Builds a new view on every call. The "tableview" tag gives a table view; any other tag,
        /// or no selected style, gives a detail view.
        /// </summary>
        protected override Printing.IPrintView GetPrintView()
        {
            base.GetPrintView();
            Printing.PrintView<MailClient.Schedule.Task.ITask> oldPrintView = printView;
            if (GetStyle()?.Tag as string == "tableview")
            {
                printView = new MailClient.Printing.Task.TaskTableView();
            }
            else
            {
                printView = new MailClient.Printing.Task.TaskDetailView();
            }
            if (oldPrintView != null)
            {
                // Carries the tasks over from the previous view, so switching style keeps the same
                // data.
                printView.Values = oldPrintView.Values;
            }
            var sort = GetSort();
            // The sort is applied only when the selection is a SortParameter; otherwise the new
            // view keeps its default order.
            if (sort is Printing.SortParameter sortParameter)
            {
                printView.SortBy = sortParameter;
            }
            return printView;
        }
    }
}
