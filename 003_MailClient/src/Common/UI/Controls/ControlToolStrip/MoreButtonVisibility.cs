namespace MailClient.Common.UI.Controls.ControlToolStrip;

/// <summary>
/// When and where a tool strip shows its More button (the drop-down with the items that do not
/// fit).
/// </summary>
public enum MoreButtonVisibility
{
	/// <summary>Only when some items do not fit.</summary>
	OnlyWhenWindowIsSmaller,
	/// <summary>Only when some items do not fit.</summary>
	CurrentStateDependent,
	/// <summary>Only when some items do not fit.</summary>
	ShowHideByCommand,
	/// <summary>Always, on the right.</summary>
	Always,
	/// <summary>Always, on the right.</summary>
	Show,
	/// <summary>Always, on the right.</summary>
	Right,
	/// <summary>Always, on the left.</summary>
	Left,
	/// <summary>Never; items that do not fit are not shown.</summary>
	Never,
	/// <summary>Never; items that do not fit are not shown.</summary>
	Hide,
}
