namespace MailClient.Interop.MailClientApplication;

public class UISection
{
}
