namespace MailClient.Interop.MailClientApplication;

public class UIElement
{
}
