namespace MailClient.Accounts;

public class DesktopAccountUtils
{
}
