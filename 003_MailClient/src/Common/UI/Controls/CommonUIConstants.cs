namespace MailClient.Common.UI.Controls;

public enum CommonUIConstants
{
	DefaultControlMargin,
}
