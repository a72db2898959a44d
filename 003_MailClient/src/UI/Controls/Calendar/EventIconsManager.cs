using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Schedule;
using MailClient.Schedule.Event;
using MailClient.Schedule.Recurrence;

namespace MailClient.UI.Controls.Calendar;

/// <summary>
/// Draws the small icons of events in the calendar views (recurrence, reminder, attachments,
/// private, online meeting; time and place in the detailed lines), in the colour of the text.
/// </summary>
public static class EventIconsManager
{
	/// <summary>
	/// The icons of events.
	/// </summary>
	public enum IconType
	{
		Clock,
		Location,
		/// <summary>The event recurs (the master or an unchanged occurrence).</summary>
		Recurrence,
		/// <summary>A single occurrence of a recurring event.</summary>
		Recurrent,
		Reminder,
		Attachment,
		Private,
		OnlineMeeting,
	}

	private const int IconSize = 12;
	private const int IconSpacing = 2;

	/// <summary>
	/// The icons shown in the title line of the event.
	/// </summary>
	public static List<IconType> GetIcons(IEvent ev)
	{
		var icons = new List<IconType>();
		if (ev.Type == RecurringItemType.Master)
			icons.Add(IconType.Recurrence);
		else if (ev.Type == RecurringItemType.Occurrence || ev.Type == RecurringItemType.Exception)
			icons.Add(IconType.Recurrent);
		if (ev.HasReminder)
			icons.Add(IconType.Reminder);
		if (ev.Attachments != null && ev.Attachments.Count > 0)
			icons.Add(IconType.Attachment);
		if (ev.Class?.Class == MailClient.Schedule.StandardScheduleClass.Private)
			icons.Add(IconType.Private);
		if (ev.OnlineMeetingUri != null)
			icons.Add(IconType.OnlineMeeting);
		return icons;
	}

	/// <summary>
	/// Draws the title line icons of the event at the right of the bounds (centred vertically,
	/// or at the top when alignTop is false... at the given offset); returns the width used.
	/// </summary>
	public static int Draw(IEvent ev, Graphics graphics, RectangleF bounds, int offset, Color foreColor, Color backColor, SizeF scaleFactor, bool centerVertically = false)
	{
		List<IconType> icons = GetIcons(ev);
		if (icons.Count == 0)
			return 0;
		int size = ScaleUtils.Scale(scaleFactor, IconSize);
		int spacing = ScaleUtils.Scale(scaleFactor, IconSpacing);
		int width = icons.Count * (size + spacing);
		if (width > bounds.Width)
			return 0;
		float x = bounds.Right - width - offset;
		float y = centerVertically ? bounds.Top + (bounds.Height - size) / 2f : bounds.Top + Math.Max(0, (Math.Min(bounds.Height, size + 2 * spacing) - size) / 2f);
		foreach (IconType icon in icons)
		{
			DrawIcon(graphics, icon, new Rectangle((int)x + spacing, (int)y, size, size), foreColor, scaleFactor);
			x += size + spacing;
		}
		return width + offset;
	}

	/// <summary>
	/// Draws a row of icons inside the bounds less the padding (from the left, at the top or at
	/// the bottom); returns the width used. With rightToLeft the row starts at the right.
	/// </summary>
	public static int DrawIcons(IList<IconType> icons, IList<string>? texts, Graphics graphics, RectangleF bounds, Padding padding, Color foreColor, Color backColor, SizeF scaleFactor, bool rightToLeft, System.Windows.Forms.VisualStyles.VerticalAlignment verticalAlignment)
	{
		if (icons == null || icons.Count == 0)
			return 0;
		int size = ScaleUtils.Scale(scaleFactor, IconSize);
		int spacing = ScaleUtils.Scale(scaleFactor, IconSpacing);
		var area = new RectangleF(bounds.Left + padding.Left, bounds.Top + padding.Top, bounds.Width - padding.Horizontal, bounds.Height - padding.Vertical);
		if (area.Width < size || area.Height < size)
			return 0;
		float y = verticalAlignment switch
		{
			System.Windows.Forms.VisualStyles.VerticalAlignment.Top => area.Top,
			System.Windows.Forms.VisualStyles.VerticalAlignment.Bottom => area.Bottom - size,
			_ => area.Top + (area.Height - size) / 2f,
		};
		float used = 0;
		for (int i = 0; i < icons.Count; i++)
		{
			string? text = texts != null && i < texts.Count ? texts[i] : null;
			int textWidth = string.IsNullOrEmpty(text) ? 0 : TextRenderer.MeasureText(graphics, text, SystemFonts.DefaultFont, Size.Empty, TextFormatFlags.NoPadding).Width + spacing;
			float itemWidth = size + textWidth + spacing;
			if (used + itemWidth > area.Width)
				break;
			float x = rightToLeft ? area.Right - used - itemWidth : area.Left + used;
			DrawIcon(graphics, icons[i], new Rectangle((int)x, (int)y, size, size), foreColor, scaleFactor);
			if (textWidth > 0)
				TextRenderer.DrawText(graphics, text, SystemFonts.DefaultFont, new Rectangle((int)x + size + spacing, (int)y, textWidth, size), foreColor, TextFormatFlags.NoPadding | TextFormatFlags.VerticalCenter);
			used += itemWidth;
		}
		return (int)used;
	}

	/// <summary>
	/// Draws one icon in the colour; returns the image drawn (null when it has none).
	/// </summary>
	public static Image? DrawIcon(Graphics graphics, IconType icon, Rectangle bounds, Color color, SizeF scaleFactor)
	{
		MailClient.Common.UI.ImageList.ImageList? list = GetImageList(icon);
		if (list == null)
			return null;
		Image image = list.GetSuitableImageForSizeRecolored(graphics, bounds.Size, Color.Black, color);
		graphics.DrawImage(image, bounds);
		return image;
	}

	private static MailClient.Common.UI.ImageList.ImageList? GetImageList(IconType icon)
	{
		return icon switch
		{
			IconType.Clock => MultiResImageResources.ClockSmall,
			IconType.Location => MultiResImageResources.LocationSmall,
			IconType.Recurrence => MultiResImageResources.RepeatSmall,
			IconType.Recurrent => MultiResImageResources.RepeatOverriddenSmall,
			IconType.Reminder => MultiResImageResources.ReminderSmall,
			IconType.Attachment => MultiResImageResources.AttachmentSmall,
			IconType.Private => MultiResImageResources.PrivatePublicKey,
			IconType.OnlineMeeting => MultiResImageResources.OnlineMeetingSmall,
			_ => null,
		};
	}
}
