namespace MailClient.Avatar;

public class GravatarProvider
{
}
