namespace MailClient.UI.Forms;

public enum ScaleFactor
{
	Height,
}
