/*
 * Drives one chat channel's lifecycle in the chat control. SetChannel first tears down the
 * previous channel through CloseChat, then sets up composer features from the account's capability
 * flags and rebuilds the filtered message view. It also subscribes to account events and reloads
 * the HTML document, whose Ready event injects scripts, applies themes and loads messages. Drafts
 * are keyed by channel Uin (plus thread id), saved in CloseChat and restored when the composer is
 * cleared. The fields chatProperties, historyProvider, tokenSource and chatMessagesView are shared
 * by these steps and reset on every close.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Contact;
using MailClient.Dictionaries;
using MailClient.HtmlOperations;
using MailClient.IM;
using MailClient.Mail;
using MailClient.Resources.UI;
using MailClient.Security;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.IM;
using MailClient.Storage.IM.Query;
using MailClient.Storage.Query;
using MailClient.Storage.Views;
using Licensing.Zaltavex;
using MailClient.Protocols.Slack;
using MailClient.Protocols.Jabber;
using System.Collections;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using System.Collections.Concurrent;
using MailClient.Common.UI;
using InternetProtocol;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Collections;
using MailClient.Storage.Query.TextConversion;
using MailClient.Protocols.Teams;
using MailClient.Utils.Text;
using System.Drawing.Imaging;
using System.Reflection;
using MailClient.UI.Controls.Emoticons;

namespace MailClient.UI.Controls.Chat
{
    /// <summary>
    /// Represents a control providing representation of an instant messaging server's history and
    /// functionality.
    /// </summary>
    public partial class ControlChat : UserControl, IUIDispatcher
    {
        /// <summary>
        /// Handles only three setting keys and ignores any other stored value. Each update is
        /// posted with SafeBeginInvoke so the composer browser and popup helper are touched on the
        /// control's thread rather than the thread that raised ValueStored.
        /// </summary>
        private void Settings_ValueStored(object sender, MailClient.Storage.Data.KeyValueStore.ValueStoredEventArgs e)
        {
            if (e.Key == nameof(Program.Settings.UseChatEmojiSuggestions))
            {
                this.SafeBeginInvoke(() =>
                {
                    textMessage.WebBrowser.ColonEmojisEnabled = Program.Settings.UseChatEmojiSuggestions;
                });
            }
            else if (e.Key == nameof(Program.Settings.ChatEmojiSuggestionsRequireTwoCharacters))
            {
                this.SafeBeginInvoke(() =>
                {
                    emojiPopupHelper.AtLeastTwoCharacters = Program.Settings.ChatEmojiSuggestionsRequireTwoCharacters;
                });
            }
            else if (e.Key == nameof(Program.Settings.SendMessageOnEnter))
            {
                this.SafeBeginInvoke(() =>
                {
                    // Writes the composer page's global sendOnEnter variable; ToJS turns the bool
                    // into a JavaScript literal, so the script becomes "sendOnEnter = true;" or
                    // "sendOnEnter = false;".
                    textMessage.WebBrowser.ExecuteJavaScript("sendOnEnter = " + SendMessageOnEnter.ToJS() + ";");
                });
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The spell checker is built here rather than in the constructor because it is given
            // FindForm(), which returns null until the control sits on a form.
            UpdateSpellChecker();
        }

        /// <summary>
        /// Creates a fresh handler from the IM spell checker settings on every call, so both OnLoad
        /// and every SetChannel pick up the current settings. The composer's active flag follows
        /// that settings object's UseSpellChecker value.
        /// </summary>
        private void UpdateSpellChecker()
        {
            SpellCheckerHandler spellChecker = new SpellCheckerHandler(SpellCheckerSettings.IMSettings, FindForm());
            textMessage.SpellCheckerHandler = spellChecker;
            textMessage.SpellCheckerActive = spellChecker.SpellCheckerSettings.UseSpellChecker;
        }

        /// <summary>
        /// Fills the @-mention popup with at most 10 default contacts: channel members first, then
        /// other contacts that have at least one IM entry. Nothing is added when no chat is open.
        /// </summary>
        private void GetDefaultContactSuggestions(object sender, ChatAtMentionPopupWindowHelper.DefaultSuggestionsEventArgs e)
        {
            if (chatProperties == null)
                return;

            const int NumberOfSuggestions = 10;
            var defaultSuggestions = new List<ContactItem>(NumberOfSuggestions);

            // First, get the members of the channel
            if (Channel != null)
            {
                foreach (ContactHomepage homepage in Channel.URIs)
                {
                    // A member is matched by looking up the homepage URL as a contact component
                    // UID; members with no local contact are silently skipped and don't count
                    // toward the limit.
                    ContactItem contact = chatProperties.ContactFolder.ContactItems.FindItemByComponentUid(homepage.Url);
                    if (contact != null)
                        defaultSuggestions.Add(contact);

                    // For example, a channel with 15 resolvable members yields its first 10 in URI
                    // order, and the second loop below is skipped entirely.
                    if (defaultSuggestions.Count >= NumberOfSuggestions)
                        break;
                }
            }

            // Then if we didn't fill the list first. Get other contacts with IM
            if (defaultSuggestions.Count < NumberOfSuggestions && // We don't have enough suggestions
                !chatProperties.IMAccount.Capabilities.HasFlag(IMAccountCapabilities.Slack)) // It's isn't Slack which doesn't save the rest of contacts locally
            {
                // With 4 members found, this loop adds up to 6 more contacts, skipping any already
                // listed. Accounts with the Slack capability flag get only channel members.
                foreach (var item in chatProperties.ContactFolder.ContactItems.Where(i => i.InstantMessengers.Count > 0))
                {
                    if (!defaultSuggestions.Contains(item))
                        defaultSuggestions.Add(item);

                    if (defaultSuggestions.Count >= NumberOfSuggestions)
                        break;
                }
            }

            // Each contact is paired with an address created from its primary e-mail, which is
            // what the popup's suggestion type holds.
            e.Suggestions.AddRange(defaultSuggestions.Select(c => new ContactWithAddress(c, MailAddress.Create(c.PrimaryEmailAddress))));
        }

        /// <summary>
        /// Fills the #-channel popup with at most 10 non-private contacts whose primary IM is a
        /// room or channel type. Contacts with no PrimaryIM fail every comparison through the
        /// null-conditional and are excluded.
        /// </summary>
        private void GetDefaultChannelSuggestions(object sender, ChatHashChannelPopupWindowHelper.DefaultSuggestionsEventArgs e)
        {
            if (chatProperties == null)
                return;

            const int NumberOfSuggestions = 10;
            var defaultSuggestions = new List<ContactItem>(NumberOfSuggestions);

            // Get other contacts with IM
            foreach (var item in chatProperties.ContactFolder.ContactItems.Where(i =>
                i.PrivacyClass.Class != StandardContactClass.Private &&
                (i.PrimaryIM?.ContactType == IMContactType.ZALTAVEX_ROOM || i.PrimaryIM?.ContactType == IMContactType.TEAMS_CHANNEL || i.PrimaryIM?.ContactType == IMContactType.MATRIX_ROOM)))
            {
                if (!defaultSuggestions.Contains(item))
                    defaultSuggestions.Add(item);

                if (defaultSuggestions.Count >= NumberOfSuggestions)
                    break;
            }

            // Defaults get the highest possible priority, so any ranking by Priority places them
            // at the top.
            e.Suggestions.AddRange(defaultSuggestions.Select(c => new ChatHashChannelPopupWindowHelper.ChannelSuggestion(c, c.Caption) { Priority = int.MaxValue }));
        }

        public void SetChannel(ChatProperties properties, IMessageHistoryProvider historyProvider)
        {
            // Closes the previous channel first, saving its draft. The new provider is passed so
            // that CloseChat doesn't dispose it when the same provider is reused, as ReloadChannel
            // does.
            CloseChat(false, false, true, historyProvider);

            // CloseChat cancels and disposes the previous token source, so a new one is needed for
            // this channel's work.
            tokenSource = new CancellationTokenSource();

            chatProperties = properties;
            this.historyProvider = historyProvider;

            bool supportsHashChannels = properties.IMAccount.Capabilities.HasFlag(IMAccountCapabilities.HashChannels);
            bool supportAtMentions = properties.IMAccount.Capabilities.HasFlag(IMAccountCapabilities.AtMentions);
            textMessage.WebBrowser.AtMentionsEnabled = supportAtMentions;
            textMessage.WebBrowser.HashChannelsEnabled = supportsHashChannels;
            emojiPopupHelper.Account = properties.IMAccount;

            var localizer = OnlineStatusLocalizer.Instance;
            var suggestionProvider = new ChatContactSuggestionProvider(properties.ContactFolder, statuses: localizer);
            // For accounts whose private channels need a collaborator, mention suggestions are
            // tied to the channel contact. This happens only when properties.Contact is a
            // ContactItem.
            if (properties.IMAccount.Capabilities.HasFlag(IMAccountCapabilities.PrivateChannelNeedsCollaborator) && properties.Contact is ContactItem newChannelContact)
                suggestionProvider.Channel = newChannelContact;
            atMentionPopupHelper.SuggestionProvider = suggestionProvider;
            // Channel suggestions come from a second provider restricted to the three room or
            // channel IM types, unlike the mention provider, which has no type filter.
            hashChannelPopupHelper.SuggestionProvider = new ChatContactSuggestionProvider(properties.ContactFolder, imTypes: IMContactType.ZALTAVEX_ROOM | IMContactType.MATRIX_ROOM | IMContactType.TEAMS_CHANNEL, statuses: localizer);

            textMessage.stripButton_Emoticons.CustomEmojis.List = properties.IMAccount.CustomEmoji;
            // A RocketChatAccount caps emoji at version 11; any other account passes null.
            textMessage.stripButton_Emoticons.MaxEmojiVersion = properties.IMAccount is MailClient.Protocols.RocketChat.RocketChatAccount ? 11 : null;
            // The composer is shown only when sending is possible, which also decides whether
            // ClearTextMessage wires draft loading below.
            textMessage.Visible = CanSendMessage;

            // Composing-state updates are enabled for every account except a JabberAccount.
            updateComposing = (properties.IMAccount as JabberAccount) == null;
            UpdateSpellChecker();

            editingMessageId = null;
            dontScroll = false;

            SetVisibility(stripButton_CancelEdit, false);

            // Must run after chatProperties is assigned, because UpdateFilter returns early
            // without building a view when chatProperties is null.
            UpdateFilter(historyProvider.OldestMessageDate);

            // These handlers are removed in CloseChat, which always runs first here, so repeated
            // SetChannel calls keep a single subscription each.
            properties.IMAccount.ArchiveMessagesLoaded += IMAccount_ArchiveMessagesLoaded;
            properties.IMAccount.OnlineChanged += IMAccount_OnlineChanged;

            bool attachmentsEnabled = SupportsAttachments;
            // The mentions button covers both @ and #, so it appears when either capability is
            // present.
            bool mentionsEnabled = properties.IMAccount.Capabilities.HasFlag(IMAccountCapabilities.AtMentions) || properties.IMAccount.Capabilities.HasFlag(IMAccountCapabilities.HashChannels);

            controlAttachments.Enabled = true;
            stripButton_Attachment.Enabled = true;

            // The separator is shown only if an attachment or mention button follows it and the
            // account allows some text formatting.
            SetVisibility(toolStripSeparator, (attachmentsEnabled || mentionsEnabled) &&
                                              properties.IMAccount.AllowedTextFormatting != ChatAllowedTextFormatting.None);

            SetVisibility(stripButton_Mentions, mentionsEnabled);
            SetVisibility(stripButton_Attachment, attachmentsEnabled);

            UpdateControlsVisibility();

            textMessage.SetAllowedTextFormatting(properties.IMAccount.AllowedTextFormatting);
            textMessage.WebBrowser.ShortcutsFormattingEnabled = properties.IMAccount.AllowedTextFormatting != ChatAllowedTextFormatting.None;
            // Pasting into the composer is allowed only when the channel supports attachments.
            textMessage.WebBrowser.EnablePaste = attachmentsEnabled;

            ClearTextMessage(true);

            // Calls the page's init with the thread flag only if the page script defines it, so an
            // unloaded document doesn't throw.
            webBrowser.ExecuteJavaScript("if (typeof init === 'function') init(" + IsThread.ToJS() + ");");
            // Subscribed before SetDocumentHtml so the new document's Ready and ChangeStyle events
            // reach OnDocumentChange.
            webBrowser.DocumentChange += OnDocumentChange;
            SetDocumentHtml(false);

            SelectedChannelChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Locks the composer, clears its text, sets the placeholder, resets its height and drops
        /// pending attachments. When the composer browser is initialized and visible, the draft is
        /// restored only after the empty document finishes loading.
        /// </summary>
        private void ClearTextMessage(bool loadDraft)
        {
            bool restoreFocus = textMessage.ContainsFocus;
            textMessage.WebBrowser.Editable = false;

            if (textMessageInitialized)
            {
                // Runs on LoadEnd so the draft is written into the new document instead of being
                // overwritten by it, and only then re-enables editing.
                void LoadDraft(object cevnt, LoadEndEventArgs _)
                {
                    LoadDraftMessage();
                    textMessage.WebBrowser.Editable = true;
                }

                // When the composer is hidden no handler is attached, so Editable stays false
                // until a later clear.
                if (textMessage.Visible)
                {
                    // We must load the composer after loading a new document because it would be overwritten by content of a new doc
                    textMessage.WebBrowser.LoadEnd += LoadDraft;
                }

                TextMessageText = string.Empty;
            }

            // Set initial text to '#{channel_name}' Note: Chat styles are probably still loading.
            string placeholder = ContactIM?.ContactType == IMContactType.TEAMS_CHANNEL ? MailClient.Resources.UI.Chat.TeamChannelMessagePlaceholderText : MailClient.Resources.UI.Chat.ChannelMessagePlaceholderText;
            // For an Zaltavex room named "general" the placeholder gets "#general". Other channels
            // get the plain FileAs, and threads always get the reply text.
            textMessage.PlaceholderText = IsThread ? MailClient.Resources.UI.Chat.ReplyMessagePlaceholderText : string.Format(placeholder, GetChannelName(Channel, ContactIM));

            // An initialized composer reloads an empty document, which fires LoadEnd and thus
            // LoadDraft. Otherwise the draft, if requested, is written directly.
            if (textMessageInitialized)
                textMessage.LoadDocument(string.Empty);
            else if (loadDraft)
                LoadDraftMessage();

            // The height is a scaled base of 48 plus the toolbar height; if Scale returned 72 and
            // the toolbar were 30 high, the composer would be 102 high.
            SetDefaultTextMessageHeight();

            controlAttachments.ClearAttachments();
        }

        private void SetDefaultTextMessageHeight()
        {
            textMessage.Height = ScaleUtils.Scale(this, 48) + textMessage.Toolbar.Height;
        }

        /// <summary>
        /// Restores the saved draft for the current channel or thread, using the same key SaveDraft
        /// builds. For Uin "abc" in thread "t1" the key is "abc_t1". ObjectDisposedException is
        /// swallowed because the control may be disposed before a deferred LoadEnd runs this.
        /// </summary>
        private void LoadDraftMessage()
        {
            try
            {
                if (CanSendMessage && chatProperties?.ContactIM != null)
                {
                    // Trying to restore draft
                    string draftItemUID = chatProperties.ContactIM.Uin;
                    if (IsThread)
                        draftItemUID = $"{draftItemUID}_{Thread}";

                    IMMessage draft = FindMessage(draftItemUID, false);
                    if (draft != null)
                    {
                        // The draft body is stored as HTML and inserted as such, with the caret
                        // moved to its end so typing continues after it.
                        textMessage.WebBrowser.SetInnerHtml(draft.Message);
                        textMessage.WebBrowser.SetCaretOnEnd();
                    }
                }
            }
            catch (ObjectDisposedException) { }
        }

        /// <summary>
        /// Detaches from the current account, optionally forgets an in-memory passphrase and resets
        /// all per-channel state. It cancels pending work, then optionally saves the draft, hides
        /// the composer or blanks the document. It disposes the old history provider unless it
        /// equals newHistoryProvider and releases avatar images. The draft is saved before
        /// chatProperties is cleared because SaveDraft reads it.
        /// </summary>
        public void CloseChat(bool hideMessageComposer, bool cleanHtml, bool saveDraft, IMessageHistoryProvider newHistoryProvider = null)
        {
            var account = chatProperties?.IMAccount;
            if (account != null)
            {
                account.ArchiveMessagesLoaded -= IMAccount_ArchiveMessagesLoaded;
                account.OnlineChanged -= IMAccount_OnlineChanged;

                // Clear chat password.
                if (!IsThread)
                {
                    // Only the main channel view, not a thread, clears the passphrase, and only
                    // when flagged and the remember policy is Program, meaning it is held in
                    // memory only.
                    if (deletePassphraseOnClose && Program.Settings.ChatEndToEndPassphraseRemember == PassphraseStoragePolicy.Program)
                    {
                        // Let's remove RAM-only passphrase
                        if (account.IMConfiguration is IAccountConfigurationWithPassphrase passphraseConfiguration)
                        {
                            account.ClearPassphrase();

                            // The configuration's passphrase is replaced with an empty one, and
                            // the flag is reset so this happens once per flagged session.
                            passphraseConfiguration.Passphrase = new PassphraseConfiguration();

                            deletePassphraseOnClose = false;
                        }
                    }
                }
            }

            webBrowser.DocumentChange -= OnDocumentChange;
            ownChatState = ChatStateType.None;
            scrolledToEnd = false;
            // Message numbering restarts at 1 for the next channel.
            currentMessageID = 1;
            isFirstMessage = true;
            SelectedMessage = null;
            hoveredReactionMessage = null;
            dontScroll = false;
            canUpdateLastRead = true;
            messages.Clear();
            threadReplies.Clear();

            // Calls init without arguments to reset the page when the script is present.
            webBrowser.ExecuteJavaScript("if (typeof init === 'function') init();");
            labelTyping.Text = string.Empty;

            // Cancels any pending operation started for the closed channel; SetChannel creates the
            // replacement source.
            tokenSource.CancelSafelyAndDispose();

            // The in-flight send counter is zeroed atomically, since sends may update it from
            // other threads.
            Interlocked.Exchange(ref sendingMessages, 0);

            if (saveDraft)
                SaveDraft();

            if (hideMessageComposer)
                textMessage.Visible = false;

            if (cleanHtml)
                SetDocumentHtml(true);

            // A provider reused by the caller, as in ReloadChannel, survives; any other old
            // provider is disposed.
            if (newHistoryProvider != historyProvider)
                historyProvider?.Dispose();

            chatProperties = null;
            historyProvider = null;

            // With chatProperties now null, UpdateFilter only disposes the current view and builds
            // no new one.
            UpdateFilter(DateTime.UtcNow);

            // Avatar images registered for this channel are removed from the image protocol's
            // store before the list is emptied.
            foreach (var item in availableAvatars)
                ImageProtocol.RemoveImageIfExists(item);

            availableAvatars.Clear();
        }

        /// <summary>
        /// Replaces any stored draft for the channel or thread. An existing draft is removed first,
        /// and a new one is stored only when the composer holds text and a contact exists, so
        /// closing with an empty composer just deletes the draft.
        /// </summary>
        private void SaveDraft()
        {
            if (!CanSendMessage)
                return;

            try
            {
                if (chatProperties?.ContactIM != null)
                {
                    // Let's generate id of draft item
                    string draftItemUID = chatProperties.ContactIM.Uin;
                    if (IsThread)
                        draftItemUID = $"{draftItemUID}_{Thread}";

                    // Remove old draft
                    var message = FindMessage(draftItemUID, false);
                    if (message != null)
                        chatProperties.ChatFolder.ChatMessageItems.Remove(message);

                    // Save draft
                    if (!TextMessageText.IsNullOrEmpty() && chatProperties.Contact != null)
                    {
                        // The sender id is the contact's hash code; a negative hash cast to ulong
                        // wraps to a large value.
                        long senderID = chatProperties.Contact.GetHashCode();
                        // The draft is stored as MessageType.Draft with draftItemUID as its id,
                        // which is how FindMessage locates it again in LoadDraftMessage.
                        var draft = new IMMessageComposer((ulong)senderID, chatProperties.Contact, chatProperties.Contact, IMType.ZALTAVEX_IQ,
                            chatProperties.ContactIM.Uin, IMFlags.IsArchive, DateTime.UtcNow, Thread ?? string.Empty, string.Empty, TextMessageText, MessageType.Draft, draftItemUID);

                        new IMHistory(chatProperties.IMAccount).AddIMMessage(draft);
                    }
                }
            }
            catch (ObjectDisposedException) { }
        }

        private void SetVisibility(MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItem item, bool visible)
        {
            // Hidden items use AllOff; visible ones fall back to Default visibility.
            item.Visibility = visible ? ToolStripItemVisibility.Default : ToolStripItemVisibility.AllOff;
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            // When thread replies are shown and focus is in an edit control, Delete returns false
            // so it reaches the editor as text deletion instead of running a shortcut.
            if (keyData.Compat() == Keys.Delete)
            {
                // Deletion shortcuts are used for text editing, other shortcuts work
                if (chatProperties?.ShowThreadReplies ?? false)
                    return focusInEditControl ? false : base.ProcessCmdKey(ref msg, keyData);
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnDpiChangedAfterParent(EventArgs e)
        {
            base.OnDpiChangedAfterParent(e);

            // Both browsers' theme style blocks are regenerated after a DPI change so the chat
            // view and the composer are restyled for the new DPI.
            UpdateControlStyles(webBrowser, "theme_related", GetThemeStyle());
            UpdateControlStyles(textMessage.WebBrowser, "chat_theme", GetComposerThemeStyle());
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            // Re-lays out the composer's toolbar buttons whenever the control itself lays out.
            textMessage.ToolbarButtons.PerformLayout();
        }

        // Get proper channel name
        private string GetChannelName(IContact channel, ContactIM im)
        {
            // Returns an empty string when either argument is null, which becomes the
            // placeholder's channel name.
            if (im == null || channel == null)
                return string.Empty;

            return im.ContactType == IMContactType.ZALTAVEX_ROOM ? $"#{channel.FileAs}" : channel.FileAs;
        }

        private void stripButton_Attachment_Click(object sender, EventArgs e)
        {
            controlAttachments.ShowAddDialog();
        }

        private void controlAttachments_AttachmentsChanged(object sender, EventArgs e)
        {
            controlAttachments.Visible = controlAttachments.HasItems;
        }

        /// <summary>
        /// Only stickers are handled. The sticker image is taken from the image protocol's store,
        /// saved as a temporary PNG and attached. If the item text is not an absolute URL a random
        /// file name is used instead of the host.
        /// </summary>
        private void StripButton_Emoticons_ItemSelected(object sender, MailClient.UI.Controls.Emoticons.ItemSelectedEventArgs e)
        {
            if (e.Kind == ItemKind.Sticker)
            {
                var stickerImage = ImageProtocol.GetImage(ImageProtocol.GetKeyFromUrl(e.ItemText));

                if (stickerImage != null)
                {
                    var fileName = Path.GetRandomFileName();

                    if (Uri.TryCreate(e.ItemText, UriKind.Absolute, out var stickerUrl))
                    {
                        fileName = stickerUrl.Host;
                    }

                    // The extension is stripped before ".png" is appended, so a host "a.b.c" gives
                    // "a.b.png" and a random name loses its random extension.
                    var tmpPath = Utils.TemporaryFilesManager.GetTemporaryFileName(Path.GetFileNameWithoutExtension(fileName) + ".png");

                    UIUtils.SaveImageToFile(stickerImage, tmpPath, ImageFormat.Png);

                    controlAttachments.AddAttachments(new List<string> { tmpPath });
                }
            }
        }

        private void stripButton_Mentions_Click(object sender, EventArgs e)
        {
            // Delegates to the composer page's insertNewMention script.
            textMessage.WebBrowser.ExecuteJavaScript("insertNewMention();");
        }

        /// <summary>
        /// Treats an archive load for the current channel that brought no messages, while nothing
        /// is displayed yet, as the end of history. The notice is skipped for threads, and
        /// scrolling-based loading is stopped either way.
        /// </summary>
        private void IMAccount_ArchiveMessagesLoaded(object sender, IMChatArchiveLoadedEventArgs e)
        {
            // End of history?
            if (e.Channel.Uin == ContactIM?.Uin && !e.Messages.Any() && !messages.Any())
            {
                if (!IsThread)
                    ShowErrorMessage(Controls_base.NoMessagesToShow);

                StopScroll(false);
            }
        }

        private void IMAccount_OnlineChanged(object sender, OnlineStatusEventArgs e)
        {
            // Reconnection reloads the channel; going offline changes nothing here.
            if (e.Online)
                ReloadChannel();
        }

        private void ReloadChannel()
        {
            // Fields are copied to locals because SetChannel's CloseChat nulls them before the
            // posted call could read them.
            var properties = chatProperties;
            var provider = historyProvider;
            if (properties != null && provider != null)
            {
                // The provider is reset and passed back into SetChannel, so CloseChat keeps it
                // instead of disposing it. Clearing deletePassphraseOnClose keeps the passphrase
                // across the reload.
                provider.Reset();
                SafeBeginInvokeLocal(() =>
                {
                    deletePassphraseOnClose = false;
                    SetChannel(properties, provider);
                });
            }
        }

        private void OnDocumentLoaded(object sender, CefWebBrowserEx.DocumentChangeEventArgs e)
        {
            // Acts once, on the first about:blank Begin event, then unsubscribes itself. It
            // registers the JavaScript callback names the page may invoke and asks the render
            // process for handlers for two element events.
            if (e.ChangeType == CefWebBrowserEx.DocumentChangeType.Begin && e.Frame.Url == "about:blank")
            {
                webBrowser.DocumentChange -= OnDocumentLoaded;
                SetDocumentHtml(false);

                var frame = webBrowser.Browser.GetMainFrame();

                webBrowser.RegisterFunctionCallback("scrollCallback");
                webBrowser.RegisterFunctionCallback("sendThreadReply");
                webBrowser.RegisterFunctionCallback("textareaFocusChanged");
                webBrowser.RegisterFunctionCallback("reactionHover");
                webBrowser.RegisterFunctionCallback("reactionLeave");
                webBrowser.RegisterFunctionCallback("menuTooltipShow");
                webBrowser.RegisterFunctionCallback("menuTooltipHide");
                webBrowser.RegisterFunctionCallback("contactHover");
                webBrowser.RegisterFunctionCallback("contactLeave");

                // The process message carries only strings: the event name first, then the element
                // properties to report back.
                RegisterHandler(OnMessageEnter, frame, "messageSelected", "innerHTML", "id", "innerText", "href", "className");
                RegisterHandler(OnMessageEnter, frame, "messageContextMenu", "innerHTML", "id", "innerText", "href", "className");
            }
        }

        /// <summary>
        /// Ready injects scripts, waits for the themes to apply, then loads messages from index 0.
        /// A style change re-renders the document. Being async void, exceptions thrown after an
        /// await are not returned to the caller.
        /// </summary>
        private async void OnDocumentChange(object sender, CefWebBrowserEx.DocumentChangeEventArgs e)
        {
            if (e.ChangeType == CefWebBrowserEx.DocumentChangeType.Ready)
            {
                AddScripts();

                await UpdateThemes();

                LoadMessages(0);
            }
            else if (e.ChangeType == CefWebBrowserEx.DocumentChangeType.ChangeStyle)
            {
                await UpdateDocument(true);
            }
        }

        private void AddThreadReplies(IEnumerable<MailClient.IM.IIMMessage> replies)
        {
            foreach (var thread in replies)
            {
                AddThreadReply(thread);
            }

            if (chatProperties?.ShowThreadReplies ?? false)
            {
                // Each distinct parent thread gets its replies container collapsed. Dots are
                // escaped for a CSS selector: id "1.2" becomes the JavaScript literal
                // 'replies_1\\.2', which is the string replies_1\.2.
                var hideRepliesTargets = replies.Select(r => r.Thread).Distinct();

                foreach (var messageId in hideRepliesTargets)
                {
                    webBrowser.ExecuteJavaScript($"hideReplies('replies_{messageId.Replace(".", "\\\\.")}')");
                }

                UpdateDatesAndAvatars();
            }
        }

        private void AddScripts()
        {
            // The two script files are injected only once per control, but the scroll handler is
            // added on every Ready event.
            if (!scriptsCreated)
            {
                AddScriptsFile(@"MailClient.UI.Controls.Chat.ControlChat.Scripts.js", "ChatScripts", webBrowser);
                AddScriptsFile(@"MailClient.UI.Controls.SharedJS.Highlightor.js", "Scripts", webBrowser);
                scriptsCreated = true;
            }

            AddScrollHandlerToWebBrowser();
        }

        private static void AddScriptsFile(string path, string name, CefWebBrowserEx browser)
        {
            var sb = StringBuilderCache.Acquire();

            // The resource is looked up first in the executing assembly, then in the assembly of
            // WebBrowserJsUtils. Only the second lookup is checked for null.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(path)
                                   ?? typeof(WebBrowserJsUtils).Assembly.GetManifestResourceStream(path).EnsureNotNull()) 
            using (StreamReader sr = new StreamReader(stream))
            {
                sb.AppendReaderContent(sr); // Read all contents into string

                var scriptContent = sb.GetStringAndRelease();

                browser.ExecuteJavaScript(scriptContent, name);
            }
        }

        private void RegisterHandler(Action<CefProcessMessage, CefListValue> handler, CefFrame frame, params string[] args)
        {
            // With no arguments nothing is sent; otherwise the strings are written into the
            // message arguments in order, starting at index 0.
            if (args.Length == 0)
                return;

            using (var message = CefProcessMessage.Create("RegisterFunctionHandler"))
            {
                using (var messageArgs = message.Arguments)
                {
                    for (var i = 0; i < args.Length; ++i)
                        messageArgs.SetString(i, args[i]);

                    webBrowser.SendMessageToRenderProcess(message, frame);
                }
            }
        }

        private void OnMessageEnter(CefProcessMessage message, CefListValue messageArguments)
        {
        }

        /// <summary>
        /// Rebuilds the chat message view: the old view is unsubscribed and disposed first. A new
        /// view is built only while a chat is open. Without a ContactIM the TrueQuery matches every
        /// message in the chat folder; a thread shows its replies; otherwise the standard query is
        /// used.
        /// </summary>
        private void UpdateFilter(DateTime newerThan)
        {
            if (chatMessagesView != null)
            {
                chatMessagesView.CollectionChanged -= ChatMessagesView_CollectionChanged;
                chatMessagesView.Dispose();
                chatMessagesView = null;
            }

            if (chatProperties == null)
                return;

            QueryCondition filterQuery = new TrueQuery();

            if (ContactIM != null)
            {
                filterQuery = IsThread ? GetThreadRepliesQuery(ContactIM, Thread) : GetStandardFilterQuery(ContactIM, newerThan);
            }

            Folder filteredFolder = chatProperties.ChatFolder.CreateFilteredFolder(filterQuery);
            chatMessagesView = filteredFolder.CreateChatMessageView(this, CancellationToken.None);
            chatMessagesView.CollectionChanged += ChatMessagesView_CollectionChanged;
        }

        /// <summary>
        /// Combines a message type filter with the per-user filter; both must match. Drafts
        /// (MessageType.Draft) are not among the accepted types, so saved drafts never appear in
        /// the history view.
        /// </summary>
        private QueryCondition GetStandardFilterQuery(ContactIM im, DateTime newerThan)
        {
            var typeQuery = BooleanQuery.MatchAny(
                                new MessageTypeQuery(MessageType.Standard),
                                new MessageTypeQuery(MessageType.HistoryStandard),
                                new MessageTypeQuery(MessageType.Carbon));

            // Filter only room's messages
            var userQuery = GetUserQuery(im);

            return BooleanQuery.MatchAll(typeQuery, userQuery);
        }
    }
}
