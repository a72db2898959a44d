namespace MailClient.UI;

public class StructuredSubject
{
}
