namespace MailClient.Common.UI.Controls.ControlToolStrip;

public enum ImageInvertBehavior
{
	APPS_USE_LIGHT,
	BackColor,
	DesaturateAndInvert,
	GrayScaleAndInvert,
	HoverBackColor,
	HoverForeColor,
	Nothing,
	PressedForeColor,
}
