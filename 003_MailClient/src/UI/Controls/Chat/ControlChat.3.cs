/*
 * Part of the chat control that keeps the embedded message browser in step with stored chat data.
 * Changes to the message view collection are posted one item at a time to the UI thread, where
 * UpdateMessage decides whether to delete, insert or re-render the element by running page script.
 * The page's scripts and element ids come from the HTML that SetDocumentHtml builds. Theme, time
 * and drag-drop handlers change that page or the composer browser. Dispose detaches every
 * subscription made on shared singletons and releases the browser-side image registrations, so a
 * closed chat stops receiving updates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using MailClient.UI.DataObjects;
using MailClient.UI.BalloonDetail;
using MailClient.Utils;
using MailClient.Utils.Text;
using MailClient.Logging;
using MailClient.IM;
using MailClient.Contact;

using MailClient.Resources;
using HtmlEditorControl;
using Licensing.Zaltavex;
using System.IO;
using InternetProtocol;
using static MailClient.Common.UI.Marshalling;
using MailClient.Common.UI.Themes;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using System.Linq;
using MailClient.Storage.Application.IM;
using MailClient.Common.UI;
using System.Threading;
using MailClient.Accounts.IM;
using MailClient.Storage.IM;
using MailClient.Protocols.ZaltaVex;
using MailClient.Accounts;
using MailClient.Protocols.Slack;
using MailClient.Protocols.Teams;
using MailClient.UI.Controls.Emoticons;
using MailClient.Storage.IM.Query;
using MailClient.Settings;
using MailClient.Settings.Client;
using MailClient.Protocols.AI;
using static MailClient.Storage.Data.KeyValueStore;
using MailClient.Accounts.AutoDiscover;

using MailClient.HtmlOperations;
using MailClient.HtmlConversion;

using MailClient.Storage.Query;
using MailClient.Collections;
using MailClient.Storage.Application;
using MailClient.Storage.Views;
using MailClient.Storage.Application.Contact;

namespace MailClient.UI.Controls.Chat
{
    public partial class ControlChat : UserControl, IUIDispatcher
    {
        #region Conditions

        /// <summary>
        /// Filters stored messages to one user and one thread. The root message is matched by its
        /// unique id in both groups, so it passes the message-type filter even when its type is
        /// none of the listed ones.
        /// </summary>
        private QueryCondition GetThreadRepliesQuery(ContactIM im, string thread)
        {
            var userQuery = GetUserQuery(im);
            return BooleanQuery.MatchAll(
                userQuery,
                //i.Thread es el id del mensaje que inicio la conversación.
                //Sus respuestas tienen el mismo thread y el id del mensaje que inició la conversación en el thread
                //Esto permite también obtener el mensaje original en la misma consulta
                BooleanQuery.MatchAny(
                    new ThreadQuery(thread),
                    new UniqueIdQuery<string>(thread)),
                BooleanQuery.MatchAny(
                    new MessageTypeQuery(MessageType.IMMessage),
                    new MessageTypeQuery(MessageType.ThreadRel),
                    new MessageTypeQuery(MessageType.StarredMsgRel),
                    new UniqueIdQuery<string>(thread)));
        }

        /// <summary>
        /// Scopes a query to one contact of one IM protocol.
        /// </summary>
        private UserQuery GetUserQuery(ContactIM im)
        {
            return new UserQuery(im.IMType, im.ContactOid);
        }

        #endregion //Conditions

        /// <summary>
        /// Add and Remove both go through UpdateMessage, which decides from the message's flags and
        /// the view mode what happens to it. Replace, Move and Reset actions are ignored.
        /// </summary>
        private void ChatMessagesView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs<IMMessage> e)
        {
            // A missing properties object means no chat is shown, so there is nothing to render.
            // The local copy is captured by the queued lambdas, so they use this instance even if
            // the field changes before they run.
            if (chatProperties is not { } properties)
                return;

            #pragma warning disable VSTHRD110
            // The execution context is kept from flowing into the callbacks queued below. The
            // using block restores flow when it ends.
            using (System.Threading.ExecutionContext.SuppressFlow())
            #pragma warning restore VSTHRD110
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        // A null item list is treated as empty. Each message is posted separately
                        // and asynchronously, so the handler does not wait for rendering.
                        foreach (var item in e.NewItems ?? [])
                            Marshalling.SafeBeginInvokeNoCheck(this, () => UpdateMessage(item, properties));
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        foreach (var item in e.OldItems ?? [])
                            Marshalling.SafeBeginInvokeNoCheck(this, () => UpdateMessage(item, properties));
                        break;
                }
            }
        }

        /// <summary>
        /// Applies one changed message to the page. It deletes, adds or re-renders the element
        /// depending on the view mode, then refreshes the thread reply counter when shown in a
        /// thread panel.
        /// </summary>
        private void UpdateMessage(IMMessage message, ChatProperties properties)
        {
            var elementId = $"msg_{message.UniqueId}";
            // DOM changes made here must not auto-scroll the view. The previous value is restored
            // at the end, so nested or earlier settings survive.
            var oldDontScroll = dontScroll;

			dontScroll = true;

            // Thread-reply and mentions views keep avatars on every message. Only the normal chat
            // collapses repeated avatars.
            bool isThreadOrStarred = properties.ShowThreadReplies || properties.ShowMyMentions;

            // && binds tighter than ||: a message is removed when it is an invisible thread root
            // with no replies, or when the starred view is shown and the message is not starred.
            if (message.Flags.HasFlag(IMFlags.ThreadRootInvisible) && (message.ThreadInfo == null || message.ThreadInfo.ReplyCount == 0) || 
                (properties.ShowStarred && !message.Flags.HasFlag(IMFlags.ChatStarred)))
            {
                // After deleting, the script re-runs the grouping and separator logic: avatars are
                // collapsed (outside thread/mentions views), the "new messages" line is re-placed
                // relative to the last read id, and date headers are recomputed.
                webBrowser.ExecuteJavaScript($@"deleteMessage('{message.UniqueId}');
											if (!{isThreadOrStarred.ToJS()}) hideAvatars();
											updateLastReadLineVisibility('msg_{ContactIM?.LastRead}', '{$"{Resources.UI.Chat.NewMessagesLineSeparatorText}".JavaScriptStringEncodeNoXmlEmbed()}');
											updateDates();");
            }
            else if (properties.ShowMyMentions && 
                     !messages.Any(m => m.UniqueId == message.UniqueId))
            {
                // In the mentions view, a message not yet on the page is added only when it
                // belongs to this account and is either the user's own message with reactions or
                // one that mentions the user.
                if (message.AccountId == properties.IMAccount.IMConfiguration.ConfigurationUID &&
                    (IsMyMessageWithReactions(message) || HasMentionMe(message)))
                {
                    AddMessagesToControl([message]);
                }
            }
            else if (properties.ShowThreadReplies && !IsThread && message.MessageType?.HasFlag(MessageType.ThreadRel) == true &&
                     !messages.Any(m => m.UniqueId == message.UniqueId)) 
            {
                // A reply for a thread the user takes part in brings its thread into the replies
                // view. The root is added first and its replies are fetched through the channel's
                // primary contact and appended after it.
                if (IsMyThreadConversation(message))
                {
                    var messageImForThreadReplies = message.Channel?.PrimaryIM;
                    var threadReplies = IMManager.Instance.GetThreadReplies(properties.IMAccount, messageImForThreadReplies, message.Thread, true);
                    AddMessagesToControl([message], false, false);
                    AddThreadReplies(threadReplies);
                }
            }
            else
            {
                // Default path: the message's HTML is rebuilt and swapped into its existing
                // element. The typeof guard skips the call when the page script is not loaded yet.
                string js = getMessageHtml(message, false).JavaScriptStringEncode();
                webBrowser.ExecuteJavaScript($"if (typeof updateMessage !== \"undefined\") {{ updateMessage('{elementId}', '{js}'); if (!{isThreadOrStarred.ToJS()}) hideAvatars(); }}");
            }

            // In a thread panel, a changed thread message may carry a new reply count. The header
            // text is rebuilt from three localized resources for one, two-to-four and five-or-more
            // replies.
            if (IsThread && message.MessageType?.HasFlag(MessageType.ThreadRel) == true)
            {
                var threadInfo = message.ThreadInfo;
                if (threadInfo is not null)
                {
                    var repliesCountText = threadInfo.ReplyCount.GetLocalizedCountText(Resources.UI.Chat.MessageThreadRepliesCount1, Resources.UI.Chat.MessageThreadRepliesCount2_4, Resources.UI.Chat.MessageThreadRepliesCount5AndMore);
                    webBrowser.ExecuteJavaScript($"if (typeof updateThreadRepliesCount !== \"undefined\") updateThreadRepliesCount('{repliesCountText}')");
                }
            }

			dontScroll = oldDontScroll;
        }

        /// <summary>
        /// Asks the page script to attach its scroll listener.
        /// </summary>
        private void AddScrollHandlerToWebBrowser()
        {
            webBrowser.ExecuteJavaScript("addScrollHandler()");
        }

        /// <summary>
        /// The control subscribed to long-lived singletons (theme manager, system events, settings,
        /// IM manager and its file transfer manager). These handlers must be removed, or those
        /// objects would keep this control alive and keep calling into it after disposal. Nothing
        /// is torn down in design mode.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!UIUtils.DesignMode && disposing)
            {
                // The handler is detached before the view is disposed and the field is cleared, so
                // a second Dispose call skips this block.
                if (chatMessagesView != null)
                {
                    chatMessagesView.CollectionChanged -= ChatMessagesView_CollectionChanged;
                    chatMessagesView.Dispose();
                    chatMessagesView = null;
                }

                ThemeManager.Instance.ThemeChanged -= ThemeManager_ThemeChanged;
                SystemEvents.TimeChanged -= SystemEvents_TimeChanged;
                Program.Settings.ValueStored -= Settings_ValueStored;
                IMManager.Instance.IMHistoryDeleted -= IMManager_IMHistoryDeleted;
                IMManager.Instance.IMChatStateChanged -= IMManager_IMChatStateChanged;
                IMManager.Instance.IMMessageSent -= IMManager_IMMessageSent;
                IMManager.Instance.IMMessagesReceived -= IMManager_IMMessagesReceived;
                IMManager.Instance.LastReadChanged -= IMManager_LastReadChanged;
                IMManager.Instance.FileTransferManager.TransferAdded -= FileTransferManager_TransferAdded;
                IMManager.Instance.FileTransferManager.TransferProgressChanged -= FileTransferManager_TransferProgressChanged;
                IMManager.Instance.FileTransferManager.TransferCompleted -= FileTransferManager_TransferCompleted;
                IMManager.Instance.FileTransferManager.TransferDeclined -= FileTransferManager_TransferDeclined;
                IMManager.Instance.FileTransferManager.TransferError -= FileTransferManager_TransferError;
                IMManager.Instance.FileTransferManager.TransferCanceled -= FileTransferManager_TransferCanceled;

                // Account events are detached only when chat properties were set, since they are
                // the only link to the account.
                if (chatProperties?.IMAccount is { } imAccount)
                {
                    imAccount.ArchiveMessagesLoaded -= IMAccount_ArchiveMessagesLoaded;
                    ((IAccount)imAccount).OnlineChanged -= IMAccount_OnlineChanged;
                }

                // Avatars registered under names in the shared image protocol are removed, so they
                // don't stay registered after the chat closes.
                foreach (var availableAvatar in availableAvatars)
                {
                    ImageProtocol.RemoveImageIfExists(availableAvatar);
                }

                // The composer's drag-drop and emoticon handlers are detached in the same block as
                // the download client.
                if (webClient != null)
                {
                    textMessage.WebBrowser.DragDrop -= controlBody_DragDrop;
                    textMessage.WebBrowser.DragEnter -= controlBody_DragEnter;

                    textMessage.stripButton_Emoticons.ItemSelected -= StripButton_Emoticons_ItemSelected;

                    webClient.DownloadFileCompleted -= WebClient_DownloadFileCompleted;
                    webClient.Dispose();
                    webClient = null;
                }

                // Pending work is cancelled before the history provider and helpers it may use are
                // disposed.
                tokenSource.CancelSafelyAndDispose();
                historyProvider?.Dispose();

                atMentionPopupHelper.DefaultSuggestions -= GetDefaultContactSuggestions;
                hashChannelPopupHelper.DefaultSuggestions -= GetDefaultChannelSuggestions;

                // Cancels any pending delayed update of the last message before the managers below
                // are disposed.
                CancelLastMessageUpdate();

                balloonManager?.Dispose();
                tooltipManager?.Dispose();
                textMessageDebouncer.Dispose();
            }

            // Designer-created components are released even in design mode.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Checks run in a fixed order: a plain file list is pasted as attachments; a virtual file
        /// object is saved to temp files and attached; HTML is inserted as escaped text at the drop
        /// point in the composer; anything else is offered to the attachments control. Attachment
        /// drags that started in this control, and chats without attachment support, are ignored.
        /// </summary>
        private void controlBody_DragDrop(object sender, DragEventArgs e)
        {
            if (controlAttachments.Dragging || !SupportsAttachments)
                return;

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                if (e.Data.GetData(DataFormats.FileDrop) is string[])
                    controlAttachments.PasteFromDataObject(e.Data);
            }
            else if (FileDataObject.IsFileDataObject(e.Data))
            {
                string[] files = FileDataObject.SaveFilesToTemp(this, e.Data);
                if (files.Length > 0) 
                    controlAttachments.AddAttachments(files);
                
                // No drop effect is reported to the drag source once the data has been taken here.
                e.Effect = DragDropEffects.None;
            }
            else if (e.Data.GetDataPresent(DataFormats.Html))
            {
                // The Unicode text form is read rather than the HTML form, so only plain text
                // reaches the composer. It is escaped before insertion.
                var html = e.Data.GetData(DataFormats.UnicodeText) as string;
                if (html is not null)
                {
                    // Screen coordinates become client pixels, then CSS pixels. For example, at a
                    // 1.5 scale factor, client point (300, 150) becomes (200, 100) for
                    // caretRangeFromPoint.
                    var point = this.textMessage.WebBrowser.PointToClient(new(e.X, e.Y));
                    var scaleFactor = this.GetScaleFactor().Width;
                    point = new((int)(point.X / scaleFactor), (int)(point.Y / scaleFactor));
                    var definitiveHtml = HtmlEditorBrowser.HtmlEscapePlain(html);

                    // Runs only when the page has a dragDropSelection element. It clears that
                    // element's style, empties the current selection, moves the caret to the drop
                    // point and inserts the text there.
                    textMessage.WebBrowser.ExecuteJavaScript($$"""
                        el = document.getElementById('dragDropSelection');
                        if (el) {
                        	el.style = '';
                        	var rng = document.caretRangeFromPoint({{point.X}}, {{point.Y}});
                        	if (rng) {
                        		document.execCommand('insertHTML', false, '');
                        		var selection = document.getSelection();
                        		selection.removeAllRanges();
                        		selection.addRange(rng);
                        		document.execCommand('insertHTML', false, '{{definitiveHtml}}');
                        	}
                        }
                        """);
                }

                e.Effect = DragDropEffects.None;
            }
            else if (controlAttachments.PasteFromDataObject(e.Data))
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Entry effects are decided by the attachments control. Nothing is done when attachments
        /// are unsupported.
        /// </summary>
        private void controlBody_DragEnter(object sender, DragEventArgs e)
        {
            if (!SupportsAttachments)
                return;

            controlAttachments.OnDragEnterFromControl(e);
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
        }

        /// <summary>
        /// Theme CSS depends on the control's colors, so the style blocks with ids theme_related
        /// (message view) and chat_theme (composer) are regenerated.
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            UpdateControlStyles(webBrowser, "theme_related", GetThemeStyle());
            UpdateControlStyles(this.textMessage.WebBrowser, "chat_theme", GetComposerThemeStyle());
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            UpdateControlStyles(webBrowser, "theme_related", GetThemeStyle());
            UpdateControlStyles(this.textMessage.WebBrowser, "chat_theme", GetComposerThemeStyle());
        }

        private void ThemeManager_ThemeChanged(object sender, EventArgs e)
        {
            UpdateControlStyles(this.webBrowser, "theme_related", GetThemeStyle());
            UpdateControlStyles(this.textMessage.WebBrowser, "chat_theme", GetComposerThemeStyle());
            var theme = ThemeManager.Instance.GetActiveTheme(this);
            // A thread panel in a dark theme uses the sidebar background. Every other case uses
            // the form background.
            var backColor = IsThread && theme.IsDarkTheme ? theme.SidebarMaximizedBackgroundStart : theme.FormBackground;
            this.tableLayoutPanel.BackColor = backColor;

            // Suffixes used by the page's hover menu images swap with the theme: dark gives
            // inverted "_inverted" and normal "", light gives the reverse.
            var inverted = theme.IsDarkTheme ? "_inverted" : "";
            var normal = theme.IsDarkTheme ? "" : "_inverted";

            BackColor = backColor;

            // Without chat properties the page holds no chat, so only the body text and background
            // colors are set.
            if (chatProperties != null)
                this.webBrowser.ExecuteJavaScript($"updateHoverMenuTheme('{inverted}', '{normal}')");
            else
                this.webBrowser.ExecuteJavaScript($"document.body.style.color = \"{theme.FormForeground.ToHtml()}\"; document.body.style.backgroundColor = \"{theme.FormBackground.ToHtml()}\"");
        }

        private void SystemEvents_TimeChanged(object sender, EventArgs e)
        {
            // Before loading finishes there are no rendered dates to refresh.
            if (!loadingFinished)
                return;

            RefreshDatesOnTimeZoneChange();
        }

        /// <summary>
        /// Builds the whole message page: CSS from an embedded resource, a theme_related style
        /// block that later theme updates replace, and empty placeholder elements (loading, error,
        /// thread, messages, typing, paging, new-message popup) whose ids the page scripts and
        /// UpdateMessage target.
        /// </summary>
        private void SetDocumentHtml(bool skipAvatars = false)
        {
            // The cached builder is returned by GetStringAndRelease at the end.
            var sb = StringBuilderCache.Acquire();
            string themeStyle = GetThemeStyle();
            bool isDarkTheme = ThemeManager.Instance.GetActiveTheme(this).IsDarkTheme;
            var refreshImage = MultiResImageResources.Refresh.GetSuitableImageForSize(new(20, 20), isDarkTheme);

            using StreamReader sr = new(GetType().Assembly.GetManifestResourceStream($"{nameof(MailClient)}.UI.Controls.Chat.{nameof(ControlChat)}.Styles.css") ?? Stream.Null);

            // Avatar images are registered before the page loads, so the page finds them when
            // messages render. Callers can skip this step.
            if (!skipAvatars)
                EnsureAvatars();

            // The send icon for thread replies is registered only for the thread-replies view.
            if (chatProperties?.ShowThreadReplies ?? false)
            {
                ImageProtocol.AddOrReplaceImage("ChatThreadReplySend", MultiResImageResources.Send.GetSuitableImageForSize(new(20, 20), true).EnsureNotNull());
            }

            // A thread panel forces the body visible and adds the auto-height class on load.
            string hidden = IsThread ? "display: block;" : "";
            string bodyLoad = IsThread ? "document.body.classList.add('body_auto_height')" : "";
            string osClass = OperatingSystem.IsMacOS() ? "mac" : "win";
			sb.AppendLine("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
            sb.AppendLine($"<html class='{osClass}'><head>");
            // Frames may load only from the page's own origin and the listed video host.
            sb.AppendLine("<meta http-equiv=\"Content-Security-Policy\" content=\"frame-src 'self' https://www.youtube.com;\">");
            sb.AppendLine("<style>");
            sb.AppendReaderContent(sr);
            sb.AppendLine("</style>");
            sb.AppendLine("<style id='theme_related'>");
            sb.AppendLine(themeStyle);
            sb.AppendLine("</style>");

            sb.AppendLine($"</head><body id=\"scrollBody\" style=\"{hidden}\" onload=\"{bodyLoad}\">");
			sb.AppendLine("<div id=\"loading\" class=\"hidden\">");
            sb.Append("<img id=\"loadingimage\" class=\"image_small\" src=\"");
            // The loading spinner is embedded inline as base64, so it needs no image registration.
            ImageExtensions.GetBase64EncodedImageSource(sb, refreshImage, "img.png");
            sb.Append("\">");
            sb.AppendLine($"<span>{Resources.UI.Controls_base.ChatLoadingArchive.HtmlEscape()}</span>");
            sb.AppendLine("</div>");
            sb.AppendLine("<div id=\"erroroccurred\" class=\"hidden\"></div>");
            sb.AppendLine("<div id=\"body-container\">");
            sb.AppendLine("<div id=\"threadmessage\"></div>");
            sb.AppendLine("<div id=\"showoldermessages\" class=\"hidden\">");
            // The older and later links use distinct schemes (loadolder, loadlatter), so the two
            // requests can be told apart by URL.
            sb.AppendLine($"<a href=\"loadolder://showoldermessages\">{Resources.UI.Controls_base.ShowOlderMessages.HtmlEscape()}</a>");
            sb.AppendLine("</div>");
            sb.AppendLine("<div id=\"messagescontainer\"></div>");
            sb.AppendLine("<div id=\"iswriting\" class=\"hidden\"></div>");
            sb.AppendLine("<div id=\"showlatermessages\" class=\"hidden\">");
            sb.AppendLine($"<a href=\"loadlatter://showlatermessages\">{Resources.UI.Controls_base.ShowLaterMessages.HtmlEscape()}</a>");
            sb.AppendLine("</div>");
            sb.AppendLine("<div id=\"loadinglater\" class=\"hidden\">");
            sb.Append("<img id=\"loadingimage\" class=\"image_small\" src=\"");
            ImageExtensions.GetBase64EncodedImageSource(sb, refreshImage, "img.png");
            sb.Append("\">");
            sb.AppendLine($"<span>{Resources.UI.Controls_base.ChatLoadingArchive.HtmlEscape()}</span>");
            sb.AppendLine("</div>");
            // Clicking the popup scrolls to the bottom through the page script.
            sb.AppendLine($"<div id=\"bottom_info\" class=\"hidden\" onclick=\"scrollBottom()\"><div id=\"bottom_info_content\">&#x2193;&nbsp;{Resources.UI.Controls_base.NewChatMessagePopup.HtmlEscape()}</div><span style=\"hidden\"></span></div>");
            sb.AppendLine("</div></body></html>");
            webBrowser.SetDocumentHtml(StringBuilderCache.GetStringAndRelease(sb));
        }

        /// <summary>
        /// Registers the avatars the page refers to by fixed names: the user's own avatar, the
        /// other side's avatar with fallback, and, for accounts with channels, one per contact in
        /// the chat's contact folder.
        /// </summary>
        private void EnsureAvatars()
        {
            var properties = this.chatProperties;
            var channel = this.Channel;

            if (properties is null)
                return;

            // Own avatar is requested at the control's avatar size. Both images are disposed when
            // the method returns.
            using var ownAvatar = IM.Common.GetOwnAvatar(properties.IMAccount, new(AVATAR_SIZE, AVATAR_SIZE));
            using var otherSideAvatar = AvatarHelper.GetAvatarWithFallback(channel, null, Program.AvatarManager);
            AddOrUpdateAvatar(ownAvatar, "avatar_chatavatarme");
            AddOrUpdateAvatar(otherSideAvatar, "avatar_chatavatarother");

            // Only channel-capable accounts need an avatar for every contact in the folder, since
            // their messages come from many senders.
            if (properties.IMAccount.SupportsChannels())
            {
                var _ = properties.ContactFolder.ContactItems.Count;

                foreach (var chatChannel in properties.ContactFolder.ContactItems)
                {
                    EnsureContactAvatar(chatChannel);
                }
            }
        }
    }
}
