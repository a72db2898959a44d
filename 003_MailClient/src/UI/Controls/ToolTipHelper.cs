namespace MailClient.UI.Controls;

public class ToolTipHelper
{
}
