namespace MailClient.UI.Controls;

public interface IMacNativeControl
{
}
