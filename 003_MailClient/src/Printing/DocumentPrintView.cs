/*
 * Base for views drawn page by page through a System.Drawing PrintDocument. Assigning
 * PrintDocument hooks the document's BeginPrint and PrintPage events to OnBeginPrint and
 * OnPrintPage, which subclasses override, and PagePrinted is raised after each page. Print sets a
 * flag for the length of the print call, so ShouldPrintPage filters pages by PagesToPrint only
 * when output goes to a printer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using MailClient.Common.UI;

namespace MailClient.Printing;

public abstract class DocumentPrintView<T> : PrintView<T>, IDocumentPrintView
{
    protected PrintDocument printDocument;
    protected int pageCount;
    protected Font baseFont = FontCache.CreateFont("Tahoma", 8);
    protected Font largeFont = FontCache.CreateFont("Century Gothic", 16);

    public int PageCount
    {
        get { return pageCount; }
    }

    public PrintDocument PrintDocument
    {
        get { return printDocument; }
        set
        {
            // Unhooks the previous document first. This stops a replaced document from calling
            // into this view and keeps a reassigned one from being subscribed twice.
            if (this.printDocument != null)
            {
                printDocument.BeginPrint -= new PrintEventHandler(printDocument_BeginPrint);
                printDocument.PrintPage -= new PrintPageEventHandler(printDocument_PrintPage);
            }
            printDocument = value;
            if (printDocument != null)
            {
                printDocument.BeginPrint += new PrintEventHandler(printDocument_BeginPrint);
                printDocument.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);
            }
        }
    }

    private bool isPrintingToPrinter = false;

    public DocumentPrintView() { }
    public DocumentPrintView(List<T> values) : base(values) { }

    public void Print()
    {
        // PrintDocument.Print raises the page events before it returns, so the flag is set while
        // the handlers run.
        isPrintingToPrinter = true;
        if (printDocument != null) printDocument.Print();
        isPrintingToPrinter = false;
    }

    public void CancelDrawing()
    {
        // Only detaches the handlers; the document reference is kept.
        if (printDocument != null)
        {
            printDocument.BeginPrint -= new PrintEventHandler(printDocument_BeginPrint);
            printDocument.PrintPage -= new PrintPageEventHandler(printDocument_PrintPage);
        }
    }

    protected bool ShouldPrintPage(int page)
    {
        // Example: when printing with PagesToPrint {2,3}, page 1 is skipped and page 2 is drawn.
        // Outside Print, every page counts.
        return !isPrintingToPrinter || (PagesToPrint == null || PagesToPrint.Contains(page));
    }

    protected virtual void OnPrintPage(PrintPageEventArgs e) { }
    protected virtual void OnBeginPrint(PrintEventArgs e) { }

    protected virtual bool PrintItem(T item, PrintPageEventArgs e, Rectangle targetRect, bool onlyMeasure, ref int subItemPosition, out int itemHeight)
    {
        subItemPosition = 0;
        itemHeight = 0;
        return false;
    }

    public event EventHandler PagePrinted;
    protected virtual void OnPagePrinted(EventArgs e)
    {
        if (PagePrinted != null)
        {
            PagePrinted(this, e);
        }
    }

    protected virtual void printDocument_PrintPage(object sender, PrintPageEventArgs e)
    {
        OnPrintPage(e);
        OnPagePrinted(EventArgs.Empty);
    }

    protected virtual void printDocument_BeginPrint(object sender, PrintEventArgs e) { OnBeginPrint(e); }
}
