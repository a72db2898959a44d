/*
 * Connects a chat control's C# side to the chat page in its embedded browser and to the IM account
 * behind it. Most actions reach the page as JavaScript strings run by webBrowser, and values come
 * back through EvaluateJavaScript callbacks, such as date strings and reaction menu positions.
 * Loading history, opening threads and reacting call the account or HistoryProvider asynchronously
 * using tokenSource's token, then push the results back into the page. The sendingMessages counter
 * and the panelOverlay visibility decide whether chat-state changes may update the typing label.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Themes;
using MailClient.Contact;
using MailClient.IM;
using MailClient.UI.BalloonDetail;
using MailClient.UI.Controls;
using MailClient.UI.Forms;
using MailClient.Utils.Text;
using Xilium.CefGlue;
using MailClient.Accounts;
using MailClient.Commands;
using MailClient.Emoji;
using MailClient.Emoji.Slack;
using MailClient.Accounts.IM;
using MailClient.Settings;
using MailClient.Abstractions;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.IM;
using MailClient.HtmlOperations;
using MailClient.Storage.Attachments;
using MailClient.Storage.Views;
using MailClient.Utils;
using MailClient.Protocols.ZaltaVex;
using MailClient.Protocols.AI;
using MailClient.Settings.Client;
using MailClient.Common;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Controls.Chat
{
	public partial class ControlChat : System.Windows.Forms.UserControl, IUIDispatcher
	{
        /// <summary>
        /// Runs when a send finishes. It lowers the count of sends in flight, and when the count
        /// reaches zero it clears the typing label on the UI thread.
        /// </summary>
        private void OnSendMessageCompleted(CompletionEventArgs e)
        {
            if(sendingMessages > 0)
            {
                Interlocked.Decrement(ref sendingMessages);
            }

            if(sendingMessages == 0)
            {
                // SafeBeginInvoke is used because completion may arrive off the UI thread, and
                // only the UI thread may touch labelTyping.
                this.SafeBeginInvoke(() => labelTyping.Text = "");
            }
        }

		public void ShowMessage(IIMMessage msg)
		{
			ShowMessages(new IIMMessage[] { msg });
		}

		/// <summary>
		/// Drops messages that have neither text nor attachments, then renders the rest in one
		/// AddMessages call. For example, a batch with one empty system ping and two texts renders
		/// the two texts.
		/// </summary>
		public void ShowMessages(IEnumerable<IIMMessage> msgs)
		{
			List<IIMMessage> messages = new List<IIMMessage>();
			foreach(IIMMessage msg in msgs)
			{
				if(!string.IsNullOrEmpty(msg.Message) ||
					msg.HasAttachments)
				{
                    messages.Add(msg);
				}
			}

            if(messages.Any())
            {
                this.AddMessages(messages.ToArray());
            }
            else
            {
                if(!this.messages.Any() && messages.Any() && !IsThread)
                {
                    ShowErrorMessage(MailClient.Resources.UI.Controls_base.NoMessagesToShow);
                }
            }
		}

		/// <summary>
		/// A channel that is null or classed NoAccess keeps the editor disabled. A disabled editor
		/// in a usable channel only records the request in shouldActivateTextBox. Otherwise focus
		/// moves straight into the editor's browser.
		/// </summary>
		public void ActivateTextMessageControl()
		{
			if(Channel == null || Channel.PrivacyClass.Class == StandardContactClass.NoAccess)
			{
				this.textMessage.Enabled = false;
				return;
			}

			if(!this.textMessage.Enabled)
			{
				shouldActivateTextBox = true;
				return;
			}
    
			ActiveControl = this.textMessage.WebBrowser;
		}

		#region private methods

		/// <summary>
		/// Asks the page to recompute its date labels, and hides avatars only when chatProperties
		/// exists and ShowChannelLink is explicitly false. A null chatProperties compares as null,
		/// not false, so avatars stay shown.
		/// </summary>
		private void UpdateDatesAndAvatars()
		{
			this.webBrowser.ExecuteJavaScript("updateDates()");

			if(this.Channel != null)
			{
                if (chatProperties?.ShowChannelLink == false)
				{
					this.webBrowser.ExecuteJavaScript("hideAvatars()");
				}
			}
		}

		private void StopScroll(bool dontScroll)
		{
			this.dontScroll = dontScroll;
		}

		/// <summary>
		/// Round trip with the page: getDates returns the raw timestamp strings of the rendered
		/// messages, and they are reformatted in the current local zone and sent back through
		/// updateTimeSpans.
		/// </summary>
		public void RefreshDatesOnTimeZoneChange()
		{
			webBrowser.EvaluateJavaScript("getDates()", (msg) =>
			{
				using(var arguments = msg.Arguments)
				{
					if(arguments.Count == 0)
					{
						return;
					}

					using(var list = arguments.GetList(0))
					{
						if(list is null)
						{
							return;
						}

                        var timeStamps = new DateTime[list.Count];
                        for(int i = 0; i < list.Count; i++)
                        {
                            // RoundtripKind keeps the Kind given by the string. A value ending in
                            // Z stays Utc, so ToLocalTime below converts it into the new zone
                            // instead of treating it as already local.
                            if(DateTime.TryParse(list.GetString(i) ?? string.Empty, null, System.Globalization.DateTimeStyles.RoundtripKind, out var parsedTime))
                            {
                                timeStamps[i] = parsedTime;
                            }
                            else
                            {
                                // A string that does not parse is stored as default(DateTime),
                                // which the building loop below treats as a marker and skips.
                                timeStamps[i] = default;
                            }
                        }

                        // StringBuilderCache hands out a reusable builder. GetStringAndRelease
                        // must be called once the script is built so the builder goes back to the
                        // cache.
                        var stringBuilder = StringBuilderCache.Acquire(16);
						stringBuilder.Append("updateTimeSpans([");
						for(int i = 0; i < list.Count; i++)
						{
                            var timeStamp = timeStamps[i];
                            if (timeStamp == default)
                                continue;

							if(i > 0)
							{
								stringBuilder.Append(", ");
							}

							// Each entry becomes a JSON-like object holding the short time and the
							// short date in local time. The braces are doubled because
							// AppendFormat treats single braces as placeholders.
							stringBuilder.AppendFormat(@"{{ ""time"": ""{0}"", ""date"": ""{1}"" }}", GetShortTime(timeStamp.ToLocalTime()), DateTimeUtils.ToShortDateString(timeStamp.ToLocalTime()));
						}

						stringBuilder.Append("])");

                        var script = StringBuilderCache.GetStringAndRelease(stringBuilder);
						webBrowser.ExecuteJavaScript(script);
					}
				}
			});
		}

		/// <summary>
		/// The message is JavaScript-string encoded before it is placed inside single quotes, so
		/// quotes or backslashes in a localized text cannot end the string literal early.
		/// </summary>
		private void ShowErrorMessage(string message)
		{
			string text = $"setErrorMessage('{errorOccurredClass}', '{JsUtils.JavaScriptStringEncodeNoXmlEmbed(message, false)}')";
			webBrowser.ExecuteJavaScript(text);
		}

		private void HideErrorMessage()
		{
			this.DisableHtmlElement(errorOccurredClass);
		}

		/// <summary>
		/// Shows an element by replacing its whole className with 'visible'. The id is inserted
		/// unescaped, so it must be a plain identifier.
		/// </summary>
		private void EnableHtmlElement(string id)
		{
			string text = "document.getElementById('" + id + "').className = 'visible'";
			webBrowser.ExecuteJavaScript(text);
		}

		/// <summary>
		/// The switch to 'hidden' runs 50 ms later through setTimeout. An EnableHtmlElement for the
		/// same id issued within that window is therefore overwritten by the hide.
		/// </summary>
		private void DisableHtmlElement(string id)
		{
			string text = "setTimeout(() => { document.getElementById('" + id + "').className = 'hidden'; }, 50)";
			webBrowser.ExecuteJavaScript(text);
		}

		/// <summary>
		/// Checks that the element exists before removing it, so an unknown id does nothing instead
		/// of throwing in the page.
		/// </summary>
		private void RemoveHtmlElementById(string id)
		{
			string text = "var elToRemove = document.getElementById('" + id + "'); if (elToRemove) elToRemove.remove()";
			webBrowser.ExecuteJavaScript(text);
		}

		/// <summary>
		/// Builds a localized status text from the contact's FileAs name. Composing, Gone and
		/// Paused produce a text, while Active, Inactive and NoContent clear it.
		/// </summary>
		private void UpdateChatStateText(ChatStateType state, IContact contact)
		{
			string text = string.Empty;
			bool flag = false;
			string fileAs = contact.FileAs;
			switch(state)
			{
			case ChatStateType.Composing:
				flag = true;
				text = string.Format(MailClient.Resources.UI.Controls_base.UserIsTyping, fileAs);
				break;
			case ChatStateType.Gone:
				flag = true;
				text = string.Format(MailClient.Resources.UI.Controls_base.UserIsGone, fileAs);
				break;
			case ChatStateType.Paused:
				flag = true;
				text = string.Format(MailClient.Resources.UI.Controls_base.UserPausedTyping, fileAs);
				break;
			case ChatStateType.Active:
			case ChatStateType.Inactive:
			case ChatStateType.NoContent:
				flag = false;
				text = string.Empty;
				break;
			}
			
			// Nothing changes while the overlay is visible or while own messages are still being
			// sent. Composing and Active go to controlTyping's list of typing users, and only the
			// other states write the label.
			if(!this.panelOverlay.Visible && sendingMessages == 0)
			{
				if(state == ChatStateType.Composing)
				{
					controlTyping.AddTypingUser(contact);
				}
				else if(state == ChatStateType.Active)
				{
					controlTyping.RemoveTypingUser(contact);
				}
				else
				{
					// Only updates the label if the overlay is not visible
					this.labelTyping.Text = (flag ? text : string.Empty);
				}
			}
		}

		#endregion

		#region Browser events

		/// <summary>
		/// The timer fires once: it stops itself, then reports the local user as Paused.
		/// </summary>
		private void timerActivity_Tick(object sender, EventArgs e)
		{
			this.timerActivity.Stop();
			changeChatState(ChatStateType.Paused);
		}

		private void webBrowser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Only a bare Escape counts; any modifier held skips it. The page first drops its
			// last-read marker, then EscKey subscribers are told.
			if(e.Modifiers == Keys.None && e.KeyCode == Keys.Escape)
			{
				this.webBrowser.ExecuteJavaScript("removeLastReadLine();");
				EscKey?.Invoke(this, new EventArgs());
			}
		}

		private void webBrowser_KeyDown(object sender, KeyEventArgs e)
		{
			// Handled takes pasteDataObject's result, so the browser still runs its own paste when
			// the clipboard content was not handled here.
			if((e.KeyCode | e.Modifiers).IsPaste())
			{
				e.Handled = pasteDataObject(Clipboard.GetDataObject());
			}
		}

		private void webBrowser_ClientSizeChanged(object sender, EventArgs e)
		{
		}

		#endregion

		#region Message History

		/// <summary>
		/// Finds the message by thread id and the channel by id, fetching the thread from the
		/// server only when the message is not known locally. Cancellation through tokenSource ends
		/// the method silently.
		/// </summary>
		private async Task OpenThreadView(string threadId, string channelId)
		{
			// Search both local contacts and the current messages
			var message = FindMessage(threadId, true);
			var channel = FindContact(channelId);
			var chatProperties = this.chatProperties;
			if(channel is null || chatProperties is null)
			{
				return;
			}

			// If message still wasn't found, search on the server
			if(message is null)
			{
				if(channel?.PrimaryIM is null)
					return;

				try
				{
					await chatProperties.IMAccount.GetThreadReplies(channelId, threadId, null, tokenSource!.Token);
					// GetThreadReplies is expected to add the fetched messages to local storage,
					// so the lookup is repeated after it, this time passing false.
					message = FindMessage(threadId, false);
				}
				catch(OperationCanceledException)
				{
					return;
				}
			}

			if(message is null)
			{
				return;
			}

			// Open the same thread or a new one
			if(Channel != null)
			{
				// For a reply, its Thread names the thread root; otherwise threadId itself is the
				// root. That root is loaded from the server when it is not yet known, before the
				// chat opens on it.
				var thread = message.MessageType?.HasFlag(MessageType.ReplyMessage) == true ? message.Thread : threadId;
				if(FindMessage(thread, false) is null)
				{
					try
					{
						await chatProperties.IMAccount.GetThreadReplies(channel.PrimaryIM.EnsureNotNull().Uin, thread, null, tokenSource!.Token);
					}
					catch(OperationCanceledException)
					{
						return;
					}
				}

				IMManager.Instance.StartChat(this, chatProperties.IMAccount, channel, thread, false);
			}
			else
			{
				// With no Channel set, the thread opens in the message's own channel. The last
				// argument is true when this view lists thread replies or mentions.
				IMManager.Instance.StartChat(this, chatProperties.IMAccount, message.Channel, threadId, chatProperties.ShowThreadReplies || chatProperties.ShowMyMentions);
			}
		}

		#endregion

		#region Token activation

		/// <summary>
		/// Freezes scrolling and swaps the "show older" link for a loading indicator, then fetches
		/// the previous page. Messages are added before the cancellation check, so a page that
		/// arrived is still shown.
		/// </summary>
		private async Task LoadOlderMessages()
		{
			StopScroll(true);
			this.DisableHtmlElement(showOlderMessagesClass);
			this.EnableHtmlElement(loadingClass);

			var token = this.tokenSource!.Token;
			var historyProvider = HistoryProvider;
			if(historyProvider is null)
			{
				return;
			}

			var page = await historyProvider.GetOlderMessages(token);
			this.AddMessages(page.Messages.ToArray());

			if(token.IsCancellationRequested)
			{
				return;
			}

			// Replies for threads started in the new page are fetched and inserted after the page
			// itself, so their parent messages already exist in the page.
			var threadReplies = await this.GetThreadRepliesForMessages(page.Messages);
			this.AddThreadReplies(threadReplies);
			this.DisableHtmlElement(loadingClass);

			if (page.HasError)
			{
				this.ShowErrorMessage(MailClient.Resources.UI.Controls_base.NoMessagesToShow);
			}

			// Scrolling is re-enabled only when the page brought messages. An empty page leaves
			// dontScroll set.
			if (page.Messages.Any())
				this.StopScroll(false);

			if(!page.HasMorePages)
			{
				this.DisableHtmlElement(showOlderMessagesClass);
			}
		}

        /// <summary>
        /// Mirrors LoadOlderMessages for newer history. The page-side keepScroll flag is set for
        /// the whole load and cleared at the end, so appending does not move the view.
        /// </summary>
        private async Task LoadLaterMessages()
        {
            StopScroll(true);
            this.webBrowser.ExecuteJavaScript("keepScroll = true;");
            this.DisableHtmlElement(showLaterMessagesClass);
            this.EnableHtmlElement(loadingLaterClass);

            var token = this.tokenSource!.Token;
			var historyProvider = HistoryProvider;
			if(historyProvider is null)
			{
				return;
			}

			var page = await historyProvider.GetLaterMessages(token);
			this.AddMessages(page.Messages.ToArray());

			if(token.IsCancellationRequested)
			{
				return;
			}

			this.DisableHtmlElement(loadingLaterClass);

			if (page.HasError)
			{
                ShowErrorMessage(MailClient.Resources.UI.Controls_base.NoMessagesToShow);
            }
			else if(historyProvider.HasLaterMessages)
			{
				this.EnableHtmlElement(showLaterMessagesClass);
			}

            StopScroll(false);
            this.webBrowser.ExecuteJavaScript("keepScroll = false;");
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Switches the editor into edit mode. editingMessageId records the target, attachments are
        /// cleared and locked because an edit carries text only, and encrypted messages are
        /// decrypted through the account first.
        /// </summary>
        private void StartMessageEditing(IIMMessage message)
		{
			if(message is null || this.chatProperties?.IMAccount is not { } account)
				return;

			this.editingMessageId = message.UniqueId;
			this.SetVisibility(this.stripButton_CancelEdit, true);

			this.controlAttachments.ClearAttachments();
			this.controlAttachments.Enabled = false;
			this.stripButton_Attachment.Enabled = false;

			var messageText = (message.Flags & IMFlags.Encrypted) == IMFlags.Encrypted
				? account.DecryptMessage(message)
				: message.Message;

			// The text is loaded as inner HTML, then focus and the caret at the end let the user
			// continue typing right after the existing text.
			this.textMessage.WebBrowser.SetInnerHtml(messageText);
			this.textMessage.WebBrowser.Focus();
			this.textMessage.WebBrowser.SetCaretOnEnd();
		}

		#endregion

		#region Message operations

		private void ShowConversation(IContact conversation)
		{
			if(conversation != null)
			{
				var account = this.chatProperties?.IMAccount;
				if(account != null)
				{
					IMManager.Instance.StartChat(this, account, conversation, null, false);
				}
			}
		}

		/// <summary>
		/// Shows messageId in the given channel through IMManager. A null channel does nothing.
		/// </summary>
		private void ShowMessage(IContact channel, string messageId)
		{
			if(channel != null)
			{
				var message = FindMessage(messageId, false);
				if(message != null && (message.MessageType & MessageType.ThreadReply) == MessageType.ThreadReply)
				{
					// Show the thread if possible
					message = FindMessage(message.Thread, false).EnsureNotNull();
				}

				IMManager.Instance.ShowMessage(this, channel, messageId);
			}
		}

		public async Task DeleteSelectedMessageAsync()
		{
			// With nothing selected, a null id is passed to DeleteMessageAsync.
			await DeleteMessageAsync(SelectedMessage?.UniqueId);
		}

		/// <summary>
		/// Opens a reaction picker next to the message, but not for Posted messages. The page
		/// reports the anchor position, and the balloon opens in the callback.
		/// </summary>
		public void AddReaction(IIMMessage message)
		{
			if(message is null || message.Flags.HasFlag(IMFlags.Posted))
				return;

			// "_inverted" is appended to the menu item id in dark themes, so the page measures the
			// element that is currently drawn.
			var darkThemePrefix = ThemeManager.Instance.GetActiveTheme(this).IsDarkTheme ? "_inverted" : "";
			webBrowser.EvaluateJavaScript($"getReactionMenuPosition('msg_{message.UniqueId}', '{"smile_menuitem" + darkThemePrefix}')", (msg) =>
			{
				var pixelsFactor = ScaleUtils.GetScaleFactor(this).Height;
				var factor = webBrowser.Zoom / 100.0f;
				var list = msg.Arguments.GetList(0);
				// The page returns [top, left, width, height] in CSS pixels. These are scaled by
				// browser zoom and DPI and padded by 10 px on each side. For example, top 100 at
				// 125% zoom and 1.5 scale gives 187, then 177; width 20 gives 37, then 57.
				var top = list.GetDouble(0);
				var left = list.GetDouble(1);
				var width = list.GetDouble(2);
				var height = list.GetDouble(3);
				var rect = new Rectangle((int)(left * factor * pixelsFactor) - 10, (int)(top * factor * pixelsFactor) - 10, (int)(width * factor * pixelsFactor) + 20, (int)(height * factor * pixelsFactor) + 20);

				var account = this.chatProperties?.IMAccount;
				if(account is null)
					return;

				// Accounts that limit reactions get a picker with only that list. Otherwise the
				// full emoji balloon opens, including the account's custom emoji.
				if(account.AllowedReactions.Any())
				{
					balloonManager.ShowBalloon<BaloonReactions>(message, this, rect, BalloonAlignment.Top, this, balloonManager, account.AllowedReactions);
				}
				else
				{
					balloonManager.ShowBalloon<BalloonEmoji>(message, this, rect, BalloonAlignment.Top, this, new CustomEmojiList(account.CustomEmoji) { Enabled = true }, account.MaxEmojiVersion, balloonManager);
				}
			});
		}

		/// <summary>
		/// Toggles a reaction. When the current user already has a reaction with this name on the
		/// message, it is deleted; otherwise it is added. A missing name is derived from the emoji
		/// code.
		/// </summary>
		internal async Task AddMessageReaction(IIMMessage message, string emojiCode, string? emojiName)
		{
			emojiName ??= SlackEmojiParser.Instance.GetSlackEmojiShortName(emojiCode);

			if(message.Channel?.PrimaryIM is { } channel && message.UniqueId != null && this.chatProperties?.IMAccount is { } account)
			{
				try
				{
					var reaction = new MessageReaction(message.UniqueId, emojiName, emojiCode);
					if(message.Reactions.Any(r => r.Name == emojiName && r.UserUin == account.UserUin))
						await account.DeleteReaction(channel, reaction);
					else
						await account.AddReaction(channel, reaction);
				}
				catch(Exception e)
				{
					// Any failure from the account is reported in a modal box instead of escaping
					// the async method.
					MessageBox.Show(this, string.Format(MailClient.Resources.UI.Chat.MessageReactionError, e.Message), MailClient.Resources.UI.Chat.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Opens the remind-me form for the message. Posted messages and a missing chatProperties
		/// are ignored.
		/// </summary>
		public void RemindMeMessage(IIMMessage message)
		{
			if(message is null || message.Flags.HasFlag(IMFlags.Posted) || this.chatProperties is null)
				return;

			FormChatRemindMe.ShowRemindMe(message, this.chatProperties.IMAccount);
		}

		public void OpenSelectedMessageThread()
		{
			this.OpenMessageThread(this.SelectedMessage);
		}

		/// <summary>
		/// Highlights the message in the page by its msg_ element id and keeps it as
		/// SelectedMessage, so later commands act on it.
		/// </summary>
		public void SelectMessage(IIMMessage message)
		{
			this.webBrowser.ExecuteJavaScript("selectMessage('msg_" + message.UniqueId + "');");
			this.SelectedMessage = message;
		}

		#endregion

		#region Helper methods

		private void OpenMessageThread(IIMMessage? message)
		{
			// A message that has a Thread opens that thread. A message without one opens its own
			// UniqueId as the thread root, so replies attach to it.
			var threadId = (string.IsNullOrEmpty(message?.Thread) ? message?.UniqueId : message.Thread);
			if(threadId != null && this.Channel != null)
			{
				var account = this.chatProperties?.IMAccount;
				if(account != null)
				{
					IMManager.Instance.StartChat(this, account, this.Channel, threadId, false);
				}
			}
		}

		/// <summary>
		/// Resolves a chat partner to a channel that can be opened, returning null when it cannot
		/// be opened or when anything throws. Only the not-found case shows an error to the user.
		/// </summary>
		private async Task<IContact?> FindChannelForUser(string specificUin)
		{
			IContact? channel = null;
			try
			{
				channel = chatProperties is null ? null : await chatProperties.IMAccount.GetChannel(specificUin, tokenSource!.Token);

				if(channel == null)
				{
					MessageBox.Show(this, MailClient.Resources.UI.Chat.ChannelNotFoundMessage, MailClient.Resources.UI.Chat.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return null;
				}

				var im = channel.PrimaryIM!;
				// A personal contact that points to another SpecificUin is resolved again using
				// that id. When Uin equals SpecificUin, no further lookup is made.
				if(im.ContactType == IMContactType.Personal && specificUin != im.SpecificUin && im.Uin != im.SpecificUin)
				{
					return await FindChannelForUser(im.SpecificUin);
				}

				// Personal and System channels left at this point cannot host a chat, so the
				// caller gets null.
				if(im.ContactType is IMContactType.Personal or IMContactType.System)
					return null; // Can't start this chat
			}
			catch(Exception)
			{
				return null;
			}

			return channel;
		}

		#endregion

#region Events

		#region context menu events

		/// <summary>
		/// Sets up the browser context menu for the element that was clicked. The message kept in
		/// the menu's Tag is read before Tag is replaced with the current menu parameters.
		/// </summary>
		private void webBrowser_BeforeContextMenuOpen(object sender, BeforeContextMenuOpenEventArgs e)
		{
			var existingMessage = this.menuStripWebBrowser.Tag as IMMessage;
			this.menuStripWebBrowser.Tag = e.Params;
			if(this.chatProperties is null)
			{
				e.Cancel = true;
				return;
			}

            // The image URL is the image source, except that a link starting with "openfile" wins.
            // Open and download are offered only when a URL exists and it does not start with
            // "img".
            string? imageUrl = e.Params.HasImageContents && e.Params.SourceUrl != null ? e.Params.SourceUrl : null;
			if (e.Params.HasImageContents && e.Params.LinkUrl != null)
            {
                if(e.Params.LinkUrl.StartsWith("openfile"))
                    imageUrl = e.Params.LinkUrl;
            }
            this.menuItem_WebBrowser_OpenImage.Visible = this.menuItem_WebBrowser_DownloadImage.Visible = (imageUrl != null) && (!imageUrl.StartsWith("img"));
			this.menuItem_WebBrowser_OpenImage.Tag = imageUrl;

			this.menuItem_WebBrowser_DownloadImage.Tag = imageUrl;

			// Copy is also enabled for images linked through openimage or openfiletransfer, even
			// when CEF itself reports that nothing can be copied.
			this.menuItem_WebBrowser_Copy.Enabled = (e.Params.EditState & CefContextMenuEditState.CanCopy) != 0 ||
				 (e.Params.HasImageContents &&
					(e.Params.LinkUrl != null) && (e.Params.SourceUrl != null) &&
					(e.Params.LinkUrl.StartsWith("openimage") || e.Params.LinkUrl.StartsWith("openfiletransfer"))
				 );

			this.menuItem_WebBrowser_CopyLinkAddress.Visible = 
				(e.Params.LinkUrl != null) 
				&& (CustomUriSchemes.IsUserVisibleScheme(new Uri(e.Params.LinkUrl).Scheme)); // not for System URLs

			// Channel-level flags decide which items are visible, while message-level operations
			// decide which are enabled. Both become None when the provider or channel is missing.
			var operations = this.HistoryProvider?.GetSupportedMessageActions(existingMessage) ?? ChatMessageActionType.None;
			var channelActions = ChatChannelActionType.None;
			if(this.Channel is Storage.Application.Contact.ContactItem channel)
				channelActions = this.HistoryProvider?.GetSupportedChannelActions(channel.GetChannelInfo())
								 ?? ChatChannelActionType.None;

			var allowChannelActions = this.chatProperties?.IMAccount.SupportsChannels() ?? false;
			// A message can be answered or shared only when it exists and is neither Posted nor
			// Deleted.
			var messageCanBeReplied = existingMessage is not null && 
			                          !existingMessage.Flags.HasFlag(IMFlags.Posted) &&
									  !existingMessage.Flags.HasFlag(IMFlags.Deleted);

			this.menuItem_WebBrowser_ReplyInThread.Visible = allowChannelActions && (this.chatProperties?.CanReplyToMessage ?? false) && !this.IsThread;
			this.menuItem_WebBrowser_AddReaction.Visible = allowChannelActions && channelActions.HasFlag(ChatChannelActionType.AddReaction);
			this.menuItem_WebBrowser_Share.Visible = allowChannelActions;
			this.menuItem_WebBrowser_Save.Visible = existingMessage != null && channelActions.HasFlag(ChatChannelActionType.SaveMessage);
			this.menuItem_WebBrowser_RemindMe.Visible = allowChannelActions && channelActions.HasFlag(ChatChannelActionType.RemindMe);
			this.menuItem_WebBrowser_Invite.Visible = this.Channel != null && channelActions.HasFlag(ChatChannelActionType.Invite);
			this.menuItem_WebBrowser_Delete.Visible = allowChannelActions;
			this.menuItem_WebBrowser_Separator1.Visible = allowChannelActions;

			this.menuItem_WebBrowser_ReplyInThread.Enabled = messageCanBeReplied;
			this.menuItem_WebBrowser_AddReaction.Enabled = operations.HasFlag(ChatMessageActionType.React);
			this.menuItem_WebBrowser_Share.Enabled = messageCanBeReplied;
			this.menuItem_WebBrowser_Save.Enabled = operations.HasFlag(ChatMessageActionType.Save);
			this.menuItem_WebBrowser_RemindMe.Enabled = operations.HasFlag(ChatMessageActionType.RemindMe);
			this.menuItem_WebBrowser_Delete.Enabled = operations.HasFlag(ChatMessageActionType.Delete);
			
			// Invite may have been made visible by the channel flags above, but it is hidden again
			// for direct channels.
			if(this.menuItem_WebBrowser_Invite.Visible)
			{
				if(this.Channel is ContactItem contactItem)
				{
					// In direct channels, hide invite option
					this.menuItem_WebBrowser_Invite.Visible = contactItem.PrimaryIM.EnsureNotNull().ContactType != IMContactType.Direct;
				}
			}

		}
		#endregion


#endregion
    }
}
