using System.Windows.Forms;

namespace MailClient.Common.UI.Themes;

/// <summary>
/// The theme colours that the HTML views write into their CSS, kept as CSS strings so that they
/// can be read from any thread. It is refreshed on the UI thread after the theme changed.
/// </summary>
public class ColorCache
{
	public static ColorCache Shared { get; } = new ColorCache();

	/// <summary>
	/// Raised on the UI thread after the values were refreshed.
	/// </summary>
	public event EventHandler CacheUpdated;

	public bool NeedsUpdate { get; private set; } = true;

	public bool IsDarkTheme { get; private set; }

	/// <summary>
	/// True when the message panel is dark, so that the header icons are shown inverted.
	/// </summary>
	public bool Inverted { get; private set; }

	public string DarkLine { get; private set; }

	public string LightLine { get; private set; }

	public string MailBackground { get; private set; }

	public string MailForeground { get; private set; }

	public string MailLink { get; private set; }

	public string MailLinkVisited { get; private set; }

	public string MailHeaderBackground { get; private set; }

	public string MailHeaderForeground { get; private set; }

	public string MailHeaderLink { get; private set; }

	public string MailHeaderConversationLine { get; private set; }

	public string MailHeaderConversationCountBackground { get; private set; }

	public string MailHeaderConversationCountBackgroundHover { get; private set; }

	public string MailHeaderConversationCountForeground { get; private set; }

	public string MailHeaderConversationCountForegroundHover { get; private set; }

	public string MessageDetailAttachmentBackground { get; private set; }

	public string MessageDetailAttachmentBorder { get; private set; }

	public string MessageDetailAttachmentSelectedBackground { get; private set; }

	public string MessageDetailAttachmentSelectedBorder { get; private set; }

	public string MessageDetailAttachmentSelectedText { get; private set; }

	public string MessageDetailAttachmentText { get; private set; }

	public string MessagePanelBackground { get; private set; }

	public string PopupBackground { get; private set; }

	public string PopupForeground { get; private set; }

	private ColorCache()
	{
		Update(DefaultColorTheme.Instance, false);
		NeedsUpdate = true;
	}

	/// <summary>
	/// Marks the values stale; the next ScheduleUpdate refreshes them.
	/// </summary>
	public void Invalidate()
	{
		NeedsUpdate = true;
	}

	/// <summary>
	/// Refreshes the values from the theme on the control's UI thread.
	/// </summary>
	public void ScheduleUpdate(Control control, IColorTheme theme)
	{
		if (control == null || !control.IsHandleCreated)
		{
			Update(theme, true);
			return;
		}
		Marshalling.SafeBeginInvoke(control, () => Update(theme, true));
	}

	internal void Update(IColorTheme theme, bool raiseEvent)
	{
		IsDarkTheme = theme.IsDarkTheme;
		Inverted = theme.MessagePanelBackground.IsDarkColor();
		DarkLine = theme.DarkLine.ToHtml();
		LightLine = theme.LightLine.ToHtml();
		MailBackground = theme.MailBackground.ToHtml();
		MailForeground = theme.MailForeground.ToHtml();
		MailLink = theme.MailLink.ToHtml();
		MailLinkVisited = theme.MailLinkVisited.ToHtml();
		MailHeaderBackground = theme.MailHeaderBackground.ToHtml();
		MailHeaderForeground = theme.MailHeaderForeground.ToHtml();
		MailHeaderLink = theme.MailHeaderLink.ToHtml();
		MailHeaderConversationLine = theme.MailHeaderConversationLine.ToHtml();
		MailHeaderConversationCountBackground = theme.MailHeaderConversationCountBackground.ToHtml();
		MailHeaderConversationCountBackgroundHover = theme.MailHeaderConversationCountBackgroundHover.ToHtml();
		MailHeaderConversationCountForeground = theme.MailHeaderConversationCountForeground.ToHtml();
		MailHeaderConversationCountForegroundHover = theme.MailHeaderConversationCountForegroundHover.ToHtml();
		MessageDetailAttachmentBackground = theme.MessageDetailAttachmentBackground.ToHtml();
		MessageDetailAttachmentBorder = theme.MessageDetailAttachmentBorder.ToHtml();
		MessageDetailAttachmentSelectedBackground = theme.MessageDetailAttachmentSelectedBackground.ToHtml();
		MessageDetailAttachmentSelectedBorder = theme.MessageDetailAttachmentSelectedBorder.ToHtml();
		MessageDetailAttachmentSelectedText = theme.MessageDetailAttachmentSelectedText.ToHtml();
		MessageDetailAttachmentText = theme.MessageDetailAttachmentText.ToHtml();
		MessagePanelBackground = theme.MessagePanelBackground.ToHtml();
		PopupBackground = theme.PopupBackground.ToHtml();
		PopupForeground = theme.PopupText.ToHtml();
		NeedsUpdate = false;
		if (raiseEvent)
		{
			CacheUpdated?.Invoke(this, EventArgs.Empty);
		}
	}
}
