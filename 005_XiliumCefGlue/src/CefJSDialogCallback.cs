/*
 * Declares an empty class with no members and no state.
 */
namespace Xilium.CefGlue;

public class CefJSDialogCallback
{
}
