namespace MailClient.UI.Forms;

public enum FontStyleEx
{
	Bold,
}
