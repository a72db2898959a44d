namespace MailClient.Licensing;

public interface IForcedOfflineController
{
}
