namespace MailClient.UI.Controls;

public class UiaRootControlBase<T>
{
}
