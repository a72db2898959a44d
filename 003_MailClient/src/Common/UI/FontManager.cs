namespace MailClient.Common.UI;

public class FontManager
{
}
