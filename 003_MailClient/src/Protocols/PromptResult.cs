namespace MailClient.Protocols;

public class PromptResult<T>
{
}
