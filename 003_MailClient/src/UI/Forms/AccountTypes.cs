namespace MailClient.UI.Forms;

public enum AccountTypes
{
	Forum,
	Local,
	Mail,
	Rss,
}
