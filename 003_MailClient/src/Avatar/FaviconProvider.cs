namespace MailClient.Avatar;

public class FaviconProvider
{
}
