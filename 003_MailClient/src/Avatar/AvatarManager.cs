namespace MailClient.Avatar;

public class AvatarManager
{
}
