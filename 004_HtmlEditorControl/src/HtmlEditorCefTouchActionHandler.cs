/*
 * Turns touch-menu actions into the editor browser's clipboard commands.
 */
using Xilium.CefGlue;

namespace HtmlEditorControl;

public class HtmlEditorCefTouchActionHandler : CefTouchActionHandler
{
    private HtmlEditorBrowser browser;


    public HtmlEditorCefTouchActionHandler(HtmlEditorBrowser browser)
    {
        this.browser = browser;
    }

    protected override void HandleAction(string action)
    {
        // Only the exact lowercase strings copy, cut and paste do anything; any other action, null
        // included, matches no case and is ignored.
        switch (action)
        {
            case "copy":
                browser.Copy();
                break;

            case "cut":
                browser.Cut();
                break;

            case "paste":
                browser.Paste();
                break;
        }
    }
}
