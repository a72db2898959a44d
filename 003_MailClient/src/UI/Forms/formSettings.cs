namespace MailClient.UI.Forms;

public class formSettings : System.Windows.Forms.Form
{
	/// <summary>
	/// The name of the page shown first (empty: the first page).
	/// </summary>
	public string SelectedPage { get; set; } = string.Empty;
}
