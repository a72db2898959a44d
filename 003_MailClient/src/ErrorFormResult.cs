namespace MailClient;

public class ErrorFormResult
{
}
