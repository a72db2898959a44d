using System.Drawing;
using System.Drawing.Drawing2D;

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
}
