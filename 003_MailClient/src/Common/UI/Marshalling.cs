namespace MailClient.Common.UI;

public class Marshalling
{
}
