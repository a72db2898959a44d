namespace MailClient.Protocols.ZaltaVex.Settings;

public class ZaltaVexSettingsAccount
{
}
