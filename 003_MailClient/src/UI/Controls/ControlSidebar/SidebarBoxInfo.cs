using System.ComponentModel;

namespace MailClient.UI.Controls.ControlSidebar;

/// <summary>
/// Describes one box of a sidebar: its header text (localized by the culture changer), the type
/// of the box control, whether it can be expanded and whether it is read-only.
/// </summary>
public class SidebarBoxInfo : Component
{
	public SidebarBoxInfo()
	{
	}

	public SidebarBoxInfo(string text, Type sidebarBoxType, bool expandable = true)
	{
		Text = text;
		SidebarBoxType = sidebarBoxType;
		Expandable = expandable;
	}

	/// <summary>
	/// The header text of the box.
	/// </summary>
	[Localizable(true)]
	public string Text { get; set; } = string.Empty;

	/// <summary>
	/// The type of the box control created for this info.
	/// </summary>
	public Type? SidebarBoxType { get; set; }

	/// <summary>
	/// Expandable boxes are expanded (the sidebar leaves its minimized state); the others are only
	/// activated.
	/// </summary>
	[DefaultValue(true)]
	public bool Expandable { get; set; } = true;

	/// <summary>
	/// The box allows no changes.
	/// </summary>
	[DefaultValue(false)]
	public bool ReadOnly { get; set; }

	public override string ToString() => Text;
}
