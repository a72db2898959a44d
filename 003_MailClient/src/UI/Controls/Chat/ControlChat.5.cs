/*
 * Builds the HTML fragments that make up one chat message in the embedded view: thread-reply
 * summaries, attachment cards with inline base64 images, grouped reactions, channel links and
 * sender names. GetBaseMessageHtml receives the other fragments as finished strings and places
 * them into a fixed container layout. The chatProperties flags ShowThreadReplies, ShowMyMentions
 * and ShowChannelLink select between inline-thread, preview and compact layouts. Clickable parts
 * use custom URL schemes (openthread, openmessage, openfile, downloadfile, reaction, reactionname)
 * and page script handlers called by name. Shared state is imageSizeCache, guarded by a lock, and
 * availableAvatars, the avatar ids already registered with ImageProtocol.
 */
using MailClient.Attachments;
using MailClient.Common.UI.Themes;
using MailClient.Contact;
using MailClient.HtmlConversion;
using MailClient.IM;
using MailClient.Mail;
using MailClient.Properties;
using MailClient.Storage.Application.Contact;
using MailClient.Updates;
using MailClient.Utils;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.HtmlOperations;
using MailClient.Storage.Views;
using MailClient.Accounts.IM;
using MailClient.Logging;
using MailClient.Utils.Text;
using MailClient.Accounts;
using InternetProtocol;
using System.Diagnostics.CodeAnalysis;

namespace MailClient.UI.Controls.Chat;

public partial class ControlChat : UserControl, IUIDispatcher
{
	/// <summary>
	/// Emits a summary only when the message carries a thread id, has the HasThread flag and has at
	/// least one reply. ShowThreadReplies must also be explicitly false: with a null
	/// chatProperties, null == false evaluates to false and the result is empty.
	/// </summary>
	private string GetThreadRepliesHtml(IIMMessage msg, string channelUin, string fullUtcTimeOrEmpty)
	{
		if (!string.IsNullOrEmpty(msg.Thread) && msg.MessageType.HasFlag(MessageType.HasThread) && msg.ThreadInfo != null && msg.ThreadInfo.ReplyCount > 0)
		{
			if (chatProperties?.ShowThreadReplies == false)
			{
				// The pooled builder is released by GetStringAndRelease on the only path that
				// acquires it.
				StringBuilder stringBuilder = MailClient.Utils.Text.StringBuilderCache.Acquire(16);
				bool flag = false;
				// At most five non-empty reply users are considered. Users with no contact or no
				// PrimaryIM are skipped, so fewer than five avatars can appear.
				foreach (string item in (from u in msg.ThreadInfo.ReplyUsers
										where !string.IsNullOrEmpty(u)
										select u).Take(5))
				{
					ContactItem contactItem = FindContact(item);
					if (contactItem?.PrimaryIM != null)
					{
						string avatarId = GetAvatarId(contactItem.PrimaryIM.Uin);
						// The 16x16 avatar size is scaled to this control's DPI before the image
						// URL is requested.
						Size s2 = ScaleUtils.Scale(this, new Size(16, 16));
						string imageUrl = ImageProtocol.GetImageUrl(avatarId, s2);
						stringBuilder.AppendLine("<img src=\"" + imageUrl + "\" class=\"avatar_small\" onmouseover=\"onContactHover(this, '" + item + "')\" onmouseleave=\"onContactLeave(this)\">");
						// Marks that at least one avatar was rendered, so the reply link below
						// gets a left margin to separate it from the avatars.
						flag = true;
					}
				}
				// Passes three count-dependent resource strings and lets ResourceUtils pick the
				// one that fits ReplyCount.
				string text = ResourceUtils.GetLocalizedCountText(msg.ThreadInfo.ReplyCount, global::MailClient.Resources.UI.Chat.MessageThreadRepliesCount1, global::MailClient.Resources.UI.Chat.MessageThreadRepliesCount2_4, global::MailClient.Resources.UI.Chat.MessageThreadRepliesCount5AndMore);
				string text2 = (flag ? " style=\"margin-left: 6px;\"" : "");
				stringBuilder.Append("<span><a href=\"openthread://host?threadid=" + msg.UniqueId + "&userid=" + channelUin + "\"" + text2 + ">" + MailClient.HtmlConversion.HtmlConversion.HtmlEscape(text) + "</a>");
				// A default DateTime means no last-reply time is known, and the relative-time span
				// is then left out.
				if (msg.ThreadInfo.LastReply != default(DateTime))
				{
					DateTime localTime = msg.ThreadInfo.LastReply.ToLocalTime();
					// The span carries the relative text, the seconds value from Timestamp.Parse
					// in its ts attribute, and the local short date as its hover tooltip.
					MailClient.Accounts.IM.Timestamp timestamp = MailClient.Accounts.IM.Timestamp.Parse(msg.ThreadInfo.LastReply);
					string shortDateString = DateTimeUtils.ToShortDateString(localTime);
					string arg = localTime.ConvertPastIntervalToString2();
					string text3 = string.Format(global::MailClient.Resources.UI.Chat.LastReplyInThread, arg);
					stringBuilder.Append("<span fulltime=\"" + fullUtcTimeOrEmpty + "\" class=\"time tooltip\" style=\"margin-left: 5px;\" ts=\"" + timestamp.TotalSeconds + "\" onmouseover=\"onMenuTooltipShow(this, '" + shortDateString + "')\" onmouseleave=\"onMenuTooltipHide(this)\">" + text3 + "</span>");
				}
				stringBuilder.Append("</span>");
				return MailClient.Utils.Text.StringBuilderCache.GetStringAndRelease(stringBuilder);
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Renders in two passes: first all non-image attachments through GetAttachmentHtml, then image
	/// attachments. The major content type is compared case-insensitively. AttachmentComposer
	/// instances are skipped in both passes.
	/// </summary>
	private string GetAttachmentsHtml(IIMMessage msg)
	{
		string text = string.Empty;
		foreach (IAttachment item in from a in msg.Attachments
									 where !string.Equals(new ContentType(a.ContentType).Type, "image", StringComparison.OrdinalIgnoreCase)
									 select a)
		{
			if (!(item is AttachmentComposer))
			{
				string attachmentHtml = GetAttachmentHtml(item);
				text += attachmentHtml;
			}
		}
		// The icon class names are chosen once per call from the active theme so the menu icons
		// match a dark or light background.
		IColorTheme activeTheme = ThemeManager.Instance.GetActiveTheme(this);
		string text2 = (activeTheme.IsDarkTheme ? "openfile_menuitem_inverted" : "openfile_menuitem");
		string text3 = (activeTheme.IsDarkTheme ? "download_menuitem_inverted" : "download_menuitem");
		bool flag = false;
		foreach (IAttachment item2 in from a in msg.Attachments
									  where string.Equals(new ContentType(a.ContentType).Type, "image", StringComparison.OrdinalIgnoreCase)
									  select a)
		{
			if (!(item2 is AttachmentComposer))
			{
				using Stream contentStream = item2.ContentStream;
				// Until the first inline image card is emitted, each image entry is preceded by a
				// line break whenever earlier output exists.
				if (!flag && text != string.Empty)
				{
					text += "\r\n<br>";
				}
				// SVG images and empty streams fall back to the generic attachment markup instead
				// of an inline base64 preview.
				if (item2.ContentType == "image/svg+xml" || contentStream.Length == 0)
				{
					string attachmentHtml2 = GetAttachmentHtml(item2);
					text += attachmentHtml2;
					continue;
				}
				// The cache key joins the IM configuration UID and the attachment Oid. With a null
				// Account the prefix is empty, so the key becomes "/" plus the Oid.
				string id = $"{Account?.IMConfiguration.ConfigurationUID}/{item2.Oid}";
				// GetImageSize rewinds the stream to position 0, which lets AppendAsBase64String
				// read the image from its start.
				Size imageSize = GetImageSize(id, contentStream);
				// The capacity hint equals the byte length, while base64 text is about four thirds
				// of that size; a 3000-byte image yields 4000 characters, so the builder may grow.
				StringBuilder stringBuilder = MailClient.Utils.Text.StringBuilderCache.Acquire((int)contentStream.Length);
				stringBuilder.AppendAsBase64String(contentStream);
				// The card contains a title, a preview linked through openfile, explicit pixel
				// dimensions from the measured size, and open and download menu links whose
				// tooltip texts are JavaScript-encoded.
				text = text + "<span class=\"image_card\">\r\n\t<div class=\"image_title\">" + MailClient.HtmlConversion.HtmlConversion.HtmlEscape(item2.Filename) + "</div>\r\n\t<a href=\"openfile://" + item2.Oid + "\" class=\"hyperlink-preview\">\r\n\t\t<img class=\"att_image\" src=\"data:" + MailClient.HtmlConversion.HtmlConversion.HtmlEscape(item2.ContentType) + ";base64," + MailClient.Utils.Text.StringBuilderCache.GetStringAndRelease(stringBuilder) + "\" style=\"width: " + imageSize.Width + "px; height: " + imageSize.Height + "px;\">\r\n\t</a>\r\n\t<div class=\"att_menu\">\r\n\t\t<a class=\"tooltip\" href=\"openfile://" + item2.Oid + "\" onmouseover=\"onMenuTooltipShow(this, '" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(global::MailClient.Resources.UI.Chat.OpenChatMessageAttachment, component: false) + "')\" onmouseleave=\"onMenuTooltipHide(this)\">\r\n\t\t\t<img class=\"message_menuicon " + text2 + "\">\r\n\t\t</a>\r\n\t\t<a class=\"tooltip\" href=\"downloadfile://" + item2.Oid + "\" onmouseover=\"onMenuTooltipShow(this, '" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(global::MailClient.Resources.UI.Chat.DownloadChatMessageAttachment, component: false) + "')\" onmouseleave=\"onMenuTooltipHide(this)\">\r\n\t\t\t<img class=\"message_menuicon " + text3 + "\">\r\n\t\t</a>\r\n\t</div>\r\n</span>";
				flag = true;
			}
		}
		return text;
	}

	/// <summary>
	/// Groups reactions by Name, so each group becomes one badge showing the group size. The badge
	/// uses the reaction_me class when any reactor's UserUin equals the current IM account's.
	/// </summary>
	private string GetReactionsHtml(IIMMessage msg)
	{
		StringBuilder stringBuilder = MailClient.Utils.Text.StringBuilderCache.Acquire(16);
		foreach (IGrouping<string, ItemReaction> item2 in from r in msg.Reactions
														  group r by r.Name)
		{
			int num = item2.Count();
			// Guards against a null first element in the group.
			if (item2.FirstOrDefault() is not ItemReaction itemReaction)
			{
				continue;
			}
			string arg = (item2.Any((ItemReaction g) => g.UserUin == chatProperties?.IMAccount.UserUin) ? "reaction_me" : "reaction");
			// Reactions without a CustomUrl are resolved as built-in emoji by short name. Names
			// the parser does not know are dropped silently.
			if (string.IsNullOrEmpty(itemReaction.CustomUrl))
			{
				string name = itemReaction.Name;
				global::MailClient.Emoji.Slack.SlackEmojiParser.SlackEmoji emojiByShortName = global::MailClient.Emoji.Slack.SlackEmojiParser.Instance.GetEmojiByShortName(name);
				if (emojiByShortName != null)
				{
					// The emoji query is added only when the account lists at least one allowed
					// reaction. With a null Account, null > 0 is false, so no query is added.
					string text = ((Account?.AllowedReactions.Count > 0) ? ("?emoji=" + MailClient.HtmlConversion.HtmlConversion.HtmlEscape(name)) : null);
					// The href encodes the emoji's UTF-8 bytes joined with '-'. If ToString yields
					// U+1F44D, its bytes are 240, 159, 145 and 141, giving "240-159-145-141".
					string arg2 = string.Join('-', Encoding.UTF8.GetBytes(emojiByShortName.ToString()));
					string nameJs = JsStringInAttribute(itemReaction.Name);
					string nameAttr = MailClient.HtmlConversion.HtmlConversion.HtmlEscape(itemReaction.Name);
					stringBuilder.Append($"<a href=\"{"reaction"}://{arg2}{text}\" class=\"\" " + $"onmouseenter=\"onReactionHover(this, '{msg.UniqueId}', '{nameJs}')\" " + $"onmouseleave=\"onReactionLeave(this, '{msg.UniqueId}')\" " + $"onfocus=\"onReactionHover(this, '{msg.UniqueId}', '{nameJs}')\"  " + $"onblur=\"onReactionLeave(this, '{msg.UniqueId}')\">" + $"<span class=\"{arg}\" reaction=\"{nameAttr}\">{emojiByShortName} <span class=\"reaction_count\">{num}</span></span>" + "</a>");
				}
			}
			else
			{
				// Custom emoji link through the reactionname scheme with the escaped name and show
				// CustomUrl as an image. Their hover handlers receive ShortName rather than Name.
				string nameAttr = MailClient.HtmlConversion.HtmlConversion.HtmlEscape(itemReaction.Name);
				string shortNameJs = JsStringInAttribute(itemReaction.ShortName);
				string urlAttr = MailClient.HtmlConversion.HtmlConversion.HtmlEscape(itemReaction.CustomUrl);
				stringBuilder.Append($"<a href=\"{"reactionname"}://{nameAttr}\" class=\"\" " + $"onmouseenter=\"onReactionHover(this, '{msg.UniqueId}', '{shortNameJs}')\" " + $"onmouseleave=\"onReactionLeave(this, '{msg.UniqueId}')\" " + $"onfocus=\"onReactionHover(this, '{msg.UniqueId}', '{shortNameJs}')\" " + $"onblur=\"onReactionLeave(this, '{msg.UniqueId}')\">" + $"<span class=\"{arg}\" reaction=\"{nameAttr}\"><img class=\"customemoji\" src=\"{urlAttr}\">&nbsp;<span class=\"reaction_count\">{num}</span></span>" + "</a>");
			}
		}
		return MailClient.Utils.Text.StringBuilderCache.GetStringAndRelease(stringBuilder);
	}

	/// <summary>
	/// JavaScript-encodes the value first and then HTML-escapes it. The browser undoes the HTML
	/// escaping when reading the attribute, and the script then sees a valid string literal. Null
	/// becomes an empty string.
	/// </summary>
	private static string JsStringInAttribute(string value)
	{
		return MailClient.HtmlConversion.HtmlConversion.HtmlEscape(JsUtils.JavaScriptStringEncodeNoXmlEmbed(value ?? string.Empty, component: false));
	}

	/// <summary>
	/// Uses this control's ContactIM when set and otherwise the channel's primary IM, returning an
	/// empty string when neither exists. Ordinary messages link to themselves through openmessage.
	/// Thread origins link to their thread only when ShowThreadReplies is explicitly false;
	/// otherwise they get no link.
	/// </summary>
	private string GetChannelLink(IIMMessage msg, string id)
	{
		string result = string.Empty;
		ContactIM contactIM = ContactIM ?? msg.Channel?.PrimaryIM;
		if (contactIM != null)
		{
			string channelName = GetChannelName(msg.Channel, contactIM);
			string text = contactIM.Uin;
			if (!msg.MessageType.HasFlag(MessageType.ThreadOrigin))
			{
				result = $"<div class=\"channellink\" id=\"channel_{id}\"><a href=\"{"openmessage"}://host?userid={text}&ts={msg.UniqueId}\">{channelName}</a></div>";
			}
			else if (chatProperties?.ShowThreadReplies == false)
			{
				string text2 = string.Format(global::MailClient.Resources.UI.Chat.ChatThreadRepliesLink, channelName);
				result = $"<div class=\"channelLink\" id=\"channel_{id}\"><a href=\"{"openthread"}://host?threadid={msg.Thread}&userid={text}\">" + MailClient.HtmlConversion.HtmlConversion.HtmlEscape(text2) + "</a></div>";
			}
		}
		return result;
	}

	/// <summary>
	/// The cache is checked and updated under the lock, but decoding happens outside it. Two
	/// callers may therefore both decode the same id, and they store the same size.
	/// </summary>
	private Size GetImageSize(string id, Stream stream)
	{
		lock (imageSizeCache)
		{
			if (imageSizeCache.TryGetValue(id, out var value))
			{
				return value;
			}
		}
		// A failed decode keeps this 350x350 default, and that default is cached under the id like
		// a real size.
		Size size = new Size(350, 350);
		try
		{
			using Image image = Image.FromStream(stream);
			size = image.Size;
		}
		catch (Exception)
		{
		}
		finally
		{
			// Rewinds the stream even after a failure, so callers can read it again from the
			// start.
			stream.Position = 0L;
		}
		lock (imageSizeCache)
		{
			imageSizeCache[id] = size;
		}
		return size;
	}

	/// <summary>
	/// Returns true when the avatar is already registered, or after rendering and registering it.
	/// Only People and Bot contacts are rendered; other types and contacts without a PrimaryIM
	/// return false.
	/// </summary>
	private bool EnsureContactAvatar(ContactItem contact)
	{
		if (contact?.PrimaryIM == null)
		{
			return false;
		}
		ContactIM primaryIM = contact.PrimaryIM;
		string avatarId = GetAvatarId(primaryIM.Uin);
		if (availableAvatars.Contains(avatarId))
		{
			return true;
		}
		if (primaryIM.ContactType == IMContactType.People || primaryIM.ContactType == IMContactType.Bot)
		{
			using UIAvatar chatAvatar = AvatarHelper.GetChatAvatar(contact);
			// The image is rendered at AVATAR_SIZE square and stored in ImageProtocol under the
			// avatar id. The id is then recorded in availableAvatars so later calls skip
			// rendering.
			Image image = chatAvatar.GetImage(new Size(AVATAR_SIZE, AVATAR_SIZE));
			ImageProtocol.AddOrReplaceImage(avatarId, image);
			availableAvatars.Add(avatarId);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Starts from the escaped sender caption, or the UIN when there is no sender. On accounts
	/// without channel support, an outgoing message shows the account name plus the localized "You"
	/// marker instead. A null chatProperties skips that branch, because null == false is false.
	/// </summary>
	private string GetUserDisplayName(IIMMessage msg)
	{
		string text = MailClient.HtmlConversion.HtmlConversion.HtmlEscape(msg.Sender?.Caption ?? msg.UserUIN);
		if ((chatProperties?.IMAccount.SupportsChannels() == false) && msg.Flags.HasFlag(IMFlags.Outgoing))
		{
			return MailClient.HtmlConversion.HtmlConversion.HtmlEscape(((IAccountConfiguration)chatProperties.IMAccount.IMConfiguration).AccountName) + " (" + MailClient.HtmlConversion.HtmlConversion.HtmlEscape(global::MailClient.Resources.UI.Forms.You) + ")";
		}
		if (msg.Flags.HasFlag(IMFlags.Outgoing))
		{
			text = text + " (" + MailClient.HtmlConversion.HtmlConversion.HtmlEscape(global::MailClient.Resources.UI.Forms.You) + ")";
		}
		// On channel-capable accounts a disabled sender gets a suffix. An outgoing message from a
		// caption "Support" could therefore read "Support (You)" followed by the disabled marker.
		if ((chatProperties?.IMAccount.SupportsChannels() ?? false) && msg.Sender?.PrivacyClass.Class == StandardContactClass.Disabled)
		{
			text = text + " (" + MailClient.HtmlConversion.HtmlConversion.HtmlEscape(global::MailClient.Resources.UI.Chat.UserDisabled) + ")";
		}
		return text;
	}

	/// <summary>
	/// Assembles the outer message markup from ready-made fragments. The starred and encrypted icon
	/// HTML is placed twice, in the avatar column and beside the name.
	/// </summary>
	private string GetBaseMessageHtml(string id, string versionId, string avatarHtml, DateTime created, string nameHtml, string channelLink, string bodyHtml, string thread, string reactionsHtml, string attachmentHtml, string senderId, string editedHtml, bool appendFooter, int threadReplyCount, IMFlags flags, MessageType messageType, bool isUnread)
	{
		string arg = (isUnread ? "unread" : string.Empty);
		string text = "";
		// The star span in the avatar column starts hidden. It becomes visible only when the
		// message is starred or encrypted and the channel-link view is off.
		string arg2 = "hidden";
		bool flag = flags.HasFlag(IMFlags.SingleLineText);
		bool flag2 = flags.HasFlag(IMFlags.Hidden);
		bool num = flags.HasFlag(IMFlags.Outgoing);
		bool flag3 = flags.HasFlag(IMFlags.Modified);
		bool flag4 = messageType.HasFlag(MessageType.ThreadOrigin);
		bool flag5 = messageType.HasFlag(MessageType.ThreadReply);
		bool flag6 = chatProperties?.ShowMyMentions ?? false;
		bool flag7 = chatProperties?.ShowChannelLink ?? false;
		bool flag8 = chatProperties?.ShowThreadReplies ?? false;
		string text2 = "message";
		string arg3 = (flag ? "text_nowrap" : "text");
		string arg4 = "";
		string arg5 = "";
		// The messageContainer class applies in the mentions view, or in the channel-link view
		// without inline thread replies.
		string arg6 = ((flag6 || (flag7 && !flag8)) ? "messageContainer" : "");
		string arg7 = "display: flex;";
		string arg8 = ((Channel != null) ? "baseline" : "initial");
		if (flags.HasFlag(IMFlags.Starred))
		{
			string arg9 = (ThemeManager.Instance.GetActiveTheme(this).IsDarkTheme ? "image_small save_menuitem_inverted" : "image_small save_menuitem");
			text = "<img class=\"" + arg9 + " starred\" style=\"margin-left: auto; margin-right: 5px;\">";
			arg2 = ((!flag7) ? "" : "hidden");
		}
		if (flags.HasFlag(IMFlags.Encrypted))
		{
			string arg10 = (ThemeManager.Instance.GetActiveTheme(this).IsDarkTheme ? "image_small encrypted_menuitem_inverted" : "image_small encrypted_menuitem");
			text += $"<img class=\"{arg10} starred\" style=\"margin-left: auto;\">";
			arg2 = ((!flag7) ? "" : "hidden");
		}
		// Inline-thread mode adds a replies block with an expand link and a reply textarea. The
		// link's count is threadReplyCount - 2, and the link shows only above three replies: 7
		// replies label 5 and show the link, while 3 replies label 1 and hide it.
		if (flag8 && threadReplyCount > 0)
		{
			arg6 = "messageContainer";
			string arg11 = ResourceUtils.GetLocalizedCountText(threadReplyCount - 2, global::MailClient.Resources.UI.Chat.ExpandThreadReplies1, global::MailClient.Resources.UI.Chat.ExpandThreadReplies2_4, global::MailClient.Resources.UI.Chat.ExpandThreadReplies5AndMore);
			string arg12 = ((threadReplyCount > 3) ? "" : "hidden");
			string imageUrl = ImageProtocol.GetImageUrl("ChatThreadReplySend", new Size(20, 20));
			arg4 = $"<div id=\"replies_{id}\" class=\"replies\">" + $" <a class=\"expandThreadReplies {arg12}\" onclick=\"showThreadReplies(this, 'replies_{id}')\">" + $"  {MailClient.HtmlConversion.HtmlConversion.HtmlEscape(arg11)}" + " </a>" + $" <span class=\"sendArea\"><textarea id=\"reply_{id}\" class=\"sendTextarea\" placeholder=\"{MailClient.HtmlConversion.HtmlConversion.HtmlEscape(global::MailClient.Resources.UI.Chat.ReplyMessagePlaceholderText)}\"" + $"    oninput=\"onTextAreaInput(this)\" onfocus=\"onTextareaFocusChanged(true)\" onblur=\"onTextareaFocusChanged(false)\" onkeydown=\"onTextareaKeyDown(event, this, '{id}', {JsUtils.ToJS(SendMessageOnEnter)});\"></textarea>" + $" <button id=\"sendreply_{id}\" class=\"sendButton\" type=\"button\" onclick=\"invokeSendHandler(this, '{id}')\">" + "  <img src=\"" + imageUrl + "\" class=\"image_small\"> </button></span></div>";
		}
		// Without inline threads, a message with replies becomes a thread preview. The thread
		// footer, reply block, flex style and star are removed and replaced by a strike line
		// showing the total reply count.
		if (!flag8 && threadReplyCount > 0)
		{
			text2 = "threadpreview";
			thread = string.Empty;
			arg4 = string.Empty;
			arg7 = string.Empty;
			arg2 = "hidden";
			string text3 = ResourceUtils.GetLocalizedCountText(threadReplyCount, global::MailClient.Resources.UI.Chat.MessageThreadRepliesCount1, global::MailClient.Resources.UI.Chat.MessageThreadRepliesCount2_4, global::MailClient.Resources.UI.Chat.MessageThreadRepliesCount5AndMore);
			arg5 = arg5 + "\r\n<div class=\"strike threadreplycount\"><span class=\"threadreplycount\">" + MailClient.HtmlConversion.HtmlConversion.HtmlEscape(text3) + "</span></div>";
		}
		// Inside a thread view, messages other than the thread origin align to the top instead of
		// the baseline.
		if (IsThread && !flag4)
		{
			arg8 = "initial";
		}
		// The "o" format gives a round-trip ISO 8601 string for the fulltime attributes.
		string toolTip = created.ToString("o");
		string shortDate = GetShortDate(created.ToLocalTime());
		// The compact layout shows the short time, with narrow no-break spaces (U+202F) replaced
		// by plain spaces. The thread and mentions layouts use GetThreadTimeToString instead.
		string arg13 = ((!flag8 && !flag6) ? DateTimeUtils.ToShortTimeString(created.ToLocalTime()).Replace('\u202f', ' ') : GetThreadTimeToString(created.ToLocalTime()));
		string shortTime = GetShortTime(created.ToLocalTime());
		string text4 = DateTimeUtils.ToShortDateString(created.ToLocalTime());
		// The tooltip shows the date alone in the compact layout and the date plus time otherwise.
		string text5 = (flag8 || flag6) ? (text4 + " " + DateTimeUtils.ToShortTimeString(created.ToLocalTime())) : text4;
		MailClient.Accounts.IM.Timestamp timestamp = MailClient.Accounts.IM.Timestamp.Parse(created);
		// Modified and hidden messages get no hover menu.
		string text6 = (flag3 || flag2) ? string.Empty : GetMessageMenuHtml(id, flag4, flag5);
		string arg14 = (string.IsNullOrEmpty(reactionsHtml) ? "hidden" : "reactions");
		// The date separator line appears only in the compact layout.
		string arg15 = ((!flag8 && !flag6) ? $"<div class=\"messagesdate strike\" fulltime=\"{toolTip}\" id=\"time_{id}\"><span class=\"messagedate\" onmouseover=\"onMenuTooltipShow(this, '{text5}')\" onmouseleave=\"onMenuTooltipHide(this)\">{MailClient.HtmlConversion.HtmlConversion.HtmlEscape(shortDate)}</span></div>" : "");
		// The doubled braces are literal braces in the interpolated string. The inline handlers
		// check with typeof, so the page works whether or not messageContextMenu and
		// messageSelected are defined.
		string text7 = $"\r\n\t\t\t\t{arg15}\r\n\t\t\t\t{channelLink}\r\n\t\t\t\t<div class=\"chat-message {arg6}\" id=\"container_{id}\" outgoing=\"{JsUtils.ToJS(num)}\">\r\n\t\t\t\t\t<div class=\"{text2} {arg}\" style=\"{arg7} align-items: {arg8};\" id=\"msg_{id}\" version=\"{versionId}\"\r\n\t\t\t\t\t\t oncontextmenu='if (typeof messageContextMenu !== \"undefined\") {{ selectMessage(this.id); return messageContextMenu.call(this); }}'\r\n\t\t\t\t\t\t onmouseover='onMessageHover(this)' onmouseleave='onMessageLeave(this)'\r\n\t\t\t\t\t\t onclick='if (typeof messageSelected !== \"undefined\") {{ selectMessage(this.id); return messageSelected.call(this); }}'>\r\n\t\t\t\t\t\t{text6}\r\n\t\t\t\t\t\t<div class=\"messageavatar\">\r\n\t\t\t\t\t\t\t<span class=\"hidden_star {arg2}\">{text}</span>\r\n\t\t\t\t\t\t\t<span fulltime=\"{toolTip}\" class=\"hidden_time hidden time tooltip\" onmouseover=\"onMenuTooltipShow(this, '{text5}')\" onmouseleave=\"onMenuTooltipHide(this)\">{MailClient.HtmlConversion.HtmlConversion.HtmlEscape(shortTime)}</span>\r\n\t\t\t\t\t\t\t<div id=\"{currentMessageID}\" class=\"avatar avatar_container tooltip\" sender=\"{senderId}\" onmouseover=\"onContactHover(this, '{senderId}')\" onmouseleave=\"onContactLeave(this)\">\r\n\t\t\t\t\t\t\t\t{avatarHtml}\r\n\t\t\t\t\t\t\t</div>\r\n\t\t\t\t\t\t</div>\r\n\t\t\t\t\t\t<div class=\"textcontainer\">\r\n\t\t\t\t\t\t\t<div>\r\n\t\t\t\t\t\t\t\t<div class=\"user_container\">\r\n\t\t\t\t\t\t\t\t\t{nameHtml}\r\n\t\t\t\t\t\t\t\t\t<span fulltime=\"{toolTip}\" class=\"time tooltip\" ts=\"{timestamp.TotalSeconds}\" onmouseover=\"onMenuTooltipShow(this, '{text5}')\" onmouseleave=\"onMenuTooltipHide(this)\">{MailClient.HtmlConversion.HtmlConversion.HtmlEscape(arg13)}</span>\r\n\t\t\t\t\t\t\t\t\t{text}\r\n\t\t\t\t\t\t\t\t</div>\r\n\t\t\t\t\t\t\t\t<div class=\"{arg3}\">{bodyHtml}{editedHtml}</div>\r\n\t\t\t\t\t\t\t\t<div class=\"attachment\">{attachmentHtml}</div>\r\n\t\t\t\t\t\t\t\t<div class=\"{arg14}\">{reactionsHtml}</div>\r\n\t\t\t\t\t\t\t\t<div class=\"threadreply\">{thread}</div>\r\n\t\t\t\t\t\t\t</div>\r\n\t\t\t\t\t\t</div>\r\n\t\t\t\t\t</div>\r\n\t\t\t\t\t{arg5}\r\n\t\t\t\t\t{arg4}\r\n\t\t\t\t</div>";
		// A clearer div follows the container when the caller requests a footer.
		if (appendFooter)
		{
			text7 += "\r\n<div class=\"clearer\"></div>";
		}
		return text7;
	}
}
