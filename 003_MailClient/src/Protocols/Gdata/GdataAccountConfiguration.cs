namespace MailClient.Protocols.Gdata;

public class GdataAccountConfiguration
{
}
