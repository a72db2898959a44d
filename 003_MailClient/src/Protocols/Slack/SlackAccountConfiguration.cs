namespace MailClient.Protocols.Slack;

public class SlackAccountConfiguration
{
}
