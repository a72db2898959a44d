/*
 * Declares a file-dialog callback that by default returns false, leaving the dialog unhandled.
 */
namespace Xilium.CefGlue
{
    public abstract class CefDialogHandler
    {
        protected virtual bool OnFileDialog(CefBrowser browser, CefFileDialogMode mode, string title, string defaultFilePath, string[] acceptFilters, int selectedAcceptFilter, CefFileDialogCallback callback) => false;
    }
}
