using System.Drawing;

namespace MailClient.UI.Notifications;

/// <summary>
/// What a notification handler wants the taskbar button to show as its overlay icon for its
/// pending notifications, with the text that accessibility tools read for it.
/// </summary>
public class TaskbarIconShowInfo
{
	public TaskbarIconShowInfo(bool showIcon, Icon icon, string accessibilityText)
	{
		ShowIcon = showIcon;
		Icon = icon;
		AccessibilityText = accessibilityText ?? string.Empty;
	}

	public bool ShowIcon { get; }

	public Icon Icon { get; }

	public string AccessibilityText { get; }
}
