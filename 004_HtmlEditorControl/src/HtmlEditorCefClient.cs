using MailClient.Common.UI.Controls.CefWebBrowserEx;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;

namespace HtmlEditorControl
{
    /// <summary>
    /// CEF client for the editor. It keeps its parent control for editor-specific handling.
    /// </summary>
    public class HtmlEditorCefClient : CefWebClient
    {
        private readonly HtmlEditorBrowser parent;
        
        public HtmlEditorCefClient(HtmlEditorBrowser parent) : base(parent)
        {
            this.parent = parent;
        }
    }
}
