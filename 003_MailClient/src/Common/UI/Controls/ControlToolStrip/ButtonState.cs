namespace MailClient.Common.UI.Controls.ControlToolStrip;

/// <summary>
/// The interaction state of a button; several states can hold at once.
/// </summary>
[Flags]
public enum ButtonState
{
	None = 0,
	Hovered = 1,
	Pressed = 2,
	Checked = 4,
}
