/*
 * Turns IM messages into HTML fragments and pushes them into the embedded browser through
 * JavaScript calls, keeping scroll position, the last-read marker and thread replies in step with
 * the shared messages list. A batch goes through AddMessages and AddMessagesToControl, which
 * filters it and drops duplicates against messages, builds markup with getMessageHtml and passes
 * it to AddMessageHtml, then refreshes dates, avatars and read state. IMManager event handlers
 * send sent and received messages on only when they belong to the open channel and thread and no
 * later history page exists. Last-read updates are delayed and cancellable through a shared token
 * source and task field.
 */
using MailClient.Accounts;
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Themes;
using MailClient.Contact;
using MailClient.Emoticons.Emoticons;
using MailClient.HtmlOperations;
using MailClient.IM;
using MailClient.Protocols.Jabber;
using MailClient.Resources.UI;
using MailClient.Storage.Application.IM;
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MailClient.UI.Controls.Chat
{
	public partial class ControlChat: UserControl, MailClient.Storage.Views.IUIDispatcher
	{
		/// <summary>
		/// Joins the id, flags, text, thread, type, subject and every reaction, attachment and
		/// thread-reply field into one string, with no separators between fields, and hashes it. A
		/// change to any of these fields therefore gives a different id.
		/// </summary>
		string GetMessageVersionId( IIMMessage message )
		{
			string reactions = message.Reactions.Count == 0 ? "" : string.Join( ",", message.Reactions.Select( r => r.Name + r.ShortName + r.UserUin + r.CustomUrl + r.SkinTone ) );
			string attachments = message.Attachments.Count == 0 ? "" : string.Join( ",", message.Attachments.Select( att => att.AttachmentType.ToString() + att.Filename + att.Size + att.ReferenceUri + att.ContentType ) );
			string threadInfo = message.ThreadInfo == null ? "" : string.Join(",", message.ThreadInfo.ReplyUsers) + message.ThreadInfo.Subscription + message.ThreadInfo.ReplyCount;


			string content =
				message.UniqueId +
				message.Flags +
				message.Message +
				message.Thread +
				message.MessageType +
				message.Subject +
				reactions +
				attachments +
				threadInfo;

			// BitConverter.ToString writes the 20-byte SHA-1 digest as uppercase hex pairs joined
			// by dashes, which is 59 characters.
			using( var sha1 = SHA1.Create() )
				return BitConverter.ToString( sha1.ComputeHash( Encoding.UTF8.GetBytes( content ) ) );
		}

		/// <summary>
		/// Uses the culture's short time pattern but drops a trailing AM/PM designator. For
		/// example, "h:mm tt" becomes "h:mm", so 14:05 is shown as "2:05".
		/// </summary>
		private string GetShortTime(DateTime time)
		{
			string format = CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
			if (format.EndsWith("tt"))
				format = format.Substring(0, format.Length - 2).Trim(' ');

			return time.ToString(format);
		}

		/// <summary>
		/// The same calendar day shows a 24-hour clock, and the previous calendar day shows the
		/// localized "yesterday". Other dates use elapsed time, so 10 days gives TotalDays 10 and
		/// 10/7 = 1 week, and 45 days falls through to the short date. A time two calendar days
		/// back but only 25 hours ago gives (int)1.06 = 1 day.
		/// </summary>
		private string GetThreadTimeToString(DateTime time)
		{
			DateTime now = DateTime.Now;
			if (now.Date == time.Date)
				return time.ToString("HH:mm");
			else if (now.Date == time.Date.AddDays(1))
				return MailClient.Resources.UI.Controls_base.Yesterday2;

			TimeSpan interval = now - time;

			if(interval.TotalDays < 7)
				return string.Format(MailClient.Resources.UI.Controls_base.IntervalDaysAgo, (int)interval.TotalDays);
			else if(interval.TotalDays < 30)
				return string.Format(MailClient.Resources.UI.Controls_base.IntervalWeeksAgo, (int)(interval.TotalDays/7));

			return DateTimeUtils.ToShortDateString(time);
		}

		private string GetAttachmentHtml( IAttachment attachment )
		{
			// Icons are cached in the image protocol under a key built from the extension, so each
			// extension is read from the system once and then shared. A file with no extension
			// gets the bare "atticon_" key.
			string extension = Path.GetExtension( attachment.Filename);
			string iconkey = "atticon_" + extension?.TrimStart( '.' );

			if (!InternetProtocol.ImageProtocol.ContainsKey(iconkey, false))
			{
				var image = IconReader.GetFileIcon( attachment.Filename, IconReader.IconSize.Large, false );
				InternetProtocol.ImageProtocol.AddImage(iconkey, image);
			}

			// The resolved content type, whatever the mapping returns, is turned into a readable
			// type name shown under the file name.
			FileExtensionContentTypeMap.TryMapFileNameToContentType(attachment.Filename, out string attType);
			string typeName = Storage.Data.ContentTypeNameMap.MapContentTypeToName(attType);

			var theme = ThemeManager.Instance.GetActiveTheme( this );

			var size = ScaleUtils.Scale(this, new Size(AVATAR_SIZE, AVATAR_SIZE));
			string imageUrl = InternetProtocol.ImageProtocol.GetImageUrl(iconkey, size, false);
			string openfileclass = theme.IsDarkTheme ? "openfile_menuitem_inverted" : "openfile_menuitem";
			string downloadfileclass = theme.IsDarkTheme ? "download_menuitem_inverted" : "download_menuitem";

			string openTooltip = JsUtils.JavaScriptStringEncodeNoXmlEmbed(MailClient.Resources.UI.Chat.OpenChatMessageAttachment);
			string downloadTooltip = JsUtils.JavaScriptStringEncodeNoXmlEmbed(MailClient.Resources.UI.Chat.DownloadChatMessageAttachment);

			return $@"<span class=""att_item"">
	<img src=""{imageUrl}"" class=""image_mimetype"">
	<div>
		<div>
			<a href=""openfile://{attachment.Oid}"">
				{System.Net.WebUtility.HtmlEncode(attachment.Filename)}
			</a>
		</div>
		<div>{typeName}</div>
	</div>
	<div class=""att_menu"">
		<a class=""tooltip"" href=""openfile://{attachment.Oid}"" onmouseover=""onMenuTooltipShow(this, '{openTooltip}')"" onmouseleave=""onMenuTooltipHide(this)"">
			<img class=""message_menuicon {openfileclass}"">
		</a>
		<a class=""tooltip"" href=""downloadfile://{attachment.Oid}"" onmouseover=""onMenuTooltipShow(this, '{downloadTooltip}')"" onmouseleave=""onMenuTooltipHide(this)"">
			<img class=""message_menuicon {downloadfileclass}"">
		</a>
	</div>
</span>";
		}

		/// <summary>
		/// Returns the localized today or yesterday label. Any other date gives the weekday name
		/// with its first character uppercased in the current culture, and an empty or null name is
		/// returned unchanged.
		/// </summary>
		string GetShortDate(DateTime time)
		{
			if(time.Date == DateTime.Now.Date)
				return MailClient.Resources.UI.Controls_base.Today2;
			else if(time.Date == DateTime.Now.Date.AddDays(-1))
				return MailClient.Resources.UI.Controls_base.Yesterday2;
			else
			{
				string day = DateTimeUtils.DateTimeToWeekDay(time, true);
				if (day.IsNullOrEmpty())
					return day;
				else
					return day[0].ToString().ToUpper() + day.Substring(1);
			}
		}

		/// <summary>
		/// Builds the hover menu for one message from the actions the history provider supports.
		/// The output order is fixed as reaction, thread, save, remind, edit, delete, whatever the
		/// order the items are built in. An empty string is returned when no item is built.
		/// </summary>
		string GetMessageMenuHtml( string id, bool isThreadReply, bool isThreadBroadcast )
		{
			var theme = ThemeManager.Instance.GetActiveTheme( this );
			bool invert = theme.IsDarkTheme;

			string menuOpenThreadHtml = string.Empty;
			string menuReactionHtml = string.Empty;
			string menuSaveHtml = string.Empty;
			string menuRemindMeHtml = string.Empty;
			string menuEditMessageHtml = string.Empty;
			string menuDeleteMessageHtml = string.Empty;
			bool hasMenu = false;

			string GetMenuItem( string className, string uri, string tooltip )
			{
				// Dark themes use the "_inverted" variant of each icon class. Setting hasMenu here
				// is the only way the method knows whether any item was produced.
				className = invert ? className + "_inverted" : className;
				hasMenu = true;
				return $@"<a class=""tooltip"" href=""{uri}"" onmouseover=""onMenuTooltipShow(this, '{tooltip}')"" onmouseleave=""onMenuTooltipHide(this)"">
								<img class=""message_menuicon {className}"">
							</a>";
			}

			var message = FindMessage(id, false);
			// Without a history provider the flags are None, so the thread item is the only one
			// that can appear. FindMessage may give null, and then the thread URI gets an empty
			// userid through the null-conditional chain.
			var actions = HistoryProvider?.GetSupportedMessageActions(message) ?? ChatMessageActionType.None;
			bool canReply = chatProperties?.CanReplyToMessage ?? false;

			if (actions.HasFlag(ChatMessageActionType.Delete))
				menuDeleteMessageHtml = GetMenuItem("delete_menuitem", "delete://host?messageid=" + id, MailClient.Resources.UI.Chat.MessageDeleteTooltip);

			// The thread item appears for replyable messages that are not themselves thread
			// replies. It also appears for thread broadcasts when this control is not showing a
			// thread.
			if ( (canReply && !isThreadReply) || ( isThreadBroadcast && !IsThread) )
			{
				string menuThreadItemClass = "reply_menuitem";
				menuOpenThreadHtml = GetMenuItem(menuThreadItemClass, $"openthread://host?threadid={id}&userid={message?.Channel?.PrimaryIM?.Uin}", MailClient.Resources.UI.Chat.OpenThreadTooltip);
			}

			if (actions.HasFlag(ChatMessageActionType.Remind))
				menuRemindMeHtml = GetMenuItem("remindme_menuitem", "remind://" + id, MailClient.Resources.UI.Chat.RemindMeTooltip);

			if (actions.HasFlag(ChatMessageActionType.AddReaction))
				menuReactionHtml = GetMenuItem("smile_menuitem", "reactionform://host?messageid=" + id, MailClient.Resources.UI.Chat.AddReactionTooltip);

			// Editing also requires that the control can currently send messages.
			if (CanSendMessage && actions.HasFlag(ChatMessageActionType.Edit))
				menuEditMessageHtml = GetMenuItem("edit_menuitem", "editmessage://host?messageid=" + id, MailClient.Resources.UI.Chat.EditMessageTooltip);

			if (actions.HasFlag(ChatMessageActionType.Save))
				menuSaveHtml = GetMenuItem("save_menuitem", "savemessage://host?messageid=" + id, MailClient.Resources.UI.Chat.SaveMessageTooltip);
			
			if ( !hasMenu )
				return string.Empty;

			return $@"<span class=""message_menu"">
						{menuReactionHtml}
						{menuOpenThreadHtml}
						{menuSaveHtml}
						{menuRemindMeHtml}
						{menuEditMessageHtml}
						{menuDeleteMessageHtml}
					</span>";
		}

		/// <summary>
		/// Draws the avatar into a new AVATAR_SIZE square bitmap and registers it under the key,
		/// replacing any earlier image. The bitmap is handed to the image protocol and is not
		/// disposed here.
		/// </summary>
		private void AddOrUpdateAvatar( UIAvatar avatar, string key)
		{
			if (avatar is null)
				return;

			using (Image avaImage = avatar.GetImage(new Size(AVATAR_SIZE, AVATAR_SIZE)))
			{
				Bitmap bitmap = new Bitmap(AVATAR_SIZE, AVATAR_SIZE);
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					AvatarPaintUtils.DrawAvatar( g, avaImage, new Rectangle(0, 0, AVATAR_SIZE, AVATAR_SIZE) );
					InternetProtocol.ImageProtocol.AddOrReplaceImage(key, bitmap);
				}
			}
		}

		private string GetMessageContentHtml(string content)
		{
			// Applies emoticon, link, e-mail and line-ending filters in one pass.
			return NestedFilter.FilterToHtml(content, new EmoticonsNestedFilter(this), NestedFilter.HtmlLinksNestedFilter, NestedFilter.EmailsNestedFilter, NestedFilter.LineEndingsNestedFilter);
		}

		private void AddMessagesToControl(IIMMessage[] msgs, bool isThreadMessage = false, bool isMention = false)
		{
			// A message flagged as a thread root is kept only if it has at least one reply. A null
			// ThreadInfo makes the comparison false, so such roots are dropped.
			msgs = msgs.Where(m => !m.Flags.HasFlag(IMFlags.Thread) || (m.ThreadInfo?.ReplyCount > 0)).ToArray();
			if (msgs.Length == 0)
				return;

			StringBuilder builder = new StringBuilder();
			
			DateTime latest = msgs.Max(m => m.Time);
			// When the control holds no messages yet, MaxValue makes every batch count as older.
			DateTime currentLatest = messages.Any() ? messages.Max(m => m.Time) : DateTime.MaxValue;

			// The lambda ignores m, so for a non-empty batch this is just whether the batch's
			// newest time comes before the control's newest time. Mention batches never count as
			// older.
			bool allOlderMessages = !isMention && msgs.All(m => latest < currentLatest);

			bool messageAppended = false;			
			bool allOutgoingMessages = msgs.All(m => m.MessageType.HasFlag(MessageType.Action));

			// Older batches are prepended and always scroll. Newer batches follow whether the view
			// was at the end, unless every message is an action.
			bool scrollToBottom = false;
			if (allOlderMessages)
			{
				//Always scroll at the beginning
				isFirstMessage = true;
				scrollToBottom = true;
			}
			else
			{
				if (!allOutgoingMessages)
					scrollToBottom = scrolledToEnd;
			}

			if (msgs[0].MessageType == MessageType.Action)
				isFirstMessage = true;

			// Saves dontScroll so the same value can be restored after the insertion.
			bool keepScroll = dontScroll;
			bool hasLaterMessages = HistoryProvider?.HasLaterMessages ?? false;
			// Scroll adjustments are made only when the loaded history reaches the newest page.
			if (!hasLaterMessages)
			{
				StopScroll(!scrollToBottom);
				webBrowser.ExecuteJavaScript("keepScroll = " + JsUtils.ToJS(dontScroll) + ";");
			}
			foreach (IIMMessage msg in msgs)
			{
				// Duplicates are detected by UniqueId against the shared messages list. Messages
				// with a null id are always appended.
				if ((msg.UniqueId == null) || !messages.Any(m => m.UniqueId == msg.UniqueId))
				{
					builder.Append(getMessageHtml(msg, true));
					messages.Add(msg);
					messageAppended = true;
				}
			}

			// When every message was a duplicate, nothing reaches the browser and the date and
			// read refresh are skipped.
			if (!messageAppended)
				return;

			bool onlyOutgoingMessages = msgs.All(m => m.Flags.HasFlag(IMFlags.Sent));

			// allOlderMessages tells the page to insert the batch before the existing messages.
			AddMessageHtml(builder.ToString(), allOlderMessages, isThreadMessage, onlyOutgoingMessages);

			if(!hasLaterMessages)
			{
				StopScroll(keepScroll);
				webBrowser.ExecuteJavaScript("keepScroll = " + JsUtils.ToJS(keepScroll) + ";");
			}
			
			UpdateDatesAndAvatars();

			UpdateLastReadValue();
			UpdateLastReadLineVisibility();
		}

		/// <summary>
		/// Acts only when read tracking is on and messages exist. It then takes the newest message
		/// and, if it differs from the stored last-read id or unread messages remain, schedules
		/// SetLastRead. Any pending schedule is cancelled first, so rapid calls collapse into the
		/// last one.
		/// </summary>
		private void UpdateLastReadValue()
		{
			var properties = chatProperties;

			if (properties?.UpdateLastRead == true && messages.Count > 0 && ContactIM is ContactIM im)
			{
				var lastRead = messages.MaxBy(m => m.Time);
				if (lastRead != null)
				{
					if (im.LastRead != lastRead.UniqueId || im.UnreadCount != 0)
					{
						CancelLastMessageUpdate();
						markLastMessageCancellationTokenSource = new CancellationTokenSource();

						// A cancelled delay throws, leaving the task cancelled, so the
						// continuation clears lastMessageTask only after a completed run.
						lastMessageTask = Task.Run(async () =>
						{
							//Delay is needed so that mark all as read doesn't show up last read line and doesn't remove it on read dialog close
							await Task.Delay(2000, markLastMessageCancellationTokenSource.Token);

							if (markLastMessageCancellationTokenSource?.IsCancellationRequested == false)
							{
								// A null id is sent as an empty string.
								properties.IMAccount.SetLastRead(im, lastRead.UniqueId ?? string.Empty, Thread);
								markLastMessageCancellationTokenSource?.Dispose();
								markLastMessageCancellationTokenSource = null;
							}
						}, markLastMessageCancellationTokenSource.Token).ContinueWith(t => lastMessageTask = null, TaskContinuationOptions.OnlyOnRanToCompletion);
					}
				}
			}
		}

		/// <summary>
		/// Cancels and disposes the pending source but leaves the field pointing to it.
		/// UpdateLastReadValue assigns a new source right after this call.
		/// </summary>
		private void CancelLastMessageUpdate()
		{
			if (markLastMessageCancellationTokenSource != null)
			{
				markLastMessageCancellationTokenSource.Cancel();
				if(lastMessageTask != null)
					lastMessageTask = null;

				markLastMessageCancellationTokenSource.Dispose();
			}
		}

		/// <summary>
		/// Non-thread batches first hide the error element. A single script then inserts the
		/// JavaScript-encoded HTML with its placement flags, the thread class and the highlight
		/// text, and updates the load-more control from HasOlderMessages.
		/// </summary>
		private void AddMessageHtml(string html, bool prependBefore = false, bool isThreadMessage = false, bool onlyOutgoingMessages = false)
		{
			if(!isThreadMessage)
				DisableHtmlElement(errorOccurredClass);

			bool scrolledFlag = scrolledToEnd;
			bool hasOlderMessages = HistoryProvider?.HasOlderMessages ?? false;

			var afterExecute = "addMessageHtml('" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(html) + "', " + JsUtils.ToJS(prependBefore) + ", " + JsUtils.ToJS(isThreadMessage) + ", " + JsUtils.ToJS(scrolledFlag) + ", '" + threadMessageClass + "', " + JsUtils.ToJS(onlyOutgoingMessages) + ", '" + JsUtils.JavaScriptStringEncodeNoXmlEmbed(chatProperties?.HighlightText ?? string.Empty) + "');" + " " +
					"updateLoadMore(" + JsUtils.ToJS(hasOlderMessages) + ");";
			webBrowser.ExecuteJavaScript(afterExecute);
		}

		private void AddMessages(IIMMessage[] msgs)
		{
			//Needed for polls because web browser will be null for loadmore polls because for loadmore that is not needed
			if (((Xilium.CefGlue.WindowsForms.CefWebBrowser)webBrowser).Browser != null)
				AddMessagesToControl(msgs);			

			if (messages.Count > 0)
			{
				// With no provider, default(DateTime) is passed to UpdateFilter.
				DateTime oldest = HistoryProvider?.OldestMessageDate ?? default;
				UpdateFilter(oldest);
			}
		}

		/// <summary>
		/// Replies stored locally are returned first, and only when none exist is the account
		/// queried using the control's token. Cancellation and a missing account give Empty. Any
		/// other exception, including a null primary IM, gives Failed.
		/// </summary>
		private async Task<ChatPage> GetThreadReplies( IContact channel, string thread )
		{
			try
			{
				var im = channel.PrimaryIM.EnsureNotNull();
				var account = chatProperties?.IMAccount;

				if (account is null)
					return ChatPage.Empty;

				var local = MailClient.IM.IMManager.Instance.GetThreadReplies(account, im, thread, true );
				if (local.Any())
					return new ChatPage(local);

				return await account.GetThreadReplies(im.Uin, thread, null, tokenSource.Token);
			}
			catch(OperationCanceledException)
			{
				return ChatPage.Empty;
			}
			catch(Exception)
			{
				return ChatPage.Failed;
			}
		}

		/// <summary>
		/// Fetches replies sequentially, one request per message that has replies. Only an explicit
		/// false for ShowThreadReplies stops it, and a null setting still fetches.
		/// </summary>
		async Task<List<IIMMessage>> GetThreadRepliesForMessages(IEnumerable<IIMMessage> messages)
		{
			var replies = new List<IIMMessage>();

			if (chatProperties?.ShowThreadReplies == false)
				return replies;

			foreach (var message in messages.Where(m => m.ThreadInfo?.ReplyCount > 0))
			{
				var page = await GetThreadReplies(message.Channel, message.Thread);
				replies.AddRange(page.Messages);
			}

			return replies;
		}

		/// <summary>
		/// True for the user's own sent messages that carry a reaction from someone else.
		/// </summary>
		private bool IsMyMessageWithReactions(IIMMessage message) => message.Flags.HasFlag(IMFlags.Sent) && message.Reactions.Any(r => r.UserUin != Account?.UserUin);

		private bool HasMentionMe(IIMMessage message)
		{
			// Detects a mention by finding a contact="<own uin>" attribute in the raw message
			// text. It returns false without an account or with an empty uin.
			return !(Account?.UserUin.IsNullOrEmpty() ?? true) && message.Message.Contains("contact=\"" + Account.UserUin + "\"");
		}

		private bool IsMyThreadConversation(IIMMessage message)
		{
			return message.ThreadInfo?.Subscription == ChatNotificationsType.All;
		}

		/// <summary>
		/// Runs on the UI thread through SafeBeginInvokeLocal. A reply is inserted only once, and
		/// only when its root message (a loaded message whose UniqueId equals the reply's Thread)
		/// is shown. It goes into the "replies_" + thread element.
		/// </summary>
		private void AddThreadReply(IIMMessage message)
		{
			void addThreadReply()
			{
				if (!threadReplies.Any(m => m.UniqueId == message.UniqueId) && messages.Any(m => m.UniqueId == message.Thread))
				{
					threadReplies.Add(message);
					string html = getMessageHtml(message, true);
					string domId = "replies_" + message.Thread; 
					webBrowser.ExecuteJavaScript($"addThreadReply('{domId}', '{JsUtils.JavaScriptStringEncodeNoXmlEmbed(html)}')");
				}
			}

			SafeBeginInvokeLocal(addThreadReply);
		}

		/// <summary>
		/// A null Thread compares as empty. A non-action message for the open channel and thread is
		/// shown, and it is scrolled to only when it carries the Sent flag.
		/// </summary>
		private void IMManager_IMMessageSent(object sender, IMMessageEventArgs e)
		{
			if (chatProperties == null)
				return;

			string thread = Thread ?? string.Empty;

			// sending message to current channel
			if ( !e.Message.MessageType.HasFlag( MessageType.Action ) &&
				Channel?.ComponentUid == e.Message.Channel?.ComponentUid && thread == e.Message.Thread)
			{
				if (historyProvider?.HasLaterMessages != true)
				{
					ShowMessage(e.Message);
					if(e.Message.Flags.HasFlag(IMFlags.Sent))
						webBrowser.ExecuteJavaScript("scrollBottom();");
				}
			}
			// broadcast
			else if (e.Message.Flags.HasFlag(IMFlags.Sent))
			{
				// Sent action messages for the open channel and thread only trigger a scroll,
				// delayed by 60 ms.
				if (Channel?.ComponentUid == e.Message.Channel?.ComponentUid && thread == e.Message.Thread)
				{
					if (historyProvider?.HasLaterMessages != true)
						webBrowser.ExecuteJavaScript("setTimeout(() => scrollBottom(), 60);");
				}
			}
		}

		private void IMManager_IMMessagesReceived(object sender, ItemWithAccountEventArgs<IIMMessage> e)
		{
			var properties = chatProperties;
			// Events for other accounts are ignored.
			if (properties == null || e.Account != properties.IMAccount)
				return;

			string thread = Thread ?? string.Empty;
			// Only messages of the open channel (and thread) are shown; as for sent ones, not
			// while later pages exist, where they would sit after a gap in history.
			var received = e.Items.Where(m => !m.MessageType.HasFlag(MessageType.Action) &&
				Channel?.ComponentUid == m.Channel?.ComponentUid && thread == m.Thread).ToList();
			if (received.Count == 0 || historyProvider?.HasLaterMessages == true)
				return;

			// Display and scrolling go through SafeBeginInvoke.
			this.SafeBeginInvoke(() =>
			{
				ShowMessages(received);
				webBrowser.ExecuteJavaScript("scrollBottom();");
			});
		}

		private void UpdateLastReadLineVisibility()
		{
			// Reading the marker always clears the canUpdateLastRead flag.
			if(canUpdateLastRead)
				canUpdateLastRead = false;

			// A null LastRead produces the bare "msg_" id.
			string lineId = "msg_" + ContactIM?.LastRead;
			webBrowser.ExecuteJavaScript($"updateLastReadLineVisibility('{lineId}', '{JsUtils.JavaScriptStringEncodeNoXmlEmbed(MailClient.Resources.UI.Chat.NewMessagesLineSeparatorText)}')");
		}

		private void IMManager_LastReadChanged(object sender, ContactIM contact)
		{
			if (ContactIM?.Uin == contact.Uin)
				UpdateLastReadLine(ContactIM);
		}

		/// <summary>
		/// Works only in non-thread views where the server's last-read message is loaded. It
		/// compares that message with the newest message flagged Read locally and refreshes the
		/// value and the line only when the two differ.
		/// </summary>
		private void UpdateLastReadLine(ContactIM contact)
		{
			var lastRead = contact?.LastRead;
			if (lastRead != null && !IsThread)
			{
				if (messages.Any(m => m.UniqueId == lastRead))
				{
					var lastReadClient = messages.Where(m => m.Flags.HasFlag(IMFlags.Read)).MaxBy(m => m.Time);
					if (lastReadClient?.UniqueId != lastRead)
					{
						UpdateLastReadValue();
						UpdateLastReadLineVisibility();
					}
				}
			}
		}

		private void Send()
		{
			SendMessage(TextMessageText, Channel, Thread);
		}

		/// <summary>
		/// An IOException is shown in a message box, while other exceptions are swallowed, and both
		/// give false. A missing account also gives false. The caller's streams are disposed after
		/// every attempt.
		/// </summary>
		private async Task<bool> SendFilesAsync(List<(Stream, string)> files, ContactIM im, string thread, string text)
		{
			bool success = false;
			try
			{
				var account = chatProperties?.IMAccount;
				if (account is not null)
				{
					await account.SendFiles(im, thread, files, text);
					success = true;
				}
			}
			catch (IOException ex)
			{
				MailClient.Common.UI.MessageBox.Show(this.ParentForm, ex.Message, MailClient.Resources.UI.Controls_base.UnableToSendMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch(Exception)
			{
			}

			//Dispose main streams
			foreach (var file in files)
				file.Item1.Dispose();

			return success;
		}

		/// <summary>
		/// Waits one second and, if sends are still pending, replaces the typing indicator with the
		/// "sending" text. Sends that finish within the second never show it.
		/// </summary>
		private async Task SetSendingMessage()
		{
			await Task.Delay(1000);

			if (sendingMessages > 0)
			{
				controlTyping.ClearTyping();
				labelTyping.Text = MailClient.Resources.UI.Chat.MessageIsSending;
			}
		}
	}
}
