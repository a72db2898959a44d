/*
 * Drives the chat view's embedded browser: it loads the first page of history once the document is
 * ready, sends typed text or attached files, and routes clicks on in-page links to chat actions.
 * The load handler fills the page through the history provider and then calls the date, avatar and
 * file-transfer refresh helpers. Sending starts from the Enter-key handler: script in the text
 * editor decides whether the key press sends, and then SendMessage posts either files or a
 * composed message through the account. Link clicks on the chat app's own URL scheme are
 * dispatched by host name to scrolling, paging, thread, file and save actions.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Web;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Commands;
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Common.UI.Constants;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Contact;
using MailClient.IM;
using MailClient.Protocols.AI;
using MailClient.Resources.UI;
using MailClient.Resources.UI.Controls;
using MailClient.Storage;
using MailClient.Storage.Views;

namespace MailClient.UI.Controls.Chat;

public partial class ControlChat : UserControl, IUIDispatcher
{
    #region Old stuff

    /// <summary>
    /// Handles two browser events: a blank page starting to load triggers SetDocumentHtml(false),
    /// and the finished document triggers the one-time setup and history load.
    /// </summary>
    private async void OnBrowserDocumentCompleted(object sender, CefWebBrowserEx.DocumentChangeEventArgs e)
    {
        if (e.ChangeType == CefWebBrowserEx.DocumentChangeType.LoadStart && e.Frame.Url == "about:blank")
        {
            SetDocumentHtml(false);
        }
        else if (e.ChangeType == CefWebBrowserEx.DocumentChangeType.DocumentLoaded)
        {
            // The change handler is detached before scripts are added and the overlay is hidden,
            // so this setup does not react to its own changes.
            webBrowser.DocumentChange -= OnDocumentChange;
            AddScripts();
            panelOverlay.Visible = false;

            // Local copies keep the same properties and provider for the whole method, even if the
            // fields change while the awaits below are pending.
            var properties = chatProperties;
            var historyProvider = this.historyProvider;
            if (properties != null && historyProvider != null)
            {
                EnableHtmlElement(loadingClass);
                
                // DeleteHistory for this contact is called only when the account is online, the
                // server archives messages and a contact is set, and only before the first page is
                // requested.
                if (properties.IMAccount.GetOnlineState(out var _)
                    && properties.IMAccount.Capabilities.HasFlag(IMAccountCapabilities.ArchiveMessages) 
                    && ContactIM != null)
                {
                    properties.IMAccount.DeleteHistory(ContactIM.IMType, ContactIM.Uin);
                }

                // The token is read once before any await; it is checked after each await so that
                // a cancelled load stops before it touches the page.
                var cancellationToken = this.tokenSource.Token;
                var page = await historyProvider.GetOlderMessages(cancellationToken);

                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                var messages = page.Messages;
                var threadReplies = await GetThreadRepliesForMessages(messages);

                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                DisableHtmlElement(loadingClass);

                if (historyProvider.HasLaterMessages)
                {
                    EnableHtmlElement(showLaterMessagesClass);
                }

                if (shouldActivateTextBox)
                {
                    ActiveControl = textMessage.WebBrowser;
                }
                
                // A thread's root message is added first, with the second argument true, so it
                // comes before the replies.
                if (properties.ThreadMessage != null)
                {
                    AddMessagesToControl([properties.ThreadMessage], true);
                }
                
                if (messages.Any())
                {
                    // Messages already held in this.messages are filtered out, so a message that
                    // is already shown is not added twice.
                    AddMessagesToControl(messages.Where(m => !this.messages.Contains(m)).ToArray(), false);
                    AddThreadReplies(threadReplies);

                    // If the page contains the message at which history was split, that message is
                    // selected before the view scrolls to the bottom.
                    var historySplitIndexMessage = messages.FirstOrDefault(m => m == properties.HistorySplitIndexMessage);
                    if (historySplitIndexMessage != null)
                    {
                        SelectMessage(historySplitIndexMessage);
                    }

                    webBrowser.ExecuteJavaScript("scrollBottom();");
                }

                // Only one notice is shown, in priority order: the provider's localized error,
                // then a generic loading error, then "no messages" for an empty, non-thread view
                // whose archive is not still loading.
                if (!page.LocalizedError.IsNullOrEmpty())
                {
                    ShowErrorMessage(page.LocalizedError);
                }
                else if (page.HasError)
                {
                    ShowErrorMessage(Controls_base.ChatLoadingErrorMessage);
                }
                else if (!messages.Any() && !page.ArchiveLoading && !IsThread)
                {
                    ShowErrorMessage(Controls_base.NoMessagesToShow);
                }
                
                UpdateDatesAndAvatars();
                UpdateFileTransfers();

                // The flag is set only after the page is filled and refreshed; the cancelled paths
                // above return without setting it.
                loadingFinished = true;
                webBrowser.ExecuteJavaScript($"windowResized()");
            }
        }
    }

    /// <summary>
    /// Toggles the saved state of a message on the server: a saved message is unsaved and any other
    /// message is saved.
    /// </summary>
    private async Task OnSaveMessageClicked(IIMMessage message)
    {
        // Messages with no unique id and messages flagged as deleted are ignored.
        var uid = message?.UniqueId;
        if (uid == null || message.Flags.HasFlag(IMFlags.Deleted))
        {
            return;
        }

        // The contact's IM is preferred; the channel's primary IM is used only when no contact is
        // set.
        var uin = (ContactIM ?? message.Channel?.PrimaryIM)?.Uin;
        if (uin == null)
        {
            return;
        }

        // With no history provider the action set is None, so the ShowArchivedMessage check fails
        // and nothing happens.
        var actions = HistoryProvider?.GetSupportedMessageActions(message) ?? ChatMessageActionType.None;
        if (!actions.HasFlag(ChatMessageActionType.ShowArchivedMessage))
        {
            return;
        }

        var account = chatProperties?.IMAccount;
        if (account == null)
        {
            return;
        }

        try
        {
            if (message.Flags.HasFlag(IMFlags.Saved))
            {
                await account.UnsaveMessage(uid, uin);
            }
            else
            {
                await account.SaveMessage(uid, uin);
            }
        }
        catch(Exception ex)
        {
            // Any failure from the account is reported in a message box that includes the
            // exception text; it is not rethrown.
            MailClient.Common.UI.MessageBox.Show(this, string.Format(MailClient.Resources.UI.Chat.SaveMessageError, ex.Message), MailClient.Resources.UI.Chat.Error,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Sends the editor text, the attached files, or both to the channel, optionally inside a
    /// thread, and handles success and failure the same way for both paths.
    /// </summary>
    private async void SendMessage(string text, IContact? channel, string? thread = null)
    {
        var account = chatProperties?.IMAccount;
        if (channel is null || account is null)
        {
            return;
        }

        var primary = channel.PrimaryIM.EnsureNotNull();

        if (!SendMessageOnEnter)
        {
            // When Enter does not send, each block is preceded by a line break, e.g.
            // "a<div>b</div>" becomes "a<br><div>b</div>".
            text = text.Replace("<div>", "<br><div>");
        }

        // Entities are decoded and <br> tags are removed before the emptiness test, so text made
        // only of line breaks is not sent unless there are attachments.
        if (HttpUtility.HtmlDecode(text).Replace("<br>", "").IsNullOrEmptyOrWhitespace() && !controlAttachments.Attachments.Any())
        {
            return;
        }

        // The composer is built before the connection check; its UniqueId, tested below, decides
        // whether this send is treated as an edit.
        var composer = new IMMessageComposer(
            primary.ContactOid,
            channel,
            channel,
            primary.IMType,
            primary.SpecificUin,
            IMFlags.FromMe,
            DateTime.UtcNow,
            thread ?? string.Empty,
            string.Empty,
            text,
            MessageType.Standard,
            editingMessageId);

        if (!account.IsConnected())
        {
            MailClient.Common.UI.MessageBox.Show(ParentForm, Controls_base.MessageCannotBeSend,
                Controls_base.UnableToSendMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }
        
        var sendResult = false;
        var attachments = controlAttachments.Attachments.ToList();

        // Files are sent only when the composer has no UniqueId; an edit with attachments goes
        // through the plain message path.
        if (attachments.Any() && composer.UniqueId.IsNullOrEmpty())
        {
            // Accounts that accept a single attachment per message reject two or more files here,
            // and the text is left in the editor.
            if (account.Capabilities.HasFlag(IMAccountCapabilities.OneAttachmentSupported) && attachments.Count > 1)
            {
                MailClient.Common.UI.MessageBox.Show(ParentForm, Controls_base.ChatOneAttachmentSupported,
                Controls_base.UnableToSendMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            var files = attachments.Select(a => (a.ContentStream, a.Filename)).ToList();
            // The editor is cleared before the upload starts and again after a successful send.
            ClearTextMessage(loadDraft: false);
            sendResult = await SendFilesAsync(files, primary, thread, text);
        }
        else
        {
            // The counter is raised atomically before the sending state is shown and the message
            // is handed to IMManager with OnSendMessageCompleted as its callback.
            Interlocked.Increment(ref sendingMessages);
            SetSendingMessage();

            sendResult = IMManager.Instance.SendMessage(account, composer, OnSendMessageCompleted);
        }

        if (sendResult)
        {
            ClearTextMessage(loadDraft: false);

            changeChatState(ChatStateType.Nothing);
        }
        else
        {
            // A failed send from either path is reported through the same completion handler, with
            // a Failed status.
            OnSendMessageCompleted(new CompletionEventArgs(CompletionStatus.Failed));
        }

        // After an edit has been sent, the cancel-edit handler is run to leave edit mode.
        if (!composer.UniqueId.IsNullOrEmpty())
        {
            stripButton_CancelEdit_Click(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Handles Enter in the message editor when sending on Enter is enabled; Shift, Alt or Control
    /// alone let the key through unchanged.
    /// </summary>
    private async void OnTextMessageKeyDown(KeyEventArgs e)
    {
        var tcs = new TaskCompletionSource();
        
        if (e.KeyCode == Keys.Enter && SendMessageOnEnter && !e.Shift && !e.Alt && e.Modifiers != Keys.Control)
        {
            // An empty editor with no attachments swallows the Enter key without asking the page.
            if (TextMessageText.IsNullOrEmpty() && controlAttachments.ItemsCount == 0)
            {
                e.SuppressKeyPress = true;
                return;
            }

            // The editor page's canSendOnEnterPress() decides: a result of "0" suppresses the key,
            // and any other value, including a non-string result, sends the current text to the
            // channel and thread.
            textMessage.WebBrowser.EvaluateJavaScript("canSendOnEnterPress()", textMessage.WebBrowser.Browser?.GetMainFrame(), (object? message) =>
            {
                var messageString = message as string ?? string.Empty;
                if (messageString == "0")
                {
                    e.SuppressKeyPress = true;
                }
                else
                {
                    SendMessage(TextMessageText, Channel, Thread);
                }
                
                tcs.TrySetResult();
            });
        }

         await tcs.Task;
    }

    /// <summary>
    /// Routes links clicked in the chat page: external URLs open through BrowserUtils, and chat-app
    /// URLs are dispatched by their host name.
    /// </summary>
    private async void webBrowser_BrowserLinkClicked(object? sender, BrowseEventArgs e)
    {
        var response = e.Request;

        try
        {
            if (!response.Url.StartsWith(Constants.ChatAppUrl))
            {
                BrowserUtils.BrowseLink(this.FindForm(), response.Url, chatProperties?.IMAccount);
                return;
            }

            // "#" is escaped as "%23" before parsing, so it stays in the path instead of starting
            // a URI fragment; the host then names the action.
            var uri = new Uri(e.Url.Replace("#", "%23"));
            var action = uri.Host;

            if (chatProperties != null)
            {
                switch (action)
                {
                    case "in-reply-to":
                        // Segments[0] is the root "/", so Skip(1).First() is the first path
                        // segment, which holds the message id.
                        var messageId = uri.Segments.Skip(1).First();
                        await ScrollToPredecessorMessageIfNeeded(messageId, false);
                        SelectMessageById(messageId);
                        break;

                    case "show-later-messages":
                        if (historyProvider != null)
                        {
                            DisableHtmlElement(showLaterMessagesClass);
                            EnableHtmlElement(loadingClass);

                            // Later messages are fetched through UpdateMessageHistory while the
                            // "show later" link is hidden and the loading marker is shown; the
                            // link returns only if the provider reports more.
                            await UpdateMessageHistory(async cancellationToken => await historyProvider.GetLaterMessages(cancellationToken));

                            DisableHtmlElement(loadingClass);

                            if (historyProvider.HasLaterMessages)
                            {
                                EnableHtmlElement(showLaterMessagesClass);
                            }
                        }

                        break;

                    case "archive-message":
                        var archiveMessage = GetMessageForRequest(e.Request);
                        if (archiveMessage == null)
                        {
                            return;
                        }
                        await OpenArchivedMessage(archiveMessage);
                        break;
                    case "save-message":
                        var saveMessage = GetMessageForRequest(e.Request);
                        if (saveMessage == null)
                        {
                            return;
                        }
                        await OnSaveMessageClicked(saveMessage);
                        break;
                    case "show-thread":
                        {
                            var targetMessage = GetMessageForRequest(e.Request);
                            if (targetMessage != null)
                            {
                                // The scroll helper is awaited with true before switching to the
                                // thread of the clicked message.
                                await ScrollToPredecessorMessageIfNeeded(targetMessage, true);
                                await SwitchToThread(targetMessage);
                            }
                            break;
                        }

                    case "load-more-thread-replies":
                        var loadMoreMessage = GetMessageForRequest(e.Request);
                        if (loadMoreMessage != null)
                        {
                            await LoadMoreThreadReplies(loadMoreMessage);
                        }
                        break;

                    case "load-more-thread-replies-above":
                        var loadMoreMessageAbove = GetMessageForRequest(e.Request);
                        if (loadMoreMessageAbove != null)
                        {
                            await LoadMoreThreadReplies(loadMoreMessageAbove, ReplyDirection.Older);
                        }
                        break;

                    
                    case "show-participant":
                        {
                            if (this.FindForm() is ChatForm frm)
                            {
                                // The participant segment is unescaped and turned into a search
                                // filter, e.g. "a%20b" becomes "from:a b", and then the form's
                                // search control is toggled.
                                frm.GlobalSearchValue = $"from:{Uri.UnescapeDataString(uri.Segments.Skip(1).First())}";
                                frm.ToggleSearchControl();
                            }
                            break;
                        }

                    case "open-file":
                    case "open-file-in-provider":
                    {
                        var targetMessageForFile = GetMessageForRequest(e.Request);
                        if (targetMessageForFile == null)
                        {
                            return;
                        }

                        // The attachment list is read as JSON from the data-message-detail
                        // attribute of the element whose internal-id attribute equals the
                        // message's Oid.
                        var detailJson = await EvaluateJavaScriptAsync($"document.querySelector(`[data-message-detail-internal-id=\"{targetMessageForFile.Oid}\"]`).getAttribute(`data-message-detail`);") as string;
                        if (string.IsNullOrEmpty(detailJson))
                        {
                            return;
                        }

                        var detail = JsonSerializer.Deserialize<MessageAttachmentDetail>(detailJson);
                        // The last "/"-separated part of the URL is the attachment index, e.g. a
                        // URL ending in "/2" selects the third attachment.
                        var attachment = detail?.Attachments[int.Parse(e.Request.Url.Split('/').Last())];
                        if (attachment is null)
                        {
                            return;
                        }

                        var result = await OpenRemoteFileAsync(targetMessageForFile, attachment);
                        // A cancelled transfer does nothing, an error shows a message with the
                        // file name, and any other result opens the cached copy stored under
                        // "<Oid>_<FileName>".
                        switch (result)
                        {
                            case FileTransferResult.Cancelled:
                                break;
                            case FileTransferResult.Error:
                                ShowErrorMessage(string.Format(MailClient.Resources.UI.Controls_base.ChatErrorDownloadingFile, attachment.FileName));
                                break;
                            default:
                                URLHelper.OpenUrl($"file://{FileCache.GetPath($"{targetMessageForFile.Oid}_{attachment.FileName}")}");
                                break;
                        }
                        break;
                    }

                    case "load-whole-message":
                    {
                        var targetMessageForWholeMessage = GetMessageForRequest(e.Request);
                        if (targetMessageForWholeMessage == null)
                        {
                            return;
                        }

                        // The whole-message case reads the same detail attribute as the file case
                        // and passes the parsed detail to ShowWholeMessage.
                        var wholeMessageDetailJson = await EvaluateJavaScriptAsync($"document.querySelector(`[data-message-detail-internal-id=\"{targetMessageForWholeMessage.Oid}\"]`).getAttribute(`data-message-detail`);") as string;
                        if (string.IsNullOrEmpty(wholeMessageDetailJson))
                        {
                            return;
                        }

                        var detail = JsonSerializer.Deserialize<MessageAttachmentDetail>(wholeMessageDetailJson);
                        await ShowWholeMessage(targetMessageForWholeMessage, detail!);
                        break;
                    }

                    case "cancel-transfer":
                        var targetMessageForCancelTransfer = GetMessageForRequest(e.Request);
                        if (targetMessageForCancelTransfer is not null)
                        {
                            // Both the cancel and the retry requests are forwarded to the host,
                            // and nothing happens when no host is set.
                            Host?.CancelFileTransferToHistory(targetMessageForCancelTransfer);
                        }
                        break;

                    case "open-in-my-messages":
                        var selectedMessage = GetMessageForRequest(e.Request);
                        if (selectedMessage is not null)
                        {
                            MessageViewer.OpenMyMessage(selectedMessage);
                        }
                        break;

                    case "retry-transfer":
                        var targetMessageRetryForTransfer = GetMessageForRequest(e.Request);
                        if (targetMessageRetryForTransfer is not null)
                        {
                            Host?.RetryFileTransferToHistory(targetMessageRetryForTransfer);
                        }
                        break;

                    case "client-share":
                        {
                            var primaryAccountId = chatProperties?.IMAccount.UserUin;
                            if (primaryAccountId == null)
                                return;
                            
                            // Segments[1] is URL-decoded to get the client name, which is looked
                            // up for the account's user id; nothing opens if no client is found.
                            var clientName = HttpUtility.UrlDecode(uri.Segments[1]);
                            var client = await ClientManager.GetClientForAccountAsync(primaryAccountId, clientName);
                            if (client == null)
                                return;

                            ClientForm? clientForm;
                            ClientChannelViewer.TryOpenClientFormAsync(client, out clientForm);
                            break;
                        }
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception is logged together with the URL, and the method returns without
            // cancelling the navigation.
            LogManager.Error($"Handling link from chat failed, URL : {e.Url}", ex);

            return;
        }

        // Navigation is cancelled only when a chat-app link has been handled to the end of its
        // case; the early returns above skip this.
        e.Cancel = true;
    }

    #endregion
}
