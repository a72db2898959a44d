/*
 * Declares an abstract callback that receives find-in-page results.
 */
namespace Xilium.CefGlue
{
    public abstract class CefFindHandler
    {
        protected abstract void OnFindResult(CefBrowser browser, int identifier, int count, CefRectangle selectionRect, int activeMatchOrdinal, bool finalUpdate);
    }
}
