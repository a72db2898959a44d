namespace MailClient.UI.Controls.RightSpine;

public enum EditModeEnterSource
{
	MouseClickOnCell,
}
