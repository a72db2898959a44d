namespace MailClient.Protocols.RalroVan;

public class RalroVanAccount
{
}
