/*
 * Abstracts a PDF viewer behind WinForms: it loads a PDF by URL, sets zoom and page, and returns
 * the control to host. Load completion, page-count changes, current-page changes and errors arrive
 * as events.
 */
using System;
using System.Windows.Forms;

namespace MailClient.UI.Controls
{
    public interface IPdfControl
    {
        void LoadPdf(string url);

        void SetZoom(string zoom);

        void SetCurrentPage(int index);

        Control AsControl();

        event EventHandler PdfDidLoad;

        event EventHandler<IntEventArgs> PageCountDidChange;

        event EventHandler<IntEventArgs> CurrentPageDidChange;

        event EventHandler<MailClient.UI.Controls.ErrorEventArgs> Error;
    }
}
