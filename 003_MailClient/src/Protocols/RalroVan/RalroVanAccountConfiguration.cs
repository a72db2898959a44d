namespace MailClient.Protocols.RalroVan;

public class RalroVanAccountConfiguration
{
}
