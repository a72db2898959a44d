namespace MailClient.UI;

public class TextHelpers
{
}
