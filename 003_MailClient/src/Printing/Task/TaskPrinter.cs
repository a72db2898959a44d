/*
 * Prints tasks through the browser-based printer base. Static entry points copy the tasks into the
 * view's Values, build a TaskPrinter for a style and call Print. Print either writes HTML straight
 * to a file or composes the page for printing, PDF or a modal preview. GetTitle names the common
 * folder of the tasks for the output title.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Mail;
using MailClient.Printing.Task;
using MailClient.Schedule.Task;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Task;
using MailClient.UI.Forms.PrintingForms;


namespace MailClient.Printing.Task;

public class TaskPrinter : BrowserPrinter
{
    protected IEnumerable<ITask> tasks;
    private TaskPrintView printView;

    public TaskPrintView PrintView
    {
        get { return printView; }
    }

    public static void Print(Control owner, ITask task, TaskPrintView printView, bool showPreview)
    {
        // A single task is wrapped in a one-element list so it follows the multi-task path.
        PrintMultiple(owner, new List<ITask> { task }, showPreview ? PrintStyle.PrintPreview : PrintStyle.Print, printView);
    }

    public static void PrintMultiple(Control owner, List<ITask> tasks, TaskPrintView printView, bool showPreview)
    {
        PrintMultiple(owner, tasks, showPreview ? PrintStyle.PrintPreview : PrintStyle.Print, printView);
    }

    public static void PrintToPdf(Control owner, IEnumerable<ITask> tasks, TaskPrintView printView, string filePath)
    {
        // ToList gives the view its own list, so later sorting does not reorder the caller's
        // sequence.
        printView.Values = tasks.ToList();
        var printer = new TaskPrinter(owner, tasks, PrintStyle.PrintToPdf, printView, filePath);
        printer.Print();
    }

    public static void SaveToHtml(Control owner, IEnumerable<ITask> tasks, TaskPrintView printView, string filePath)
    {
        printView.Values = tasks.ToList();
        var printer = new TaskPrinter(owner, tasks, PrintStyle.PrintToHtml, printView, filePath);
        printer.Print();
    }


    protected static void PrintMultiple(Control owner, IEnumerable<ITask> tasks, PrintStyle printStyle, TaskPrintView printView)
    {
        printView.Values = tasks.ToList();
        var printer = new TaskPrinter(owner, tasks, printStyle, printView);
        printer.Print();
    }

    protected TaskPrinter(Control owner, IEnumerable<ITask> tasks, PrintStyle printStyle, TaskPrintView printView) : base(owner, printStyle)
    {
        this.printView = printView;
        this.tasks = tasks;
        this.printStyle = printStyle;
    }

    protected TaskPrinter(Control owner, IEnumerable<ITask> tasks, PrintStyle printStyle, TaskPrintView printView, string filePath) : base(owner, printStyle, filePath)
    {
        this.printView = printView;
        this.tasks = tasks;
        currentBrowser = null;
        frame = null;
    }

    protected void Print()
    {
        // This flag is kept by the base class; when it is set, the call does nothing.
        if (preventSecondPrint)
        {
            return;
        }

        try
        {
            // The printer check applies only to direct printing and is skipped on macOS. Any
            // exception while enumerating printers is ignored and printing goes on.
            if ((printStyle
                    == PrintStyle.Print) && ((PrinterSettings.InstalledPrinters.Count == 0) && !OperatingSystem.IsMacOS()))
            {
                MailClient.Common.UI.MessageBox.Show(owner, Resources.Printing_base.CannotPrintNoPrinter, Resources.Printing_base.NoPritner, MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return;
            }
        }
        catch
        {
        }

        if (printStyle == PrintStyle.PrintToHtml)
        {
            // HTML export writes synchronously to the file and replaces any existing one, with no
            // browser involved.
            using (var fs = File.Create(filePath))
            {
                var imagesExist = false;
                WriteHtmlToStream(fs, printView, null, ref imagesExist, null, CancellationToken.None);
            }
        }
        else
        {
            // Only preview passes a callback. The callback shows the composed browser in a modal
            // form and disposes the browser once the form closes.
            ComposePrintMessage(printView, printStyle == PrintStyle.PrintPreview ? new ComposedFinished((webBrowser, createdMail, somethingSelected) =>
            {
                using (var previewForm = new FormTaskPrintPreview(webBrowser, this))
                {
                    previewForm.FormClosed += (s, fe) => webBrowser.Dispose();
                    previewForm.ShowDialog();
                }
            }) : null);
        }
    }

    protected override string GetBasicCss()
    {
        // Default text style for the whole page; each view adds its own rules.
        return "body { font-family: 'Segoe UI', Helvetica; font-size: 10pt;}";
    }

    protected override string GetTitle()
    {
        // True whenever printView is set, since the field is typed TaskPrintView.
        if (this.printView is TaskPrintView)
        {
            Folder folder = null;
            // Example: tasks all in folder F give F's name, and one task in F plus one in G give
            // the multiple-folders text. Any item that is not a TaskItem, or an empty list, gives
            // an empty title.
            foreach (ITask task in this.printView.Values)
            {
                var taskItem = task as TaskItem;
                if (taskItem == null)
                {
                    return string.Empty;
                }
                if (folder == null)
                {
                    folder = taskItem.Folder;
                    continue;
                }
                if (folder != taskItem.Folder)
                {
                    return Resources.Printing_base.MultipleFolders;
                }
            }
            if (folder != null)
            {
                return folder.DisplayName;
            }
            else
            {
                return string.Empty;
            }
        }
        else
        {
            return base.GetTitle();
        }
    }
}
