namespace MailClient.UI;

public class TrayInfo
{
}
