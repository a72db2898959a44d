namespace MailClient.HtmlOperations;

public static class JsUtils
{
}
