/*
 * Declares a callback base that reports how many cookies were deleted.
 */
namespace Xilium.CefGlue
{
    public abstract class CefDeleteCookiesCallback
    {
        protected abstract void OnComplete(int numDeleted);
    }
}
