using System.Drawing;
using System.Drawing.Drawing2D;
using MailClient.IM;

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

	private static readonly Dictionary<Color, MailClient.Common.UI.ImageList.ImageList> statusImageLists = new Dictionary<Color, MailClient.Common.UI.ImageList.ImageList>();

	/// <summary>
	/// The presence dot of the status (in its colour, <see cref="GetOnlineStatusColor"/>) for menu
	/// items and buttons, in the sizes the lists are drawn in; one list per colour is kept.
	/// </summary>
	public static MailClient.Common.UI.ImageList.ImageList GetOnlineStatusImageList(OnlineStatus status)
	{
		Color color = GetOnlineStatusColor(status);
		lock (statusImageLists)
		{
			if (!statusImageLists.TryGetValue(color, out var list))
			{
				list = new MailClient.Common.UI.ImageList.ImageList();
				foreach (int size in new[] { 16, 24, 32, 48, 64 })
					list.AddImageCustomSize(DrawDot(color, size), new Size(size, size));
				statusImageLists[color] = list;
			}
			return list;
		}
	}

	private static Image DrawDot(Color color, int size)
	{
		var bitmap = new Bitmap(size, size);
		using var graphics = Graphics.FromImage(bitmap);
		graphics.SmoothingMode = SmoothingMode.AntiAlias;
		// The dot fills the middle half of the square, like a status badge.
		float diameter = size / 2f;
		float offset = (size - diameter) / 2f;
		using var brush = new SolidBrush(color);
		graphics.FillEllipse(brush, offset, offset, diameter, diameter);
		return bitmap;
	}
}
