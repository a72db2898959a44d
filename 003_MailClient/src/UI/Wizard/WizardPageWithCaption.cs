namespace MailClient.UI.Wizard;

public class WizardPageWithCaption
{
}
