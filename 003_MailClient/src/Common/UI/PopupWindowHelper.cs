namespace MailClient.Common.UI;

public class PopupWindowHelper
{
}
