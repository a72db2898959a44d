/*
 * Handles the toolbar and menu events of the mail window: watch-for-reply settings, forwarding and
 * resending, marking, junk and inbox moves, message format, folder move or copy, flag toggling and
 * deletion. Most handlers are one-line forwards to shared helpers such as PerformMailAction,
 * moveToSpam, moveToInbox and MoveOrCopyToFolder. The window may hold a stored mail item, a
 * conversation or a plain mail, and the helpers choose their targets from whichever is set.
 * getConversationMails expands a conversation into its items sorted on received date, and the
 * watch, move, flag, delete and forward paths all build on it. Watch-for-reply changes are written
 * onto the chosen mail, and then the FollowUp special folder is shown or hidden on every email
 * main form.
 */
using System;
using System.Linq;

namespace MailClient.UI.Forms
{
    partial class formMail
    {
        /// <summary>
        /// Sets or clears the "notify when not replied" time. The two picker items open a date-time
        /// dialog. Any other item passes its Tag to GetNotifyTimeWhenNotRepliedFromOption. An item
        /// with no Tag leaves the time null, so the mail's setting is cleared.
        /// </summary>
        void menuItem_Context_WatchForNotRepliedSetTime(object sender, EventArgs e)
        {
            DateTime? notificationTime = null;

            // The direct cast requires sender to be a ToolStripMenuItem. A null sender matches
            // neither picker and has no Tag, so it ends up clearing the setting.
            var clickedMenuItem = (System.Windows.Forms.ToolStripMenuItem)sender;
            // The context menu and the toolbar drop-down each have their own picker item, and both
            // open the same dialog.
            if (clickedMenuItem == menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime ||
                clickedMenuItem == menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime)
            {
                using var dtSelectForm = new formDateTimeSelect(formDateTimeSelect.DateTimeSelectFormMode.WatchForReplyNotifyWhenNotReplied);
                // Cancelling returns before anything is written, so the existing setting and the
                // folder visibility stay as they were.
                if (dtSelectForm.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
                {
                    //user has cancelled the form - leave function
                    return;
                }
                // The time is stored in UTC. The drop-down handler converts it back with
                // ToLocalTime before displaying it.
                notificationTime = dtSelectForm.SelectedDate.ToUniversalTime();
            }
            else if (clickedMenuItem?.Tag != null)
            {
                notificationTime = MailClient.Reminders.Common.GetNotifyTimeWhenNotRepliedFromOption(clickedMenuItem.Tag);
            }

            // The licensing check runs only when a time is being set, so clearing a watch is never
            // blocked by the restriction.
            if (notificationTime.HasValue && MailClient.Program.LicensingManager.IsFeatureRestricted(this, MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.WatchForReply, true))
            {
                //watch for reply notification is restricted
                return;
            }

            // The target is storedMail when present. Otherwise it is the last ToBeFollowedUp mail
            // in the received-date order of getConversationMails. If there is no such mail,
            // nothing is written, but the folders below are still updated.
            var mailToNotify = storedMail ?? getConversationMails().Where(m => m.Flags.HasFlag(MailClient.Storage.Mail.MailFlags.ToBeFollowedUp)).LastOrDefault();
            if (mailToNotify != null)
            {
                mailToNotify.NotifyWhenNotReplied = notificationTime;
            }

            // Every email main form is updated. FollowUp is shown when a time was set, and hidden
            // only if it is now empty when the setting was cleared.
            foreach (formMain MainForm in UIUtils.FindMainForms(MailClient.Storage.Application.ItemType.Email))
            {
                if (notificationTime.HasValue)
                {
                    MainForm.ShowSpecialFolder(MailClient.Storage.Application.SpecialFolderType.FollowUp);
                }
                else
                {
                    MainForm.HideSpecialFolderIfEmpty(MailClient.Storage.Application.SpecialFolderType.FollowUp);
                }
            }
        }

        /// <summary>
        /// Picks the same target as the set-time handler and clears all of its notifications. It
        /// then hides FollowUp on every email main form where that folder has become empty.
        /// </summary>
        void menuItem_Context_WatchForReply_StopWatching_Click(object sender, EventArgs e)
        {
            var mailToNotify = storedMail ?? getConversationMails().Where(m => m.Flags.HasFlag(MailClient.Storage.Mail.MailFlags.ToBeFollowedUp)).LastOrDefault();
            if (mailToNotify != null)
            {
                mailToNotify.ClearNotifications();
            }

            foreach (formMain MainForm in UIUtils.FindMainForms(MailClient.Storage.Application.ItemType.Email))
            {
                MainForm.HideSpecialFolderIfEmpty(MailClient.Storage.Application.SpecialFolderType.FollowUp);
            }
        }

        void stripButton_WatchForReply_Click(object sender, EventArgs e)
        {
            //forward it to the button click (even though it's fired off the drop down)
            menuItem_Context_WatchForReply_Click(sender, e);
        }

        /// <summary>
        /// Refreshes the check marks and the current-setting row before the watch drop-down opens.
        /// A stored mail is read directly. For a conversation, the ToBeFollowedUp mails are
        /// aggregated: the reply flag is set if any mail has one, and the not-replied time comes
        /// from the last mail that has one.
        /// </summary>
        void stripButton_WatchForReply_DropDownOpening(object sender, EventArgs e)
        {
            bool notifyWhenReplied = false;
            DateTime? notifyWhenNotReplied = null;
            var multipleMails = false;   //multiple mails - do not show current notification date

            if (storedMail != null)
            {
                notifyWhenReplied = storedMail.NotifyWhenReplied != null;
                if (storedMail.NotifyWhenNotReplied != null)
                {
                    notifyWhenNotReplied = storedMail.NotifyWhenNotReplied;
                }
            }
            else
            {
                var filtered = 0;
                var mailsToBeFollowedUp = getConversationMails().Where(m => m.Flags.HasFlag(MailClient.Storage.Mail.MailFlags.ToBeFollowedUp));
                foreach (var m in mailsToBeFollowedUp)
                {
                    // The |= means a single mail with a reply watch is enough to check the item.
                    notifyWhenReplied |= m.NotifyWhenReplied != null;
                    if (m.NotifyWhenNotReplied != null)
                    {
                        // Later mails overwrite earlier ones, so the date kept is the one from the
                        // last mail with a setting seen before the loop ends.
                        notifyWhenNotReplied = m.NotifyWhenNotReplied;
                    }

                    filtered++;
                    // Once more than one mail has been counted and both values are found, the date
                    // row will be hidden anyway. The remaining mails are skipped.
                    if (filtered > 1 && notifyWhenReplied && notifyWhenNotReplied != null)
                    {
                        //lets skip the rest - doesn't matter
                        break;
                    }
                    // At exactly the 1000th mail, everything gathered so far is discarded, and
                    // only the following mails count. For example, with 1200 mails where only mail
                    // 5 has a reply watch, the item ends up unchecked.
                    if (filtered == 1000)
                    {
                        //reset what was gathered so far
                        notifyWhenReplied = false;
                        notifyWhenNotReplied = null;
                    }
                }
                // More than one follow-up mail hides the date row, because a single date would not
                // describe all of them.
                if (filtered > 1)
                {
                    multipleMails = true;
                }
            }

            menuItem_WatchForReply_NotifyWhenReplied.Checked = notifyWhenReplied;
            // "No notification" is checked only when no mail has a not-replied time.
            menuItem_WatchForReply_NotifyWhenNotReplied_NoNotification.Checked = (notifyWhenNotReplied == null);
            // default(DateTime) is treated as a special stored value. It counts as a setting, but
            // the current-setting item is checked only for a real date.
            menuItem_WatchForReply_NotifyWhenNotReplied_CurrentSetting.Checked = notifyWhenNotReplied != null && notifyWhenNotReplied != default(DateTime);

            // The chained assignment shows both the separator and the stop-watching item whenever
            // either kind of watch is active.
            menuItem_WatchForReply_Separator1.Visible = menuItem_WatchForReply_StopWatching.Visible = notifyWhenReplied || notifyWhenNotReplied != null;

            if (notifyWhenNotReplied != null && !multipleMails)
            {
                menuItem_WatchForReply_NotifyWhenNotReplied_CurrentSetting.Visible = menuItem_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting.Visible = true;
                // A default date shows the WatchForNotRepliedAlreadyNotified text instead of a
                // date. Any other value is converted from UTC to local time and formatted.
                menuItem_WatchForReply_NotifyWhenNotReplied_CurrentSetting.Text = notifyWhenNotReplied.Value != default(DateTime) ?
                    MailClient.Utils.DateTimeUtils.ToDayAndTimeFormatString(notifyWhenNotReplied.Value.ToLocalTime()) :
                    MailClient.Resources.UI.Forms.WatchForNotRepliedAlreadyNotified;
            }
            else
            {
                menuItem_WatchForReply_NotifyWhenNotReplied_CurrentSetting.Visible = menuItem_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting.Visible = false;
            }
        }

        void stripButton_Previous_Click(object sender, EventArgs e)
        {
            showPrevious(false);
        }

        void stripButton_Next_Click(object sender, EventArgs e)
        {
            showNext(false);
        }

        /// <summary>
        /// All forward, forward-as-attachment, forward-as-original and resend items and buttons
        /// pass their action type to PerformMailAction, which picks the target mail.
        /// </summary>
        void menuItem_Forward_Forward_Click(object sender, EventArgs e)
        {
            PerformMailAction(MailClient.UI.Mail.CommonOperations.MailActionType.Forward);
        }

        void stripButton_Forward_Click(object sender, EventArgs e)
        {
            PerformMailAction(MailClient.UI.Mail.CommonOperations.MailActionType.Forward);
        }

        void menuItem_Forward_ForwardAsAttachment_Click(object sender, EventArgs e)
        {
            PerformMailAction(MailClient.UI.Mail.CommonOperations.MailActionType.ForwardAsAttachment);
        }

        void menuItem_Forward_ForwardAsOriginal_Click(object sender, EventArgs e)
        {
            PerformMailAction(MailClient.UI.Mail.CommonOperations.MailActionType.ForwardAsOriginal);
        }

        void menuItem_Forward_Resend_Click(object sender, EventArgs e)
        {
            PerformMailAction(MailClient.UI.Mail.CommonOperations.MailActionType.Resend);
        }

        /// <summary>
        /// Clicks the first item in the Mark drop-down that is a ToolStripMenuItem, is not a
        /// ClearCategoriesToolStripItem, has a null Tag and is Available. So whichever items are
        /// currently available decide what a plain click does, and only that one item runs.
        /// </summary>
        void stripButton_Mark_Click(object sender, EventArgs e)
        {
            bool selected = false;
            foreach (var o in stripButton_Mark.DropDownItems)
            {
                //perform first available expected flag change
                if (o is System.Windows.Forms.ToolStripMenuItem item &&
                    !(item is MailClient.UI.Categories.ClearCategoriesToolStripItem) &&
                    item.Tag == null &&
                    item.Available)
                {
                    item.PerformClick();
                    selected = true;
                    break;
                }
            }

            if (!selected)
            {
                //no flag change was performed - display menu
                stripButton_Mark.ShowDropDown();
            }
        }
        
        void menuItem_Mark_FollowUp_Click(object sender, EventArgs e)
        {
            followUp();
        }

        void menuItem_Mark_MarkAsRead_Click(object sender, EventArgs e)
        {
            markAsRead();
        }

        void menuItem_Mark_MarkAsUnread_Click(object sender, EventArgs e)
        {
            markAsUnread();
        }

        void menuItem_Mark_MoveToJunk_Click(object sender, EventArgs e)
        {
            moveToSpam();
        }

        /// <summary>
        /// The junk submenu items pass an explicit MoveToSpamType. The plain move-to-junk item
        /// calls moveToSpam with no argument.
        /// </summary>
        void menuItem_Mark_Junk_MoveToJunk_Click(object sender, EventArgs e)
        {
            moveToSpam(MailClient.UI.Commands.MoveToSpamCommand.MoveToSpamType.MoveToSpam);
        }

        void menuItem_Mark_Junk_MoveToJunkAndBlacklistDomain_Click(object sender, EventArgs e)
        {
            moveToSpam(MailClient.UI.Commands.MoveToSpamCommand.MoveToSpamType.MoveToSpamAndBlacklistDomain);
        }

        void menuItem_Mark_Junk_MoveToJunkAndBlacklistEmail_Click(object sender, EventArgs e)
        {
            moveToSpam(MailClient.UI.Commands.MoveToSpamCommand.MoveToSpamType.MoveToSpamAndBlacklistEmail);
        }

        void menuItem_Mark_MoveToInbox_Click(object sender, EventArgs e)
        {
            moveToInbox();
        }

        void menuItem_Mark_Inbox_MoveToInbox_Click(object sender, EventArgs e)
        {
            // As with junk, the inbox submenu items pass an explicit MoveToInboxType, while the
            // plain item passes none.
            moveToInbox(MailClient.UI.Commands.MoveOutFromSpamCommand.MoveToInboxType.MoveToInbox);
        }

        void menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedDomain_Click(object sender, EventArgs e)
        {
            moveToInbox(MailClient.UI.Commands.MoveOutFromSpamCommand.MoveToInboxType.MoveToInboxAndRemoveFromBlacklistDomain);
        }

        void menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedEmail_Click(object sender, EventArgs e)
        {
            moveToInbox(MailClient.UI.Commands.MoveOutFromSpamCommand.MoveToInboxType.MoveToInboxAndRemoveFromBlacklistEmail);
        }

        void menuItem_Mark_MoveToArchive_Click(object sender, EventArgs e)
        {
            MoveToArchive();
        }

        /// <summary>
        /// Syncs the two format check marks with the detail control's preferred format just before
        /// the menu opens. If the preferred format is neither value, both marks are cleared.
        /// </summary>
        void menuItem_Actions_Format_DropDownOpening(object sender, EventArgs e)
        {
            var preferredFormat = controlMessageDetail1.GetPreferredMessageFormat();
            menuItem_Format_HTML.Checked = (preferredFormat == MailClient.UI.Controls.ControlMessageDetail.ControlMessageDetail.MessageFormatType.HTML);
            menuItem_Format_PlainText.Checked = (preferredFormat == MailClient.UI.Controls.ControlMessageDetail.ControlMessageDetail.MessageFormatType.PlainText);
        }

        /// <summary>
        /// Choosing a format forces the detail control to refresh using that preferred format.
        /// </summary>
        void menuItem_Format_HTML_Click(object sender, EventArgs e)
        {
            controlMessageDetail1.ForceRefreshWithPreferredMessageFormat(MailClient.UI.Controls.ControlMessageDetail.ControlMessageDetail.MessageFormatType.HTML);
        }

        void menuItem_Format_PlainText_Click(object sender, EventArgs e)
        {
            controlMessageDetail1.ForceRefreshWithPreferredMessageFormat(MailClient.UI.Controls.ControlMessageDetail.ControlMessageDetail.MessageFormatType.PlainText);
        }



        void stripButton_FollowUp_Click(object sender, EventArgs e)
        {
            followUp();
        }

        void stripButton_MarkAsRead_Click(object sender, EventArgs e)
        {
            markAsRead();
        }

        void stripButton_MarkAsUnread_Click(object sender, EventArgs e)
        {
            markAsUnread();
        }

        void stripButton_Print_Click(object sender, EventArgs e)
        {
            controlMessageDetail1.Print(true, false);
        }

        void stripButton_MoveToArchive_Click(object sender, EventArgs e)
        {
            MoveToArchive();
        }

        void stripButton_MoveToInbox_Click(object sender, EventArgs e)
        {
            moveToInbox();
        }

        void stripButton_MoveToJunk_Click(object sender, EventArgs e)
        {
            moveToSpam();
        }

        void stripButton_ForwardAsAttachment_Click(object sender, EventArgs e)
        {
            PerformMailAction(MailClient.UI.Mail.CommonOperations.MailActionType.ForwardAsAttachment);
        }

        void stripButton_ForwardAsOriginal_Click(object sender, EventArgs e)
        {
            PerformMailAction(MailClient.UI.Mail.CommonOperations.MailActionType.ForwardAsOriginal);
        }

        void stripButton_Resend_Click(object sender, EventArgs e)
        {
            PerformMailAction(MailClient.UI.Mail.CommonOperations.MailActionType.Resend);
        }

        void stripButton_EditNote_Click(object sender, EventArgs e)
        {
            EditNote();
        }

        void stripButton_CreateTaskFromMessage_Click(object sender, EventArgs e)
        {
            createTaskFromMessage();
        }

        void stripButton_CreateEventFromMessage_Click(object sender, EventArgs e)
        {
            createMeetingFromMessage();
        }

        /// <summary>
        /// Copy passes false and move passes true. Neither passes a target folder, so the folder
        /// selector is always shown.
        /// </summary>
        void stripButton_CopyToFolder_Click(object sender, EventArgs e)
        {
            MoveOrCopyToFolder(false);
        }

        void stripButton_MoveToFolder_Click(object sender, EventArgs e)
        {
            MoveOrCopyToFolder(true);
        }

        void menuItem_Junk_MoveToJunk_Click(object sender, EventArgs e)
        {
            moveToSpam(MailClient.UI.Commands.MoveToSpamCommand.MoveToSpamType.MoveToSpam);
        }

        void menuItem_Junk_MoveToJunkAndBlacklistEmail_Click(object sender, EventArgs e)
        {
            moveToSpam(MailClient.UI.Commands.MoveToSpamCommand.MoveToSpamType.MoveToSpamAndBlacklistEmail);
        }

        void menuItem_Junk_MoveToJunkAndBlacklistDomain_Click(object sender, EventArgs e)
        {
            moveToSpam(MailClient.UI.Commands.MoveToSpamCommand.MoveToSpamType.MoveToSpamAndBlacklistDomain);
        }

        void menuItem_Inbox_MoveToInbox_Click(object sender, EventArgs e)
        {
            moveToInbox(MailClient.UI.Commands.MoveOutFromSpamCommand.MoveToInboxType.MoveToInbox);
        }

        void menuItem_Inbox_MoveToInboxAndRemoveBlacklistedEmail_Click(object sender, EventArgs e)
        {
            moveToInbox(MailClient.UI.Commands.MoveOutFromSpamCommand.MoveToInboxType.MoveToInboxAndRemoveFromBlacklistEmail);
        }

        void menuItem_Inbox_MoveToInboxAndRemoveBlacklistedDomain_Click(object sender, EventArgs e)
        {
            moveToInbox(MailClient.UI.Commands.MoveOutFromSpamCommand.MoveToInboxType.MoveToInboxAndRemoveFromBlacklistDomain);
        }

        /// <summary>
        /// Without a target folder, a selector opens at LastSelectedMailFolder. Cancelling, or
        /// confirming with no folder selected, leaves the target null and the method does nothing.
        /// storedMail takes precedence over conversation. The plain-mail branch always copies,
        /// whatever move says.
        /// </summary>
        void MoveOrCopyToFolder(bool move, MailClient.Storage.Application.Folder targetFolder = null)
        {
            //if no target folder was provided, show folder selector
            if (targetFolder == null)
            {
                using var folderSelectForm = new formSelectFolder(
                    formSelectFolder.LastSelectedMailFolder,
                    MailClient.Storage.Application.FolderType.Email);
                if (folderSelectForm.ShowDialog(TopLevelControl) == System.Windows.Forms.DialogResult.OK &&
                    folderSelectForm.SelectedFolder != null)
                {
                    targetFolder = folderSelectForm.SelectedFolder;
                }
            }

            // The category name is taken only when viewProvider is a Folder. It is then passed to
            // the move command as a one-item list, and as null otherwise.
            if (targetFolder != null)
            {
                //save top level category to pass to notification system
                var associatedCategoryName = viewProvider is MailClient.Storage.Application.Folder folder ? folder.AssociatedCategoryName : null;

                try
                {
                    // With a stored mail, only that mail is handled. Otherwise every mail returned
                    // by getConversationMails is handled.
                    if (storedMail != null || conversation != null)
                    {
                        //move one or multiple emails into new location
                        var mails = new System.Collections.Generic.List<MailClient.Storage.Application.Mail.MailItem>();
                        if (storedMail != null)
                        {
                            mails.Add(storedMail);
                        }
                        else if (conversation != null)
                        {
                            mails.AddRange(getConversationMails());
                        }

                        if (move)
                        {
                            //move mails to the new folder
                            MailClient.Program.MoveToFolderHistory.AddOrMoveToTop(MailClient.Storage.Application.FolderType.Email, targetFolder);
                            // A move is first recorded in the move history. The command is then
                            // built and run, with undo registered if the command supports it.
                            MailClient.UI.Commands.BaseMoveToFolderCommandFactory.Create(mails, targetFolder,
                                    associatedCategoryName == null ? null : new System.Collections.Generic.List<string>() { associatedCategoryName },
                                    MailClient.Program.AccountManager, MailClient.Program.Settings, MailClient.Program.LongOperationService)
                                        .SetUndoIfPossibleAndExecute();
                        }
                        else
                        {
                            // A copy is recorded in the copy history, and the copy runs as a long
                            // operation that receives a cancellation token.
                            MailClient.Program.CopyToFolderHistory.AddOrMoveToTop(MailClient.Storage.Application.FolderType.Email, targetFolder);
                            FormLongOperation.InitOperation(MailClient.Resources.UI.Forms.CopyingItems, (cancellationToken) =>
                            {
                                // Mails are grouped by their source folder so that each folder's
                                // MailItems.CopyRange receives only its own items.
                                mails.GroupBy(c => c.Folder)
                                        .ToList()
                                        .ForEach(g =>
                                        {
                                            g.Key.MailItems.CopyRange(g, targetFolder, cancellationToken);
                                        });
                            });
                        }
                    }
                    else if (mail != null)
                    {
                        //copy this mail into new location
                        MailClient.Program.CopyToFolderHistory.AddOrMoveToTop(MailClient.Storage.Application.FolderType.Email, targetFolder);
                        FormLongOperation.InitOperation(MailClient.Resources.UI.Forms.CopyingItems, (cancellationToken) =>
                        {
                            // The plain mail is wrapped in a new MailItem and added to the target
                            // folder, passing the cancellation token.
                            targetFolder.MailItems.Add(new MailClient.Storage.Application.Mail.MailItem(mail), cancellationToken);
                        });
                    }
                }
                catch (System.Reflection.TargetInvocationException ex)
                {
                    // Only a TargetInvocationException whose inner exception is an
                    // OperationException is shown as a warning. Other wrapped errors are rethrown
                    // with their stack intact, and other exception types are not caught here.
                    if (ex.InnerException is MailClient.Storage.Application.OperationException orex)
                    {
                        MailClient.Common.UI.MessageBox.Show(orex.Message, MailClient.Resources.UI.Forms.ErrorTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Works only on conversation mails, so with no conversation nothing happens. It takes the
        /// newest mail by ReceivedDate in the first conversation group. If that mail is flagged,
        /// every listed mail is unflagged, grouped per folder; otherwise only that newest mail is
        /// flagged. For example, with three mails and an unflagged newest one, only the newest
        /// becomes flagged, even if older ones already are.
        /// </summary>
        void toggleCategoryFlag()
        {
            var mails = getConversationMails().ToList();

            //group mails by conversation - affect only the newest mail if there's more of them
            var targetMail = mails.GroupBy(m => m.DataObject.ConversationId)
                .Select(g => g.OrderByDescending(m => m.ReceivedDate).First())
                .FirstOrDefault();
            if (targetMail != null)
            {
                if (targetMail.Flagged)
                {
                    //remove flag from one or multiple emails
                    mails.GroupBy(m => m.Folder)
                        .ToList()
                        .ForEach(g => g.Key.MailItems.UnFlag(g));
                }
                else
                {
                    //flag the newest email in conversation
                    targetMail.Flagged = true;
                }
            }
        }

        /// <summary>
        /// Returns an empty sequence when there is no conversation. Otherwise it filters the
        /// conversation's folder by its ConversationId and sorts on received date. Each call runs
        /// CreateFilteredFolder again, so repeated calls query again.
        /// </summary>
        System.Collections.Generic.IEnumerable<MailClient.Storage.Application.Mail.MailItem> getConversationMails()
        {
            return (conversation == null) ?
                System.Linq.Enumerable.Empty<MailClient.Storage.Application.Mail.MailItem>() :
                conversation.Folder.CreateFilteredFolder(
                    new MailClient.Storage.Mail.Query.ConversationIdQuery(conversation.ConversationId), false)
                .MailItems.OrderBy(new MailClient.Storage.Query.OrderModifier(new MailClient.Storage.Query.SortField[] { MailClient.Storage.Mail.Query.ConversationSort.ReceivedDate }));
        }

        /// <summary>
        /// Shows the wait cursor and collects either the window's mail, when it is a MailItem, or
        /// all conversation mails. The user is asked for confirmation through AllowDeleteMails,
        /// with ask defaulting to null.
        /// </summary>
        void delete(bool permanently, bool ? ask = null)
        {
            var originalCursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            System.Collections.Generic.List<MailClient.Storage.Application.Mail.MailItem> mails = new();
            if (mail is MailClient.Storage.Application.Mail.MailItem)
            {
                mails.Add((MailClient.Storage.Application.Mail.MailItem)mail);
            }
            else if (conversation != null)
            {
                mails.AddRange(getConversationMails());
            }

            // With nothing to delete, no confirmation is shown and only the cursor is restored.
            if (mails.Count > 0)
            {
                try
                {
                    if (UIUtils.AllowDeleteMails(mails, permanently, ParentForm, ask))
                    {
                        // Unless the settings close the window after a delete, the next item is
                        // loaded before the trash command runs. The window is closed only if no
                        // next item could be loaded.
                        var nextMessageLoaded = !MailClient.Program.Settings.CloseMessageWindowAfterDelete && loadNextItem();
                        // The two flags are opposites: a normal delete moves mails to trash, and a
                        // permanent delete removes them.
                        MailClient.UI.Commands.BaseMoveToTrashCommandFactory.Create(mails, !permanently, permanently,
                            MailClient.Program.Settings.MarkMessagesReadMovedToTrash,
                            MailClient.Program.LongOperationService, MailClient.UI.Mail.CommonOperations.TrashFolderNotFoundDialog)
                                .SetUndoIfPossibleAndExecute();

                        if (!nextMessageLoaded)
                        {
                            Close();
                        }
                    }
                }
                catch (Exception ex) when ((((ex as System.Reflection.TargetInvocationException)?.InnerException ?? ex)
                    as MailClient.Storage.Application.OperationException) is var ioex && ioex != null)
                {
                    // The filter unwraps a TargetInvocationException to its inner exception and
                    // catches only an OperationException. The owner is null if the window was
                    // already disposed.
                    MailClient.Common.UI.MessageBox.Show(this.IsDisposed ? null : this, ioex.Message, MailClient.Resources.UI.Forms.ErrorTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
            }
            // The cursor is restored on every path that reaches here, including a declined
            // confirmation.
            System.Windows.Forms.Cursor.Current = originalCursor;
        }

        /// <summary>
        ///   Runs a common mail operation (resend or forward) to one, all or multiple selected emails
        /// </summary>
        /// <param name="forwardReplyType">Single message forward or forward as an attachment</param>
        public async void PerformMailAction(MailClient.UI.Mail.CommonOperations.MailActionType forwardReplyType, params object[] additionalParameters)
        {
            MailClient.Mail.IMail mail = null;
            // A mail item or conversation marked as a ghost has been deleted. In that case a
            // warning is shown and the window closes without running the action.
            if (this.mail is MailClient.Storage.Application.Mail.MailItem sItem && sItem.IsGhost ||
                conversation?.IsGhost == true)
            {
                MailClient.Common.UI.MessageBox.Show(this, MailClient.Resources.UI.Mail.ThisItemHasBeenDeleted, MailClient.Resources.UI.Forms.ErrorTitle,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                Close();
                return;
            }

            // The local mail shadows the field, so this.mail refers to the window's own mail.
            if (this.mail != null)
            {
                mail = this.mail;
            }
            else if (conversation != null)
            {
                // For a conversation, the loop takes only the newest mail by ReceivedDate and then
                // stops. An empty conversation leaves mail null, and nothing is done.
                foreach (var item in getConversationMails().OrderByDescending(m => m.ReceivedDate))
                {
                    mail = item;
                    break;
                }
            }

            if (mail != null)
            {
                //perform the action on this email
                var resultInfo = await MailClient.UI.Mail.CommonOperations.PerformMailActionAsync(new MailClient.Mail.IMail[] { mail }, forwardReplyType, ParentForm, null, null, true, additionalParameters);
                // The window closes only when the operation returned a result and the
                // CloseOriginalMessageOnReply setting is on.
                if (resultInfo != null && MailClient.Program.Settings.CloseOriginalMessageOnReply) // showed UI && (auto)close
                {
                    Close();
                }
            }
        }
    }
}
