namespace MailClient.UI.Wizard;

public class Wizard
{
}
