namespace MailClient.UI.Forms;

public enum SplashScreenHints
{
	ResourceManager,
}
