namespace MailClient.Common.UI;

public class CommonUIUtils
{
}
