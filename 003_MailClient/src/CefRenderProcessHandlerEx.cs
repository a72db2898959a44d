/*
 * Subclasses CefGlue's render process handler without overriding anything, so base behaviour
 * applies.
 */
namespace MailClient;

public class CefRenderProcessHandlerEx : Xilium.CefGlue.CefRenderProcessHandler
{
}
