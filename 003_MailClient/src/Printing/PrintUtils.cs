/*
 * Helpers shared by page-drawn print views. One draws the standard page header and returns its
 * height. The others run a print job and turn printer failures into an error message box shown
 * over the owner window. PrintSelectPrinter builds a fresh document, attaches it to the view, lets
 * the user pick a printer and then prints.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using MailClient.Common.UI;

namespace MailClient.Printing;

public static class PrintUtils
{
    public static int DrawHeader(PrintPageEventArgs e, int pageNumber, string caption, string folder, Font headerFont, Font font)
    {
        var pageNum = string.Format(Resources.Printing_base.PageNum, pageNumber);
        var measuredPageNum = Size.Round(e.Graphics.MeasureString(pageNum, font));
        var measuredFolder = Size.Round(e.Graphics.MeasureString(folder, font));
        // The rule line sits 15 pixels below the caption font height. The same value is returned
        // as the offset where page content may start.
        var headerHeight = headerFont.Height + 15;
        e.Graphics.DrawString(caption, headerFont, Brushes.Black, 0, 10);
        // Folder and page number are right-aligned and stacked above the line. With headerHeight
        // 42 and both texts 13 high, the page number starts at y 26 and the folder at y 10.
        e.Graphics.DrawString(folder, font, Brushes.Black, e.MarginBounds.Width - measuredFolder.Width,
            headerHeight - 6 - measuredPageNum.Height - measuredFolder.Height);
        e.Graphics.DrawString(pageNum, font, Brushes.Black, e.MarginBounds.Width - measuredPageNum.Width,
            headerHeight - 3 - measuredPageNum.Height);

        e.Graphics.DrawLine(Pens.Black, 0, headerHeight, e.MarginBounds.Width, headerHeight);

        return headerHeight;
    }

    public static void Print(IDocumentPrintView printView, IWin32Window owner)
    {
        // Only the two printer-related exceptions below are caught and shown; any other exception
        // reaches the caller.
        try
        {
            printView.Print();
        }
        catch (InvalidPrinterException ex)
        {
            MailClient.Common.UI.MessageBox.Show(owner, string.Format(Resources.UI.Forms.CannotPrint, ex.Message),
                Resources.UI.Forms.ErrorTitle,
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        }
        catch (Win32Exception ex)
        {
            MailClient.Common.UI.MessageBox.Show(owner, string.Format(Resources.UI.Forms.CannotPrint, ex.Message),
                Resources.UI.Forms.ErrorTitle,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        }
    }

    public static bool PrintSelectPrinter(IDocumentPrintView printView, IWin32Window owner)
    {
        try
        {
            // OriginAtMargins puts drawing coordinate 0,0 at the margin corner, which the header's
            // use of MarginBounds.Width relies on.
            var printDocument = new PrintDocument() { OriginAtMargins = true };
            // Assigning through the setter subscribes the view's handlers to this document.
            printView.PrintDocument = printDocument;
            using (var printDialog = new System.Windows.Forms.PrintDialog() { UseEXDialog = true, Document = printDocument })
            {
                // The dialog edits this same document's settings, so the following Print uses the
                // chosen printer.
                if (printDialog.ShowDialog() == DialogResult.OK)
                {
                    printView.Print();

                    return true;
                }
            }
        }
        catch (InvalidPrinterException ex)
        {
            MailClient.Common.UI.MessageBox.Show(owner, string.Format(Resources.UI.Forms.CannotPrint, ex.Message),
                Resources.UI.Forms.ErrorTitle,
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        }
        catch (Win32Exception ex)
        {
            MailClient.Common.UI.MessageBox.Show(owner, string.Format(Resources.UI.Forms.CannotPrint, ex.Message),
                    Resources.UI.Forms.ErrorTitle,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        }

        // Reached on cancel or after a caught printer error.
        return false;
    }
}
