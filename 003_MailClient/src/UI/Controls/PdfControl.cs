/*
 * Shows a PDF in a native macOS PdfKit view hosted as a Windows Forms control and turns the view's
 * state into .NET events. CreateView hands out the PdfView for hosting. CreateHandle subscribes to
 * PdfKit page and visible-page notifications on the default notification center, and DestroyHandle
 * removes those observers again, so the handle's lifetime bounds the subscriptions. LoadPdf swaps
 * in a new document and raises the load, page-count and current-page events in that order,
 * reporting any exception through Error instead of throwing. The last zoom string is kept so it
 * can be reapplied after each resize.
 */
using AppKit;
using CoreGraphics;
using Foundation;
using MailClient.Common.UI.Controls;
using PdfKit;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace MailClient.UI.Controls
{
    public class PdfControl : PreferredSizeUserControl, IPdfControl, IMacNativeControl
    {
        /// <summary>
        /// The single native view, created in the constructor; LoadPdf replaces its Document, and
        /// Dispose disposes both.
        /// </summary>
        PdfView pdfView;
        /// <summary>
        /// Tokens returned by AddObserver, kept so DestroyHandle can unregister exactly these
        /// observers.
        /// </summary>
        List<NSObject> observers;

        #region public events & delegates

        /// <summary>
        /// Initialized with an empty handler, so this event starts with one subscriber and is never
        /// null unless every handler is removed.
        /// </summary>
        public event EventHandler? PdfDidLoad = (_, _) => { };
        public event EventHandler<IntEventArgs>? PageCountDidChange;
        public event EventHandler<IntEventArgs>? CurrentPageDidChange;
        public event EventHandler<ErrorEventArgs>? Error;
        #endregion public events & delegates

        #region constructors

        public PdfControl()
        {
            pdfView = new PdfView();
            observers = new List<NSObject>();
        }

        #endregion constructors

        #region public methods


        /// <summary>
        /// Creates the underlying native view.
        /// </summary>
        /// <returns>The NSView to display.</returns>
        public virtual NSView CreateView()
        {
            return pdfView;
        }

        #endregion public methods

        #region protected methods

        protected override void CreateHandle()
        {
            base.CreateHandle();
            
            NSNotificationCenter nsNotify = NSNotificationCenter.DefaultCenter;
            // Passing null as the object observes these notifications from any sender; the
            // handlers always read this control's own view.
            observers.Add(nsNotify.AddObserver((NSString)PdfView.PageChangedNotification, null, null, OnPageChangedNotification));
            observers.Add(nsNotify.AddObserver((NSString)PdfView.VisiblePagesChangedNotification, null, null, OnVisiblePagesChangedNotification));
        }

        protected override void DestroyHandle()
        {
            // The list is cleared after unregistering, so a later CreateHandle starts from an
            // empty list and no token is removed twice.
            base.DestroyHandle();
            
            NSNotificationCenter nsNotify = NSNotificationCenter.DefaultCenter;
            foreach (NSObject observer in observers)
            {
                nsNotify.RemoveObserver(observer);
            }
            observers.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The document is detached from the view before it is disposed, so the view never
                // holds a disposed document.
                var prev = pdfView.Document;
                pdfView.Document = null;
                prev?.Dispose();
                pdfView.Dispose();
            }
            base.Dispose(disposing);
        }

        public virtual void LoadPdf(string url)
        {
            try
            {
                // The old document is disposed only after the new one is assigned; if creating the
                // NSUrl or PdfDocument throws, the previous document stays displayed and Error is
                // raised.
                var prev = pdfView.Document;
                using var nsUrl = new NSUrl(url);
                pdfView.Document = new PdfDocument(nsUrl);
                prev?.Dispose();
                
                PdfDidLoad?.Invoke(this, EventArgs.Empty);
                PageCountDidChange?.Invoke(this, new IntEventArgs { Value = PageCount() });
                CurrentPageDidChange?.Invoke(this, new IntEventArgs { Value = CurrentPage() });
            }
            catch(Exception e)
            {
                Error?.Invoke(this, new ErrorEventArgs(e));
            }
        }

        /// <summary>
        /// Last zoom requested through SetZoom, reapplied on every resize; starts at 100 percent.
        /// </summary>
        string zoom = "100";
        public virtual void SetZoom(string zoom)
        {
            this.zoom = zoom;
            ApplyZoom(zoom);
        }

        public virtual void SetCurrentPage(int index)
        {
            // Skips navigation when the view is already on the requested page or no document is
            // loaded; an index with no page leaves the view unchanged.
            if (CurrentPage() != index && pdfView.Document != null)
            {
                var page = pdfView.Document.GetPage(index);
                if(page != null) {
                    pdfView.GoToPage(page);
                }
            }
        }

        public Control AsControl()
        {
            return this;
        }

        public int CurrentPage()
        {
            // Zero-based index of the current page, or 0 when there is no document or no current
            // page, so 0 does not distinguish an empty view from the first page.
            var retVal = pdfView.Document == null || pdfView.CurrentPage == null ? 0 : (int)pdfView.Document.GetPageIndex(pdfView.CurrentPage);
            Console.WriteLine($"CurrentPage:{retVal}");
            return retVal;
        }

        protected int PageCount()
        {
            return (int)(pdfView.Document?.PageCount ?? 0);
        }
            
        /// <summary>
        /// Zoom strings are matched case-insensitively: fittowidth and fittopage use the
        /// size-to-fit scale, and anything else is parsed as a percentage, so "150" gives
        /// ScaleFactor 1.5; unparseable text leaves the scale unchanged.
        /// </summary>
        protected virtual void ApplyZoom(string zoom)
        {
            switch (zoom.ToLowerInvariant())
            {
                case "fittowidth":
                    pdfView.DisplayMode = PdfDisplayMode.SinglePageContinuous;
                    pdfView.ScaleFactor = pdfView.ScaleFactorForSizeToFit;
                    break;

                // The size-to-fit scale is taken while the view is in single-page mode, and only
                // afterwards is the mode switched to continuous scrolling, without changing the
                // scale.
                case "fittopage":
                    // horizontal
                    pdfView.DisplayMode = PdfDisplayMode.SinglePage;
                    pdfView.ScaleFactor = pdfView.ScaleFactorForSizeToFit;
                    // vertical
                    pdfView.DisplayMode = PdfDisplayMode.SinglePageContinuous;
                    break;
                default:
                    if (double.TryParse(zoom, out double percent))
                        pdfView.ScaleFactor = (float)(percent / 100d);
                    break;
            }
        }

        /// <summary>
        /// The stored zoom is reapplied because both fit modes depend on the current view size.
        /// </summary>
        protected override void OnResize(EventArgs args)
        {
            base.OnResize(args);
            ApplyZoom(this.zoom);
        }

        protected void OnPageChangedNotification(NSNotification n) {
            CurrentPageDidChange?.Invoke(this, new IntEventArgs { Value = CurrentPage() });
        }

        /// <summary>
        /// A change in visible pages is reported as a page-count event carrying the document's
        /// total page count.
        /// </summary>
        protected void OnVisiblePagesChangedNotification(NSNotification n) {
                PageCountDidChange?.Invoke(this, new IntEventArgs { Value = PageCount() });
        }

        #endregion protected methods
    }
}
