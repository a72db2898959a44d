namespace MailClient.Common.UI.Controls.ControlToolStrip;

/// <summary>
/// What a tool strip button shows.
/// </summary>
public enum ButtonDisplayStyle
{
	// Image and text (text placed as the button's ImageAlignment says).
	Button,
	IconAndText,
	TextImage,
	ImageAndText,
	TextAndIcon,
	TextInSeparateLine,
	Detailed,
	// Image and text, the text always beside the image.
	TextBeside,
	Switched,
	Menu,
	// Only the image.
	Image,
	ImageOnly,
	OnlyImage,
	Picture,
	// Only the text.
	Text,
}
