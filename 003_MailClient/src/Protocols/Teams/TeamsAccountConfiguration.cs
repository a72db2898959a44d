namespace MailClient.Protocols.Teams;

public class TeamsAccountConfiguration
{
}
