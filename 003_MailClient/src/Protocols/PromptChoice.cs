namespace MailClient.Protocols;

public class PromptChoice<T>
{
}
