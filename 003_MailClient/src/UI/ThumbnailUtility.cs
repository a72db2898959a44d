namespace MailClient.UI;

public static class ThumbnailUtility
{
}
