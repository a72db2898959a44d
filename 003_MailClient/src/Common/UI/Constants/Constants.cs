namespace MailClient.Common.UI.Constants;

public enum Constants
{
	ChatAppUrl,
}
