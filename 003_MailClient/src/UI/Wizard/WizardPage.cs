namespace MailClient.UI.Wizard;

public class WizardPage
{
}
