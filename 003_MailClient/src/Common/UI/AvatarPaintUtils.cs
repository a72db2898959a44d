using System.Drawing;
using System.Drawing.Drawing2D;
using MailClient.IM;

namespace MailClient.Common.UI;

public static class AvatarPaintUtils
{
	/// <summary>
	/// Draws the avatar picture as a circle filling the rectangle.
	/// </summary>
	public static void DrawAvatar(Graphics graphics, Image avatar, Rectangle bounds)
	{
		if (avatar == null || bounds.Width <= 0 || bounds.Height <= 0)
		{
			return;
		}
		GraphicsState state = graphics.Save();
		try
		{
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
			using (var path = new GraphicsPath())
			{
				path.AddEllipse(bounds);
				graphics.SetClip(path, CombineMode.Intersect);
				graphics.DrawImage(avatar, bounds);
			}
		}
		finally
		{
			graphics.Restore(state);
		}
	}

	/// <summary>
	/// Draws the avatar (as a circle, or as it is) with a dot of the online status at its lower right
	/// corner, ringed in the background colour. An unknown (or unset) status draws no dot.
	/// </summary>
	/// <param name="circle">Whether the avatar is drawn as a circle.</param>
	/// <param name="statusSize">The diameter of the status dot, unscaled.</param>
	/// <param name="ringWidth">The width of the ring around the dot, unscaled.</param>
	public static void DrawOnlineStatusWithAvatar(Graphics graphics, Image avatar, OnlineStatus status, Rectangle bounds,
		Color backColor, SizeF scaleFactor, bool circle, int statusSize, int ringWidth)
	{
		if (circle)
		{
			DrawAvatar(graphics, avatar, bounds);
		}
		else if (avatar != null)
		{
			graphics.DrawImage(avatar, bounds);
		}

		Color? statusColor = GetOnlineStatusColor(status);
		if (statusColor == null)
		{
			return;
		}

		int size = (int)Math.Round(statusSize * scaleFactor.Width);
		int ring = (int)Math.Round(ringWidth * scaleFactor.Width);
		var dot = new Rectangle(bounds.Right - size, bounds.Bottom - size, size, size);
		GraphicsState state = graphics.Save();
		try
		{
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			using (var ringBrush = new SolidBrush(backColor))
			{
				graphics.FillEllipse(ringBrush, Rectangle.Inflate(dot, ring / 2, ring / 2));
			}
			using (var dotBrush = new SolidBrush(statusColor.Value))
			{
				graphics.FillEllipse(dotBrush, Rectangle.Inflate(dot, -(ring - ring / 2), -(ring - ring / 2)));
			}
		}
		finally
		{
			graphics.Restore(state);
		}
	}

	private static Color? GetOnlineStatusColor(OnlineStatus status) => status switch
	{
		OnlineStatus.Online or OnlineStatus.ONLINE_STATUS_ONLINE or OnlineStatus.FreeForChat or OnlineStatus.ONLINE_STATUS_FFC => Color.FromArgb(0x34, 0xC7, 0x59),
		OnlineStatus.Away or OnlineStatus.AwayAFK or OnlineStatus.ONLINE_STATUS_AWAY or OnlineStatus.Snooze => Color.FromArgb(0xFF, 0xCC, 0x00),
		OnlineStatus.Callout or OnlineStatus.ONLINE_STATUS_CALL_OUT => Color.FromArgb(0xFF, 0x95, 0x00),
		OnlineStatus.NotAvailable or OnlineStatus.NotAvailableXA or OnlineStatus.ONLINE_STATUS_NA => Color.FromArgb(0xFF, 0x95, 0x00),
		OnlineStatus.DoNotDisturb or OnlineStatus.DoNotDisturbDND or OnlineStatus.ONLINE_STATUS_DND => Color.FromArgb(0xFF, 0x3B, 0x30),
		OnlineStatus.Invisible or OnlineStatus.OfflineInvisible or OnlineStatus.Offline or OnlineStatus.ONLINE_STATUS_OFFLINE => Color.FromArgb(0x8E, 0x8E, 0x93),
		OnlineStatus.NotAuthorized or OnlineStatus.ONLINE_STATUS_NOTAUTHORIZED => Color.FromArgb(0xC7, 0xC7, 0xCC),
		_ => null,
	};
}
