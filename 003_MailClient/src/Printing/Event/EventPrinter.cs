using System.Drawing.Printing;
using System.Windows.Forms;
using MailClient.Categories;
using MailClient.Schedule.Event;
using ResUi = MailClient.Resources.UI_base;
using LResUi = MailClient.Resources.UI.Forms;
using Res = MailClient.Resources.Printing_base;
using MailClient.Common.UI;
using static MailClient.Extensions;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.UI.Controls.Calendar;
using MailClient.UI.Forms.PrintingForms;

namespace MailClient.Printing.Event;

/// <summary>
/// Drives event printing, preview, PDF export and HTML export for one list of events and one print
/// view.
/// </summary>
public class EventPrinter : BrowserPrinter
{
    protected IEnumerable<IEvent> events;

    private PrintView<IEvent> printView;
    
    public PrintView<IEvent> PrintView => this.printView;

    private controlCalendar calendar;

    public static void Print(Control owner, controlCalendar calendar, IEvent evnt, PrintView<IEvent> printView,
                             bool showPreview)
    {
        PrintMultiple(owner, calendar, new List<IEvent> { evnt },
                      showPreview ? PrintStyle.PrintPreview : PrintStyle.Print, printView);
    }

    public static void PrintMultiple(Control owner, controlCalendar calendar, List<IEvent> events,
                                     PrintView<IEvent> printView, bool showPreview)
    {
        PrintMultiple(owner, calendar, events, showPreview ? PrintStyle.PrintPreview : PrintStyle.Print,
                      printView);
    }

    public static void PrintToPdf(Control owner, controlCalendar calendar, IEnumerable<IEvent> events,
                                  PrintView<IEvent> printView, string filePath)
    {
        // Every entry point copies the events into printView.Values before the printer is built,
        // because the views render and sort from Values.
        printView.Values = events.ToList();
        EventPrinter eventPrinter1 = new EventPrinter(owner, calendar, events, PrintStyle.PrintToPdf,
                                                      printView, filePath);
        eventPrinter1.Print();
    }

    public static void SaveToHtml(Control owner, controlCalendar calendar, IEnumerable<IEvent> events,
                                  PrintView<IEvent> printView, string filePath)
    {
        printView.Values = events.ToList();
        EventPrinter eventPrinter1 = new EventPrinter(owner, calendar, events, PrintStyle.PrintToHtml,
                                                      printView, filePath);
        
        eventPrinter1.Print();
    }

    protected static void PrintMultiple(Control owner, controlCalendar calendar, IEnumerable<IEvent> events,
                                        PrintStyle printStyle, PrintView<IEvent> printView)
    {
        printView.Values = events.ToList();
        EventPrinter eventPrinter1 = new EventPrinter(owner, calendar, events, printStyle, printView);
        
        eventPrinter1.Print();
    }

    protected EventPrinter(Control owner, controlCalendar calendar, IEnumerable<IEvent> events, PrintStyle printStyle, PrintView<IEvent> printView)
        : base(owner, printStyle)
    {
        this.printView = printView;
        this.events = events;
        this.printStyle = printStyle;
        this.calendar = calendar;
    }

    protected EventPrinter(Control owner, controlCalendar calendar, IEnumerable<IEvent> events, PrintStyle printStyle, 
                           PrintView<IEvent> printView, string filePath) 
        : base(owner, printStyle, filePath)
    {
        this.printView = printView;
        this.events = events;
        // The file-output constructor clears the browser and frame fields and does not set
        // printStyle itself, leaving that to the base constructor.
        currentBrowser = null;
        frame = null;
        this.calendar = calendar;
    }

    protected void Print()
    {
        // Returns early when a second print is blocked.
        if (preventSecondPrint)
        {
            return;
        }

        try
        {
            // Printing to paper with no installed printers shows an error and stops. macOS is
            // exempt, and any exception raised while querying printers is swallowed so that output
            // carries on.
            if (printStyle == PrintStyle.Print &&
                PrinterSettings.InstalledPrinters.Count == 0 && !OperatingSystem.IsMacOS())
            {
                MessageBox.Show(owner
                              , Res.CannotPrintNoPrinter
                              , Res.NoPritner
                              , MessageBoxButtons.OK
                              , MessageBoxIcon.Error
                                );
                return;
            }
        }
        catch
        {
        }

        // Only browser-based views are handled here; other view types fall through without output.
        if (this.printView is IBrowserPrintView browserPrintView)
        {
            if (this.printStyle == PrintStyle.PrintToHtml)
            {
                // HTML export writes the composed page straight to the file and does not compose
                // in a browser.
                using (FileStream stream = File.Create(this.filePath))
                {
                    bool somethingSelected = false;
                    this.WriteHtmlToStream(stream, browserPrintView, null, ref somethingSelected, null, CancellationToken.None);
                }
            }
            else
            {
                ComposedFinished onComposeFinished;

                if (printStyle == PrintStyle.PrintPreview)
                {
                    onComposeFinished = (webBrowser, createdMail, somethingSelected) =>
                    {
                        using (FormEventPrintPreview printPreview =
                               new FormEventPrintPreview(webBrowser, calendar, this, events))
                        {
                            // The preview dialog owns the browser while it is open and disposes it
                            // when the dialog closes.
                            printPreview.FormClosed += (s, fe) => webBrowser.Dispose();
                            printPreview.ShowDialog();
                        }
                    };
                }
                else
                {
                    // A null callback means a plain print or PDF gets no preview.
                    onComposeFinished = null;
                }

                this.ComposePrintMessage(browserPrintView, onComposeFinished);
            }
        }
    }

    protected override string GetBasicCss()
    {
        return "body { font-family: 'Segoe UI', Helvetica; font-size: 10pt;}";
    }
    
    /// <summary>
    /// Aggregated calendars use the single folder's name, or "multiple calendars" when there is
    /// more than one. Otherwise, events from one folder give that folder's name.
    /// </summary>
    protected override string GetTitle()
    {
        if (calendar?.Folder is AggregatedFolderHelper aggregatedFolderHelper)
        {
            return aggregatedFolderHelper.AggregatedFolders.Count() <= 1 
                ? aggregatedFolderHelper.AggregatedFolders.FirstOrDefault()?.DisplayName ?? string.Empty
                : Res.MultipleCalendars;
        }

        Folder? folder = null;

        foreach (var v in printView.Values)
        {
            // Any value that is not an EventItem makes the title empty.
            if (v is not EventItem irs)
            {
                return string.Empty;
            }

            if (folder == null)
            {
                folder = irs.Folder;
            }
            else
            {
                if (folder != irs.Folder)
                {
                    return Res.MultipleCalendars;
                }
            }
        }

        if (folder != null)
        {
            return folder.DisplayName;
        }

        return string.Empty;
    }
}
