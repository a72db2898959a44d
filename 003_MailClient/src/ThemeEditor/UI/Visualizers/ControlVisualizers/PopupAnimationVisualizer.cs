/*
 * Builds on the message-list preview to show animated pop-ups. After the base preview is built,
 * the selection is cleared and the animated pop-ups are set not to reverse or hide. Then an
 * archive move is started on the conversation list.
 */
using MailClient.Common.UI.Themes;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Controls;
using System.Collections.Generic;
using System.Linq;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class PopupAnimationVisualizer : MessageListVisualizer {
	public override void Visualize(ControlPreviewPanel parent) {
		base.Visualize(parent);

		control.controlConversations.SelectedItems = new List<(ConversationItem, MailItem)>();

		// OfType only picks direct children of type ControlAnimatedPopUp; other and nested
		// controls are left unchanged.
		foreach (var item in control.Controls.OfType<ControlAnimatedPopUp>()) {
			item.AutoReverseAnimation = false;
			item.HideAfterAnimation = false;
		}

		control.controlConversations.MoveToArchive(false);
	}

	public override void ApplyTheme(SerializableColorTheme theme) {
		base.ApplyTheme(theme);
		ApplyThemeForControl(control, theme);
	}
}
