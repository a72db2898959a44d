/*
 * Declares abstract drag callbacks, so every subclass must implement both of them.
 */
namespace Xilium.CefGlue
{
    public abstract class CefDragHandler
    {
        protected abstract bool OnDragEnter(CefBrowser browser, CefDragData dragData, CefDragOperationsMask mask);

        protected abstract void OnDraggableRegionsChanged(CefBrowser browser, CefDraggableRegion[] regions);
    }
}
