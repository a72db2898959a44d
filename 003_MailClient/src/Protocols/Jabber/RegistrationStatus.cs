namespace MailClient.Protocols.Jabber;

public class RegistrationStatus
{
}
