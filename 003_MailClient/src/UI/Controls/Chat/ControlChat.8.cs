/*
 * Handles commands that the chat-history browser and the message composer send from JavaScript,
 * input from keys, drag-and-drop and the clipboard, and the chat-state notices sent to the other
 * side. Each browser callback reads a command name from argument 0. That command then drives one
 * of several things: tooltip balloons, message selection, which message the context-menu items act
 * on, paging of older or later history, or the composer's height. Drops and pastes all go through
 * pasteDataObject, which turns mail attachments, item attachments, file drops, virtual files, file
 * promises or bitmaps into files for controlAttachments. Typing moves the own chat state between
 * Active, Composing and Inactive through changeChatState, which resends Composing once more than
 * two seconds have passed since the last one.
 */
using MailClient.Common.UI;
using System.Drawing;
using System.Windows.Forms;
using Xilium.CefGlue;
using MailClient.UI.Controls.Chat;
using MailClient.Storage.Application.Contact;
using MailClient.UI.DataObjects;
using System.Text;
using MailClient.Mail;
using MailClient.Utils;
using MailClient.HtmlOperations;
using MailClient.IM;
using System.Web;
using IMFileTransfer = MailClient.Accounts.IM.IMFileTransfer;
using MailClient.UI.BalloonDetail;
using MailClient.Storage.Application.IM;
using MailClient.Storage.Views;
using MailClient.Storage.Application;
using HtmlEditorControl;
using MailClient.Accounts;
using MailClient.Contact;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.UI.Forms;

namespace MailClient.UI.Controls.Chat
{
	public partial class ControlChat : UserControl, IUIDispatcher
	{
		/// <summary>
		/// Argument 0 of the message holds the command name and the other arguments depend on the
		/// command. Nothing is done before chatProperties is set, and unknown commands fall through
		/// the switch unhandled.
		/// </summary>
		private void webBrowser_JsFunctionCallback(CefProcessMessage message, CefFrame frame)
		{
			// Arguments are 1 for the tooltip text and 2 to 5 for the left, top, width and height
			// of the element in CSS units. GetBoundsFromCssUnits turns these into control bounds,
			// and the balloon is shown above them.
			void OnMenuToolTipShow(CefListValue messageArguments)
			{
				string tooltip = messageArguments.GetString(1);
				double left = messageArguments.GetDouble(2);
				double top = messageArguments.GetDouble(3);
				double width = messageArguments.GetDouble(4);
				double height = messageArguments.GetDouble(5);

				var rect = GetBoundsFromCssUnits(left, top, width, height);

				// tooltipManager is shared with the reaction balloon, which uses other values, so
				// each show path sets both settings again before it shows anything.
				tooltipManager.IgnoreThemeBackground = true;
				tooltipManager.DetailPadding = new Padding(0);
				tooltipManager.ShowBalloon<BalloonMenuTooltip>(tooltip, this, rect, BalloonAlignment.Top);
			}

			// Arguments are 1 for the message uid, 2 for the reaction id, 3 and 4 for the position
			// as doubles, and 5 and 6 for the size as ints. If the uid matches no loaded message,
			// no balloon is shown.
			void OnReactionHover(CefListValue messageArguments)
			{
				string messageUid = messageArguments.GetString(1);
				string reactionId = messageArguments.GetString(2);
				double left = messageArguments.GetDouble(3);
				double top = messageArguments.GetDouble(4);
				int width = messageArguments.GetInt(5);
				int height = messageArguments.GetInt(6);

				var rect = GetBoundsFromCssUnits(left, top, width, height);

				var message = FindMessage(messageUid);
				if (message != null)
				{
					// Remembers which message the open reaction balloon belongs to; reactionLeave
					// clears it.
					hoveredReactionMessage = message;
					tooltipManager.IgnoreThemeBackground = false;
					tooltipManager.DetailPadding = new Padding(7);
					tooltipManager.ForceHideBalloon();
					// The balloon detail receives a tuple of the account, the message and the
					// reaction id.
					tooltipManager.ShowBalloon<BalloonReactionsDetail>((Account, message, reactionId), this, rect, BalloonAlignment.Top, this);
				}
			}

			if (chatProperties is null)
				return;

			// The argument list is disposed when the callback returns, so it must not be kept past
			// this call.
			using var messageArguments = message.Arguments;
			// Index 0 holds the command name here, not a message uid, whatever the constant's name
			// says.
			const int messageUidArgument = 0;
			const int scrollToBottomArgument = 1;
			const int messageUidArgument2 = 2;

			string command = messageArguments.GetString(messageUidArgument);

			switch (command)
			{
				case "scrollCallback":
					// Argument 1 tells whether the view is at the bottom and argument 2 whether it
					// is at the top. scrolledToEnd is kept so that webBrowser_SizeChanged can keep
					// the view pinned to the bottom.
					scrolledToEnd = messageArguments.GetBool(scrollToBottomArgument);
					bool scrolledToTop = messageArguments.GetBool(2);
					if (scrolledToEnd)
						DisableHtmlElement("bottom_info");
					if (scrolledToTop)
					{
						if (HistoryProvider?.HasOlderMessages ?? false)
							LoadOlderMessages();
					}
					if (scrolledToEnd && (HistoryProvider?.HasLaterMessages ?? false))
					{
						LoadLaterMessages();
						return;
					}
					break;
				case "messageSelected":
					string messageUid2 = messageArguments.GetString(messageUidArgument2);
					var newSelectedMessage = FindMessage(messageUid2);
					// Messages are compared by hash code, and two nulls compare equal. So clicking
					// empty space while nothing is selected raises no event, while going from null
					// to a found message (null against an int) does raise SelectedMessageChanged.
					if (SelectedMessage?.GetHashCode() != newSelectedMessage?.GetHashCode())
					{
						SelectedMessage = newSelectedMessage;
						SelectedMessageChanged?.Invoke(this, SelectedMessage);
					}
					break;
				case "messageContextMenu":
					var messageUid3 = messageArguments.GetString(messageUidArgument2);
					var clickedMessage = FindMessage(messageUid3);
					if (clickedMessage != null)
					{
						// Every message menu item carries the clicked message in Tag, and its
						// click handler reads it back. If the uid is not found, the Tags keep
						// whatever message they held before.
						menuItem_WebBrowser_ReplyInThread.Tag = menuItem_WebBrowser_AddReaction.Tag = menuItem_WebBrowser_Share.Tag = menuItem_WebBrowser_Save.Tag = menuItem_WebBrowser_RemindMe.Tag = menuItem_WebBrowser_Invite.Tag = menuItem_WebBrowser_Delete.Tag = clickedMessage;
						// When this Tag holds a message, the copy handlers' cast to
						// CefContextMenuParams gives null, and they fall back to a plain browser
						// copy.
						menuStripWebBrowser.Tag = clickedMessage;
					}
					break;
				case "sendThreadReply":
					// Argument 1 is the uid of the message being replied to and argument 2 the
					// reply text, with null treated as empty. The reply goes to that message's
					// channel and thread.
					string messageUid = messageArguments.GetString(1);
					string text = messageArguments.GetString(messageUidArgument2) ?? "";
					var originalMessage = FindMessage(messageUid, true);
					if (originalMessage != null)
						SendMessage(text, originalMessage.Channel, originalMessage.Thread);
					break;
				case "textareaFocusChanged":
					// textKeyDown reads this flag to gate Ctrl+Up editing and Shift+Up/Down
					// scrolling.
					focusInEditControl = messageArguments.GetBool(1);
					break;
				case "reactionHover":
					OnReactionHover(messageArguments);
					break;
				case "reactionLeave":
					// Uses HideBalloon, unlike menuTooltipHide, which calls ForceHideBalloon.
					tooltipManager.HideBalloon();
					hoveredReactionMessage = null;
					break;
				case "menuTooltipShow":
					OnMenuToolTipShow(messageArguments);
					break;
				case "menuTooltipHide":
					tooltipManager.ForceHideBalloon();
					break;
				case "contactHover":
					OnContactHover(messageArguments);
					break;
				case "contactLeave":
					tooltipManager.HideBalloon();
					break;
			}
		}

		/// <summary>
		/// composerHeightChanged is the only command handled; argument 1 carries the inner editor
		/// height in CSS pixels.
		/// </summary>
		private void textMessage_JsFunctionCallback(CefProcessMessage message, CefFrame frame)
		{
			using var messageArguments = message.Arguments;
			const int messageUidArgument = 0;
			const int newHeightArgument = 1;

			string command = messageArguments.GetString(messageUidArgument);
			switch (command)
			{
				case "composerHeightChanged":
					float zoom = textMessage.WebBrowser.Zoom / 100f; // Zoom level integer percentage to factor
					SizeF dpiScaling = ScaleUtils.GetScaleFactor(this); // This is usually device dependent
					int innerComposerHeight = messageArguments.GetInt(newHeightArgument); // This one is CSS px
					if (innerComposerHeight == 0) // This is causing ControlMessageEditor being removed from the UI
						break;
					int toolbarHeight = textMessage.Toolbar.Height; // The height of the toolbar button rows
					// Example: inner height 40, zoom 125 (1.25), DPI factor 1.5, toolbar 30 and
					// vertical padding 10 give 40*1.25*1.5 = 75, then 75+30+10 = 115.
					int totalComposerHeight = (int)(innerComposerHeight * zoom * dpiScaling.Height) + toolbarHeight + textMessage.Padding.Vertical;
					// With a control 200 pixels high the 115 from above is capped to 100.
					totalComposerHeight = Math.Min(totalComposerHeight, Size.Height / 2); // Max height cannot be larger than half the control
					// The height is handed to the debouncer instead of being applied to the layout
					// directly.
					textMessageDebouncer.PendingHeight = totalComposerHeight;
					break;
			}
		}

		/// <summary>Ctrl+Enter sends, as Enter alone then makes a new line (the user chose not to send on Enter).</summary>
		private bool UseCtrlEnterToSendMsg => !SendMessageOnEnter;

		/// <summary>The newest message the user wrote of those shown, or null.</summary>
		private IIMMessage? GetLastOwnMessage()
		{
			return messages.Where(m => m.Flags.HasFlag(IMFlags.Self)).MaxBy(m => m.Time);
		}

		/// <summary>
		/// Returns null during shutdown, before a chat is loaded or after disposal. Otherwise it
		/// looks the id up in the chat folder's message items.
		/// </summary>
		private IMMessage? FindMessage(string id, bool ignoreFolderQuery = false)
		{
			if (Program.ShuttingDown || chatProperties is null || IsDisposed)
				return null;
			return chatProperties.ChatFolder.ChatMessageItems.FindItemByUniqueId(id);
		}

		/// <summary>
		/// Follows the same guards as FindMessage but searches the chat's contact folder.
		/// </summary>
		private ContactItem? FindContact(string id)
		{
			if (Program.ShuttingDown || chatProperties is null || IsDisposed)
				return null;
			return chatProperties.ContactFolder.ContactItems.FindItemByUniqueId(id);
		}

		private void webBrowser_SizeChanged(object sender, EventArgs e)
		{
			// A resize keeps the view pinned to the bottom only if the last scrollCallback
			// reported it at the end.
			if (scrolledToEnd)
			{
				webBrowser.ExecuteJavaScript("scrollBottom();");
			}
		}

		/// <summary>
		/// The drag is refused when no chat is loaded, sending is not allowed or attachments are
		/// unsupported. Bitmap data is accepted through paste only, not through a drag.
		/// </summary>
		private void ControlChat_DragEnter(object sender, DragEventArgs e)
		{
			if (chatProperties is null || CanSendMessage is false)
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			if (!SupportsAttachments)
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			if (e.Data!.GetDataPresent(DataFormats.FileDrop) ||
				FileDataObject.IsFileDataObject(e.Data) ||
				FileDataObject.IsFilePromise(e.Data) ||
				MailAttachmentDataObject.IsMailAttachmentDataObject(e.Data) ||
				AttachmentDataObject.IsAttachmentDataObject(e.Data))
			{
				e.Effect = DragDropEffects.All;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		private void ControlChat_DragDrop(object sender, DragEventArgs e)
		{
			// The result of pasteDataObject is not used here.
			pasteDataObject(e.Data!);
		}

		/// <summary>
		/// Returns true only for mail-attachment and item-attachment data objects.
		/// </summary>
		private bool HasDataObject(IDataObject data, bool includeFiles)
		{
			if (MailAttachmentDataObject.IsMailAttachmentDataObject(data))
				return true;

			if (AttachmentDataObject.IsAttachmentDataObject(data))
				return true;

			return false;
		}

		/// <summary>
		/// Returns true when something was added to controlAttachments. The first matching format
		/// wins: if it yields no files, false is returned without trying the later formats.
		/// </summary>
		private bool pasteDataObject(IDataObject data)
		{
			if (chatProperties is null || CanSendMessage is false)
				return false;

			if (ContactIM is null)
				return false;

			if (!SupportsAttachments)
				return false;

			if (MailAttachmentDataObject.IsMailAttachmentDataObject(data))
			{
				List<string> addAttachments = new();

				foreach (var attachment in MailAttachmentDataObject.GetAttachments(data))
				{
					// Each mail attachment is saved to a temporary file named after it, with an
					// empty string passed when it has no name.
					string tempFileName = TemporaryFilesManager.GetTemporaryFileName(attachment.FileName ?? string.Empty);
					UI.Mail.CommonOperations.SaveAttachment(this, attachment, tempFileName, null);
					addAttachments.Add(tempFileName);
				}

				if (addAttachments.Count > 0)
				{
					controlAttachments.AddAttachments(addAttachments.ToArray());
					return true;
				}
			}
			else if (AttachmentDataObject.IsAttachmentDataObject(data))
			{
				List<string> addAttachments = new();

				foreach (var attachment in AttachmentDataObject.GetAttachments(data))
				{
					string tempFileName = TemporaryFilesManager.GetTemporaryFileName(attachment.Filename);
					Attachments.CommonOperations.SaveAttachment(this, attachment.ParentItem, attachment, tempFileName);
					addAttachments.Add(tempFileName);
				}


				if (addAttachments.Count > 0)
				{
					controlAttachments.AddAttachments(addAttachments.ToArray());
					return true;
				}
			}
			else if (data.GetDataPresent(DataFormats.FileDrop))
			{
				// Dropped paths are added as they are, without being copied.
				if (data.GetData(DataFormats.FileDrop) is string[] files && files.Length > 0)
				{
					controlAttachments.AddAttachments(files);
					return true;
				}
			}
			else if (FileDataObject.IsFileDataObject(data))
			{
				// Virtual file contents have no path of their own, so they are written to
				// temporary files first.
				string[] files = FileDataObject.SaveFilesToTemp(this, data);
				if (files.Length > 0)
				{
					controlAttachments.AddAttachments(files);
					return true;
				}
			}
			else if (FileDataObject.IsFilePromise(data))
			{
				// Returns whatever ReceivePromisedFiles returns. The callback adds each delivered
				// path, but only if the control has not been disposed by then.
				return FileDataObject.ReceivePromisedFiles(data, (path) =>
				{
					if (!IsDisposed)
					{
						controlAttachments.AddAttachments(path);
					}
				});
			}
			else if (data.GetDataPresent(DataFormats.Bitmap))
			{
				if (UIUtils.GetImageFromDataObject(data) is System.Drawing.Image image)
				{
					// The decoded image is disposed once it has been written out as PNG.
					using (image)
					{
						AddImageFromBitmap(image, Resources.UI.Controls_base.ClipboardImage);
						return true;
					}
				}
			}

			return false;
		}

		private void AddImageFromBitmap(System.Drawing.Image image, string name)
		{
			if (ContactIM is null)
				return;

			// A fresh temporary subfolder keeps equal names apart. Path.ChangeExtension turns a
			// name such as "Image" into "Image.png".
			string filePath = Path.Combine(TemporaryFilesManager.CreateTemporarySubfolder(), Path.ChangeExtension(name, "png"));
			UIUtils.SaveImageToFile(image, filePath, System.Drawing.Imaging.ImageFormat.Png);
			controlAttachments.AddAttachments(filePath);
		}

		private async void textMessage_KeyDown(object sender, KeyEventArgs e)
		{
			// The order of branches matters. Example: with SendMessageOnEnter true, Enter and
			// Ctrl+Enter both send in the second branch. With it false, plain Enter matches no
			// branch and Ctrl+Enter reaches the last one.
			if (e.KeyCode == Keys.Return && e.Modifiers == Keys.Shift)
			{
				ClearTextMessage(false);
			}
			else if (e.KeyCode == Keys.Return && (e.Modifiers == Keys.Control || e.Modifiers == Keys.None) && !UseCtrlEnterToSendMsg)
			{
				Send();
			}
			else if (e.KeyCode == Keys.Up)
			{
				// The key is consumed even when there is no own message or the account cannot edit
				// it.
				if (e.Modifiers == Keys.Control && focusInEditControl)
				{
					var lastMessage = GetLastOwnMessage();
					if (lastMessage is not null && Account?.GetSupportedMessageActions(lastMessage).HasFlag(ChatMessageActionType.Edit) == true)
					{
						StartMessageEditing(lastMessage);
					}

					e.Handled = true;
					e.SuppressKeyPress = true;
				}
				else if (e.Modifiers == (Keys.Control | Keys.Shift))
				{
					FindMessage("prevMessage");
				}
				else if (e.Modifiers == Keys.Shift && focusInEditControl)
				{
					// Shift+Up and Shift+Down scroll the history browser while focus stays in the
					// composer.
					webBrowser.Browser.GetMainFrame().ExecuteJavaScript("scrollUp();", null, 0);
				}
			}
			else if (e.KeyCode == Keys.Down)
			{
				if (e.Modifiers == (Keys.Control | Keys.Shift))
				{
					FindMessage("nextMessage");
				}
				else if (e.Modifiers == Keys.Shift && focusInEditControl)
				{
					webBrowser.Browser.GetMainFrame().ExecuteJavaScript("scrollDown();", null, 0);
				}
			}
			else if (e.KeyCode == Keys.Return && e.Modifiers == Keys.Control && UseCtrlEnterToSendMsg)
			{
				Send();
			}
		}

		private void CopyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The context-menu Tag may hold CefContextMenuParams, a message or nothing; anything
			// but params leads to a plain browser copy.
			var contextMenuParams = menuStripWebBrowser.Tag as CefContextMenuParams;
			if (contextMenuParams is null)
				webBrowser.Copy();
			else if (contextMenuParams.HasImageContents && contextMenuParams.LinkUrl?.StartsWith("openimage") is true)
			{
				// The image data is fetched under a progress dialog, and the clipboard is set on
				// the UI thread through SafeInvoke.
				var imageHandler = Common.UI.Controls.ImageHandlerFactory.GetImageHandler(EncodedImageUriToUrl(new Uri(contextMenuParams.LinkUrl)));
				if (imageHandler != null)
				{
					using var progressWindow = new Forms.formProgress(Resources.UI.Controls_base.Copy,
					 new Forms.formProgress.DoWorkHandler((own, worker, ea, cancellationToken) =>
					 {
						 var stream = imageHandler.GetDataStream();
						 if (stream != null)
						 {
							 this.SafeInvoke(() => CopyToClipboard(stream));
							 stream.Close();
						 }
					 }), true);

					progressWindow.ShowDialog();
				}
			}
			else if (contextMenuParams.HasImageContents && contextMenuParams.LinkUrl?.StartsWith("openfiletransfer") is true)
			{
				// The host part of the link is the file-transfer id. Only completed transfers are
				// copied, by reading the saved file as an image.
				var fileTransfer = IMManager.Instance.FileTransferManager.GetFileTransfer(new Uri(contextMenuParams.LinkUrl).Host);
				if (fileTransfer != null && fileTransfer.State == IMFileTransfer.FileTransferState.Completed)
				{
					using var stream = File.Open(fileTransfer.FileName!, FileMode.Open, FileAccess.Read, FileShare.Read);
					CopyToClipboard(stream);
				}
			}
			else
				webBrowser.Copy();
		}

		/// <summary>
		/// If the stream cannot be decoded because of an IOException, or the clipboard throws an
		/// ExternalException, the copy is silently dropped.
		/// </summary>
		private void CopyToClipboard(Stream imageStream)
		{
			System.Drawing.Image image;
			try
			{
				image = System.Drawing.Image.FromStream(imageStream);
			}
			catch (IOException)
			{
				return;
			}
			try
			{
				Clipboard.SetImage(image);
			}
			catch (System.Runtime.InteropServices.ExternalException)
			{
			}
		}

		private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			webBrowser.Browser.GetMainFrame().SelectAll();
		}

		private void copyLinkAddressToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var contextMenuParams = menuStripWebBrowser.Tag as CefContextMenuParams;
			if (contextMenuParams is not null)
			{
				var url = contextMenuParams.LinkUrl;
				if (!string.IsNullOrEmpty(url))
				{
					// Example: "mailto:name" becomes "name"; image links are turned back into
					// their URL.
					if (url.StartsWith("mailto:"))
						url = url.Substring(7);
					else if (url.StartsWith("openimage"))
						url = EncodedImageUriToUrl(new Uri(url));
					else if (url.StartsWith("openfiletransfer"))
					{
						url = Uri.UnescapeDataString(contextMenuParams.SourceUrl!);
						if (url.StartsWith("file:///"))
							url = url.Substring("file:///".Length);
					}
					CommonUIUtils.SetTextToClipboard(url);
				}
			}
		}

		private async void menuItem_WebBrowser_Delete_Click(object sender, EventArgs e)
		{
			var message = menuItem_WebBrowser_Delete.Tag as IMMessage;
			// The Tag is set by messageContextMenu; if it holds no message, a null uid is passed.
			await DeleteMessageAsync(message?.UniqueId);
		}

		private void menuItem_WebBrowser_ReplyInThread_Click(object sender, EventArgs e)
		{
			var message = menuItem_WebBrowser_ReplyInThread.Tag as IMMessage;
			OpenMessageThread(message);
		}

		private void menuItem_WebBrowser_AddReaction_Click(object sender, EventArgs e)
		{
			var message = menuItem_WebBrowser_AddReaction.Tag as IMMessage;
			AddReaction(message);
		}

		private void menuItem_WebBrowser_RemindMe_Click(object sender, EventArgs e)
		{
			var message = menuItem_WebBrowser_AddReaction.Tag as IMMessage;
			RemindMeMessage(message);
		}

		private async void menuItem_WebBrowser_Save_Click(object sender, EventArgs e)
		{
			await OnSaveMessageClicked(menuItem_WebBrowser_Save.Tag as IIMMessage);
		}

		private void menuItem_WebBrowser_Invite_Click(object sender, EventArgs e)
		{
			// Only a channel that is a ContactItem has a members page to show.
			if (Channel is ContactItem contactItem)
			{
				new FormChatProperties(contactItem)
				{
					StartPosition = FormStartPosition.CenterParent,
				}.ShowMembers(this);
			}
		}

		private void IMManager_IMHistoryDeleted(object sender, IMHistoryDeletedEventArgs e)
		{
			if (chatProperties is null)
				return;

			// Runs when all history was deleted or this contact's history was. The page is
			// rebuilt, the scroll handler is registered again on the new document, and the local
			// message list and the first-message state are reset.
			if (e.All || e.Uin == ContactIM?.Uin)
			{
				SetDocumentHtml(false);
				AddScrollHandlerToWebBrowser();

				messages.Clear();
				isFirstMessage = true;
			}
		}

		private void IMManager_IMChatStateChanged(object sender, IMChatStateChangedEventArgs e)
		{
			if (chatProperties is null)
				return;
			try
			{
				// Updates are skipped until the control has a handle and the browser exists. They
				// apply only when the account configuration, the specific uin and the thread all
				// match this chat.
				if (IsHandleCreated && webBrowser.Browser is not null)
				{
					if (e.Channel!.AccountId == Account?.Configuration.ConfigurationUID && ContactIM is not null)
					{
						if (ContactIM.SpecificUin == e.ChannelIM?.SpecificUin && e.Thread == Thread)
						{
							UpdateChatStateText(e.NewChatState, e.Contact);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The report records whether e.Channel was null, since the code above dereferences
				// it.
				ex.Data["channel"] = (e.Channel == null);
				Program.ErrorReporterFactory.Create().ReportException(ex, MailClient.ErrorReporter.ReporterMode.Minimal);
			}
		}

		/// <summary>
		/// Example: Composing at t=0 is sent. Composing again at t=1.5 s is not resent. At t=2.5 s
		/// it is resent, if updateComposing is set, and lastComposing restarts. Any change of state
		/// is sent at once.
		/// </summary>
		private void changeChatState(ChatStateType state)
		{
			// Send "composing" every 2 seconds until we are done. The message
			// is refreshed for delivery periodically so that it doesn't
			// timeout for both sides. The web client does the same
			// thing to keep the notification active.
			var timeSinceComposing = lastComposing.HasValue ? (DateTime.UtcNow - lastComposing.Value) : TimeSpan.Zero;
			bool refreshComposing = updateComposing && (state == ChatStateType.Composing) && (timeSinceComposing > TimeSpan.FromSeconds(2));

			if (ownChatState != state || refreshComposing)
			{
				if (ContactIM is not null && chatProperties?.IMAccount is IIMAccount imAccount)
				{
					// ownChatState changes only when a notice is actually sent, that is when a
					// contact and an IM account exist.
					ownChatState = state;
					IMManager.Instance.SendChatStateChangeNotification(imAccount, ContactIM, Thread, state);
					if (state == ChatStateType.Composing)
						lastComposing = DateTime.UtcNow;
				}
			}
		}

		private void stripButton_Send_Click(object sender, EventArgs e)
		{
			Send();
		}

		private void stripButton_CancelEdit_Click(object sender, EventArgs e)
		{
			// Only acts while a message is being edited. It clears the composer and enables the
			// attachment controls again.
			if (!editingMessageId.IsNullOrEmpty())
			{
				SetVisibility(stripButton_CancelEdit, false);
				editingMessageId = null;

				ClearTextMessage(false);

				controlAttachments.Enabled = true;
				stripButton_Attachment.Enabled = true;
			}
		}

		private void textMessage_Enter(object sender, EventArgs e)
		{
			changeChatState(ChatStateType.Active);
		}

		private void OnMessageComposing()
		{
			changeChatState(ChatStateType.Composing);
			// Restarting the timer makes its interval count from the latest change.
			timerActivity.Stop();
			timerActivity.Start();
		}

		private void textMessage_Leave(object sender, EventArgs e)
		{
			// The timer is stopped first, so it no longer runs once Inactive is sent.
			timerActivity.Stop();
			changeChatState(ChatStateType.Inactive);
		}

		private void textMessage_TextChanged(object sender, EventArgs e)
		{
			// The cleaned HTML comes back in a callback. On macOS the divs are turned into line
			// breaks before comparing.
			textMessage.WebBrowser.GetCleanedInnerHtml(delegate (string text)
			{
				if (OperatingSystem.IsMacOS())
				{
					text = ReplaceDivsWithBRs(text);
				}
				// Unchanged text is ignored, so a repeated change event sends no extra Composing.
				if (text == TextMessageText)
					return;

				TextMessageText = text;

				// For empty text, Composing is sent and then replaced at once by Active.
				OnMessageComposing();
				if (text == string.Empty)
				{
					timerActivity.Stop();
					// push the active state to the remote side
					// immediately.
					changeChatState(ChatStateType.Active);
				}
			}, CefWebBrowserEx.HtmlCleanType.SafeXMPP);
		}

		private void testMessage_PasteNeeded(object sender, HtmlEditorControl.PasteNeededEventArgs e)
		{
			try
			{
				// The editor's default paste stays when the clipboard is empty or holds no data
				// object of its own.
				var dataObject = Clipboard.GetDataObject();
				if (dataObject is null)
					return;
				if (BaseDataObject.GetClipboardDataObject() is null)
					return;
				bool hasText = dataObject.GetDataPresent(DataFormats.Text) || dataObject.GetDataPresent(DataFormats.OemText) || dataObject.GetDataPresent(DataFormats.UnicodeText);
				// Attachments, files and images are taken over as attachments, and the editor's
				// own paste is suppressed.
				if (pasteDataObject(dataObject))
				{
					e.Mode = HtmlEditorControl.PasteMode.AlwaysIntercept;
					return;
				}
				if (hasText && dataObject.GetData(DataFormats.Text, true) is string text && !string.IsNullOrEmpty(text))
				{
					// Text is pasted as plain text. TextChanged is then called by hand so the new
					// text is read and the chat state is updated.
					textMessage.WebBrowser.PastePlain(_ =>
					{
						textMessage_TextChanged(null!, EventArgs.Empty);
					});

					e.Mode = HtmlEditorControl.PasteMode.AlwaysIntercept;
				}
			}
			catch (Exception)
			{
			}
		}

		protected static string ReplaceDivsWithBRs(string text)
		{
			// Example: "a<div>b</div>" becomes "a<br>b".
			return text.Replace("<div>", "<br>").Replace("</div>", "");
		}

		private void UpdateControlsVisibility()
		{
			// only show message editor if supported by IIMContact or
			// individually restricted from writing
			bool showMessageEditor = CanSendMessage &&
				Channel?.PrivacyClass.Class is null or not StandardContactClass.ReadOnly;

			// For channel-type contacts the result is worked out again from the contact's own
			// privacy class, falling back to Channel's. CanSendMessage is not checked in this
			// branch.
			if (ContactIM?.ContactType == IMContactType.Channel)
			{
				showMessageEditor = (FindContact(ContactIM.SpecificUin)?.PrivacyClass.Class
					?? Channel?.PrivacyClass.Class) is not StandardContactClass.ReadOnly;
			}

			textMessage.Visible = showMessageEditor;
		}

		void IUIDispatcher.Dispatch(Delegate methodDelegate, params object[] parameters)
		{
			// Queues the call on the UI thread without waiting for it, and invokes the delegate by
			// reflection with the given parameters.
			this.SafeBeginInvoke<object>(() => methodDelegate.DynamicInvoke(parameters)!);
		}

		bool IUIDispatcher.CheckAccess()
		{
			// True when the caller is already on the UI thread.
			return !this.SafeInvokeRequired();
		}

		private void SafeInvokeLocal(Action action)
		{
			// Suppressing flow keeps the caller's ExecutionContext, including AsyncLocal values,
			// from flowing into the call marshalled to the UI thread.
			using (ExecutionContext.SuppressFlow())
			{
				this.SafeInvoke(action);
			}
		}

		private void SafeBeginInvokeLocal(Action action)
		{
			using (ExecutionContext.SuppressFlow())
			{
				this.SafeBeginInvoke(action);
			}
		}
	}
}
