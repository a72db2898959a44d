namespace MailClient.Common.UI.Controls.ControlToolStrip;

/// <summary>
/// Whether a tool strip item takes part in the strip at all.
/// </summary>
public enum ToolStripItemVisibility
{
	// Shown.
	Visible,
	Default,
	Always,
	AllSizes,
	Available,
	Both,
	Compact,
	Display,
	Forced,
	ImageAndText,
	Manual,
	OnlyWhenPopup,
	ShowWhenNoOtherControlsAreVisible,
	Shown,
	Show,
	Read,
	ByFocus,
	Undefined,
	Normal,
	// Not shown.
	Never,
	Collapsed,
	Hidden,
	Hide,
	Invisible,
	DoNotShow,
	AllOff,
}
