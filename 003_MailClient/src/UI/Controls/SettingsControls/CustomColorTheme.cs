using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Themes;

namespace MailClient.UI.Controls.SettingsControls;

/// <summary>
/// A theme made from one colour: the default theme with that colour on its accents (highlight,
/// links, selection, focus, headers, markers).
/// </summary>
public class CustomColorTheme : SerializableColorTheme
{
	public CustomColorTheme(Color color)
	{
		Color light = ControlPaint.Light(color, 1.6f);
		HighlightColor = color;
		Link = color;
		MailLink = color;
		MailHeaderLink = color;
		FocusedInputControlBorder = color;
		SearchBoxActiveBorderColor = color;
		MessagesUnreadForeground = color;
		MessagesUnreadMarkerColor = color;
		MainFormHeaderActive = color;
		WizardHeaderBackground = color;
		AccountWizardBoxHeaderIconColor = color;
		NotificationWindowHeaderIconColor = color;
		DateSelectorSelectionBorder = color;
		DateSelectorSelectionBackgroundStart = light;
		DateSelectorSelectionBackgroundEnd = light;
		AttachmentSelectedBorder = color;
		AttachmentSelectedBackground = light;
		MessageDetailAttachmentSelectedBorder = color;
		MessageDetailAttachmentSelectedBackground = light;
		ChatSelectedMessageBackColor = light;
		ChatMentionMeBackColor = color;
	}
}
