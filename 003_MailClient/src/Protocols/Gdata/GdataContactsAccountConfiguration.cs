namespace MailClient.Protocols.Gdata;

public class GdataContactsAccountConfiguration
{
}
