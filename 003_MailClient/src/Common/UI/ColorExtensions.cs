namespace MailClient.Common.UI;

public static class ColorExtensions
{
}
