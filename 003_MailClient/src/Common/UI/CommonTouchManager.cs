namespace MailClient.Common.UI;

public class CommonTouchManager
{
}
