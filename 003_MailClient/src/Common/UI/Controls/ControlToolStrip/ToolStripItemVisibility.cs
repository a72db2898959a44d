namespace MailClient.Common.UI.Controls.ControlToolStrip;

public enum ToolStripItemVisibility
{
	AllOff,
	AllSizes,
	Always,
	Available,
	Both,
	Collapsed,
	Compact,
	Default,
	Display,
	Forced,
	Hidden,
	Hide,
	ImageAndText,
	Invisible,
	Manual,
	Never,
	OnlyWhenPopup,
	ShowWhenNoOtherControlsAreVisible,
	Shown,
	Undefined,
	Visible,
}
