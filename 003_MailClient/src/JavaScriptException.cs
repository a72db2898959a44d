namespace MailClient;

public class JavaScriptException : Exception
{
}
