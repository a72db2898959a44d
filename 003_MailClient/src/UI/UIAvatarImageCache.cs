namespace MailClient.UI;

public class UIAvatarImageCache
{
}
