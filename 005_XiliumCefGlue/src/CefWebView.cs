/*
 * Hosts web content in a WebKit WebView subclass that adds drag-and-drop routing, an enable
 * switch, editing helpers and scrollbar sizing. Each exported drag callback forwards to the
 * replaceable DragDropDelegate. The default delegate calls back into the matching Base method,
 * which sends the selector through the superclass handle so WebView's own drag handling runs. When
 * Enabled is false, hit testing stops at the view itself and the mouse and scroll overrides drop
 * their events. Editing state is read and changed by evaluating JavaScript in the page, and the
 * scroller size is pushed down the view tree when it changes and after each committed load.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using WebKit;

namespace Xilium.CefGlue
{
    /// <summary>
    /// Keeps WebView's built-in drag behaviour by routing every callback straight to the view's
    /// Base method.
    /// </summary>
    internal class DefaultDragDropDelegate : IDragDropDelegate
    {
        public bool PrepareForDragOperation(CefWebView view, INSDraggingInfo sender) => view.BasePrepareForDragOperation(sender);

        public bool PerformDragOperation(CefWebView view, INSDraggingInfo sender) => view.BasePerformDragOperation(sender);


        public NSDragOperation DraggingEntered(CefWebView view, INSDraggingInfo sender) => view.BaseDraggingEntered(sender);

        public NSDragOperation DraggingUpdated(CefWebView view, INSDraggingInfo sender) => view.BaseDraggingUpdated(sender);

        public void DraggingExited(CefWebView view, INSDraggingInfo sender) => view.BaseDraggingExited(sender);

        public void DraggingEnded(CefWebView view, INSDraggingInfo sender) => view.BaseDraggingEnded(sender);
    }

    public class CefWebView : WebView, INSDraggingDestination
    {
        /// <summary>
        /// Exported under the native selector so AppKit's drag machinery calls this override
        /// instead of WebView's.
        /// </summary>
        [Export("prepareForDragOperation:")]
        public bool PrepareForDragOperation(INSDraggingInfo sender)
        {
            return DragDropDelegate.PrepareForDragOperation(this, sender);
        }

        /// <summary>
        /// Targets SuperHandle so the inherited implementation runs; sending to the object's own
        /// handle would reach the exported override and loop back through the delegate.
        /// </summary>
        public bool BasePrepareForDragOperation(INSDraggingInfo sender)
        {
            return MacApi.LibObjc.bool_objc_msgSend_IntPtr(base.SuperHandle, Selector.GetHandle("prepareForDragOperation:"), sender.Handle);
        }


        /// <summary>
        /// Any exception from the delegate is swallowed and the drop is reported as not performed,
        /// so nothing propagates back into the native drag session.
        /// </summary>
        [Export("performDragOperation:")]
        public bool PerformDragOperation(INSDraggingInfo sender)
        {
            try
            {
               return DragDropDelegate.PerformDragOperation(this, sender);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool BasePerformDragOperation(INSDraggingInfo sender)
        {
            return MacApi.LibObjc.bool_objc_msgSend_IntPtr(base.SuperHandle, Selector.GetHandle("performDragOperation:"), sender.Handle);
        }



        [Export("draggingEntered:")]
        public NSDragOperation DraggingEntered(INSDraggingInfo sender)
        {
            return DragDropDelegate.DraggingEntered(this, sender);
        }

        public NSDragOperation BaseDraggingEntered(INSDraggingInfo sender)
        {
            // The native return value comes back as a pointer-sized integer and is narrowed to 32
            // bits before becoming the drag-operation flags.
            return (NSDragOperation)MacApi.LibObjc.IntPtr_objc_msgSend_IntPtr(base.SuperHandle, Selector.GetHandle("draggingEntered:"), sender.Handle).ToInt32();
        }



        [Export("draggingUpdated:")]
        public NSDragOperation DraggingUpdated(INSDraggingInfo sender)
        {
            return DragDropDelegate.DraggingUpdated(this, sender);
        }

        public NSDragOperation BaseDraggingUpdated(INSDraggingInfo sender)
        {
            return (NSDragOperation)MacApi.LibObjc.IntPtr_objc_msgSend_IntPtr(base.SuperHandle, Selector.GetHandle("draggingUpdated:"), sender.Handle).ToInt32();
        }



        [Export("draggingExited:")]
        public void DraggingExited(INSDraggingInfo sender)
        {
            DragDropDelegate.DraggingExited(this, sender);
        }

        public void BaseDraggingExited(INSDraggingInfo sender)
        {
            MacApi.LibObjc.void_objc_msgSend_IntPtr(base.SuperHandle, Selector.GetHandle("draggingExited:"), sender.Handle);
        }



        [Export("draggingEnded:")]
        public void DraggingEnded(INSDraggingInfo sender)
        {
            DragDropDelegate.DraggingEnded(this, sender);
        }

        public void BaseDraggingEnded(INSDraggingInfo sender)
        {
            MacApi.LibObjc.void_objc_msgSend_IntPtr(base.SuperHandle, Selector.GetHandle("draggingEnded:"), sender.Handle);
        }



        /// <summary>
        /// Defaults to false, so a new view starts enabled.
        /// </summary>
        private bool disabled;


        /// <summary>
        /// Keeps the page selection visible while the view is not first responder.
        /// </summary>
        public override bool MaintainsInactiveSelection  => true;


        /// <summary>
        /// Public and settable per view; assigning a custom delegate replaces every drag callback
        /// at once.
        /// </summary>
        public IDragDropDelegate DragDropDelegate { get; set; } = new DefaultDragDropDelegate();



        /// <summary>
        /// True when the whole view is in editing mode, or when the caret sits in a text field even
        /// though the view is not editable.
        /// </summary>
        public virtual bool IsCurrentNodeEditable => Editable || IsCaretInActiveTextArea;

        public override bool Editable
        {
            get => base.Editable;
            set
            {
                // Turning editing off blurs the focused page element first, so no caret or pending
                // edit is left behind.
                if (!value && Editable) EndEditing();
                // When editing turns on, links stay clickable only with Shift held, so a plain
                // click edits the link text instead of following the link.
                if (value) Preferences.SetEditableLinkBehavior(WebKitEditableLinkBehavior.OnlyLiveWithShiftKey);
                base.Editable = value;
            }
        }

        /// <summary>
        /// Stored inverted in disabled, so the default false field means enabled.
        /// </summary>
        public virtual bool Enabled
        {
            get => !disabled;
            set
            {
                // Writes only on a change. For example, with disabled false, setting Enabled to
                // false matches, so disabled becomes true; setting Enabled to true again then
                // matches true and clears it.
                if (disabled == value) disabled = !value;
            }
        }

        public virtual void EndEditing()
        {
            const string js = "try { var e = document.activeElement; e && e.blur(); } catch (ex) {}";
            // The script catches its own errors and the result string is ignored, so a page
            // without a focused element is a no-op.
            StringByEvaluatingJavaScriptFromString(js);
        }

        /// <summary>
        /// When disabled, returning the view itself keeps clicks from reaching inner WebKit views;
        /// the mouse overrides below then drop the events.
        /// </summary>
        public override NSView HitTest(CGPoint p) => Enabled ? base.HitTest(p) : this;

        public override void MouseMoved(NSEvent theEvent) { if (Enabled) base.MouseMoved(theEvent); }

        public override void MouseDragged(NSEvent theEvent) { if (Enabled) base.MouseDragged(theEvent); }

        public override void MouseDown(NSEvent theEvent) { if (Enabled) base.MouseDown(theEvent); }

        public override void MouseUp(NSEvent theEvent) { if (Enabled) base.MouseUp(theEvent); }

        public override void OtherMouseDown(NSEvent theEvent) { if (Enabled) base.OtherMouseDown(theEvent); }

        public override void OtherMouseUp(NSEvent theEvent) { if (Enabled) base.OtherMouseUp(theEvent); }

        public override void ScrollWheel(NSEvent theEvent) { if (Enabled) base.ScrollWheel(theEvent); }


        /// <summary>
        /// Only a focused input with type "text" or a textarea counts. The script's last expression
        /// is returned as a string, and it is compared to "true" ignoring case; any other result,
        /// including an empty string, gives false.
        /// </summary>
        public virtual bool IsCaretInActiveTextArea => "true".Equals(StringByEvaluatingJavaScriptFromString("var e = document.activeElement;" +
            "e && (e.tagName.toLowerCase() == 'input' && e.type == 'text' || e.tagName.toLowerCase() == 'textarea');"), StringComparison.InvariantCultureIgnoreCase);


        internal virtual void OnCommittedLoadInternal(WebFrameEventArgs e)
        {
            // apply the scrollbar extension
            (e.ForFrame?.FrameView ?? (this as NSView)).ApplyScrollerSize(scrollerSize);
        }

        /// <summary>
        /// Empty hooks that an override within the assembly can extend.
        /// </summary>
        internal virtual void OnFinishedLoadingInternal(WebResourceCompletedEventArgs e)
        {
        }

        internal virtual void OnFinishedLoadInternal(WebFrameEventArgs e)
        {
        }


        /// <summary>
        /// Read once per instance when its field initialiser runs, so changing it affects only
        /// views created afterwards.
        /// </summary>
        public static NSControlSize DefaultScrollerSize = NSControlSize.Small;
        private NSControlSize scrollerSize = DefaultScrollerSize;

        /// <summary>
        /// The setter walks the view tree only when the value changes; assigning the current size
        /// does nothing.
        /// </summary>
        public virtual NSControlSize ScrollerSize
        {
            get => scrollerSize;
            set
            {
                if (scrollerSize != value)
                {
                    scrollerSize = value;
                    this.ApplyScrollerSize(scrollerSize);
                }
            }
        }
    }
}
