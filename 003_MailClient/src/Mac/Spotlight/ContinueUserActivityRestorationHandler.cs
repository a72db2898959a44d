namespace MailClient.Mac.Spotlight;

public class ContinueUserActivityRestorationHandler
{
}
