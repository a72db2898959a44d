namespace MailClient.UI;

public enum Encryption
{
	Export,
}
