namespace MailClient.Common.UI.Controls;

public static class OnlineStatusManager
{
}
