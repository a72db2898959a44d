namespace MailClient.Protocols.CloudStorage.ZaltaVex;

public class ZaltaVexAccountConfiguration
{
}
