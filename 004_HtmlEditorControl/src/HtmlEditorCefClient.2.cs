/*
 * Part of the editor's browser client that supplies the base client with a touch action handler.
 * The handler is created once in the constructor for the same editor browser the client wraps, and
 * the override returns that instance.
 */
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using Xilium.CefGlue;

namespace HtmlEditorControl;

public partial class HtmlEditorCefClient : CefWebClientEx
{
    private HtmlEditorBrowser core;
    private HtmlEditorCefTouchActionHandler touchActionHandler;

    public HtmlEditorCefClient(HtmlEditorBrowser core) : base(core)
    {
        this.core = core;
        touchActionHandler = new HtmlEditorCefTouchActionHandler(core);
    }

    protected override CefTouchActionHandler GetTouchActionHandler()
    {
        return touchActionHandler;
    }
}
