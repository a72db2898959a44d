namespace MailClient.Common.UI.Controls.ControlToolStrip;

/// <summary>
/// When a button inverts its image so that it stays visible on a dark background: in the
/// states whose color is named, if that color is dark.
/// </summary>
[Flags]
public enum ImageInvertBehavior
{
	Nothing = 0,
	BackColor = 1,
	HoverBackColor = 2,
	HoverForeColor = 4,
	PressedForeColor = 8,
	/// <summary>Follows the system's dark mode (apps do not use the light theme).</summary>
	APPS_USE_LIGHT = 16,
	/// <summary>The image is turned to grey before it is inverted.</summary>
	GrayScaleAndInvert = 32,
	/// <summary>The image is desaturated before it is inverted.</summary>
	DesaturateAndInvert = 64,
	/// <summary>Normal image in the normal state, inverted image when pressed or disabled.</summary>
	NormalImage_PressedImage_DisabledImage = 128,
}
