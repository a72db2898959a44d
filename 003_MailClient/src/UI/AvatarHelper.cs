namespace MailClient.UI;

public static class AvatarHelper
{
}
