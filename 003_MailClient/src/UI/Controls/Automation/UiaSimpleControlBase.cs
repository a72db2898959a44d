namespace MailClient.UI.Controls.Automation;

public class UiaSimpleControlBase<T>
{
}
