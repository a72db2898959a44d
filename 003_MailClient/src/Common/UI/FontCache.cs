namespace MailClient.Common.UI;

public class FontCache
{
}
