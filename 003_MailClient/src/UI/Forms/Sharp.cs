namespace MailClient.UI.Forms;

public enum Sharp
{
	Xmpp,
}
