namespace MailClient.Protocols.Gdata;

public class GdataSettingsAccountConfiguration
{
}
