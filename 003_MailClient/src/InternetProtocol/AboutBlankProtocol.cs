/*
 * Serves about:blank inside the CEF browser as an empty 200 OK response and refuses all cookies.
 * The factory creates a new handler for each request on the registered scheme.
 */
using System.IO;
using System.Net;
using System;
using Xilium.CefGlue;

namespace InternetProtocol
{
    public class AboutBlankProtocol : CefResourceHandler
    {
        public AboutBlankProtocol()
        {
        }

        protected override bool ProcessRequest(CefRequest request, CefCallback callback)
        {
            // The comparison ignores case. Any other URL returns false, so this handler does not
            // handle it.
            if (request.Url.Equals("about:blank", StringComparison.InvariantCultureIgnoreCase))
            {
                callback.Continue();
                return true;
            }

            return false;
        }

        protected override void Cancel()
        {
        }

        protected override bool CanGetCookie(CefCookie cookie)
        {
            return false;
        }

        protected override bool CanSetCookie(CefCookie cookie)
        {
            return false;
        }



        /// <summary>
        /// Declares a zero-length body with no redirect, so the browser gets an empty page.
        /// </summary>
        protected override void GetResponseHeaders(CefResponse response, out long responseLength, out string redirectUrl)
        {
            responseLength = 0;
            redirectUrl = null;

            response.Status = (int)HttpStatusCode.OK;
            response.StatusText = "OK";
        }

        /// <summary>
        /// Returns false with zero bytes, which tells CEF that there is no more data to read.
        /// </summary>
        protected override bool ReadResponse(Stream response, int bytesToRead, out int bytesRead, CefCallback callback)
        {
            bytesRead = 0;
            return false;
        }
    }

    public class AboutBlankProtocolHandlerFactory : CefSchemeHandlerFactory
    {
        public AboutBlankProtocolHandlerFactory()
        {
        }

        protected override CefResourceHandler Create(CefBrowser browser, CefFrame frame, string schemeName, CefRequest request)
        {
            return new AboutBlankProtocol();
        }
    }
}
