using System.Drawing;

namespace MailClient.UI.Notifications;

/// <summary>
/// What a notification handler wants the tray icon to show for its pending notifications: whether
/// to show (and flash) its icon, the tooltip text, and what to do when the icon is clicked.
/// </summary>
public class TrayIconShowInfo
{
	public TrayIconShowInfo(bool showIcon, bool iconFlashing, Icon icon, string text)
	{
		ShowIcon = showIcon;
		IconFlashing = iconFlashing;
		Icon = icon;
		// An empty text means the application's name.
		Text = string.IsNullOrEmpty(text) ? null : text;
	}

	public bool ShowIcon { get; }

	/// <summary>The icon blinks between itself and a blank icon.</summary>
	public bool IconFlashing { get; }

	public Icon Icon { get; }

	/// <summary>The tooltip, or null for the application's name.</summary>
	public string Text { get; }

	/// <summary>Raised when the user clicks the tray icon while it shows this information.</summary>
	public event EventHandler IconClick;

	/// <summary>Called by the tray icon when it is clicked.</summary>
	public void OnIconClick(EventArgs e)
	{
		IconClick?.Invoke(this, e ?? EventArgs.Empty);
	}
}
