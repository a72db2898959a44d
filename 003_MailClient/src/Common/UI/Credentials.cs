namespace MailClient.Common.UI;

public class Credentials
{
}
