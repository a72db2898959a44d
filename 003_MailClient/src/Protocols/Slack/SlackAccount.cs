namespace MailClient.Protocols.Slack;

public class SlackAccount
{
}
