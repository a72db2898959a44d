namespace MailClient.UI.Forms;

public enum MoreButtonVisibility
{
	CurrentStateDependent,
}
