namespace MailClient.Utils;

public interface ILocalizableControlsContainer
{
}
