namespace MailClient;

public class MailImageCacheAvatarInvalidator
{
}
