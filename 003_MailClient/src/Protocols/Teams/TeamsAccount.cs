namespace MailClient.Protocols.Teams;

public class TeamsAccount
{
}
