namespace MailClient.Protocols.AirSync;

public class AirSyncAccountConfiguration
{
}
