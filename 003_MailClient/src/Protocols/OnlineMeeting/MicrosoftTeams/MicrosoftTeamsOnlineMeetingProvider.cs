namespace MailClient.Protocols.OnlineMeeting.MicrosoftTeams;

public class MicrosoftTeamsOnlineMeetingProvider
{
}
