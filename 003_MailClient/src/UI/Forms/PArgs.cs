using MailClient.UI.Wizard;

namespace MailClient.UI.Forms;

/// <summary>
/// Arguments of the import wizard's page events: cancel leaving the page, or the page to go to.
/// </summary>
public class PArgs : PageEventArgs
{
	public PArgs(WizardPage? page)
		: base(page)
	{
	}
}
