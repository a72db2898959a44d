namespace MailClient.UI.Wizard;

/// <summary>
/// A wizard page is being left: the handler can cancel, or choose the page to go to.
/// </summary>
public class PageEventArgs : System.ComponentModel.CancelEventArgs
{
	public PageEventArgs(WizardPage? page)
	{
		Page = page;
	}

	/// <summary>The page to go to (preset to the next or previous one).</summary>
	public WizardPage? Page { get; set; }
}
