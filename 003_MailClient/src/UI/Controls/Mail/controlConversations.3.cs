/*
 * Builds the state of the message list's context menu and group-header menu each time the menu
 * opens, and handles a set of menu clicks. contextMenuMessages_Opening scans the selection, or
 * only the current mail or conversation, into boolean summaries: read and unread, flagged,
 * snoozed, watched, notes, spam or trash, and whether archiving applies. It then sets Enabled,
 * Visible, CheckState and Text on the menu items from those summaries. The click handlers pass
 * work on to shared members such as ExportWithGUI, EditNotes, DownloadSelected, GetActionableItems
 * and DataGrid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Attachments;
using MailClient.Common.UI.Controls;
using static MailClient.Extensions;
using MailClient.HtmlOperations;
using MailClient.Mail;
using MailClient.Mail.Classification;
using MailClient.Protocols.Imap;
using MailClient.Security;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Mail.Query;
using MailClient.Storage.Query;
using MailClient.UI.Categories;
using MailClient.UI.Controls.ToolStripMenuItems;
using MailClient.UI.Forms;
using MailClient.UI.Mail.Classification;
using MailClient.Widget;
using ExportFormat = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.ExportFormat;
using CommonOperations = MailClient.UI.Mail.Classification.CommonOperations;

namespace MailClient.UI.Controls.Mail
{
    public partial class controlConversations : controlConversationsNonGenericParent, ICategoryGroupEditable, IControlWithPopup
    {
        /// <summary>
        /// Runs before the menu is shown. It has a writable branch and a read-only branch, each
        /// with three cases: a whole-selection scan, a single current mail, or a single current
        /// conversation. After that, one common block maps the gathered flags onto the menu items.
        /// </summary>
        private void contextMenuMessages_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Caps how many selected rows are scanned. Once the cap is reached, the selection is
            // treated as mixed so that every toggle action stays available.
            const int maximalProcessedCountForContextMenu = 1000;
            // Per-account archive modes kept in bannerGroupedByAccount. Unknown is used for Gmail
            // IMAP accounts, where archiving depends on the message's labels rather than on an
            // archive folder.
            const int archiveDisabled = 0;
            const int archiveEnabled = 1;
            const int archiveUnknown = 2;

            var atLeastOneUnread = false;
            var atLeastOneRead = false;
            var atLeastOneFlagged = false;
            var atLeastOneNotFlagged = false;
            var showWatchForReply = false;
            // Starts true and is ANDed per mail row, and any conversation row clears it. With an
            // empty selection it stays true, which hides Snooze.
            var allItemsWatchedPopup = true;
            // Becoming true means at least one item can be archived. It drives the visibility of
            // both Move to Archive items.
            var allItemsAreArchived = false;
            var atLeastOneIsInSpamOrTrashFolder = false;
            var someItemsAlreadyEverSnoozed = false;
            var atLeastOneHasNotes = false;
            var isArchiveFolder = Folder is MailClient.Storage.Application.Folder folder
                && folder.SpecialType == MailClient.Storage.Application.SpecialFolderType.Archive;
            var isReadOnly = Folder is MailClient.Storage.Application.Folder folder0 && folder0.IsReadOnly;
            // Set only when a single selected conversation holds exactly one message. It makes
            // Properties, Show Header and Show Source visible when no single mail is current.
            MailClient.Storage.Application.Mail.MailItem backupMailItem = null;

            // Only writable folders need the full scan. The read-only branch below gathers only
            // the notes and watch state.
            if (!isReadOnly)
            {
                // The whole selection is walked when no conversation is current or the focused row
                // is part of the selection. Otherwise only the current item is examined.
                if (CurrentItem.conversationItem == null
                    || IsFocusedItemSelected)
                {
                    var processed = 0;
                    ConversationItem firstConversation = default;
                    var maxSearchForLocalArchiveFolders = 0;
                    // Caches each account's archive mode by account id. Only non-enabled modes are
                    // stored, because an enabled mode sets allItemsAreArchived and stops further
                    // account checks.
                    var bannerGroupedByAccount = new Dictionary<string, int>();

                    // Each element is a conversation and mail pair. A non-null mailItem marks a
                    // single-mail row and a null one a conversation row.
                    foreach ((ConversationItem conversationItem, MailItem mailItem) in SelectedItems)
                    {
                        if (mailItem is not null)
                        {
                            // The mail flags are cast to ItemFlags to test the Read bit.
                            if (((ItemFlags)mailItem.Flags & ItemFlags.Read) != 0)
                            {
                                atLeastOneRead = true;
                            }
                            else
                            {
                                atLeastOneUnread = true;
                            }

                            var watchPopup = mailItem.Flags.HasFlag(MailClient.Storage.Mail.MailFlags.WatchPopup);

                            atLeastOneFlagged |= mailItem.Flagged;
                            atLeastOneNotFlagged |= !mailItem.Flagged;
                            someItemsAlreadyEverSnoozed |= mailItem.EverSnoozed;
                            showWatchForReply |= watchPopup;
                            allItemsWatchedPopup &= watchPopup;
                            atLeastOneIsInSpamOrTrashFolder |= mailItem.Folder.IsSpamOrTrashFolder();
                            atLeastOneHasNotes |= mailItem.HasNotes;
                            // Account lookups are skipped inside an archive folder or once
                            // archiving is already known to apply.
                            if (!isArchiveFolder && !allItemsAreArchived)
                            {
                                var accountId = mailItem.AccountId;

                                if (accountId is not null)
                                {
                                    if (!bannerGroupedByAccount.TryGetValue(accountId, out var res))
                                    {
                                        var acc = mailItem.Folder.Account;

                                        // Gmail IMAP accounts get archiveUnknown. Other accounts
                                        // get archiveEnabled or archiveDisabled depending on
                                        // whether they can have an Archive special folder.
                                        res = (acc as ImapAccount) is ImapAccount imapAcc && imapAcc.IMAPConfiguration.ServerType == ImapServerType.Gmail
                                            ? archiveUnknown
                                            : acc.CanHaveSpecialFolder(MailClient.Storage.Application.SpecialFolderType.Archive) ? archiveEnabled : archiveDisabled;
                                    }

                                    // && binds tighter than ||, so this reads as enabled, or
                                    // unknown plus a Gmail all-mail or label folder plus the
                                    // \Inbox category. For example, a Gmail message in All Mail
                                    // still labelled \Inbox counts as archivable.
                                    if (res == archiveEnabled
                                        || res == archiveUnknown && mailItem.Folder.IsGmailAllOrLabelFolder()
                                        && mailItem.CategoryNames.Contains("\\Inbox"))
                                    {
                                        allItemsAreArchived = true;
                                    }
                                    else
                                    {
                                        bannerGroupedByAccount[accountId] = res;
                                    }
                                }
                            }

                            processed++;

                            // Stops scanning once these six summaries are all set. The remaining
                            // rows are not examined.
                            if (atLeastOneUnread && atLeastOneRead && atLeastOneFlagged
                                    && atLeastOneNotFlagged && showWatchForReply && someItemsAlreadyEverSnoozed)
                            {
                                break;
                            }
                            else if (processed == maximalProcessedCountForContextMenu)
                            {
                                // The cap was reached, so the rest of the selection is assumed
                                // mixed. Read, unread and flag actions stay enabled, the flag
                                // shows indeterminate, and Unsnooze shows. Watch For Reply and
                                // Snooze are hidden through the spam or trash assumption, and
                                // archiving is offered unless the folder is already the archive.
                                atLeastOneNotFlagged = atLeastOneFlagged = atLeastOneRead = atLeastOneUnread = true;
                                showWatchForReply = false;
                                someItemsAlreadyEverSnoozed = true;
                                atLeastOneIsInSpamOrTrashFolder = true;
                                allItemsWatchedPopup = false;
                                allItemsAreArchived = !isArchiveFolder;
                                break;
                            }

                            // Skips the conversation handling below, which applies only to rows
                            // with no mail item.
                            continue;
                        }

                        // A conversation row cannot prove here that every message is watched, so
                        // this is cleared. A lone conversation is rechecked after the loop.
                        allItemsWatchedPopup = false;

                        if (conversationItem.IsUnread)
                        {
                            atLeastOneUnread = true;
                        }
                        else
                        {
                            atLeastOneRead = true;
                        }

                        atLeastOneFlagged |= conversationItem.IsFlagged;
                        atLeastOneNotFlagged |= !conversationItem.IsFlagged;
                        someItemsAlreadyEverSnoozed |= conversationItem.EverSnoozed;
                        // For conversations, spam or trash is inferred from a conversation kind of
                        // Folder or PartialFolder rather than from a folder check.
                        atLeastOneIsInSpamOrTrashFolder |= conversationItem.ConversationId.Kind == ConversationKind.Folder
                            || conversationItem.ConversationId.Kind == ConversationKind.PartialFolder;
                        atLeastOneHasNotes |= conversationItem.HasNotes;

                        processed++;

                        // The first conversation is kept for the single-conversation refinement
                        // after the loop.
                        if (firstConversation is null)
                        {
                            firstConversation = conversationItem;
                        }

                        // Conversation rows stop early only once archiving is also settled, either
                        // by an archivable item or by being in the archive folder.
                        if (atLeastOneUnread && atLeastOneRead && atLeastOneFlagged
                                && atLeastOneNotFlagged && someItemsAlreadyEverSnoozed
                                && (allItemsAreArchived || isArchiveFolder))
                        {
                            break;
                        }

                        if (!isArchiveFolder && !allItemsAreArchived)
                        {
                            var accountId = conversationItem.AccountId;

                            if (accountId is not null)
                            {
                                if (!bannerGroupedByAccount.TryGetValue(accountId, out var res))
                                {
                                    var acc = conversationItem.Folder.Account;

                                    res = (acc as ImapAccount) is ImapAccount imapAcc && imapAcc.IMAPConfiguration.ServerType == ImapServerType.Gmail
                                        ? archiveUnknown
                                        : acc.CanHaveSpecialFolder(MailClient.Storage.Application.SpecialFolderType.Archive) ? archiveEnabled : archiveDisabled;
                                }

                                // Unlike the mail-row test, no folder check applies here: an
                                // unknown-mode account with the \Inbox category is enough to count
                                // as archivable.
                                if (res == archiveEnabled
                                    || res == archiveUnknown && conversationItem.CategoryNames.Contains("\\Inbox"))
                                {
                                    allItemsAreArchived = true;
                                }
                                else
                                {
                                    bannerGroupedByAccount[accountId] = res;

                                    // Counts conversations whose account did not allow archiving.
                                    // Once that count reaches the cap, archiving is assumed to be
                                    // available.
                                    maxSearchForLocalArchiveFolders++;

                                    if (maxSearchForLocalArchiveFolders >= maximalProcessedCountForContextMenu)
                                    {
                                        allItemsAreArchived = true;
                                    }
                                }
                            }
                        }

                        // Same mixed-state fallback as for mail rows, except that the watch flags
                        // are left as they are.
                        if (processed == maximalProcessedCountForContextMenu)
                        {
                            atLeastOneNotFlagged = atLeastOneFlagged = atLeastOneRead = atLeastOneUnread = true;
                            someItemsAlreadyEverSnoozed = true;
                            atLeastOneIsInSpamOrTrashFolder = true;
                            allItemsAreArchived = !isArchiveFolder;
                            break;
                        }
                    }

                    // True only when the single scanned row was a conversation. Its messages are
                    // then queried for an exact watch and archive state.
                    if (processed == 1 && firstConversation is not null)
                    {
                        // Counts the conversation's messages that carry WatchPopup. For example, 3
                        // of 3 watched makes allItemsWatchedPopup true and hides Snooze, while 1
                        // of 3 shows Watch For Reply and keeps Snooze visible.
                        var watchedCount = GetActionableItems(true, false, false, false, new ItemFlagsQuery(ItemFlags.WatchPopup), -1, false)
                            .Count();
                        showWatchForReply = watchedCount > 0;
                        allItemsWatchedPopup = firstConversation.MessageCount == watchedCount;

                        // A one-message conversation keeps that message in backupMailItem, so the
                        // single-mail menu items appear and the archive test uses exactly that
                        // message.
                        if (firstConversation.MessageCount == 1)
                        {
                            backupMailItem = GetActionableItems()
                                .FirstOrDefault();

                            if (backupMailItem is not null)
                            {
                                allItemsAreArchived = isArchivedItem(backupMailItem);
                            }
                        }

                        // Otherwise archiving applies if any of the conversation's messages passes
                        // isArchivedItem.
                        if (backupMailItem is null)
                        {
                            allItemsAreArchived = GetActionableItems()
                                .Any(isArchivedItem);
                        }
                    }
                }
                else if (CurrentItem.mailItem is not null)
                {
                    // A single current mail outside the selection scan fills every summary from
                    // that one item.
                    if (CurrentItem.mailItem.IsUnread)
                    {
                        atLeastOneUnread = true;
                    }
                    else
                    {
                        atLeastOneRead = true;
                    }

                    var watchPopup = CurrentItem.mailItem.Flags.HasFlag(MailClient.Storage.Mail.MailFlags.WatchPopup);

                    atLeastOneFlagged |= CurrentItem.mailItem.Flagged;
                    atLeastOneNotFlagged |= !CurrentItem.mailItem.Flagged;
                    someItemsAlreadyEverSnoozed |= CurrentItem.mailItem.EverSnoozed;
                    showWatchForReply |= watchPopup;
                    allItemsWatchedPopup &= watchPopup;
                    atLeastOneIsInSpamOrTrashFolder |= CurrentItem.mailItem.Folder.IsSpamOrTrashFolder();
                    atLeastOneHasNotes |= CurrentItem.mailItem.HasNotes;

                    if (!isArchiveFolder && !allItemsAreArchived)
                    {
                        // Here archiving is only offered through the Gmail folder and \Inbox label
                        // test.
                        allItemsAreArchived = CurrentItem.mailItem.Folder.IsGmailAllOrLabelFolder()
                            && CurrentItem.mailItem.CategoryNames.Contains("\\Inbox");
                    }
                }
                else
                {
                    // The current conversation case counts its watched messages and compares that
                    // count with MessageCount, as in the single-selection refinement.
                    var watchedItems = GetActionableItems(true, false, false, false, new ItemFlagsQuery(ItemFlags.WatchPopup), -1, false)
                        .Count();

                    if (CurrentItem.conversationItem.IsUnread)
                    {
                        atLeastOneUnread = true;
                    }
                    else
                    {
                        atLeastOneRead = true;
                    }

                    atLeastOneFlagged |= CurrentItem.conversationItem.IsFlagged;
                    atLeastOneNotFlagged |= !CurrentItem.conversationItem.IsFlagged;
                    someItemsAlreadyEverSnoozed |= CurrentItem.conversationItem.EverSnoozed;
                    showWatchForReply = watchedItems > 0;
                    allItemsWatchedPopup = CurrentItem.conversationItem.MessageCount == watchedItems;
                    atLeastOneIsInSpamOrTrashFolder |= CurrentItem.conversationItem.ConversationId.Kind == ConversationKind.Folder
                        || CurrentItem.conversationItem.ConversationId.Kind == ConversationKind.PartialFolder;
                    atLeastOneHasNotes |= CurrentItem.conversationItem.HasNotes;

                    // Archiving is offered if any message of the current conversation lies in an
                    // archivable folder or is a Gmail message labelled \Inbox.
                    allItemsAreArchived = GetActionableItems()
                        .Any(mi => mi.Folder.IsArchivableFolder() || mi.Folder.IsGmailAllOrLabelFolder() && mi.CategoryNames.Contains("\\Inbox"));
                }
            }
            else
            {
                // In read-only folders the editing items are disabled further down. Only the notes
                // label and the watch state are gathered here.
                if (CurrentItem.conversationItem is null || IsFocusedItemSelected)
                {
                    var processed = 0;
                    ConversationItem firstConversation = default;

                    foreach ((ConversationItem conversationItem, MailItem mailItem) in SelectedItems)
                    {
                        if (mailItem is not null)
                        {
                            var watchPopup = mailItem.Flags.HasFlag(MailClient.Storage.Mail.MailFlags.WatchPopup);
                            atLeastOneHasNotes |= mailItem.HasNotes;
                            allItemsWatchedPopup &= watchPopup;
                            processed++;
                            // Notes are the only summary used from this scan, so the loop stops at
                            // the first item that has them.
                            if (atLeastOneHasNotes)
                            {
                                break;
                            }
                            else if (processed == maximalProcessedCountForContextMenu)
                            {
                                allItemsWatchedPopup = false;
                                break;
                            }

                            continue;
                        }

                        allItemsWatchedPopup = false;

                        atLeastOneHasNotes |= conversationItem.HasNotes;
                        processed++;

                        if (firstConversation is null)
                        {
                            firstConversation = conversationItem;
                        }

                        if (processed == maximalProcessedCountForContextMenu || atLeastOneHasNotes)
                        {
                            break;
                        }
                    }

                    if (processed == 1 && firstConversation is not null)
                    {
                        // For a lone conversation, any watched message sets allItemsWatchedPopup
                        // to true.
                        allItemsWatchedPopup = GetActionableItems(true, false, false, false, new ItemFlagsQuery(ItemFlags.WatchPopup), -1, false)
                            .Any();
                    }
                }
                else if (CurrentItem.mailItem is not null)
                {
                    atLeastOneHasNotes |= CurrentItem.mailItem.HasNotes;
                    allItemsWatchedPopup = CurrentItem.mailItem.Flags.HasFlag(MailClient.Storage.Mail.MailFlags.WatchPopup);
                }
                else
                {
                    atLeastOneHasNotes |= CurrentItem.conversationItem.HasNotes;
                    allItemsWatchedPopup = GetActionableItems(true, false, false, false, new ItemFlagsQuery(ItemFlags.WatchPopup), -1, false)
                        .Any();
                }
            }

            // Classification items need a current or focused item and the reclassification
            // feature. They also need either a visible Classification column or a non-empty set of
            // visible tabs for the folder.
            if (IsFocusedItemSelected || CurrentItem.conversationItem is not null || CurrentItem.mailItem is not null)
            {
                if (Program.MailClassificationFeature.ReclassificationEnabled)
                {
                    if (CurrentColumnConfig.Columns.Any(c => c.Name == "Classification") || CommonOperations.GetVisibleTabs(Folder) is { } visibleTabsConfig && visibleTabsConfig.VisibleTabs is { } visibleTabs && !visibleTabs.IsEmpty)
                    {
                        menuItem_Context_Classification.Visible = menuItem_GroupHeader_Classification.Visible = true;
                    }
                    else
                    {
                        menuItem_Context_Classification.Visible = menuItem_GroupHeader_Classification.Visible = false;
                    }
                }
                else
                {
                    menuItem_Context_Classification.Visible = menuItem_GroupHeader_Classification.Visible = false;
                }
            }
            else
            {
                menuItem_Context_Classification.Visible = menuItem_GroupHeader_Classification.Visible = false;
            }

            // The note item reads Edit Note when any scanned item has notes and Add Note
            // otherwise.
            menuItem_Context_EditNote.Text = atLeastOneHasNotes
                ? MailClient.Resources.UI.Controls_base.EditNote
                : MailClient.Resources.UI.Controls_base.AddNote;

            // Downloading is hidden when mail bodies are not persisted.
            menuItem_Context_DownloadSelected.Visible = !CommonSettings.DoNotPersistMailBodies;

            // Downloading needs the account manager to be online and at least one selected item.
            var anyItemSelected = Program.AccountManager.UserOnline && IsAnyItemSelected;

            menuItem_GroupHeader_DownloadSelected.Enabled = anyItemSelected;
            menuItem_Context_DownloadSelected.Enabled = anyItemSelected;

            // The null-conditional makes firstSelected nullable. It has no value only when
            // SelectedItems is null.
            var firstSelected = SelectedItems?.FirstOrDefault();
            menuItem_Context_CreateRuleFromMessage.Visible = firstSelected.HasValue;

            // For a conversation, the rule is built from a message of that conversation. The
            // messages are ordered by received date with the direction reversed and the first one
            // is taken, and the item is hidden if the conversation has no messages.
            if (firstSelected.HasValue && firstSelected.Value.Item1 is ConversationItem conversation)
            {
                var firstMail = conversation.Folder.CreateFilteredFolder(new ConversationIdQuery(conversation.ConversationId), false).MailItems
                    .OrderBy(new OrderModifier(new SortField[] { MailSort.ReceivedDate.ReverseDirection() }))
                    .FirstOrDefault();
                menuItem_Context_CreateRuleFromMessage.Visible = firstMail is not null;

                if (firstMail is not null)
                {
                    menuItem_Context_CreateRuleFromMessage.Mail = firstMail;
                    // The rule item also needs the message's mail account and the hosting form.
                    menuItem_Context_CreateRuleFromMessage.Account = AccountUtils.GetMailAccount(firstMail);
                    menuItem_Context_CreateRuleFromMessage.ParentForm = FindForm();
                }
            }

            // Mark As Read is enabled only if something is unread, and Mark As Unread only if
            // something is read.
            menuItem_Context_MarkAsRead.Enabled = menuItem_GroupHeader_MarkAsRead.Enabled = atLeastOneUnread;

            menuItem_Context_MarkAsUnread.Enabled = menuItem_GroupHeader_MarkAsUnread.Enabled = atLeastOneRead;

            // Local ToolStripItem aliases let one chained assignment cover the context and
            // group-header items.
            ToolStripItem contextMenuFlag = menuItem_Context_Flag;
            ToolStripItem contextMenuDelete = menuItem_Context_Delete;
            ToolStripItem contextMenuMoveToFolder = menuItem_Context_MoveToFolder;
            ToolStripItem contextMenuTag = menuItem_Context_Tag;
            ToolStripItem contextMenuEditNote = menuItem_Context_EditNote;
            ToolStripItem groupMenuFlag = menuItem_GroupHeader_Flag;
            ToolStripItem groupMenuDelete = menuItem_GroupHeader_Delete;

            menuItem_GroupHeader_MoveToFolder.Enabled = menuItem_GroupHeader_Tag.Enabled = !isReadOnly;

            // Every editing item is disabled in read-only folders. The Tag items are set again
            // below with a stricter rule.
            groupMenuDelete.Enabled = groupMenuFlag.Enabled = contextMenuEditNote.Enabled
                = contextMenuTag.Enabled = contextMenuMoveToFolder.Enabled = contextMenuFlag.Enabled
                = contextMenuDelete.Enabled = !isReadOnly;

            if (!isReadOnly)
            {
                (contextMenuFlag as ToolStripMenuItem).CheckState = (groupMenuFlag as ToolStripMenuItem).CheckState =
                    atLeastOneFlagged && atLeastOneNotFlagged ? CheckState.Indeterminate :
                    atLeastOneFlagged ? CheckState.Checked : CheckState.Unchecked;
            }

            var isSpamFolder = Folder is MailClient.Storage.Application.Folder folder1 && folder1.IsFolderSpamFolder();

            // Archive items show whenever any scanned item could be archived, even in read-only
            // folders.
            menuItem_Context_MoveToArchive.Visible = allItemsAreArchived;
            // Move To Junk and Move To Inbox replace each other depending on whether the folder is
            // the spam folder.
            menuItem_Context_MoveToJunk.Visible = !isSpamFolder && !isReadOnly;
            menuItem_Context_MoveToInbox.Visible = isSpamFolder && !isReadOnly;
            menuItem_GroupHeader_MoveToArchive.Visible = allItemsAreArchived;
            menuItem_GroupHeader_MoveToJunk.Visible = !isSpamFolder && !isReadOnly;
            menuItem_GroupHeader_MoveToInbox.Visible = isSpamFolder && !isReadOnly;
            // The separator is kept only if some item after it can show.
            menuItem_GroupHeader_Separator5.Visible = allItemsAreArchived || !isReadOnly;

            ToolStripItem contextMenuTag2 = menuItem_Context_Tag;
            ToolStripItem groupMenuTag = menuItem_GroupHeader_Tag;
            // Tagging also needs a non-zero SelectedItemsCount, and this value overrides the
            // read-only-only value set above.
            var groupMenuTagEnabled = !isReadOnly && SelectedItemsCount > 0L;

            groupMenuTag.Enabled = contextMenuTag2.Enabled = groupMenuTagEnabled;

            // Tag submenus refresh their own state only when tagging is possible.
            if (!isReadOnly)
            {
                menuItem_Context_Tag.RefreshState();
                menuItem_GroupHeader_Tag.RefreshState();
            }

            // Watch For Reply needs a watched item outside spam or trash. Snooze is hidden when
            // everything is already watched.
            menuItem_Context_WatchForReply.Visible = showWatchForReply && !atLeastOneIsInSpamOrTrashFolder && !isReadOnly;
            menuItem_Context_Snooze.Visible = !atLeastOneIsInSpamOrTrashFolder && !allItemsWatchedPopup && !isReadOnly;
            // Unsnooze and its separator appear once any scanned item was ever snoozed.
            menuItem_Context_Snooze_Unsnooze.Visible = menuItem_Context_Snooze_Separator2.Visible = someItemsAlreadyEverSnoozed;

            ToolStripSeparator contextMenuBlacklistSeparator = menuItem_Context_Separator_BlackList;
            ToolStripMenuItem contextMenuBlacklistSender = menuItem_Context_BlackListSender;
            ToolStripMenuItem contextMenuBlacklistSenderDomain = menuItem_Context_BlackListSenderDomain;
            // Blacklisting senders or domains is offered only in a writable spam folder, for both
            // menus.
            var showBlacklistMenu = isSpamFolder && !isReadOnly;

            menuItem_Context_BlackListSenderDomain.Visible = showBlacklistMenu;
            contextMenuBlacklistSenderDomain.Visible = contextMenuBlacklistSender.Visible = contextMenuBlacklistSeparator.Visible = showBlacklistMenu;

            ToolStripSeparator groupMenuBlacklistSeparator = menuItem_GroupHeader_Separator_BlackList;
            ToolStripMenuItem groupMenuBlacklistSender = menuItem_GroupHeader_BlackListSender;
            ToolStripMenuItem groupMenuBlacklistSenderDomain = menuItem_GroupHeader_BlackListSenderDomain;

            groupMenuBlacklistSenderDomain.Visible = groupMenuBlacklistSeparator.Visible
                = groupMenuBlacklistSender.Visible = isSpamFolder && !isReadOnly;

            // Resend is tied to the same watched-item summary as Watch For Reply.
            menuItem_GroupHeader_Forward_Resend.Visible = menuItem_Context_Resend.Visible = showWatchForReply;

            ToolStripSeparator contextMenuPropertiesSeparator = menuItem_Context_Separator11;
            ToolStripItem contextMenuProperties = menuItem_Context_Properties;
            ToolStripItem contextMenuHeader = menuItem_Context_ShowMailHeader;
            ToolStripItem contextMenuSource = menuItem_Context_ShowMailSource;
            // Properties, header and source views need one concrete mail: the current one, or the
            // single message of a lone selected conversation.
            var visibility = CurrentItem.mailItem is not null || backupMailItem is not null;

            menuItem_Context_ShowMailSource.Visible = visibility;
            contextMenuSource.Visible = contextMenuHeader.Visible = contextMenuPropertiesSeparator.Visible = contextMenuProperties.Visible = visibility;

            // Reply with AI needs both the AI branding feature and the user setting enabled.
            menuItem_Context_Reply_ReplyWithAI.Visible = BrandingUtils.Features.HasFlag(ApplicationFeatures.AI) && Program.Settings.EnableArtificialIntelligence;
            menuItem_Context_ReplyAll_ReplyWithAI.Visible = BrandingUtils.Features.HasFlag(ApplicationFeatures.AI) && Program.Settings.EnableArtificialIntelligence;

            // Counts a mail as archivable if its folder is archivable, or if it sits in a Gmail
            // all-mail or label folder and still carries \Inbox.
            bool isArchivedItem(MailItem mailItem)
            {
                return mailItem.Folder.IsArchivableFolder() || mailItem.Folder.IsGmailAllOrLabelFolder()
                    && mailItem.CategoryNames.Contains("\\Inbox");
            }
        }

        /// <summary>
        /// Opens a compose window bound to the current folder's mail account, or a default one when
        /// the folder is not a storage folder. An InvalidOperationException is swallowed, so no
        /// window opens in that case.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                (Folder is MailClient.Storage.Application.Folder folder ? formSendMail.CreateNew(
                    "", folder.Account.GetBindingAccount<MailClient.Accounts.Mail.MailAccount>()
                ) : formSendMail.CreateNew()).Show();
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Raises SelectedMessageChanged on entry when a row has focus, so listeners resync with
        /// the focused message when the control regains focus.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            if (DataGrid.FocusedItem is not null && SelectedMessageChanged is not null)
            {
                SelectedMessageChanged(this, EventArgs.Empty);
            }
        }

        private void menuItem_Context_Export_ExportToCSV_Click(object sender, EventArgs e)
        {
            // Both the context and group-header export items call ExportWithGUI with the same
            // arguments for each format.
            ExportWithGUI(ExportFormat.CSV, true);
        }

        private void menuItem_Context_Export_ExportToHTML_Click(object sender, EventArgs e)
        {
            ExportWithGUI(ExportFormat.HTML, true);
        }

        private void menuItem_Context_Properties_Click(object sender, EventArgs e)
        {
            // Falls back to the first actionable message when no single mail is current. Nothing
            // happens if neither exists.
            var mail = CurrentItem.mailItem ?? GetActionableItems().FirstOrDefault();

            if (mail is not null)
            {
                // The using statement disposes the properties dialog after the modal ShowDialog
                // call returns.
                using var frmItemProperties = new MailClient.UI.Forms.FormItemProperties(mail);
                _ = frmItemProperties.ShowDialog(this);
            }
        }

        private void menuItem_Context_ShowHeader_Click(object sender, EventArgs e)
        {
            var mail = CurrentItem.mailItem ?? GetActionableItems().FirstOrDefault();

            // The header view is shown only if formSource returns a form, and the same pattern is
            // used for the source view below.
            if (mail is not null && formSource.CreateMailHeaderView(mail) is { } frm)
            {
                frm.Show();
            }
        }

        private void menuItem_Context_ShowSource_Click(object sender, EventArgs e)
        {
            var mail = CurrentItem.mailItem ?? GetActionableItems().FirstOrDefault();

            if (mail is not null && formSource.CreateMailSourceView(mail) is { } frm)
            {
                frm.Show();
            }
        }

        private void toolStripGroupMenuItemCollapseAll_Click(object sender, EventArgs e)
        {
            // Collapsing or expanding every group can move rows, so EnsureVisible runs afterwards.
            DataGrid.CollapseAll();
            DataGrid.EnsureVisible();
        }

        private void toolStripGroupMenuItemExpandAll_Click(object sender, EventArgs e)
        {
            DataGrid.ExpandAll();
            DataGrid.EnsureVisible();
        }

        private void toolStripGroupMenuItemExportToCSV_Click(object sender, EventArgs e)
        {
            ExportWithGUI(ExportFormat.CSV, true);
        }

        private void toolStripGroupMenuItemExportToHTML_Click(object sender, EventArgs e)
        {
            ExportWithGUI(ExportFormat.HTML, true);
        }

        private void menuItem_Context_EditNote_Click(object sender, EventArgs e)
        {
            // Passes true to EditNotes, the same shared note editor used elsewhere in the class.
            EditNotes(true);
        }

        private void menuItem_Context_DownloadSelected_Click(object sender, EventArgs e)
        {
            // The context and group-header download items share DownloadSelected, and their
            // enabled state was set while the menu was opening.
            DownloadSelected();
        }

        private void toolStripGroupMenuItemDownloadSelected_Click(object sender, EventArgs e)
        {
            DownloadSelected();
        }
    }
}
