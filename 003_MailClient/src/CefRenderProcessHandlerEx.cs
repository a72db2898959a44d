namespace MailClient;

public class CefRenderProcessHandlerEx
{
}
