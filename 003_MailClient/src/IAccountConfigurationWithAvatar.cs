namespace MailClient;

public interface IAccountConfigurationWithAvatar
{
}
