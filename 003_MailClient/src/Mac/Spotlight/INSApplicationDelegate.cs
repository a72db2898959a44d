namespace MailClient.Mac.Spotlight;

public interface INSApplicationDelegate
{
}
