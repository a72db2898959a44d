/*
 * Declares a cookie visitor whose abstract Visit is reached through an internal forwarder.
 */
namespace Xilium.CefGlue
{
    public abstract class CefCookieVisitor
    {
        protected abstract bool Visit(CefCookie cookie, int count, int total, out bool delete);

        /// <summary>
        /// The override's bool result is dropped; only the delete flag flows back to the caller.
        /// </summary>
        internal void HandleVisit(CefCookie cookie, int count, int total, out bool deleteCookie)
        {
            Visit(cookie, count, total, out deleteCookie);
        }
    }
}
