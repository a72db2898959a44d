namespace MailClient.Common.UI;

public class Sensitive
{
}
