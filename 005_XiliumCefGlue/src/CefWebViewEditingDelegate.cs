/*
 * Routes editing commands from a macOS WebKit WebView to a Win32-style host window handle.
 * DoCommandBySelector maps each command selector to a key-down/key-up message pair, a clipboard
 * message, a page script or a scroll. For arrow commands it scrolls only when the key message was
 * not taken, meaning SendMessage returned non-zero. Horizontal scrolling builds a synthetic
 * NSEvent subclass that reports a scroll-wheel event at the view's centre and hands it to the
 * window's first responder. Every helper reaches the page through the stored browser's webView,
 * which stays set until Dispose.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using WebKit;
using WinApi;

namespace Xilium.CefGlue
{
    internal class CefWebViewEditingDelegate : NSObject, IDisposable
    {
        /// <summary>
        /// Cleared in Dispose(true); every move, indent and handle helper reads browser.webView
        /// through it.
        /// </summary>
        private CefBrowser browser;

        public CefWebViewEditingDelegate(CefBrowser browser)
        {
            this.browser = browser;
        }

        /// <summary>
        /// Emitted on key events, such as up, down, etc.
        /// </summary>
        [Export("webView:doCommandBySelector:")]
        public virtual bool DoCommandBySelector(WebView webView, Selector selector)
        {
            // Any exception is logged and gives false, the same result as a selector with no case.
            try
            {
                // https://stackoverflow.com/questions/36543196/handle-the-tab-key-in-a-wkwebview
                switch (selector.Name)
                {
                    case "insertTab:":
                        // Tab indents only when the selection sits inside a list item; anywhere
                        // else InsertIndent yields false.
                        return InsertIndent();
                    case "insertBacktab:":
                        // Shift-Tab is forwarded as a plain TAB pair with lParam 0, so no modifier
                        // is encoded in the message.
                        return SendKey(VirtualKeyShort.TAB, 0); // tab
                    case "cancelOperation:":
                        return SendKey(VirtualKeyShort.ESCAPE, 0);
                    case "delete:":
                        return SendKey(VirtualKeyShort.DELETE, 0);
                    case "moveDown:":
                        // Because of short-circuit ||, the scroll fallback runs only when SendKey
                        // returned false, that is when the host answered WM_KEYDOWN with a
                        // non-zero result.
                        return SendKey(VirtualKeyShort.DOWN) || MoveDown();
                    case "moveUp:":
                        return SendKey(VirtualKeyShort.UP) || MoveUp();
                    case "moveLeft:":
                        return SendKey(VirtualKeyShort.LEFT) || MoveLeft();
                    case "moveRight:":
                        return SendKey(VirtualKeyShort.RIGHT) || MoveRight();
                    case "cut:":
                        // Clipboard commands count as handled when the host returns 0 for the
                        // message.
                        return Win32.SendMessage(GetHostHandle(), Win32.WM_CUT, IntPtr.Zero, IntPtr.Zero) == 0;
                    case "copy:":
                        return Win32.SendMessage(GetHostHandle(), Win32.WM_COPY, IntPtr.Zero, IntPtr.Zero) == 0;
                    case "paste:":
                        return Win32.SendMessage(GetHostHandle(), Win32.WM_PASTE, IntPtr.Zero, IntPtr.Zero) == 0;
                    case "selectAll:":
                        // Sent as the raw message number 1028 and judged, like the others, by a 0
                        // result.
                        return Win32.SendMessage(GetHostHandle(), 1028, IntPtr.Zero, IntPtr.Zero) == 0;
                }
            }
            catch (Exception ex)
            {
                CefUtility.WriteLine($"Exception in CefWebViewEditingDelegate.DoCommandBySelector({selector.Name}): {ex}");
            }

            return false;
        }

        /// <summary>
        /// Emitted when user is dragging.
        /// </summary>
        [Export("webView:shouldChangeSelectedDOMRange:toDOMRange:affinity:stillSelecting:")]
        public virtual bool WebViewShouldChangeSelectedDOMRange(WebView webView, DomRange range, DomRange proposedRange, NSSelectionAffinity affinity, bool stillSelecting)
        {
            // Bit value 2 of the pressed-buttons mask is the secondary button. With mask 3, 3 & 2
            // = 2 > 0, so the selection change is refused while that button is held.
            bool isMouseDown = (((ulong)NSEvent.CurrentPressedMouseButtons & 2u) > 0);
            return (isMouseDown == false);
        }

        public virtual bool MoveUp()
        {
            // Editable nodes get false so the command counts as unhandled; otherwise the view
            // scrolls one line and the result is true.
            if (browser.webView.IsCurrentNodeEditable)
                return false;

            browser.webView.TryToPerformwith(new Selector("scrollLineUp:"), null);
            return true;
        }

        public virtual bool MoveDown()
        {
            if (browser.webView.IsCurrentNodeEditable)
                return false;

            browser.webView.TryToPerformwith(new Selector("scrollLineDown:"), null);
            return true;
        }

        public virtual bool MoveLeft()
        {
            if (browser.webView.IsCurrentNodeEditable)
                return false;

            // MoveLeft passes deltaX +1 and MoveRight passes −1, with no vertical delta. If the
            // window or first responder is null, nothing scrolls, yet true is still returned.
            var fake = new ScrollWheelEvent(browser.webView, 1, 0);
            browser.webView.Window?.FirstResponder?.ScrollWheel(fake);
            return true;
        }


        public virtual bool MoveRight()
        {
            if (browser.webView.IsCurrentNodeEditable)
                return false;

            var fake = new ScrollWheelEvent(browser.webView, -1, 0);
            browser.webView.Window?.FirstResponder?.ScrollWheel(fake);
            return true;
        }

        /// <summary>
        /// lParam defaults to zero. The result is true only when the key-down message returned 0.
        /// </summary>
        public virtual bool SendKey(VirtualKeyShort key, nint lParam = new IntPtr())
        {
            return SendWmKey(GetHostHandle(), key, lParam) == 0;
        }


        /// <summary>
        /// The key-up result is discarded, so only the WM_KEYDOWN return value reaches the caller.
        /// </summary>
        public virtual nint SendWmKey(IntPtr handle, VirtualKeyShort key, IntPtr lParam)
        {
            var r = Win32.SendMessage(handle, Win32.WM_KEYDOWN, (IntPtr)key, lParam);
            Win32.SendMessage(handle, Win32.WM_KEYUP, (IntPtr)key, lParam);
            return r;
        }


        /// <summary>
        /// Indent the selected block
        /// </summary>
        public virtual bool InsertIndent()
        {
            // Walks from the selection's anchor node up through its ancestors. At the first LI it
            // runs execCommand('indent') and returns true; with no LI the function returns
            // undefined.
            var editScript = @"(function() { var node = document.getSelection().anchorNode; while (node) { if (node.nodeName == 'LI') { document.execCommand('indent'); return true; } node = node.parentNode; } })()";
            var result = browser.webView.WindowScriptObject.EvaluateWebScript(editScript);

            // Only an NSNumber holding true counts. An undefined or any other result gives false.
            return result is NSNumber number && number.BoolValue;
        }

        public virtual IntPtr GetHostHandle()
        {
            // The superview's native handle serves as the message target. With no superview it
            // becomes IntPtr.Zero.
            return (IntPtr)(browser.webView.Superview?.Handle ?? IntPtr.Zero);
        }

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only managed disposal drops the browser reference; base disposal runs in both
                // cases.
                browser = null;
            }
            base.Dispose(disposing);
        }

        #endregion IDisposable
    }

    /// <summary>
    /// Creates a fake scroll wheel event. Used to trigger a scroll.
    /// </summary>
    [Register(IsWrapper = false, Name = "ScrollWheelEvent")]
    internal class ScrollWheelEvent : NSEvent
    {
        /// <summary>
        /// These fields back the overridden getters. Those the constructor doesn't set keep their
        /// defaults: timestamp 0, subtype 0, scroll count 0, no modifier flags, phases None, and
        /// both flags false.
        /// </summary>
        internal double timestamp;
        internal NSWindow w;
        internal short subtype;
        internal nfloat scrollCount;
        internal nfloat deltaX;
        internal nfloat deltaY;
        internal nfloat scrollingDeltaX;
        internal nfloat scrollingDeltaY;
        internal CGPoint locationInWindow;
        internal NSEventModifierMask modifierFlags;
        internal NSEventPhase phase = NSEventPhase.None;
        internal NSEventPhase momentumPhase = NSEventPhase.None;
        internal bool hasPreciseScrollingDeltas;
        internal bool isDirectionInvertedFromDevice;

        public ScrollWheelEvent(NSView v, nfloat dx, nfloat dy)
        {
            // The window is captured once at construction; Window and WindowNumber report it from
            // then on.
            this.w = v.Window;
            this.deltaX = dx;
            this.deltaY = dy;
            this.scrollingDeltaX = dx;
            this.scrollingDeltaY = dy;
            // The midpoint of the view's Frame is converted to window coordinates by passing a
            // null target view.
            this.locationInWindow = v.ConvertPointToView(new CGPoint(v.Frame.GetMidX(), v.Frame.GetMidY()), null);
        }

        [Export("timestamp")]
        public override double Timestamp { get { return timestamp; } }

        [Export("window")]
        public override NSWindow Window { get { return w; } }

        [Export("windowNumber")]
        public override nint WindowNumber { get { return w.WindowNumber; } }

        /// <summary>
        /// The type is fixed to ScrollWheel whatever the fields hold.
        /// </summary>
        [Export("type")]
        public override NSEventType Type { get { return NSEventType.ScrollWheel; } }

        [Export("subtype")]
        public override short Subtype { get { return subtype; } }

        [Export("locationInWindow")]
        public override CGPoint LocationInWindow { get { return locationInWindow; } }

        [Export("deltaX")]
        public override nfloat DeltaX { get { return deltaX; } }

        [Export("deltaY")]
        public override nfloat DeltaY { get { return deltaY; } }

        [Export("scrollingDeltaX")]
        public override nfloat ScrollingDeltaX { get { return scrollingDeltaX; } }

        [Export("scrollingDeltaY")]
        public override nfloat ScrollingDeltaY { get { return scrollingDeltaY; } }

        [Export("modifierFlags")]
        public override NSEventModifierMask ModifierFlags { get { return modifierFlags; } }

        [Export("phase")]
        public override NSEventPhase Phase { get { return phase; } }

        [Export("momentumPhase")]
        public override NSEventPhase MomentumPhase { get { return momentumPhase; } }

        [Export("isDirectionInvertedFromDevice")]
        public override bool IsDirectionInvertedFromDevice { get { return isDirectionInvertedFromDevice; } }

        [Export("hasPreciseScrollingDeltas")]
        public override bool HasPreciseScrollingDeltas { get { return hasPreciseScrollingDeltas; } }

        /// <summary>
        /// Underscore-prefixed selectors are answered too: the scroll count returns its field, the
        /// unaccelerated deltas mirror the scrolling deltas, and the acceleration reset does
        /// nothing.
        /// </summary>
        [Export("_scrollCount")]
        public virtual nfloat ScrollCount() { return scrollCount; }

        [Export("_unacceleratedScrollingDeltaX")]
        public virtual nfloat UnacceleratedScrollingDeltaX() { return scrollingDeltaX; }

        [Export("_unacceleratedScrollingDeltaY")]
        public virtual nfloat UnacceleratedScrollingDeltaY() { return scrollingDeltaY; }

        [Export("_resetScrollAcceleration")]
        public virtual void ResetScrollWheelAcceleration() { }
    }
}
