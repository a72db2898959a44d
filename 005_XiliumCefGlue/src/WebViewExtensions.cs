/*
 * Adds WebView and AppKit helpers that send Objective-C selectors directly, synthesise smooth
 * scroll gestures and run edit commands. Most senders check RespondsToSelector first, so an
 * unsupported selector becomes a no-op. The smooth-scroll helper plays a fixed sequence of
 * scroll-wheel events from a timer held in a single static field, so only one sequence runs at a
 * time across all views. The edit commands swap in a blank editing delegate through
 * EditingDelegateChanger for the length of the call and restore the previous one when it is
 * disposed, even if the command throws.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using AppKit;
using CoreFoundation;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using WebKit;

namespace Xilium.CefGlue
{
    public static class WebViewExtensions
    {
        /// <summary>
        /// The enum is passed to the native setter as a plain int.
        /// </summary>
        public static void SetEditableLinkBehavior(this WebPreferences preferences, WebKitEditableLinkBehavior behavior)
        {
            if (preferences.RespondsToSelector(setEditableLinkBehaviorSel))
                MacApi.LibObjc.void_objc_msgSend_Int(preferences.Handle, setEditableLinkBehaviorSel.Handle, (int)behavior);
        }

        /// <summary>
        /// Selectors are built once and reused for every call.
        /// </summary>
        private static readonly Selector setEditableLinkBehaviorSel = new Selector("setEditableLinkBehavior:");
        private static readonly Selector setEditingDelegateSel = new Selector("setEditingDelegate:");
        private static readonly Selector stopLoadingSel = new Selector("stopLoading:");
        private static readonly Selector addVisitedLinksSel = new Selector("addVisitedLinks:");

        public static void SetEditingDelegate(this WebView webView, NSObject value)
        {
            // A null delegate is sent as a zero handle, which clears the delegate on the native
            // side.
            NativeHandle handlePar = value == null ? NativeHandle.Zero : value.Handle;
            MacApi.LibObjc.void_objc_msgSend_IntPtr(webView.Handle, setEditingDelegateSel.Handle, handlePar);
        }

        public static void StopLoading(this WebView webView, NSObject sender)
        {
            if (webView.RespondsToSelector(stopLoadingSel))
                MacApi.LibObjc.void_objc_msgSend_IntPtr(webView.Handle, stopLoadingSel.Handle, sender?.Handle ?? NativeHandle.Zero);
        }

        public static void AddVisitedLinks(this WebView webView, NSArray array)
        {
            // A null or empty array returns without sending anything.
            if (array != null && array.Count > 0)
                if (webView.RespondsToSelector(addVisitedLinksSel))
                    MacApi.LibObjc.void_objc_msgSend_IntPtr(webView.Handle, addVisitedLinksSel.Handle, array.Handle);
        }


        /// <summary>
        /// Handles every scroll view in the subtree, not only the view passed in; a null view
        /// matches no case and has no subviews, so it does nothing.
        /// </summary>
        public static void ApplyScrollerSize(this NSView view, NSControlSize value)
        {
            switch (view)
            {
                case NSScrollView scrollView:
                    (scrollView.VerticalScroller ??= new NSScroller()).ControlSize = value;
                    (scrollView.HorizontalScroller ??= new NSScroller()).ControlSize = value;
                    break;
            }

            // iterate the subviews
            NSView[] subviews = view?.Subviews;
            // Recurses depth-first into every subview, skipping null entries.
            if (subviews != null)
                foreach (NSView subview in subviews)
                    subview?.ApplyScrollerSize(value);
        }


        /// <summary>
        /// Returns at once while an earlier sequence is still running, because the static timer is
        /// still set.
        /// </summary>
        public static void EmulateSmoothScroll(this WebView view, bool up, double speed = 1.0)
        {
            // should no other timer in the host
            if (t != null) return;

            // extract the event point
            var x = view.Window.MouseLocationOutsideOfEventStream;
            // The window-space mouse point is moved into the view's coordinates and then into its
            // superview's, because HitTest expects a point in the superview's coordinate system.
            var p1 = view.ConvertPointFromView(x, null); // convert from window
            var p2 = view.ConvertPointToView(p1, view.Superview); // convert to parent
            NSView target = view.HitTest(p2);

            // Seven events in order: a gesture begin, four changes, a gesture end, then a momentum
            // begin. Deltas are used as listed after sign and speed scaling.
            var events = new List<(NFloat deltaY, NSEventPhase phase, NSEventPhase momentumPhase)> {
                (1, NSEventPhase.Began, default),
                (27, NSEventPhase.Changed, default),
                (89, NSEventPhase.Changed, default),
                (109, NSEventPhase.Changed, default),
                (92, NSEventPhase.Changed, default),
                (0, NSEventPhase.Ended, default),
                (146, default, NSEventPhase.Began)
            };

            // When no view lies under the mouse, no timer is created and nothing is sent.
            if (target != null)
            {
                // Upward scrolling negates every delta. For example, with up true and speed 2, the
                // second event carries -1 × 2 × 27 = -54.
                var sgn = (NFloat)(up ? -1 : 1);
                int i = 0;

                // set the timer
                t = NSTimer.CreateRepeatingScheduledTimer(0.01, timer => {

                    // generate events
                    try
                    {
                        if (i < events.Count)
                        {
                            var item = events[i];
                            target.Send(new ScrollWheelEvent(view, 0, sgn * (NFloat)speed * item.deltaY)
                            {
                                subtype = 1,
                                phase = item.phase,
                                momentumPhase = item.momentumPhase,
                                locationInWindow = x,
                                hasPreciseScrollingDeltas = true
                            });
                        }
                        else
                        {
                            t.Invalidate();
                            t = null;
                        }
                    }
                    catch
                    {
                        // An exception during sending also stops the timer and clears the field,
                        // so a later call can start a new sequence.
                        t.Invalidate();
                        t = null;
                    }

                    i++;
                });
            }
        }

        /// <summary>
        /// Posts the event through the window, which routes it as if it had come from the system.
        /// </summary>
        private static void Send(this NSView view, ScrollWheelEvent e)
        {
            view.Window.SendEvent((NSEvent)e);
        }




        /// <summary>
        /// Walks the NextResponder chain, starting with the responder itself. It returns true when
        /// super is reached and false when the chain ends; a null responder gives false.
        /// </summary>
        public static bool IsSubResponderOf(this NSResponder responder, NSResponder super)
        {
            // loop the responder
            while (responder is not null)
            {
                if (responder == super) return true; else responder = responder.NextResponder;
            }

            return false;
        }

        #region EditingDelegate for responder

        /// <summary>
        /// Acts only when the window's first responder is the view or lies within its responder
        /// chain, and returns whether that responder accepted the selector. The inner using block
        /// ends first, so the previous editing delegate is restored before the temporary object is
        /// disposed.
        /// </summary>
        private static bool TryPerformEditCommand(this WebView view, Selector selector, NSObject sender)
        {
            NSResponder res = view.Window?.FirstResponder;
            if (res != null && res.IsSubResponderOf(view))
            {
                using (var dlg = new NSObject())
                using (new EditingDelegateChanger(view, dlg))
                {
                    if (res.TryToPerformwith(selector, view))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// These overloads check the first responder and report success; the overloads taking a
        /// sender below skip that check and send directly to the view.
        /// </summary>
        public static bool SelectAll(this WebView view) => TryPerformEditCommand(view, selectAllSel, view);

        public static bool Cut(this WebView view) => TryPerformEditCommand(view, cutSel, view);

        public static bool Copy(this WebView view) => TryPerformEditCommand(view, copySel, view);

        public static bool Paste(this WebView view) => TryPerformEditCommand(view, pasteSel, view);


        private static readonly Selector selectAllSel = new Selector("selectAll:");
        /// <summary>
        /// Sends to the view itself with the caller's sender, under a temporary blank editing
        /// delegate, and discards the result.
        /// </summary>
        public static void SelectAll(this WebView view, NSObject sender)
        {
            using (var dlg = new NSObject())
            using (new EditingDelegateChanger(view, dlg))
                view.TryToPerformwith(selectAllSel, sender);
        }

        private static readonly Selector cutSel = new Selector("cut:");
        public static void Cut(this WebView view, NSObject sender)
        {
            using (var dlg = new NSObject())
            using (new EditingDelegateChanger(view, dlg))
                view.TryToPerformwith(cutSel, sender);
        }

        private static readonly Selector copySel = new Selector("copy:");
        public static void Copy(this WebView view, NSObject sender)
        {
            using (var dlg = new NSObject())
            using (new EditingDelegateChanger(view, dlg))
                view.TryToPerformwith(copySel, sender);
        }

        private static readonly Selector pasteSel = new Selector("paste:");
        public static void Paste(this WebView view, NSObject sender)
        {
            using (var dlg = new NSObject())
            using (new EditingDelegateChanger(view, dlg))
                view.TryToPerformwith(pasteSel, sender);
        }
        #endregion


        /// <summary>
        /// Static, so a single smooth-scroll sequence can run at a time for the whole process.
        /// </summary>
        private static NSTimer t;
    }

    /// <summary>
    /// Temporarily replaces the editing delegate of a web view
    /// </summary>
    public class EditingDelegateChanger : IDisposable
    {
        /// <summary>
        /// View and previous delegate are held only until Dispose.
        /// </summary>
        private WebView view;
        private NSObject prev;
        public EditingDelegateChanger(WebView webView, NSObject dlg)
        {
            view = webView;
            // Captures the current delegate before replacing it; a null web view makes the
            // constructor and Dispose no-ops.
            prev = webView?.EditingDelegate;
            view?.SetEditingDelegate(dlg);
        }

        public void Dispose()
        {
            // Restores whatever delegate was present at construction, including null; the fields
            // are then cleared, so a second Dispose does nothing.
            view?.SetEditingDelegate(prev);

            prev = null;
            view = null;
        }
    }
}
