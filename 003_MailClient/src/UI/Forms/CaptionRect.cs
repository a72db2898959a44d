namespace MailClient.UI.Forms;

public enum CaptionRect
{
	Left,
	Right,
	Width,
}
