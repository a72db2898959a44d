namespace MailClient.Common.UI;

public enum FontStyleEx
{
	Bold,
}
