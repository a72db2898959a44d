/*
 * Declares a callback base whose only member is the completion notification.
 */
namespace Xilium.CefGlue
{
    public abstract class CefCompletionCallback
    {
        protected abstract void OnComplete();
    }
}
