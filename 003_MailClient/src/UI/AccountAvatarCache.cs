namespace MailClient.UI;

public static class AccountAvatarCache
{
}
