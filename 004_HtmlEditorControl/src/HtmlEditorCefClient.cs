using MailClient.Common.UI.Controls.CefWebBrowserEx;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;

namespace HtmlEditorControl
{
    /// <summary>
    /// CEF client for the editor. It keeps its parent control for editor-specific handling.
    /// </summary>
    public partial class HtmlEditorCefClient : CefWebClientEx
    {
        private readonly HtmlEditorBrowser parent;
        
#if false // repeated in HtmlEditorCefClient.2.cs, whose copy builds
        public HtmlEditorCefClient(HtmlEditorBrowser parent) : base(parent)
        {
            this.parent = parent;
        }
#endif
    }
}
