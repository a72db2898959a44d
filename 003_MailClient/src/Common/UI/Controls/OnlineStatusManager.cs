using System.Drawing;
using MailClient.UI.CustomControls.ChatInterface;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// How presences of chat contacts are shown.
/// </summary>
public static class OnlineStatusManager
{
	/// <summary>
	/// The colour of the presence dot: green online, yellow away, orange not available, red
	/// busy, grey offline or unknown.
	/// </summary>
	public static Color GetOnlineStatusColor(OnlineStatus status) => status switch
	{
		OnlineStatus.Online or OnlineStatus.ONLINE_STATUS_ONLINE or OnlineStatus.FreeForChat or OnlineStatus.ONLINE_STATUS_FFC => Color.FromArgb(0x4C, 0xAF, 0x50),
		OnlineStatus.Away or OnlineStatus.AwayAFK or OnlineStatus.ONLINE_STATUS_AWAY or OnlineStatus.Snooze => Color.FromArgb(0xFF, 0xC1, 0x07),
		OnlineStatus.NotAvailable or OnlineStatus.NotAvailableXA or OnlineStatus.ONLINE_STATUS_NA or OnlineStatus.Callout or OnlineStatus.ONLINE_STATUS_CALL_OUT => Color.FromArgb(0xFF, 0x98, 0x00),
		OnlineStatus.DoNotDisturb or OnlineStatus.DoNotDisturbDND or OnlineStatus.ONLINE_STATUS_DND => Color.FromArgb(0xF4, 0x43, 0x36),
		_ => Color.FromArgb(0x9E, 0x9E, 0x9E),
	};
}
