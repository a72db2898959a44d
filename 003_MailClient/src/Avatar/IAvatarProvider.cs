namespace MailClient.Avatar;

public interface IAvatarProvider
{
}
