namespace MailClient.Common.UI;

public class Secret<T>
{
}
