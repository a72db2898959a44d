namespace MailClient.Common.UI.Controls.ControlToolStrip;

public enum ButtonDisplayStyle
{
	Button,
	IconAndText,
	Image,
	ImageOnly,
	Menu,
	Text,
	TextImage,
	TextInSeparateLine,
}
