/*
 * Builds a print preview for a page shown in a CEF browser: the page is printed to a temporary
 * PDF, which is loaded into a PDF viewer control and shown with page, zoom and progress feedback.
 * A settings change reaches OnChanged, which, unless the form is suspended, calls printToPdf().
 * Its callback calls load, and the viewer's load or error events then hide the pending panel, stop
 * the progress bar and apply zoom. currentUrl ties progress, error and load events to the latest
 * PDF, so events from a superseded load are dropped. Printing goes through CefBrowserHost with a
 * PrintCallback whose completion sets DialogResult to OK.
 */
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;

namespace MailClient.UI.Forms.PrintingForms
{
    public class FormPrintPreviewWebBrowserBase : FormPrintPreviewBase
    {
        /// <summary>
        /// Path of the temporary preview PDF. printToPdf() replaces it with a new random name on
        /// each run.
        /// </summary>
        private string filePath;

        /// <summary>
        /// Remembers that OnChanged was called while suspended, so Resume runs it once afterwards;
        /// several changes during one suspension lead to a single regeneration.
        /// </summary>
        private bool onChangedRaisedWhileSuspended = false;

        protected readonly MailClient.UI.Controls.IPdfControl pdfControl;

        protected Printing.BrowserPrinter itemPrinter;

        /// <summary>
        /// Number of successful loads. Only the first one switches zoom to fit width; later reloads
        /// just reapply whatever zoom is selected.
        /// </summary>
        protected int pdfLoadCount = 0;

        /// <summary>
        /// Absolute path of the PDF being loaded. It is empty until the first load and is compared
        /// with the URL carried by viewer events.
        /// </summary>
        private string currentUrl = string.Empty;

        /// <summary>
        /// True only when OnLoad itself disabled the print button, so the button is re-enabled only
        /// if it was enabled before.
        /// </summary>
        private bool shouldReenablePrintButton;

        protected readonly CefWebBrowserEx baseWebBrowser;

        [Browsable(false)]
        public virtual string PageCaption
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The base class receives a newly created PDF control as its preview control, and
        /// pdfControl is that same control cast to IPdfControl. The temporary name chosen here is
        /// overwritten by printToPdf() before load reads it.
        /// </summary>
        public FormPrintPreviewWebBrowserBase(CefWebBrowserEx internalWebBrowser, Printing.BrowserPrinter itemPrinter) : base(GetPdfControl())
        {
            SaveAsPdfVisible = true;
            ShowHeaderFooterVisible = true;
            PrintSelectionVisible = true;
            PageRangeSelectionVisible = true;

            this.itemPrinter = itemPrinter;
            filePath = Utils.TemporaryFilesManager.GetTemporaryFileName(System.IO.Path.GetFileNameWithoutExtension(System.IO.Path.GetRandomFileName()) + ".pdf", false);
            baseWebBrowser = internalWebBrowser;
            pdfControl = (MailClient.UI.Controls.IPdfControl)PreviewControl;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Suspended across base.OnLoad and the setters below, so any OnChanged they raise is
            // only recorded. Resume at the end then runs it once.
            Suspend();
            base.OnLoad(e);
            // The tags are strings, which OnZoomChanged passes straight to pdfControl.SetZoom.
            List<Tuple<string, object>> zoomOptions = new List<Tuple<string, object>>
            {
                new Tuple<string, object>(MailClient.Resources.Printing_base.ZoomFitToWidth, "fitToWidth"),
                new Tuple<string, object>(MailClient.Resources.Printing_base.ZoomFitToPage, "fitToPage")
            };
            SetZoomOptions(zoomOptions);

            var settings = MailClient.Printing.MailPrintSettings.GetPrintSettings();

            // Saved margins are truncated to int by the casts.
            PageMargins = new System.Drawing.Printing.Margins((int)settings.MarginLeft, (int)settings.MarginRight, (int)settings.MarginTop, (int)settings.MarginBottom);
            IsLandscape = settings.Landscape;
            ShowHeaderFooter = Program.Settings.MailPrintHeaderFooter;

            // PdfEmbed reports completion through PdfViewerContentLoaded, which carries a URL and
            // a status string; other controls use PdfDidLoad. For PdfEmbed the print button stays
            // disabled until content for the current URL arrives.
            if (pdfControl is Controls.PdfEmbed pdfEmbed)
            {
                if (stripButton_Print.Enabled)
                {
                    shouldReenablePrintButton = true;
                    stripButton_Print.Enabled = false;
                }

                pdfEmbed.PdfViewerContentLoaded += PdfEmbed_PdfViewerContentLoaded;
            }
            else
            {
                pdfControl.PdfDidLoad += PdfDidLoad;
            }
            pdfControl.Error += PdfControl_Error;
            pdfControl.PageCountDidChange += PageCountDidChange;
            pdfControl.CurrentPageDidChange += CurrentPageDidChange;
            Resume();
        }


        protected override void DestroyHandle()
        {
            base.DestroyHandle();

            // Detaches exactly the handlers OnLoad attached, choosing the same branch by the
            // control's type.
            if (pdfControl is Controls.PdfEmbed pdfEmbed)
            {
                pdfEmbed.PdfViewerContentLoaded -= PdfEmbed_PdfViewerContentLoaded;
            }
            else
            {
                pdfControl.PdfDidLoad -= PdfDidLoad;
            }

            pdfControl.Error -= PdfControl_Error;
            pdfControl.PageCountDidChange -= PageCountDidChange;
            pdfControl.CurrentPageDidChange -= CurrentPageDidChange;
        }

        protected override void OnZoomChanged()
        {
            // Only string tags are forwarded; a tag of any other type leaves the viewer's zoom
            // unchanged.
            string zoom = GetZoom() as string;
            if (zoom != null)
            {
                pdfControl.SetZoom(zoom);
            }
        }

        private void load()
        {
            // currentUrl is updated before loading starts, so progress and events from an earlier
            // load no longer match. The URL fragment uses standard PDF open parameters to fit the
            // page width and hide the viewer's toolbar.
            this.currentUrl = new Uri(this.filePath).AbsolutePath;
            var url = "file://" + currentUrl + "#view=FitH&toolbar=0";
            if (this.pdfControl is Controls.PdfEmbed pdfEmbed)
            {
                try
                {
                    // The file is read through ProgressReportReadStream, so each read reports its
                    // byte count to OnProgress. The bar's maximum is the file length cast to int.
                    var fileStream = System.IO.File.Open(this.filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                    pdfLoadProgressBar.Maximum = (int)fileStream.Length;
                    // Copied into a local so each progress report carries the URL of this load
                    // rather than whatever currentUrl holds later.
                    var currentUrl = this.currentUrl;
                    var progressReportStream = new Streams.ProgressReportReadStream(fileStream, read => OnProgress(read, currentUrl));
                    pdfEmbed.LoadPdf(progressReportStream, url);
                }
                catch
                {
                    // Any failure while opening or handing over the file hides the progress bar
                    // and shows the failure label.
                    pdfLoadProgressBar.Visible = false;
                    pdfLoadProgressBar.StopInfiniteProgress();
                    pdfLoadFailedLabel.Visible = true;
                }
            }
            else
            {
                this.pdfControl.LoadPdf(url);
            }
        }

        private void OnProgress(int read, string url)
        {
            MailClient.Common.UI.Marshalling.SafeInvoke(this, () => {
                // Reports from a superseded load are ignored. A full bar ignores further reads.
                if (url != currentUrl)
                {
                    return;
                }

                if (pdfLoadProgressBar.Value == pdfLoadProgressBar.Maximum)
                {
                    return;
                }

                // printToPdf() starts the bar in infinite mode with maximum 0, so the first byte
                // count switches it to measured progress.
                if (pdfLoadProgressBar.InfiniteOperationActive)
                {
                    pdfLoadProgressBar.StopInfiniteProgress();
                }

                // Clamped to the maximum: with Maximum 1000, Value 900 and read 300, Value becomes
                // 1000, and infinite mode restarts while the viewer processes the file.
                pdfLoadProgressBar.Value = Math.Min(pdfLoadProgressBar.Value + read, pdfLoadProgressBar.Maximum);

                if (pdfLoadProgressBar.Value == pdfLoadProgressBar.Maximum)
                {
                    pdfLoadProgressBar.StartInfiniteProgress();
                }
            });
        }

        private void PdfControl_Error(object sender, Controls.ErrorEventArgs e)
        {
            // Errors that carry a URL count only if it matches the current load; errors without
            // one always show the failure label.
            if (e is Controls.PdfEmbed.IUrlScopedEventArgs urlScoped)
            {
                string url = urlScoped.Url;
                if (url != currentUrl)
                {
                    return;
                }
            }

            pdfLoadProgressBar.StopInfiniteProgress();
            pdfLoadProgressBar.Visible = false;
            pdfLoadFailedLabel.Visible = true;
        }

        private void printToPdf()
        {
            // Resets the failure label and progress bar and shows the pending panel before the PDF
            // is written.
            pdfLoadFailedLabel.Visible = false;
            pdfLoadProgressBar.Value = 0;
            pdfLoadProgressBar.Maximum = 0;
            pdfLoadProgressBar.StartInfiniteProgress();
            pdfLoadProgressBar.Visible = true;
            pendingPreviewTableLayoutPanelEx.Visible = true;

            var callback = new PrintPreviewCallback();
            // PdfFinished is raised whatever the ok flag is, so load runs after every attempt; if
            // the file is missing, PdfEmbed's File.Open lands in load's catch.
            callback.PdfFinished += (sender, e2) => load();
            filePath = Utils.TemporaryFilesManager.GetTemporaryFileName(System.IO.Path.GetFileNameWithoutExtension(System.IO.Path.GetRandomFileName()) + ".pdf", false);
            printToPdf(filePath, callback);
        }

        private void printToPdf(string path, PrintPreviewCallback callback = null)
        {
            if (callback == null)
            {
                callback = new PrintPreviewCallback();
            }
            // A null start or end page becomes 0 through GetValueOrDefault.
            CefRange[] pageRanges = GetSelectedPageRanges().Select(x => new CefRange() { From = x.StartPage.GetValueOrDefault(), To = x.EndPage.GetValueOrDefault() }).ToArray();
            callback.Options["Ranges"] = pageRanges;
            callback.Options["PrinterName"] = PrinterSettings.PrinterName;
            // With no baseWebBrowser, host is null, nothing is printed and the callback is never
            // invoked.
            using (CefBrowserHost host = baseWebBrowser?.Browser.GetHost())
            {
                var settings = getSettings();
                host?.PrintToPdf(path, settings, callback);
            }
        }

        private void PrintingDidFinish(object sender, Controls.IntEventArgs args)
        {
            // Sets OK regardless of the value in args.
            DialogResult = DialogResult.OK;
        }

        private void CurrentPageDidChange(object sender, Controls.IntEventArgs args)
        {
            SetPage(args.Value);
        }

        private void PageCountDidChange(object sender, Controls.IntEventArgs args)
        {
            // Page numbering starts at 1, and the count comes from the viewer.
            SetPageCount(1, args.Value);
        }

        private void PdfEmbed_PdfViewerContentLoaded(object sender, Controls.PdfEmbed.StrEventArgs e)
        {
            var thateUrl = new Uri(e.Url).AbsolutePath;
            if (thateUrl != currentUrl)
            {
                return;
            }

            // The button comes back on any result for the current URL, success or failure.
            if (shouldReenablePrintButton)
            {
                stripButton_Print.Enabled = true;
            }

            if (e.Value == "success")
            {
                pendingPreviewTableLayoutPanelEx.Visible = false;
                pdfLoadProgressBar.StopInfiniteProgress();
                // Post-increment: the first success sees 0 and fits to width, and the count
                // becomes 1.
                if (pdfLoadCount++ == 0)
                {
                    SetZoom("fitToWidth");
                }
                OnZoomChanged();
            }
            else
            {
                pdfLoadProgressBar.Visible = false;
                pdfLoadProgressBar.StopInfiniteProgress();
                pdfLoadFailedLabel.Visible = true;
            }

            // The temporary file is deleted in the background once the viewer has reported,
            // whether or not loading succeeded; deletion errors are ignored. Only this PdfEmbed
            // path deletes it.
            Task.Run(() => {
                try
                {
                    System.IO.File.Delete(filePath);
                }
                catch
                {
                }
            });
        }

        private void PdfDidLoad(object sender, EventArgs args)
        {
            pendingPreviewTableLayoutPanelEx.Visible = false;
            pdfLoadProgressBar.StopInfiniteProgress();
            if (pdfLoadCount++ == 0)
            {
                SetZoom("fitToWidth");
            }
            OnZoomChanged();
        }

        protected override void OnPageChanged(int pageIndex)
        {
            base.OnPageChanged(pageIndex);
            pdfControl.SetCurrentPage(pageIndex);
        }

        protected override void OnChanged()
        {
            // While suspended the change is recorded, and Resume replays it.
            if (Suspended)
            {
                onChangedRaisedWhileSuspended = true;
                return;
            }

            base.OnChanged();

            // Checked again so that a suspension entered during base.OnChanged also skips
            // regeneration.
            if (!Suspended)
            {
                printToPdf();
            }
        }

        protected override void OnChangedPrintView()
        {
            // Ignored while suspended. Unlike OnChanged it sets no pending flag, so Resume does
            // not replay it.
            if (Suspended)
            {
                return;
            }

            if (GetPrintView() is Printing.IBrowserPrintView view)
            {
                // The printer refreshes the content of baseWebBrowser for the view, and its
                // callback calls OnChanged to regenerate the PDF. When GetPrintView returns null,
                // as the base version does, nothing happens.
                itemPrinter?.RefreshMessage(baseWebBrowser, view, (webBrowser, createdMail, somethingSelected) =>
                {
                    OnChanged();
                });
            }
        }

        public override void Resume()
        {
            base.Resume();

            // Replays a recorded change only if the form is no longer suspended after base.Resume.
            if (!Suspended && onChangedRaisedWhileSuspended)
            {
                onChangedRaisedWhileSuspended = false;
                OnChanged();
            }
        }

        protected override void OnPrint()
        {
            base.OnPrint();
            MailClient.Printing.MailPrintSettings.SavePrintSettings(getSettings());
            // Prints from the PDF control if it is a CefWebBrowserEx, otherwise from the source
            // browser, after saving the current settings.
            Print((pdfControl as CefWebBrowserEx) ?? baseWebBrowser);
        }

        protected override void OnPrintSystem()
        {
            base.OnPrintSystem();
            MailClient.Printing.MailPrintSettings.SavePrintSettings(getSettings());
            Print((pdfControl as CefWebBrowserEx) ?? baseWebBrowser, true);
        }

        protected void Print(CefWebBrowserEx browser, bool useSystemDialog = false)
        {
            // With no browser, or a browser without a CEF instance, nothing is printed and
            // PrintingDidFinish is never called.
            var cefBrowser = browser?.Browser;
            if (cefBrowser != null)
            {
                PrintCallback libCallback = new PrintCallback(ok =>
                {
                    // Maps the CEF result to 1 or 0, though PrintingDidFinish does not read it.
                    PrintingDidFinish(this, new Controls.IntEventArgs() { Value = ok ? 1 : 0 });
                }, getSettings());
                CefRange[] pageRanges = GetSelectedPageRanges().Select(x => new CefRange() { From = x.StartPage.GetValueOrDefault(), To = x.EndPage.GetValueOrDefault() }).ToArray();
                libCallback.Options["Ranges"] = pageRanges;
                libCallback.Options["Copies"] = Copies;
                using (CefBrowserHost host = cefBrowser.GetHost())
                {
                    // The system-dialog path lets the dialog choose printer and ranges; the other
                    // path passes the selected printer, ranges, copies and collation directly.
                    if (useSystemDialog)
                    {
                        host.Print(libCallback);
                    }
                    else
                    {
                        host.PrintWithSettings(PrinterSettings.PrinterName, pageRanges.ToArray(), PrinterSettings.Copies, PrinterSettings.Collate, libCallback);
                    }
                }
            }
        }

        /// <summary>
        /// Adapts CEF print completion to a delegate and carries the settings and options it was
        /// created with.
        /// </summary>
        private class PrintCallback : CefPrintCallback
        {
            public delegate void Callback(bool ok);

            private Callback callback;

            public CefPdfPrintSettings Settings { get; private set; }

            public Dictionary<string, object> Options { get; set; } = new Dictionary<string, object>();

            public PrintCallback(Callback callback, CefPdfPrintSettings settings)
            {
                this.callback = callback;
                Settings = settings;
            }

            protected override void OnPrintFinished(bool ok)
            {
                callback.Invoke(ok);
            }
        }

        private class PrintPreviewCallback : CefPdfPrintCallback
        {
            public event EventHandler PdfFinished;

            /// <summary>
            /// Raises PdfFinished without passing on path or ok.
            /// </summary>
            protected override void OnPdfPrintFinished(string path, bool ok)
            {
                PdfFinished?.Invoke(this, EventArgs.Empty);
            }

            public Dictionary<string, object> Options { get; set; } = new Dictionary<string, object>();
        }

        protected override void OnSaveToPdf()
        {
            base.OnSaveToPdf();
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                var dir = CommonSettings.LastSaveDirectory;
                // Falls back to "message.pdf" when there is no caption, and strips characters that
                // are not valid in a file name.
                var filename = PathUtils.CreateValidFilename((string.IsNullOrEmpty(PageCaption) ? "message" : PageCaption) + ".pdf");
                dialog.InitialDirectory = dir;
                dialog.FileName = filename;
                dialog.DefaultExt = System.IO.Path.GetExtension(filename);
                dialog.Filter = string.Format("{0} (*.pdf)|*.pdf", MailClient.Resources.Printing_base.PDFFile);
                dialog.RestoreDirectory = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    CommonSettings.LastSaveDirectory = System.IO.Path.GetDirectoryName(dialog.FileName);
                    try
                    {
                        // Writes straight to the chosen file with a fresh callback that has no
                        // listener, so the preview is not reloaded. The catch covers only
                        // exceptions raised while the write is being started.
                        printToPdf(dialog.FileName);
                    }
                    catch (SystemException ex)
                    {
                        MailClient.Common.UI.MessageBox.Show(this, string.Format(MailClient.Resources.UI.Mail.ErrorWhenSavingMessage, filename, ex.Message), MailClient.Resources.UI.Mail.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        private CefPdfPrintSettings getSettings()
        {
            CefPdfPrintSettings settings = new CefPdfPrintSettings();
            settings.Landscape = IsLandscape;
            settings.HeaderFooterEnabled = ShowHeaderFooter;
            settings.LocalizedDate = Utils.DateTimeUtils.ToShortDateString(DateTime.Now);
            settings.SelectionOnly = PrintSelectionOnly;
            settings.BackgroundsEnabled = PrintBackgroundGraphics;
            try
            {
                // Margins come from the printer's default page settings in hundredths of an inch.
                // If reading the printer throws, the values set before the failure stay and the
                // rest keep their defaults.
                settings.MarginType = CefPdfPrintMarginType.Custom;
                settings.MarginLeft = PrinterSettings.DefaultPageSettings.Margins.Left;
                settings.MarginRight = PrinterSettings.DefaultPageSettings.Margins.Right;
                settings.MarginTop = PrinterSettings.DefaultPageSettings.Margins.Top;
                settings.MarginBottom = PrinterSettings.DefaultPageSettings.Margins.Bottom;
                // Hundredths of an inch times 254 gives micrometres: a width of 850 becomes
                // 215900, which is 215.9 mm.
                settings.PageWidth = PrinterSettings.DefaultPageSettings.PaperSize.Width * 254;
                settings.PageHeight = PrinterSettings.DefaultPageSettings.PaperSize.Height * 254;
            }
            catch (Exception)
            {
            }
            return settings;
        }

        protected virtual Printing.IPrintView GetPrintView()
        {
            return null;
        }

        /// <summary>
        /// Static because it is called in the constructor's base initializer, before the instance
        /// exists.
        /// </summary>
        private static Control GetPdfControl()
        {
            return new MailClient.UI.Controls.PdfControl().AsControl();
        }
    }
}
