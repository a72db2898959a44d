/*
 * Shows either one mail or a whole conversation in the inherited web-based message view, with a
 * subject header and a tag bar above it. The two Refresh paths lock refreshLock, drop the previous
 * folder subscriptions, pick which mail is current, subscribe to the folder's item events, then
 * hand the message list to the base class and update the header and tags. Folder change events are
 * marshalled to the UI thread through SafeBeginInvoke. There they build JavaScript wrapped in an
 * isLoaded guard and run it in the browser, so headers can be updated and messages removed, moved,
 * inserted or loaded on demand without a full reload. Settings and certificate changes go through
 * ForceRefresh, which clears the current item first so that Refresh's "same item" check does not
 * skip the reload. When the control is hidden, refreshWhenShown puts off the rendering until it
 * becomes visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Mail;
using MailClient.Security;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using static MailClient.Storage.Data.KeyValueStore;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Query;
using MailClient.Storage.Query;
using MailClient.UI.Forms;
using MailClient.UI.Mail;
using MailClient.UI.Security;
using MailClient.Utils.Text;
using MessageBox = MailClient.Common.UI.MessageBox;

using ValueStoredEventArgs = MailClient.Settings.Settings.ValueStoredEventArgs;
namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// Mail-specific detail view that owns the folder subscriptions and the current conversation; the
/// base class holds the displayed messages, the browser and currentMessageInfo.
/// </summary>
public class ControlMailDetail : ControlMessageDetail
{
    [Category("Mail")]
    public IMail CurrentMail
    {
        // Null when nothing is displayed or when the base holds a display info that is not a
        // MailDisplayInfo.
        get { return CurrentMailInfo?.OriginalMail; }
    }

    /// <summary>
    /// Only used when a conversation is opened without a chosen mail. A draft then becomes the
    /// current mail instead of the first unread one.
    /// </summary>
    [DefaultValue(false)]
    public bool ExpandDraft { get; set; } = false;

    /// <summary>
    /// Also makes mails in the Sent Items folder candidates. Drafts match whenever either flag is
    /// set, because the selection predicate tests IsDraft without checking ExpandDraft.
    /// </summary>
    [DefaultValue(false)]
    public bool ExpandSent { get; set; } = false;

    [DefaultValue(true)]
    public bool ShowTagBar
    {
        get
        {
            return tagBarVisible;
        }
        set
        {
            // Acting only on a real change keeps the event from firing when the constructor or the
            // settings handler assigns the value it already has.
            if (tagBarVisible != value)
            {
                tagBarVisible = value;
                // The bar is shown only while a mail is current, so turning it on with nothing
                // displayed leaves it hidden.
                SetTagsVisibility();
                TagBarVisibilityChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public override Control DialogOwner
    {
        get
        {
            return base.DialogOwner;
        }
        set
        {
            // Keeps the tag bar's dialog owner in step with this control's owner.
            base.DialogOwner = value;
            controlCategoryClouds.DialogOwner = value;
        }
    }

    public ConversationItem CurrentConversation
    {
        get { return currentConversation; }
    }

    /// <summary>
    /// Typed view over the base field currentMessageInfo; the setter writes that field directly.
    /// </summary>
    protected MailDisplayInfo CurrentMailInfo
    {
        get { return currentMessageInfo as MailDisplayInfo; }
        set { currentMessageInfo = value; }
    }

    public override int LeftPadding
    {
        get { return base.LeftPadding; }
        set { base.LeftPadding = value; }
    }

    /// <summary>
    /// When false, a change to the ordering setting still updates LatestOnTop, but the display
    /// keeps its old order until the next refresh.
    /// </summary>
    [DefaultValue(true)]
    public bool RefreshOnSettingsChange { get; set; } = true;

    public event EventHandler TagBarVisibilityChanged;

    public ControlMailDetail()
    {
        InitializeComponent();

        // The header and the tag cloud share one container that lays them out together; the
        // container is told which of the two is the category control.
        controlCategoryContainer.Controls.Add(header);
        controlCategoryContainer.Controls.Add(controlCategoryClouds);
        controlCategoryContainer.OtherControl = header;
        controlCategoryContainer.CategoryControl = controlCategoryClouds;

        tableLayout_Header.Controls.Add(controlCategoryContainer);

        // In design mode nothing is subscribed and securityManager stays null, which is why
        // Dispose checks it before unsubscribing.
        if (!UIUtils.DesignMode)
        {
            securityManager = Program.SecurityManager;
            passphraseSource = Program.PassphraseSource;
            header.SubjectChanged += header_SubjectChanged;
            securityManager.CertificatesUpdated += SecurityManager_CertificatesUpdated;

            // Runs through the ShowTagBar setter; before any mail is set, SetTagsVisibility keeps
            // the bar hidden anyway.
            ShowTagBar = CommonSettings.ShowMailTagBar;
            CommonSettings.ShowMailTagBarChanged += CommonSettings_ShowMailTagBarChanged;

            LatestOnTop = Program.Settings.ConversationsOrderLatestOnTop;
            Program.Settings.ValueStored += Settings_ValueStored;
        }

    }

    private void Settings_ValueStored(object sender, ValueStoredEventArgs e)
    {
        // Other keys are ignored; only the conversation ordering affects this view.
        if (e.Key == "ConversationsOrderLatestOnTop")
        {
            LatestOnTop = Program.Settings.ConversationsOrderLatestOnTop;

            if (RefreshOnSettingsChange)
            {
                ForceRefresh();
            }
        }
    }

    private void CommonSettings_ShowMailTagBarChanged(object sender, EventArgs e)
    {
        ShowTagBar = CommonSettings.ShowMailTagBar;
    }

    /// <summary>
    /// The handler can run off the UI thread, so work is posted with BeginInvoke. The handle and
    /// dispose checks are repeated inside because the control may be disposed between posting and
    /// running. The translation cache is cleared before re-rendering.
    /// </summary>
    private void SecurityManager_CertificatesUpdated(object sender, EventArgs e)
    {
        if (IsHandleCreated && !IsDisposed)
        {
            BeginInvoke(new Action(() =>
            {
                if (IsHandleCreated && !IsDisposed)
                {
                    Program.InMemoryTranslationCache.Clear();
                    ForceRefresh();
                }
            }));
        }
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
        // Set by a Refresh that ran while the control was hidden. The flag is cleared before
        // ForceRefresh so that showing the control again does not repeat the reload.
        if (Visible && refreshWhenShown)
        {
            refreshWhenShown = false;
            ForceRefresh();
        }

        base.OnVisibleChanged(e);
    }

    /// <summary>
    /// Removes this control from the settings and security events and deactivates any folder item
    /// lists it activated, so their handlers stop running against a disposed control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (securityManager != null)
        {
            securityManager.CertificatesUpdated -= SecurityManager_CertificatesUpdated;
        }

        CommonSettings.ShowMailTagBarChanged -= CommonSettings_ShowMailTagBarChanged;

        Program.Settings.ValueStored -= Settings_ValueStored;

        currentConversation = null;
        detachFolderCallbacks();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Shows one mail, or switches to its conversation when UseConversations is set. A null mail
    /// clears the view.
    /// </summary>
    public void Refresh(IMail mail, MessageFormatType? messageFormat = null)
    {
        lock (refreshLock)
        {
            MailDisplayInfo newInfo = createDisplayInfo(mail);

            // This check applies only when conversations are on or no conversation is current.
            // With conversations off while a conversation is shown, the mail is always reloaded;
            // two nulls also count as the same.
            if (UseConversations || currentConversation == null)
            {
                // Do nothing if the displayed mail is the same as the previous one,
                // except when we are switching to this display control from a
                // standalone MailView form.
                if (CurrentMailInfo != null && CurrentMailInfo.Equals(newInfo)
                    || CurrentMailInfo == null && newInfo == null)
                {
                    return;
                }
            }

            // Detached before the dispose check, so the old folder stops raising events for this
            // control even when the method returns early.
            detachFolderCallbacks();

            if (IsDisposed || Disposing)
            {
                return;
            }

            // Ghost items return here with the previous CurrentMailInfo left in place.
            if (newInfo?.MailItem?.IsGhost == true)
            {
                return;
            }

            // Kept so that a later ForceRefresh re-renders in the same format.
            desiredMessageFormat = messageFormat;

            initLoad();

            // Clearing the conversation also lets the conversation overload below pass its own
            // "same conversation" check.
            currentConversation = null;

            CurrentMailInfo = newInfo;

            // Opening a conversation needs a folder whose account is set and a mail with a
            // conversation id. newInfo is passed on so the clicked mail becomes current instead of
            // the automatic choice.
            if (UseConversations == true && CurrentMailInfo?.MailItem?.Folder != null
                && CurrentMailInfo.MailItem.Folder.Account.IsSet()
                && CurrentMailInfo.MailItem.DataObject.ConversationId is not null)
            {
                var conversation = BaseCommonOperations.GetConversation(CurrentMailInfo.MailItem);
                if (conversation is not null)
                {
                    Refresh(conversation, newInfo);
                    return;
                }
            }

            // When hidden with a mail set, only CurrentMailInfo is updated here; ForceRefresh
            // rebuilds from it once the control is shown.
            if (Visible || CurrentMailInfo == null)
            {
                List<MessageDisplayInfo> messages = new List<MessageDisplayInfo>();

                if (CurrentMailInfo != null)
                {
                    messages.Add(CurrentMailInfo);

                    if (CurrentMailInfo.MailItem != null && CurrentMailInfo.MailItem.Folder != null)
                    {
                        // Subscribing to the mail's own folder lets flag, note and removal changes
                        // update the header in place. detachFolderCallbacks undoes both the
                        // subscriptions and the Activate.
                        mailFolder = CurrentMailInfo.MailItem.Folder;
                        mailFolder.MailItems.RemoveItems += MailItems_RemoveItems;
                        mailFolder.MailItems.RefreshItems += MailItems_RefreshItems;
                        mailFolder.MailItems.Activate(false);
                    }
                }

                SetMessages(messages);
                RefreshEnvelope();
                RefreshCategories();
            }
            else if (!Visible)
            {
                refreshWhenShown = true;
            }

            // Raised on both the rendered path and the deferred path.
            OnCurrentMailChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// For each removed mail that is still displayed, the header script is regenerated through its
    /// behavior handler. TextWriter.Null discards the HTML and only the script written to builder
    /// is kept. With no match, the guarded script is empty.
    /// </summary>
    private void MailItems_RemoveItems(object sender, ItemEventArgs<MailItem> e)
    {
        this.SafeBeginInvoke(() =>
        {
            StringBuilder builder = StringBuilderCache.Acquire();

            builder.Append(@"if (typeof(isLoaded) !== 'undefined') {");
            foreach (MailItem mail in e.Items)
            {
                MailDisplayInfo info = createDisplayInfo(mail);
                string elementId = findMessageIdByInfo(info);
                if (!string.IsNullOrEmpty(elementId) && tryGetMail(elementId, out MailDisplayInfo mailInfo))
                {
                    getBehaviorHandler(mailInfo)?.GetHtmlForMessageHeader(mailInfo, null, elementId, TextWriter.Null, builder);
                }
            }

            builder.Append(@"}");

            ExecuteJavaScriptWithTestAssert(StringBuilderCache.GetStringAndRelease(builder));
        });
    }

    /// <summary>
    /// Same as the three-argument overload with no chosen mail, so the current mail is picked
    /// automatically.
    /// </summary>
    public void Refresh(ConversationItem conversation, MessageFormatType? messageFormat = null)
    {
        Refresh(conversation, null, messageFormat);
    }

    /// <summary>
    /// mailInfo names the mail to make current; when it is null, the mail is chosen by the rules
    /// below. Returns early when the same conversation is already shown, which ForceRefresh avoids
    /// by clearing currentConversation first.
    /// </summary>
    public void Refresh(ConversationItem conversation, MailDisplayInfo mailInfo, MessageFormatType? messageFormat = null)
    {
        lock (refreshLock)
        {
            if (currentConversation != null && currentConversation.Equals(conversation)
                || currentConversation == null && conversation == null)
            {
                return;
            }

            detachFolderCallbacks();

            if (IsDisposed || Disposing)
            {
                return;
            }

            desiredMessageFormat = messageFormat;

            initLoad();

            // Stored before the visibility branch so that a deferred refresh can rebuild this
            // conversation.
            currentConversation = conversation;

            if (Visible || CurrentMailInfo == null)
            {
                // Cleared so the selection below starts from nothing; CurrentMailInfo ends up null
                // if the conversation has no mails.
                CurrentMailInfo = null;

                List<MailDisplayInfo> messages = new List<MailDisplayInfo>();

                if (conversation?.Folder != null && conversation.Folder.Account.IsSet()
                    && conversation.Folder.Account.FolderCache != null)
                {
                    // A filtered view over the account's all-items folder: mails that are not
                    // deleted and carry this conversation id. One folder object serves both the
                    // conversation-level events and, as mailFolder, the mail-level events.
                    conversationFolder =
                        conversation.Folder.Account.FolderCache.AllItemFolder.CreateFilteredFolder(
                            BooleanQuery.MatchAll(
                                new NotDeletedQuery(),
                                new ConversationIdQuery(conversation.ConversationId)),
                            false);
                    conversationFolder.ConversationItems.RefreshItems += ConversationItems_RefreshItems;
                    conversationFolder.ConversationItems.Activate(false);

                    mailFolder = conversationFolder;
                    mailFolder.MailItems.RemoveItems += MailItems_RemoveItems;
                    mailFolder.MailItems.RefreshItems += MailItems_RefreshItems;
                    mailFolder.MailItems.Activate(false);

                    // getConversationMails orders by ReceivedDate, newest first when LatestOnTop,
                    // and that order is the display order.
                    foreach (MailItem mail in getConversationMails())
                    {
                        MailDisplayInfo info = createDisplayInfo(mail);
                        messages.Add(info);
                    }
                }

                if (mailInfo == null)
                {
                    if (ExpandDraft || ExpandSent)
                    {
                        // Newest candidate in either ordering: with LatestOnTop the list runs
                        // newest first, so FirstOrDefault finds it; otherwise LastOrDefault does.
                        // With no candidate the newest mail is chosen, or null for an empty list.
                        MailDisplayInfo mail = LatestOnTop
                            ? messages.FirstOrDefault(m => (m.MailItem?.IsDraft ?? false) ||
                                                            (ExpandSent && m.MailItem?.Folder?.SpecialType == SpecialFolderType.SentItems))
                            : messages.LastOrDefault(m => (m.MailItem?.IsDraft ?? false) ||
                                                            (ExpandSent && m.MailItem?.Folder?.SpecialType == SpecialFolderType.SentItems));


                        if (mail != null)
                        {
                            CurrentMailInfo = mail;
                        }
                        else
                        {
                            CurrentMailInfo = messages.Count > 0
                                ? LatestOnTop
                                    ? messages.First()
                                    : messages.Last()
                                : null;
                        }
                    }
                    else if (messages.Count > 0)
                    {
                        // First unread mail in display order, which is the newest unread one with
                        // LatestOnTop and the oldest unread one otherwise. When every mail is
                        // read, First or Last again picks the newest mail.
                        MailDisplayInfo mail = messages.FirstOrDefault(m => m.MailItem != null && (m.MailItem.Flags & MailFlags.Seen) == 0);
                        if (mail != null)
                        {
                            CurrentMailInfo = mail;
                        }
                        else if (LatestOnTop)
                        {
                            CurrentMailInfo = messages.First();
                        }
                        else
                        {
                            CurrentMailInfo = messages.Last();
                        }
                    }
                    else
                    {
                        CurrentMailInfo = null;
                    }
                }
                else
                {
                    CurrentMailInfo = mailInfo;
                }

                // SetMessages takes the base display type, hence the Cast.
                SetMessages(messages.Cast<MessageDisplayInfo>());
                RefreshEnvelope();
                RefreshCategories();
            }
            else if (!Visible)
            {
                refreshWhenShown = true;
            }

            OnCurrentMailChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The browser, progress bar and header appear or disappear together, depending on whether a
    /// mail is current. Skipped once the header is disposed.
    /// </summary>
    public void RefreshEnvelope()
    {
        if (header != null && !header.IsDisposed && !header.Disposing)
        {
            webBrowser.Visible = progressBar.Visible = header.Visible = CurrentMailInfo != null;

            SetTagsVisibility();

            if (CurrentMailInfo == null)
            {
                header.Subject = null;

                progressBar.StopInfiniteProgress();
            }
            else
            {
                // A conversation shows the conversation's subject rather than the subject of the
                // current mail.
                header.Subject = currentConversation == null
                    ? CurrentMailInfo.OriginalMail.Envelope.Subject
                    : currentConversation.Subject;

                header.ReadOnly = CurrentMailInfo.ReadOnly;
            }
        }
    }

    /// <summary>
    /// Starts from the control's ReadOnly state. A read-only folder or item can only force it to
    /// true, never turn it off. A current conversation takes precedence over the current mail, and
    /// a mail that is not a MailItem gets no tag target.
    /// </summary>
    private void RefreshCategories()
    {
        controlCategoryClouds.ReadOnly = ReadOnly;
        if (currentConversation != null)
        {
            if (currentConversation?.Folder.IsReadOnly == true)
            {
                controlCategoryClouds.ReadOnly = true;
            }

            controlCategoryClouds.CategorizableItem = currentConversation;
        }
        else if (CurrentMailInfo != null)
        {
            if (CurrentMailInfo?.MailItem != null)
            {
                if (CurrentMailInfo.MailItem?.IsReadOnly == true)
                {
                    controlCategoryClouds.ReadOnly = true;
                }
                controlCategoryClouds.CategorizableItem = CurrentMailInfo.MailItem;
            }
            else
            {
                controlCategoryClouds.CategorizableItem = null;
            }
        }
        else
        {
            controlCategoryClouds.CategorizableItem = null;
        }
    }

    /// <summary>
    /// Reuses the last requested format, so a settings or certificate reload keeps the format the
    /// user chose.
    /// </summary>
    public void ForceRefresh()
    {
        ForceRefreshWithPreferredMessageFormat(desiredMessageFormat);
    }

    /// <summary>
    /// The current item is cleared before calling Refresh so its "same item" checks do not return
    /// early. A conversation is reloaded without a chosen mail, so the current mail is picked again
    /// by the selection rules.
    /// </summary>
    public override void ForceRefreshWithPreferredMessageFormat(MessageFormatType? messageFormat)
    {
        desiredMessageFormat = messageFormat;

        if (currentConversation != null)
        {
            ConversationItem conversation = currentConversation;
            currentConversation = null;
            Refresh(conversation, messageFormat);
        }
        else if (CurrentMailInfo != null)
        {
            IMail mail = CurrentMailInfo.OriginalMail;
            CurrentMailInfo = null;
            Refresh(mail, messageFormat);
        }
    }

    /// <summary>
    /// Null when nothing is focused or the focused message is not a mail.
    /// </summary>
    public IMail GetFocusedMail()
    {
        MessageDisplayInfo displayInfo = GetFocusedMessage();

        if (displayInfo is MailDisplayInfo info)
        {
            return info.OriginalMail;
        }

        return null;
    }

    /// <summary>
    /// The script is built inside the callback given to ExecuteJavaScriptAfterLoad, so element ids
    /// are looked up when it runs. A new display info serves only as a lookup key, and mails that
    /// are not displayed are skipped.
    /// </summary>
    public void ExpandMails(IEnumerable<IMail> mails)
    {
        ExecuteJavaScriptAfterLoad(() =>
        {
            StringBuilder builder = StringBuilderCache.Acquire();

            foreach (var mail in mails)
            {
                MailDisplayInfo info = createDisplayInfo(mail);
                string elementId = findMessageIdByInfo(info);
                if (!string.IsNullOrEmpty(elementId))
                {
                    builder.Append(GetJavaScript("expandMessage", elementId, false));
                }
            }
            return new[]
            {
                StringBuilderCache.GetStringAndRelease(builder)
            };
        });
    }

    /// <summary>
    /// A mail that is not displayed produces an empty script.
    /// </summary>
    public void ScrollToMail(IMail mail)
    {
        if (mail == null)
        {
            return;
        }

        ExecuteJavaScriptAfterLoad(() =>
        {
            MailDisplayInfo info = createDisplayInfo(mail);
            string elementId = findMessageIdByInfo(info);
            if (!string.IsNullOrEmpty(elementId))
            {
                return new[]
                {
                    $"scrollToMail('{elementId}'); "
                };
            }
            return new[] {""};
        });
    }

    /// <summary>
    /// Null in, null out. Every display info shares this control's security manager and passphrase
    /// source.
    /// </summary>
    private MailDisplayInfo createDisplayInfo(IMail mail)
    {
        if (mail == null)
        {
            return null;
        }

        return new MailDisplayInfo(this, mail, securityManager, passphraseSource);
    }

    /// <summary>
    /// Uses the current mail's own account when it is a MailItem, otherwise the base class's
    /// choice.
    /// </summary>
    protected override MailAccount getAccount()
    {
        if (CurrentMailInfo?.OriginalMail is MailItem item)
        {
            return item.GetMailAccount();
        }

        return base.getAccount();
    }

    /// <summary>
    /// Empty in single-mail mode. ConversationItems_RefreshItems compares these mails index by
    /// index with the loaded messages, so both must follow the same order.
    /// </summary>
    private IEnumerable<MailItem> getConversationMails()
    {
        if (conversationFolder == null)
        {
            return Array.Empty<MailItem>();
        }

        return LatestOnTop
            ? conversationFolder.MailItems.OrderByDescending(m => m.ReceivedDate)
            : conversationFolder.MailItems.OrderBy(m => m.ReceivedDate);
    }

    /// <summary>
    /// Can be called repeatedly, since each folder is nulled after use. In conversation mode both
    /// fields hold the same folder, which is deactivated once through ConversationItems and once
    /// through MailItems, matching the two activations.
    /// </summary>
    private void detachFolderCallbacks()
    {
        if (conversationFolder != null)
        {
            conversationFolder.ConversationItems.RefreshItems -= ConversationItems_RefreshItems;
            conversationFolder.ConversationItems.Deactivate(false);
            conversationFolder = null;
        }

        if (mailFolder != null)
        {
            mailFolder.MailItems.RemoveItems -= MailItems_RemoveItems;
            mailFolder.MailItems.RefreshItems -= MailItems_RefreshItems;
            mailFolder.MailItems.Deactivate(false);
            mailFolder = null;
        }
    }

    /// <summary>
    /// Reacts only to an event for exactly the current conversation. A change in messageCount is
    /// merged into the loaded page by script instead of a full reload, and a change in
    /// categoryNames reloads the tags.
    /// </summary>
    private void ConversationItems_RefreshItems(object sender, ItemPropertyChangedEventArgs<ConversationItem> e)
    {
        if (e.Items.Count == 1 && e.Items[0].Equals(currentConversation))
        {
            if (e.PropertyNames.Contains("messageCount"))
            {
                this.SafeBeginInvoke(() =>
                {
                    lock (refreshLock)
                    {
                        List<MailItem> allMails = new(getConversationMails());

                        StringBuilder builder = StringBuilderCache.Acquire();
                        builder.Append(@"if (typeof(isLoaded) !== 'undefined') {");
                        // Remembers where the guard ends, so the script is only run if something
                        // was appended after it.
                        int oldLength = builder.Length;

                        IList<MessageDisplayInfo> loadedMessages = getCurrentMessages();

                        // Length of the common prefix minus one. Example: loaded [A,B,C] and
                        // current [A,B,D,C] agree up to index 1; the value is -1 when the first
                        // entries differ.
                        int newLastLoadedIndex = -1;
                        {
                            int count = Math.Min(loadedMessages.Count, allMails.Count);
                            for (int i = 0; i < count; i++)
                            {
                                if (allMails[i].Equals((loadedMessages[i] as MailDisplayInfo)?.MailItem))
                                {
                                    ++newLastLoadedIndex;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }

                        if (newLastLoadedIndex < loadedMessages.Count)
                        {
                            // removedMails holds the current mails after the prefix. Loaded
                            // messages past the prefix that are not among them are removed,
                            // walking backward. Example: loaded [A,B,C] and current [A,C] give
                            // prefix index 0; C is kept and B is removed.
                            var removedMails = allMails.Skip(newLastLoadedIndex + 1);
                            for (int i = loadedMessages.Count - 1; i >= newLastLoadedIndex + 1; i--)
                            {
                                MailItem mailToRemove = (loadedMessages[i] as MailDisplayInfo)?.MailItem;
                                if (mailToRemove != null && !removedMails.Contains(mailToRemove))
                                {
                                    RemoveMessage(loadedMessages[i], out string removeMessageScript);
                                    builder.Append(removeMessageScript);
                                }
                            }
                        }

                        // We don't want to touch the mails we are focused on, so we open up
                        // on demand loading only for mails at the end we didn't focus on.
                        int loadedCount = loadedMessages.Count;
                        // Negative when the conversation shrank.
                        int newMailsCount = allMails.Count - loadedCount;

                        int loadUntilIndex = newLastLoadedIndex + 1;

                        // Large-append case: every loaded message matches, at least 5 mails are
                        // new and more than 40 are loaded (loadedCount+1 > 40 means at least 40).
                        // Example: 40 loaded and 46 current puts the 6 trailing mails on on-demand
                        // loading.
                        if (loadedCount == loadUntilIndex && allMails.Count > loadUntilIndex
                            && newMailsCount >= 5
                            && loadedCount + 1 > 40)
                        {
                            IEnumerable<MailItem> toOnDemandLoad = allMails.Skip(loadUntilIndex);

                            AddMessagesWithOnDemandLoading(
                                toOnDemandLoad
                                    .Select((m) =>
                                    {
                                        return createDisplayInfo(m);
                                    })
                                    .ToList(),
                                builder);
                        }
                        else
                        {
                            // Searches offsets 0..newMailsCount for a spot where the loaded
                            // messages appear contiguously in the current list. Example: loaded
                            // [C,D] and current [A,B,C,D,E] fail at 0 and 1 and match at 2. With
                            // nothing loaded, offset 0 matches at once.
                            int matchingMessagesStart = -1;
                            if (loadedCount < allMails.Count)
                            {
                                for (int i = 0; i <= newMailsCount; i++)
                                {
                                    bool match = true;
                                    for (int x = 0; x < loadedCount; x++)
                                    {
                                        if (!allMails[i + x].Equals((loadedMessages[x] as MailDisplayInfo)?.MailItem))
                                        {
                                            match = false;
                                            break;
                                        }
                                    }

                                    if (match)
                                    {
                                        matchingMessagesStart = i;
                                        break;
                                    }
                                }
                            }

                            // Many mails arrived around an intact block of loaded ones. Example:
                            // loaded [F,G] and current [A,B,C,D,E,F,G] give start 5, so A–E are
                            // added on demand. In both orderings the newer side uses
                            // AddMessagesWithOnDemandLoading and the older side the Oldest
                            // variant.
                            if (matchingMessagesStart >= 0 && newMailsCount >= 5)
                            {
                                if (matchingMessagesStart > 0)
                                {
                                    var toOnDemandLoad = allMails.Take(matchingMessagesStart)
                                        .Select((m) =>
                                        {
                                            return createDisplayInfo(m);
                                        })
                                        .ToList();
                                    if (LatestOnTop)
                                    {
                                        AddMessagesWithOnDemandLoading(toOnDemandLoad, builder);
                                    }
                                    else
                                    {
                                        AddMessagesWithOldestOnDemandLoading(toOnDemandLoad, builder);
                                    }
                                }

                                if (matchingMessagesStart + loadedCount < allMails.Count)
                                {
                                    List<MailDisplayInfo> toOnDemandLoad = allMails.Skip(matchingMessagesStart + loadedCount)
                                                                                .Select((m) =>
                                                                                {
                                                                                    return createDisplayInfo(m);
                                                                                })
                                                                                .ToList();
                                    if (LatestOnTop)
                                    {
                                        AddMessagesWithOldestOnDemandLoading(toOnDemandLoad, builder);
                                    }
                                    else
                                    {
                                        AddMessagesWithOnDemandLoading(toOnDemandLoad, builder);
                                    }

                                }

                                builder.AppendLine(@"showInsertMailPopup('');");
                            }
                            else
                            {
                                // Incremental case: walks from the end of the prefix to the end of
                                // the current list. Inside the displayed range, a mismatch is
                                // fixed by moving a later loaded copy up or, if there is none, by
                                // inserting the mail. Past that range, mails are appended.
                                builder.AppendLine($"setTotalMailCount({loadedCount});");
                                while (allMails.Count > loadUntilIndex)
                                {
                                    if (MessagesCount > loadUntilIndex)
                                    {
                                        if (!allMails[loadUntilIndex].Equals((loadedMessages[loadUntilIndex] as MailDisplayInfo)?.MailItem))
                                        {
                                            int insertAfterIndex = -1;
                                            for (int i = loadUntilIndex + 1; i < loadedMessages.Count; i++)
                                            {
                                                if (allMails[loadUntilIndex].Equals((loadedMessages[i] as MailDisplayInfo)?.MailItem))
                                                {
                                                    insertAfterIndex = i;
                                                    break;
                                                }
                                            }

                                            if (insertAfterIndex >= 0)
                                            {
                                                MessageDisplayInfo item = loadedMessages[insertAfterIndex];
                                                MoveMessage(item, loadUntilIndex, insertAfterIndex, out string moveMessageScript);
                                                builder.AppendLine(moveMessageScript);
                                            }
                                            else
                                            {
                                                MailDisplayInfo info = createDisplayInfo(allMails[loadUntilIndex]);
                                                InsertMessage(info, loadUntilIndex, builder);

                                                // An inserted mail is expanded only when it is the
                                                // single new mail and already read.
                                                if (newMailsCount == 1 && (allMails[loadUntilIndex].Flags & MailFlags.Seen) != 0)
                                                {
                                                    string elementId = findMessageIdByInfo(info);
                                                    builder.Append(GetJavaScript("expandMessage", elementId, false));
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        MailDisplayInfo info = createDisplayInfo(allMails[loadUntilIndex]);
                                        AddMessageWithTestOnDemandLoading(info, allMails.Count > loadedCount, builder, newMailsCount);

                                        // Appended mails that are already read are expanded; an
                                        // element id is needed for the expand call.
                                        if ((allMails[loadUntilIndex].Flags & MailFlags.Seen) != 0)
                                        {
                                            string elementId = findMessageIdByInfo(info);
                                            if (elementId != null)
                                            {
                                                builder.Append(GetJavaScript("expandMessage", elementId, false));
                                            }
                                        }
                                    }

                                    loadUntilIndex++;
                                }
                            }
                        }

                        // If it is single conversation item we must expand it
                        if (MessagesCount == 1)
                        {
                            string id = findMessageIdByInfo(loadedMessages[0]);
                            builder.Append(GetJavaScript("expandMessage", id, true));
                        }

                        if (builder.Length - oldLength > 0)
                        {
                            // Closes the isLoaded guard opened above and appends resize() inside
                            // it.
                            builder.AppendLine($@"resize(); }}");
                            ExecuteJavaScriptWithTestAssert(StringBuilderCache.GetStringAndRelease(builder));
                        }
                    }
                });
            }

            // Tag changes only need the cloud rebuilt, on the UI thread.
            if (e.PropertyNames.Contains("categoryNames"))
            {
                this.SafeBeginInvoke(() =>
                {
                    RefreshCategories();
                });
            }
        }
    }

    /// <summary>
    /// For displayed mails whose flags, notes, id or folder changed, the unread, attachment and
    /// flag markers are switched on or off and the sync state is shown. The note elements are
    /// hidden first, and the behavior handler's header script can show them again. Mails that are
    /// not displayed are skipped.
    /// </summary>
    private void MailItems_RefreshItems(object sender, ItemPropertyChangedEventArgs<MailItem> e)
    {
        if (e.PropertyNames.Contains("flags") ||
            e.PropertyNames.Contains("notes") ||
            e.PropertyNames.Contains("uniqueId") ||
            e.PropertyNames.Contains("syncFolder") ||
            e.PropertyNames.Contains("folder"))
        {
            this.SafeBeginInvoke(() =>
            {
                StringBuilder builder = StringBuilderCache.Acquire();

                builder.Append(@"if (typeof(isLoaded) !== 'undefined') {");
                foreach (MailItem mail in e.Items)
                {
                    MailDisplayInfo info = createDisplayInfo(mail);
                    string elementId = findMessageIdByInfo(info);
                    if (!string.IsNullOrEmpty(elementId))
                    {
                        if (mail.IsUnread)
                        {
                            builder.AppendLine($"showAdditionalInfo('{elementId}', 'action_unread', null)");
                        }
                        else
                        {
                            builder.AppendLine($"hideAdditionalInfo('{elementId}', 'action_unread', null)");
                        }

                        if (mail.HasAttachments)
                        {
                            builder.AppendLine($"showAdditionalInfo('{elementId}', 'action_attachment', null)");
                        }
                        else
                        {
                            builder.AppendLine($"hideAdditionalInfo('{elementId}', 'action_attachment', null)");
                        }

                        if (mail.Flagged)
                        {
                            builder.AppendLine($"showAdditionalInfo('{elementId}', 'action_flag', null)");
                        }
                        else
                        {
                            builder.AppendLine($"hideAdditionalInfo('{elementId}', 'action_flag', null)");
                        }

                        if (tryGetMail(elementId, out MailDisplayInfo mailInfo))
                        {
                            builder.AppendLine($"hideAdditionalInfo('{elementId}', 'message_note', null)");
                            builder.AppendLine($"hideAdditionalInfo('{elementId}', 'message_note_content', null)");
                            getBehaviorHandler(mailInfo)?.GetHtmlForMessageHeader(mailInfo, null, elementId, TextWriter.Null, builder);
                        }

                        // Any state above None is shown, with the enum name passed as the state
                        // attribute.
                        if (mail.SyncState > SynchronizationState.None)
                        {
                            builder.AppendLine($"showAdditionalInfoAttr('{elementId}', 'action_sync_state', 'state', '{mail.SyncState.ToString()}')");
                        }
                        else
                        {
                            builder.AppendLine($"hideAdditionalInfo('{elementId}', 'action_sync_state', null)");
                        }
                    }
                }
                builder.Append(@"}");

                ExecuteJavaScriptWithTestAssert(StringBuilderCache.GetStringAndRelease(builder));
            });
        }

        // The tags are reloaded only if a changed mail is displayed. S/MIME-decoded messages are
        // mapped back to their OriginalMail so that they compare against the stored items in
        // e.Items.
        if (e.PropertyNames.Contains("categoryNames"))
        {
            this.SafeBeginInvoke(() =>
            {
                // Was there any category change?
                if (getCurrentMessages().Select((i) =>
                {
                    if (i.Mail is SMimeDecoder decoder)
                    {
                        return decoder.OriginalMail;
                    }
                    else
                    {
                        return i.Mail;
                    }
                }).Intersect(e.Items).Any())
                {
                    controlCategoryClouds.Reload();
                }
            });
        }
    }

    /// <summary>
    /// Runs when the user edits the subject in the header. It is ignored when nothing is shown or
    /// the view is read-only. If AskMailEdit declines, RefreshEnvelope puts the old subject back
    /// into the header.
    /// </summary>
    private void header_SubjectChanged(object sender, SubjectChangedEventArgs e)
    {
        if (currentConversation == null && CurrentMailInfo == null)
        {
            return;
        }

        if (ReadOnly)
        {
            return;
        }

        // Captured before the confirmation prompt, so the rename targets the mail that was current
        // when the edit happened.
        MailDisplayInfo displayInfo = CurrentMailInfo;

        if (!AskMailEdit())
        {
            RefreshEnvelope();
            return;
        }

        try
        {
            bool isConversation = false;
            List<MailDisplayInfo> mailsToRename = new List<MailDisplayInfo>();
            if (currentConversation != null)
            {
                isConversation = true;
                mailsToRename = getCurrentMessages().Cast<MailDisplayInfo>().ToList();
            }
            else
            {
                mailsToRename.Add(displayInfo);
            }

            if (mailsToRename.Count > 0)
            {
                FormLongOperation.InitOperation(Resources.UI.Forms.ChangingSubject, (cancellationToken) =>
                {
                    // In a multi-mail conversation, each mail keeps the Prefix and Suffix from its
                    // own StructuredSubject and only the base subject is replaced. For example, a
                    // reply keeps its reply prefix while the base text changes for all mails.
                    if (isConversation && mailsToRename.Count > 1)
                    {
                        foreach (var mail in mailsToRename)
                        {
                            StructuredSubject oldSubject = new StructuredSubject(mail.MailEnvelope.Subject);

                            StructuredSubject newSubject = new StructuredSubject(e.Subject);

                            BaseCommonOperations.ChangeSubjectAsync(mail.MailItem, oldSubject.Prefix + newSubject.BaseSubject + oldSubject.Suffix, cancellationToken);
                        }

                        this.SafeBeginInvoke(RefreshEnvelope);
                    }
                    else
                    {
                        // A single mail gets the whole new subject. ChangeSubjectAsync returns a
                        // MailItem, and the view is refreshed onto that returned item.
                        MailItem mailToChange = mailsToRename[0].MailItem;
                        MailItem newMail = BaseCommonOperations.ChangeSubjectAsync(mailToChange, e.Subject, cancellationToken);
                        this.SafeBeginInvoke(() =>
                        {
                            Refresh(newMail);
                        });
                    }
                });
            }
        }
        catch (TargetInvocationException exc)
        {
            // OperationException and NotDownloadedException reported through a
            // TargetInvocationException become warning boxes; every other inner exception is
            // rethrown.
            if (exc.InnerException is OperationException opExc)
            {
                MessageBox.Show(opExc.Message, Resources.UI.Forms.ErrorTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (exc.InnerException is NotDownloadedException notExc)
            {
                MessageBox.Show(notExc.Message, Resources.UI.Forms.ErrorTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Runs when the user hides the tag bar from the bar itself. It shows where to re-enable it,
    /// with a macOS-specific text, and stores the choice. The direct ShowTagBar assignment is
    /// ignored by the setter if the value is already false.
    /// </summary>
    private void controlCategoryClouds_HideNeeded(object sender, EventArgs e)
    {
        MessageBox.Show(this,
            OperatingSystem.IsMacOS() ? Resources.UI.Controls_base.YouCanEnableTagBarMailMac : Resources.UI.Controls_base.YouCanEnableTagBarMail,
            Resources.UI.Controls_base.TagBar,
            MessageBoxButtons.OK,
            MessageBoxIcon.Information);

        CommonSettings.ShowMailTagBar = false;
        ShowTagBar = false;
    }

    private void SetTagsVisibility()
    {
        // Needs both the setting and a current mail.
        controlCategoryClouds.Visible = ShowTagBar && CurrentMailInfo != null;
    }

    public void TranslateDisplayed()
    {
        // At most MAX_AUTO_TRANSLATE loaded messages with a target language are translated.
        // Example: with 5 eligible messages only the first 3 in enumeration order are sent, each
        // as an action URL carrying the message key.
        int remaining = MAX_AUTO_TRANSLATE;

        foreach (var item in DisplayedMessages.Where(kv => kv.Value.IsLoaded && !string.IsNullOrWhiteSpace(kv.Value.TranslationTargetLanguage)))
        {
            if (remaining <= 0)
            {
                return;
            }

            webBrowser.Load("action:translate_now/" + item.Key);
            remaining--;
        }
    }

    /// <summary>
    /// Creates the tag cloud and its container; the header, progress bar and browser come from the
    /// base class. The cloud starts hidden, stays on one line, and raises HideNeeded when the user
    /// hides it.
    /// </summary>
    [MemberNotNull(nameof(controlCategoryClouds), nameof(controlCategoryContainer))]
    private void InitializeComponent()
    {
            controlCategoryClouds = new ControlCategoryClouds();
            controlCategoryContainer = new ControlCategoryContainer();

            this.SuspendLayout();
            //
            // progressBar
            //
            this.progressBar.Location = new System.Drawing.Point(0, 21);

            controlCategoryClouds.AllowHide = true;
            controlCategoryClouds.AllowLineBreak = false;
            controlCategoryClouds.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            controlCategoryClouds.ItemType = Storage.Application.ItemType.Mail;
            controlCategoryClouds.Location = new System.Drawing.Point(322, 3);
            controlCategoryClouds.Margin = new Padding(0);
            controlCategoryClouds.MaxVisibleLines = 1;
            controlCategoryClouds.Name = "controlCategoryClouds";
            controlCategoryClouds.Padding = new Padding(0, 0, 10, 0);
            controlCategoryClouds.Size = new Size(75, 0);
            controlCategoryClouds.TabIndex = 5;
            controlCategoryClouds.Visible = false;
            controlCategoryClouds.HideNeeded += controlCategoryClouds_HideNeeded;
            //
            // controlCategoryContainer
            //
            controlCategoryContainer.Dock = System.Windows.Forms.DockStyle.Top;
            controlCategoryContainer.AutoSize = true;
            controlCategoryContainer.Margin = System.Windows.Forms.Padding.Empty;
            //
            // ControlMailDetail
            //
            this.Name = "ControlMailDetail";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    /// <summary>
    /// Upper bound on translations started by one TranslateDisplayed call.
    /// </summary>
    private const int MAX_AUTO_TRANSLATE = 3;
    /// <summary>
    /// Filtered folder for the current conversation; null in single-mail mode and after
    /// detachFolderCallbacks.
    /// </summary>
    private Folder conversationFolder;
    /// <summary>
    /// Folder whose MailItems events are subscribed; the same object as conversationFolder in
    /// conversation mode.
    /// </summary>
    private Folder mailFolder;
    /// <summary>
    /// Null when a single mail is shown; ForceRefresh and both Refresh overloads use it to decide
    /// which mode to rebuild.
    /// </summary>
    protected ConversationItem currentConversation;
    private readonly SecurityManager securityManager;
    private ControlCategoryClouds controlCategoryClouds;
    private ControlCategoryContainer controlCategoryContainer;

    private readonly PassphraseSource passphraseSource;

    /// <summary>
    /// Starts true to match the DefaultValue on ShowTagBar.
    /// </summary>
    private bool tagBarVisible = true;
}
