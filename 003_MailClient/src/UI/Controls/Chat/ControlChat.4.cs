using System.Drawing;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Web;
using MacBridge;
using MailClient.Accounts;
using MailClient.Accounts.IM;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Themes;
using MailClient.Contact;
using MailClient.HtmlConversion;
using MailClient.HtmlOperations;
using MailClient.IM;
using MailClient.Mail;
using MailClient.QuickActions;
using MailClient.Resources.UI;
using MailClient.Storage;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.IM;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Views;
using MailClient.UI.Forms;
using MailClient.UI.Notifications;
using MailClient.Utils;
using MailClient.Utils.Text;
using Microsoft.Extensions.Logging;
using CefGlue = Xilium.CefGlue.WindowsForms;
using ChatResources = MailClient.Resources.UI.Chat;

namespace MailClient.UI.Controls.Chat;

public partial class ControlChat : UserControl, IUIDispatcher
{
	private string GetThemeStyle()
	{
		var size = ScaleUtils.Scale(this, new Size(16, 16));
		var theme = ThemeManager.Instance.GetActiveTheme(this);
        var linkColor = theme.Link.ToHtml();
        var messageBackground = IsThread && theme.IsDarkTheme ?
			theme.SidebarMaximizedBackgroundStart :
			theme.FormBackground;

        return
			$@"a, a:link, a:visited {{
					color: {linkColor};
					text-decoration: none;
				}}
				a:hover {{
					color: {linkColor};
					text-decoration: underline;
				}}
				body {{ 
					background: {messageBackground.ToHtml()}; 
					color: {theme.FormForeground.ToHtml()};
					font-family: {GetSystemFont()};
				}}
				blockquote {{
					border: 1px solid orange;
					font-family: monospace;
					font-size: 90%;
					padding: 8px;
				}}
				code {{
					border: 1px dashed orange;
					padding: 1px 2px;
				}}
				.block {{
					border-left: 5px solid gray;
					padding-left: 4px;
					margin: 4px 2px;
				}}
				.reaction_count {{
					font-family: {GetSystemFont()};
				}}
				.highlight {{ background-color: #b9b90066; }}
				a.contact_link, a.contact_link:hover, a.contact_link:link, a.contact_link:visited {{
					color: {linkColor};
				}}
				.mention, a.mention, a.mention:hover, a.mention:link, a.mention:visited {{
					background-color: {theme.ChatMentionBackColor.ToHtml()};
					color: {theme.ChatMentionForeColor.ToHtml()};
					text-decoration: none;
				}}
				.mention_me, a.mention_me, a.mention_me:hover, a.mention_me:link, a.mention_me:visited {{
					background-color: {theme.ChatMentionMeBackColor.ToHtml()};
					color: {theme.ChatMentionMeForeColor.ToHtml()};
					text-decoration: none;
				}}
				.reaction {{
					background-color: {theme.ChatReactionBackColor.ToHtml()};
					color: {theme.ChatReactionForeColor.ToHtml()};
				}}
				.reaction_me {{
					background-color: {theme.ChatReactionMeBackColor.ToHtml()};
					color: {theme.ChatReactionMeForeColor.ToHtml()};
				}}
				.messageContainer {{
					background-color: {theme.ChatThreadBoxBackColor.ToHtml()};
					border: 1px solid {theme.ChatThreadBoxBorderColor.ToHtml()};
					border-radius: {theme.ChatThreadBoxCornerRadius}px;
				}}
				.container, .image_container {{
					border: 1px solid {theme.ChatMessageMenuBorderColor.ToHtml()};
					border-radius: {theme.RoundedCornersRadius}px;
				}}
				.channellink {{
					font-size: 17px;
					font-weight: 600;
				}}
				.channellink a:link, .channellink a:visited, .channellink a:hover, .channellink a:active {{
					color: {theme.FormForeground.ToHtml()};
				}}
				.threadreply {{ color: {theme.ChatThreadReplyForeColor.ToHtml()}; }}
				.unread {{
					background-color: {theme.ChatStarredMessageBackColor.ToHtml()};
				}}
				.active {{
					background-color: {theme.ChatSelectedMessageBackColor.ToHtml()};
					color: {theme.ChatSelectedMessageForeColor.ToHtml()};
				}}
				.threadpreview {{
					background-color: {messageBackground.ToHtml()};
					color: {theme.FormForeground.ToHtml()};
				}}
				.threadreplycount {{
					background-color: {messageBackground.ToHtml()};
				}}
				.edited_text {{
					color: {theme.MessagesMultilineTimeColor.ToHtml()};
				}}
				#bottom_info_content {{
					display:inline-block;
					padding: 8px 15px 8px 15px;
					cursor: pointer;
					background-color: {theme.PopupBackground.ToHtml()};
					color: {theme.PopupText.ToHtml()};
					border-radius: {theme.RoundedCornersRadius}px;
				}}
				.message_menu > a.tooltip:hover, .att_menu > a.tooltip:hover {{
					background-color: {theme.ChatMessageMenuItemHoverBackColor.ToHtml()};
					border-radius: {theme.RoundedCornersRadius}px;
				}}
				.tooltiptext {{
					background-color: {theme.ChatMessageMenuTooltipBackColor.ToHtml()};
					color: {theme.ChatMessageMenuTooltipForeColor.ToHtml()};
				}}
				textarea {{
					font-family: {GetSystemFont()};
					background-color: {messageBackground.ToHtml()};
					color: {theme.FormForeground.ToHtml()};
					border-radius: {theme.RoundedCornersRadius}px;
				}}
				.sendButton {{
					background-color: {theme.HighlightedButtonColors.ButtonBackColor.ToHtml()};
					color: {theme.HighlightedButtonColors.ButtonTextColor.ToHtml()};
					border-color: {theme.HighlightedButtonColors.ButtonBorderColor.ToHtml()};
					border-radius: {theme.ChatMessageSendButtonCornerRadius}px;
				}}
				.sendButton:hover {{
					background-color: {theme.HighlightedButtonColors.ButtonHoverBackColor.ToHtml()};
					color: {theme.HighlightedButtonColors.ButtonHoverTextColor.ToHtml()};
					border-color: {theme.HighlightedButtonColors.ButtonBorderHoverColor.ToHtml()};
					border-radius: {theme.ChatMessageSendButtonCornerRadius}px;
				}}
				.imageTitle {{
					color: {theme.LabelDisabled.ToHtml()};
				}}
				textarea {{
					border-color: {theme.UnfocusedInputControlBorder.ToHtml()};
				}}
				textarea::placeholder {{
					color: {theme.PlaceholderText.ToHtml()};
				}}
				textarea:focus {{
					border-color: {theme.FocusedInputControlBorder.ToHtml()};
				}}
				.image_title {{
					background-color: {theme.ChatMessageMenuTooltipBackColor.ToHtml()};
					color: {theme.ChatMessageMenuTooltipForeColor.ToHtml()};
					border-radius: {theme.RoundedCornersRadius}px;
				}}
				.delete_menuitem {{
					content: url(""{InternetProtocol.ImageProtocol.GetImageUrl("delete_menuitem", size, false)}"");
				}}
				.reply_menuitem {{
					content: url(""{InternetProtocol.ImageProtocol.GetImageUrl("reply_menuitem", size, false)}"");
				}}
				.remindme_menuitem {{
					content: url(""{InternetProtocol.ImageProtocol.GetImageUrl("remindme_menuitem", size, false)}"");
				}}
				.smile_menuitem {{
					content: url(""{InternetProtocol.ImageProtocol.GetImageUrl("smile_menuitem", size, false)}"");
				}}
				.save_menuitem {{
					content: url(""{InternetProtocol.ImageProtocol.GetImageUrl("save_menuitem", size, false)}"");
				}}
				.download_menuitem {{
					content: url(""{InternetProtocol.ImageProtocol.GetImageUrl("download_menuitem", size, false)}"");
				}}
				.openfile_menuitem {{
					content: url(""{InternetProtocol.ImageProtocol.GetImageUrl("openfile_menuitem", size, false)}"");
				}}
				.edit_menuitem {{
					content: url(""{InternetProtocol.ImageProtocol.GetImageUrl("edit_menuitem", size, false)}"");
				}}
				.encrypted_menuitem {{
					content: url(""{InternetProtocol.ImageProtocol.GetImageUrl("encrypted_menuitem", size, false)}"");
				}}
				.delete_menuitem_inverted {{
					content: url(""{InternetProtocol.ImageProtocol.GetImageUrl("delete_menuitem", size, true)}"");
				}}
				.reply_menuitem_inverted {{
					content: url(""{InternetProtocol.ImageProtocol.GetImageUrl("reply_menuitem", size, true)}"");
				}}
				.remindme_menuitem_inverted {{
					content: url(""{InternetProtocol.ImageProtocol.GetImageUrl("remindme_menuitem", size, true)}"");
				}}
				.smile_menuitem_inverted {{
					content: url(""{InternetProtocol.ImageProtocol.GetImageUrl("smile_menuitem", size, true)}"");
				}}
				.save_menuitem_inverted {{
					content: url(""{InternetProtocol.ImageProtocol.GetImageUrl("save_menuitem", size, true)}"");
				}}
				.download_menuitem_inverted {{
					content: url(""{InternetProtocol.ImageProtocol.GetImageUrl("download_menuitem", size, true)}"");
				}}
				.openfile_menuitem_inverted {{
					content: url(""{InternetProtocol.ImageProtocol.GetImageUrl("openfile_menuitem", size, true)}"");
				}}
				.edit_menuitem_inverted {{
					content: url(""{InternetProtocol.ImageProtocol.GetImageUrl("edit_menuitem", size, true)}"");
				}}
				.encrypted_menuitem_inverted {{
					content: url(""{InternetProtocol.ImageProtocol.GetImageUrl("encrypted_menuitem", size, true)}"");
				}}
				.private_channel_mention {{
					content: url(""{InternetProtocol.ImageProtocol.GetImageUrl("private_channel_mention", size, false)}"");
				}}
				.public_channel_mention {{
					content: url(""{InternetProtocol.ImageProtocol.GetImageUrl("public_channel_mention", size, false)}"");
				}}
				.highlite_search {{ background-color: {theme.HighlightColor.ToHtml()}; }}
				.strike > span:before, .strike > span:after {{ background: {theme.ChatDateSeparatorLine.ToHtml()}; }}
				.strike_new > span:before, .strike_new > span:after {{ background: {theme.ChatNewMessageSeparatorColor.ToHtml()}; }}
				.messagesdate {{ background-color: {(chatProperties != null && IsThread ? messageBackground : Color.Transparent).ToHtml()} }}
				.messagedate {{ border-color: {theme.ChatDateSeparatorLine.ToHtml()} }}
				.message_menu, .att_menu, .att_item, .image_card {{ border-color: {theme.ChatMessageMenuBorderColor.ToHtml()} }}
				.message_menu, .att_menu {{ background-color: {theme.ChatMessageMenuBackground.ToHtml()}; color:{theme.ChatMessageMenuForeground.ToHtml()}; }}
				.messagedate, .time .timetext {{ background-color: {theme.ChatDateSeparatorBackground.ToHtml()}; color:{theme.ChatDateSeparatorForeground.ToHtml()}; }}
				.time, .hidden_time {{ color: {theme.MessagesMultilineTimeColor.ToHtml()} }}
				.lastread {{ border-color: {theme.ChatNewMessageSeparatorColor.ToHtml()}; color: {theme.ChatNewMessageSeparatorColor.ToHtml()}; }}
				#iswriting {{ background-color: {messageBackground.ToHtml()}; color: #999999; }}
				";
    }

    private string GetComposerThemeStyle()
	{
		var theme = ThemeManager.Instance.GetActiveTheme(this);
		return
			$@".mention, a.mention, a.mention:hover, a.mention:link, a.mention:visited {{
	background-color: {theme.ChatMentionBackColor.ToHtml()};
	color: {theme.ChatMentionForeColor.ToHtml()};
	text-decoration: none;
	display: inline-block;
	border-radius: calc(2em / 2);
	padding: 1px 9px 2px 9px;
	margin: 1px 0 0;
	white-space: nowrap;
}}
.mention_me, a.mention_me, a.mention_me:hover, a.mention_me:link, a.mention_me:visited {{
	background-color: {theme.ChatMentionMeBackColor.ToHtml()};
	color: {theme.ChatMentionMeForeColor.ToHtml()};
	text-decoration: none;
	display: inline-block;
	border-radius: calc(2em / 2);
	padding: 1px 9px 2px 9px;
	margin: 1px 0 0;
	white-space: nowrap;
}}
.customemoji {{
	width: 16px;
	height: 16px;
}}
a.em-channel[href] {{ text-decoration: none; color: inherit; border-radius: 3px; padding-left: 2px; padding-right: 2px; background-color: #e2e2e2; }}
a.em-channel:not([href]) {{ text-decoration: none; color: inherit; }}
body {{ font-size: 15px; background-color: {theme.TextBoxBackground.ToHtml()}; color: {theme.TextBoxForeground.ToHtml()}; }}
body {{ height: fit-content; min-height: fit-content; }} /* to calculate content height in js properly */
body:not([dark]) a.em-channel[href] {{ text-decoration: none; color: inherit; border-radius: 3px; padding-left: 2px; padding-right: 2px; background-color: #e2e2e2; }}
body[dark] a.em-channel[href] {{ text-decoration: none; color: inherit; border-radius: 3px; padding-left: 2px; padding-right: 2px; background-color: #656565; }}
body:not([dark]) a.em-channel[href] {{ text-decoration: none; color: inherit; border-radius: 3px; padding-left: 2px; padding-right: 2px; background-color: #e2e2e2; }}
body:not([dark]) a.em-channel[href][me] {{ color: #695002; background-color: #efe7c0; }}
body[dark] a.em-channel[href] {{ text-decoration: none; color: inherit; border-radius: 3px; padding-left: 2px; padding-right: 2px; background-color: #656565; }}
body[dark] a.em-channel[href][me] {{ color: #dea700; background-color: #6d6a5a; }}
#dragDropSelection {{ display: block; }}";
    }

    private static string GetSystemFont() => "'" + FontManager.UIFont.FontFamily.Name + "'" + ", apple-system, BlinkMacSystemFont, Helvetica";

    private string GetAvatarId(string uin)
	{
		var escapedUin = EscapeInvalidCharacters(uin);
		var controlChatHashCode = GetHashCode();
		return $"avatar_{controlChatHashCode}_{escapedUin}";
    }

    private void UpdateControlStyles(CefWebBrowserEx browser, string styleTitle, string css)
    {
        if (browser.Browser != null)
        {
            browser.RemoveStyleWithTitle(styleTitle);
            browser.AppendStyle(css, styleTitle, browser.Browser.GetMainFrame());
        }
    }

    private string EscapeInvalidCharacters(string cssClassName)
	{
		var sb = StringBuilderCache.Acquire(16);
		foreach (char c in cssClassName)
		{
			sb.Append(char.IsLetterOrDigit(c) ? c : '_');
		}
		return StringBuilderCache.GetStringAndRelease(sb);
    }

    private string getMessageHtml(IIMMessage? msg, bool appendFooter = true)
	{
		var extraInfosAvatar = string.Empty;
		var avatar = string.Empty;
		var chatDate = string.Empty;
		var extraInfos = string.Empty;
		var displayName = GetUserDisplayName(msg);
		var channelId = msg?.Channel?.PrimaryIM?.Uin ?? "";

		var showDate = false;

		var channelSupportsMultiuserChat = this.chatProperties?.IMAccount.SupportsChannels() ?? false;
		var isEnterpriseMessage = this.chatProperties?.IMAccount.Capabilities.HasFlag(IMAccountCapabilities.EnterpriseServer) ?? false;
		var showThreadReplies = this.chatProperties?.ShowThreadReplies ?? false;

		if (msg?.Sender?.PrimaryIM != null)
		{
			extraInfos = msg.Sender.PrimaryIM.Uin;
		}
		if (!channelSupportsMultiuserChat && msg != null && msg.Flags.HasFlag(IMFlags.OutgoingMessage))
		{
			extraInfos = string.Empty;
		}

		var newDate = msg.Time.ToLocalTime().ToUIString();
		if (isFirstMessage || (msg != null && !msg.Flags.HasFlag(currentMessageDirection)) || channelSupportsMultiuserChat)
		{
			avatar = GetAvatarHtml(msg);
			chatDate = string.Format("<h1>{0}</h1>", displayName.HtmlEscape());
			showDate = true;
		}
		else if (currentMessageDateTimeString != newDate)
		{
			showDate = true;
		}

		if (isFirstMessage)
		{
			isFirstMessage = false;
		}

		var messageDataDate = showDate && msg != null ? msg.Time.ToString("o") : string.Empty;

		var messageHTML = msg?.Message;
		if (msg != null && msg.Flags.HasFlag(IMFlags.EndToEndEncrypted) && Account != null)
		{
			messageHTML = Account.DecryptMessage(msg);
			if (string.IsNullOrEmpty(messageHTML))
			{
				var url = $"accountsettings://host?accountid={HttpUtility.UrlEncode(Account.Configuration.ConfigurationUID)}";
				var link = $"<a href=\"{url}\">{ChatResources.ChatEndToEndEncryptionSettingsLinkTitle}</a>";
				messageHTML = string.Format(ChatResources.ChatEndToEndEncryptionMissingKeyphraseMessage, link);
			}
			else
			{
				deletePassphraseOnClose = true;
			}
		}

		var messageText = isEnterpriseMessage ?
					messageHTML :
					GetMessageContentHtml(messageHTML) + GetEmbeddedImagesHtml(messageHTML);
		var threadRepliesHtml = string.Empty;
		var attachmentsHtml = string.Empty;
		var reactionsHtml = string.Empty;
		var channelLink = string.Empty;
		var deleted = msg != null && msg.Flags.HasFlag(IMFlags.Removed);
		var edited = msg != null && msg.Flags.HasFlag(IMFlags.Edited) && !deleted;
		var editedHtml = edited ? $@"<div class=""edited_text"">({ChatResources.MessageEditedText.HtmlEscape()})</div>" : string.Empty;
		var isThreadReply = msg != null && msg.MessageType.HasFlag(MessageType.ChatThreadMessage) && this.IsThread;

		if (deleted)
		{
			var image = ThemeManager.Instance.GetActiveTheme(this).IsDarkTheme ? "delete_menuitem_inverted" : "delete_menuitem";
			messageText = $"<div style=\"align-items: center;display: flex;\"><img class=\"{image}\" style=\"width: 20px; height: 20px; margin: 4px 4px 4px 0px;\"><span>{ChatResources.MessageDeletedMessage.HtmlEscape()}</span></div>";
		}

		if (msg != null && msg.MessageType.HasFlag(MessageType.ChatThreadMessageBroadcast))
		{
			if (this.IsThread)
			{
				var link = $"<a href=\"openmessage://host?userid={channelId}&ts={msg.UniqueId}\">{ChatResources.ThreadBroadcastInReplies.HtmlEscape()}</a>";
				messageText = $"{link}{Environment.NewLine}{messageText}";
			}
			else
			{
				var link = $"<a href=\"openthread://host?threadid={msg.UniqueId}&userid={channelId}\">{ChatResources.ThreadBroadcastInChannel.HtmlEscape()}</a>";
				messageText = $"{link}{Environment.NewLine}{messageText}";
			}
		}

		threadRepliesHtml = GetThreadRepliesHtml(msg, channelId, messageDataDate);

		if (msg != null && msg.HasAttachments && !deleted)
		{
			attachmentsHtml = GetAttachmentsHtml(msg);
		}

		if ((msg?.Reactions.Any() ?? false) && !deleted)
		{
			reactionsHtml = GetReactionsHtml(msg);
		}

		var messageId = msg?.UniqueId ?? currentMessageID.ToString();
		if (this.chatProperties?.ShowChannelLink ?? false)
		{
			channelLink = GetChannelLink(msg, messageId);
		}

		var isthreadunread = msg != null && msg.MessageType.HasFlag(MessageType.ChatThreadMessage) && this.chatProperties?.IMAccount.IsThreadUnread(channelId, msg.Thread) == true;
		var messageVersionId = GetMessageVersionId(msg);
		var replyCount = (isThreadReply || showThreadReplies) ? msg?.ThreadInfo?.ReplyCount ?? 0 : 0;
		var html = extraInfosAvatar +
				GetBaseMessageHtml(messageId,
						  messageVersionId,
						  avatar,
						  msg.Time,
						  chatDate,
						  channelLink,
						  messageText,
						  threadRepliesHtml,
						  reactionsHtml,
						  attachmentsHtml,
						  extraInfos,
						  editedHtml,
						  appendFooter,
						  replyCount,
						  msg.Flags,
						  msg.MessageType,
						  isthreadunread);
		if (msg != null)
		{
			this.currentMessageDirection = msg.Flags;
		}
		this.currentMessageID++;
		this.currentMessageDateTimeString = newDate;
		return html;
	}

	private string GetAvatarHtml(IIMMessage? msg)
	{
		var avatarHtml = string.Empty;

		if (this.chatProperties?.IMAccount.SupportsChannels() == true)
		{
			if(this.EnsureContactAvatar(msg?.Sender as ContactItem))
			{
				var usrAvatarId = GetAvatarId(msg.UserUIN);
				var avatarUrl = InternetProtocol.ImageProtocol.GetImageUrl(usrAvatarId, new Size(AVATAR_SIZE, AVATAR_SIZE));
				avatarHtml = "<img src=\"" + avatarUrl + "\" class=\"avatar\">";
			}
			else
			{
				var avatarUrl = InternetProtocol.ImageProtocol.GetImageUrl("avatar_chatavatarother", new Size(AVATAR_SIZE, AVATAR_SIZE));
				avatarHtml = "<img src=\"" + avatarUrl + "\" class=\"avatar\">";
			}
		}
		else
		{
			var avatarUrl = InternetProtocol.ImageProtocol.GetImageUrl(
				msg != null && msg.Flags.HasFlag(IMFlags.IncomingMessage) ? "avatar_chatavatarother" : "avatar_chatavatarme",
				new Size(AVATAR_SIZE, AVATAR_SIZE));
			avatarHtml = "<img src=\"" + avatarUrl + "\" class=\"avatar\">";
		}

		return avatarHtml;
	}
}
