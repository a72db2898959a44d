namespace MailClient.UI.Controls.Automation;

public class UiaRect
{
}
