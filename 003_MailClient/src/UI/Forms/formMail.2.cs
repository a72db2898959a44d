/*
 * Drives the window that shows either one mail or one conversation, and handles its menus and
 * toolbar. When the window is shown, a background task builds a sorted, filtered view of the
 * surrounding list (a mail view if the mail field is set, otherwise a conversation view). Back on
 * the UI thread it subscribes to that view's change events and only then enables the Previous and
 * Next controls, while the item itself loads right away. The navigation helpers find the current
 * item's position in whichever view exists and step through it. The change handlers close the
 * window or move to a neighbour when the shown item is removed, and refresh the flag and tag state
 * when it is replaced or moved. Most other handlers pass ActiveItems, or the single mail, to the
 * shared CommonOperations classes.
 */
using MailClient.Accounts;
using MailClient.Categories;
using MailClient.HtmlOperations;
using MailClient.Mail;
using MailClient.Storage.Mail;
using MailClient.UI.Categories;
using MailClient.UI.Commands;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.Mail;
using MailClient.UI.Shortcuts;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Views;
using MailClient.Common.UI;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Common;
using MailClient.Settings.Client;
using Xilium.CefGlue.WindowsForms;

namespace MailClient.UI.Forms
{
    public partial class formMail : BorderlessBaseForm, ICategoryGroupEditable, IUIDispatcher, IToolStripEditable
    {
        private void moveToInbox(MoveOutFromSpamCommand.MoveToInboxType type)
        {
            // The window is closed as soon as the move call returns.
            Mail.CommonOperations.MoveToInbox(ActiveItems, type);
            Close();
        }

        /// <summary>
        /// Tries the mail view first and the conversation view second, so a window showing a mail
        /// never jumps to a conversation while a mail neighbour exists. Returns false when neither
        /// view gives a neighbour, for example because the views are not built yet.
        /// </summary>
        private bool loadNextItem()
        {
            IMail mail;

            // The setting only chooses which direction is tried first; the other direction is the
            // fallback. With SelectPrevious set and the current mail at index 0, there is no
            // previous mail, so the next one at index 1 is loaded.
            if (Program.Settings.AfterDeletingMessageSelectPrevious)
            {
                mail = getPreviousMessage() ?? getNextMessage();
            }
            else
            {
                mail = getNextMessage() ?? getPreviousMessage();
            }

            if (mail != null)
            {
                loadMail(mail);
                return true;
            }

            ConversationItem conversation;

            if (Program.Settings.AfterDeletingMessageSelectPrevious)
            {
                conversation = getPreviousConversation() ?? getNextConversation();
            }
            else
            {
                conversation = getNextConversation() ?? getPreviousConversation();
            }

            if (conversation != null)
            {
                loadConversation(conversation);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gives -1 when the mail view has not been assigned yet or no stored mail exists. Both
        /// navigation helpers treat -1 as having no position, so they return null instead of
        /// touching a missing view.
        /// </summary>
        private int getMailIndex()
        {
            return mailItemsView != null && storedMail != null
                ? mailItemsView.IndexOf(storedMail)
                : -1;
        }

        private int getConversationIndex()
        {
            return conversationItemsView != null && conversation != null
                ? conversationItemsView.IndexOf(conversation)
                : -1;
        }

        /// <summary>
        /// Scans forward from the slot after the current one and returns the first item that
        /// qualifies. With unread false that is simply index + 1. Example: Count 5, current index
        /// 2, unread true: checks 3, then 4, and returns null if neither is unread. At the last
        /// index the loop does not run.
        /// </summary>
        private IMail getNextMessage(bool unread = false)
        {
            int index = getMailIndex();

            if (index >= 0)
            {
                // The bound is Count - 1 because the body reads index + 1, which keeps the read
                // inside the view.
                for (; index < mailItemsView.Count - 1; index++)
                {
                    MailItem mail = mailItemsView[index + 1];

                    if (!unread || mail.IsUnread)
                    {
                        return mail;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Mirrors getNextMessage for the conversation view, using the conversation's own IsUnread.
        /// </summary>
        private ConversationItem getNextConversation(bool unread = false)
        {
            int index = getConversationIndex();

            if (index >= 0)
            {
                for (; index < conversationItemsView.Count - 1; index++)
                {
                    ConversationItem conversation = conversationItemsView[index + 1];

                    if (!unread || conversation.IsUnread)
                    {
                        return conversation;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Scans backward from the slot before the current one. Index 0, or -1 when the view is
        /// missing, has no predecessor, so it returns null at once. Example: index 3, unread true:
        /// checks 2, 1 and 0 in turn.
        /// </summary>
        private IMail getPreviousMessage(bool unread = false)
        {
            int index = getMailIndex();

            if (index > 0 && mailItemsView.Count > 0)
            {
                for (; index > 0; index--)
                {
                    // Math.Min caps the read at the last valid position, so index - 1 is never
                    // read past the end of the view.
                    MailItem mail = mailItemsView[Math.Min(index - 1, mailItemsView.Count - 1)];

                    if (!unread || mail.IsUnread)
                    {
                        return mail;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Mirrors getPreviousMessage for the conversation view.
        /// </summary>
        private ConversationItem getPreviousConversation(bool unread = false)
        {
            int index = getConversationIndex();

            if (index > 0 && conversationItemsView.Count > 0)
            {
                for (; index > 0; index--)
                {
                    ConversationItem conversation = conversationItemsView[Math.Min(index - 1, conversationItemsView.Count - 1)];

                    if (!unread || conversation.IsUnread)
                    {
                        return conversation;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the item at a given position, or null outside 0..Count-1. The removal handlers
        /// use null to decide that the window should close. It is only called from the mail view's
        /// change handler, which runs after the view has been assigned.
        /// </summary>
        private IMail getMessageAtIndex(int index)
        {
            return index >= 0 && index < mailItemsView.Count ? mailItemsView[index] : null;
        }

        private ConversationItem getConversationAtIndex(int index)
        {
            return index >= 0 && index < conversationItemsView.Count ? conversationItemsView[index] : null;
        }

        /// <summary>
        /// Reapplies only the shortcuts that changed. The Flag menu item is then set separately
        /// from the custom FollowUp shortcut.
        /// </summary>
        private void ShortcutManager_ShortcutsChanged(object sender, ShortcutsChangedEventArgs e)
        {
            ShortcutManager.ApplyShortcuts(this, e.ShortcutsChanged);
            Keys flagShrtVal = ShortcutManager.GetCustomShortcut(GetType(), "FollowUp");
            // A result of (Keys)(-1) is mapped to Keys.None, so the menu item shows no shortcut
            // instead of an invalid key value.
            menuItem_Actions_Flag.ShortcutKeys = flagShrtVal == (Keys)(-1) ? Keys.None : flagShrtVal;
        }

        private void mailItemsView_CollectionChanged(object sender,
            MailClient.Collections.NotifyCollectionChangedEventArgs<MailClient.Storage.Application.Mail.MailItem> e)
        {
            // Only a removal that includes the mail shown in this window matters. Other removals
            // in the list are ignored.
            if (e.Action == Collections.NotifyCollectionChangedAction.Remove &&
                e.OldItems.Contains(storedMail))
            {
                // The event may be raised off the UI thread, so the form is updated through
                // SafeBeginInvoke. Here the index lookup also runs inside the callback, against
                // the view as it is at that moment.
                this.SafeBeginInvoke(() =>
                {
                    if (Program.Settings.CloseMessageWindowAfterDelete)
                    {
                        Close();
                    }
                    else
                    {
                        IMail mail;

                        // After a removal, OldStartingIndex is where the removed mail was and now
                        // holds its old successor. Example: mail removed at 4: with SelectPrevious
                        // the mail at 3 is loaded, otherwise the one that moved into 4. At index 0
                        // the successor is used even with SelectPrevious.
                        if (Program.Settings.AfterDeletingMessageSelectPrevious && e.OldStartingIndex > 0)
                        {
                            mail = getMessageAtIndex(e.OldStartingIndex - 1);
                        }
                        else
                        {
                            mail = getMessageAtIndex(e.OldStartingIndex);
                        }

                        if (mail != null)
                        {
                            loadMail(mail);
                        }
                        else
                        {
                            // No mail remains at the chosen position, for example the last mail
                            // was removed, so the window closes.
                            Close();
                        }
                    }
                });
            }
            else if (e.Action == Collections.NotifyCollectionChangedAction.Replace ||
                e.Action == Collections.NotifyCollectionChangedAction.Move)
            {
                if (e.OldItems.Contains(storedMail))
                {
                    // The flag state is read before marshalling, so the callback compares against
                    // the value at event time.
                    bool newFlagged = storedMail.Flags.HasFlag(MailFlags.Flagged);

                    this.SafeBeginInvoke(() =>
                    {
                        // The menu item and the toolbar button are set together, and only when the
                        // state actually changed.
                        if (menuItem_Mark_FollowUp.Checked != newFlagged)
                        {
                            menuItem_Mark_FollowUp.Checked = stripButton_FollowUp.Checked = newFlagged;
                        }

                        if (storedMail != null)
                        {
                            // Rebinds the tag button to the changed mail so its category display
                            // follows the new state. The account is passed only if it supports
                            // categories.
                            stripButton_Tag.SetSource(
                                storedMail,
                                ItemType.Mail,
                                storedMail.Folder?.Account as ICategoryAccount);
                        }

                        refreshToolStripButtons();
                    });
                }
            }
        }

        private void conversationItemsView_CollectionChanged(object sender,
            MailClient.Collections.NotifyCollectionChangedEventArgs<MailClient.Storage.Application.Conversation.ConversationItem> e)
        {
            switch (e.Action)
            {
                case Collections.NotifyCollectionChangedAction.Remove:
                    {
                        // Removals that do not include the shown conversation are ignored.
                        if (!e.OldItems.Contains(conversation))
                        {
                            return;
                        }

                        ConversationItem nextConversation;

                        // Same neighbour choice as for mail, but the lookup happens here, before
                        // marshalling. The callback then only decides between loading and closing.
                        if (Program.Settings.AfterDeletingMessageSelectPrevious && e.OldStartingIndex > 0)
                        {
                            nextConversation = getConversationAtIndex(e.OldStartingIndex - 1);
                        }
                        else
                        {
                            nextConversation = getConversationAtIndex(e.OldStartingIndex);
                        }

                        this.SafeBeginInvoke(() =>
                        {
                            if (Program.Settings.CloseMessageWindowAfterDelete)
                            {
                                // CloseMessageWindowAfterDelete takes priority even when a
                                // neighbour was found.
                                Close();
                            }
                            else if (nextConversation != null)
                            {
                                loadConversation(nextConversation);
                            }
                            else
                            {
                                Close();
                            }
                        });
                    }
                    break;
                case Collections.NotifyCollectionChangedAction.Replace:
                case Collections.NotifyCollectionChangedAction.Move:
                    {
                        if (!e.OldItems.Contains(conversation))
                        {
                            return;
                        }

                        // IsFlagged is taken from the conversation itself, not from any single
                        // mail in it.
                        bool newFlagged = conversation.IsFlagged;

                        this.SafeBeginInvoke(() =>
                        {
                            if (menuItem_Mark_FollowUp.Checked != newFlagged)
                            {
                                menuItem_Mark_FollowUp.Checked = stripButton_FollowUp.Checked = newFlagged;
                            }

                            if (conversation != null)
                            {
                                // The conversation is tagged with ItemType.Mail, the same item
                                // type used when a single mail is shown.
                                stripButton_Tag.SetSource(
                                    conversation,
                                    ItemType.Mail,
                                    conversation.Folder?.Account as ICategoryAccount);
                            }

                            refreshToolStripButtons();
                        });
                    }
                    break;
            }
        }

        private void formMail_Shown(object sender, EventArgs e)
        {
            // Without a view provider no view is created, so Previous and Next stay as they are
            // and change events are never subscribed.
            if (viewProvider != null)
            {
                // Building the view runs on the thread pool with no cancellation, so opening the
                // window does not wait for it. Only one view is built: the mail field wins when
                // both are set.
                Task.Run(() =>
                {
                    ICollectionView<MailItem> _mailItemsView = null;
                    ICollectionView<ConversationItem> _conversationItemsView = null;

                    if (mail != null)
                    {
                        _mailItemsView = viewProvider.CreateMailView(
                        this, CancellationToken.None, viewModifiers, sortFields);
                    }
                    else if (conversation != null)
                    {
                        _conversationItemsView = viewProvider.CreateConversationView(
                        this, CancellationToken.None, viewModifiers, sortFields);
                    }

                    if (_mailItemsView != null || _conversationItemsView != null)
                    {
                        // Views are assigned and subscribed on the UI thread, because the
                        // navigation helpers and change handlers read these fields there.
                        this.SafeBeginInvoke(() =>
                        {
                            if (_mailItemsView != null)
                            {
                                mailItemsView = _mailItemsView;
                                mailItemsView.CollectionChanged += mailItemsView_CollectionChanged;
                            }
                            else if (_conversationItemsView != null)
                            {
                                conversationItemsView = _conversationItemsView;
                                conversationItemsView.CollectionChanged += conversationItemsView_CollectionChanged;
                            }

                            // Previous and Next are enabled only once a view exists to navigate.
                            menuItem_View_Previous.Enabled = true;
                            menuItem_View_Next.Enabled = true;
                            stripButton_Previous.Enabled = true;
                            stripButton_Next.Enabled = true;
                        });
                    }
                });
            }

            // The item is loaded at once, without waiting for the background view.
            if (mail != null)
            {
                loadMail(mail);
            }
            else if (conversation != null)
            {
                loadConversation(conversation);
            }
        }

        private void WebBrowser_LoadEnd(object sender, LoadEndEventArgs e)
        {
            // Focus moves into the browser only when this form already holds focus, so a page
            // finishing in an inactive window does not take focus from elsewhere.
            if (ContainsFocus)
            {
                controlMessageDetail1.WebBrowser.Focus();
            }
        }

        private void MenuItem_Main_File_DropDownOpening(object sender, EventArgs e)
        {
            // For a single mail, null is passed as the item list, so only the mail is checked. For
            // a conversation, all active items are checked.
            menuItem_Main_File_SaveAttachments.Enabled = Mail.BaseCommonOperations.HasAttachments<MailItem>(mail, conversation != null ? ActiveItems : null);
        }

        private void menuItem_Main_File_SaveAs_Click(object sender, EventArgs e)
        {
            if (mail != null)
            {
                Mail.CommonOperations.SaveAs(this, mail);
            }
            else if (conversation != null)
            {
                // A conversation with exactly one active item uses the single-mail overload.
                // Otherwise all active items are saved together.
                if (ActiveItems.Count() == 1)
                {
                    Mail.CommonOperations.SaveAs(this, ActiveItems.First());
                }
                else
                {
                    Mail.CommonOperations.SaveAs(this, ActiveItems);
                }
            }
        }

        private void menuItem_Main_File_SaveAttachments_Click(object sender, EventArgs e)
        {
            if (mail != null)
            {
                Mail.CommonOperations.SaveAttachments(this, mail);
            }
            else if (conversation != null)
            {
                Mail.CommonOperations.SaveAttachments(this, ActiveItems);
            }
        }

        private void menuItem_Main_File_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void menuItem_Actions_Reply_Click(object sender, EventArgs e)
        {
            PerformMailAction(MailClient.UI.Mail.CommonOperations.MailActionType.Reply);
        }

        private void menuItem_Actions_ReplyAll_Click(object sender, EventArgs e)
        {
            PerformMailAction(MailClient.UI.Mail.CommonOperations.MailActionType.ReplyAll);
        }

        private void menuItem_Actions_EditNote_Click(object sender, EventArgs e)
        {
            EditNote();
        }

        private void menuItem_Edit_Delete_Click(object sender, EventArgs e)
        {
            // The second argument is false only on macOS when HasDisjointModifier reports true,
            // and null everywhere else. The first argument carries whether Shift is held.
            bool permanent = RuntimeInformation.IsOSPlatform(OSPlatform.OSX) && Control.ModifierKeys.HasDisjointModifier();

            delete(ModifierKeys.HasFlag(Keys.Shift), permanent ? false : null);
        }

        private void menuItem_Main_Help_About_Click(object sender, EventArgs e)
        {
            formAbout.Present(this);
        }

        private void menuItem_Main_Help_Content_Click(object sender, EventArgs e)
        {
            Documentation.OpenWebHelp();
        }

        private void menuItem_Main_File_Print_Click(object sender, EventArgs e)
        {
            controlMessageDetail1.Print(true, true);
        }

        private void menuItem_Edit_MoveToFolder_Click(object sender, EventArgs e)
        {
            MoveOrCopyToFolder(true);
        }

        private void menuItem_Edit_CopyToFolder_Click(object sender, EventArgs e)
        {
            MoveOrCopyToFolder(false);
        }

        private void menuItem_Actions_QuickMove_Click(object sender, EventArgs e)
        {
            // Reads the last folder picked by quick move or copy for mail, shared through
            // formMain. TryGetValue leaves it null when none was stored, so the dialog has nothing
            // to preselect.
            formMain.LastQuickMoveCopyFolder.TryGetValue(formMain.DisplayItemType.Mail, out Folder lastFolder);

            using (var dialog = new formQuickSelect(QuickMoveCopySuggestion,
                StringExtensions.RemoveMnemonic(menuItem_Actions_QuickMove.Text) ?? string.Empty,
                MultiResImageResources.Folder,
                lastFolder))
            {
                // The choice is stored only when the dialog returns OK with a Folder, so a
                // cancelled dialog keeps the earlier folder.
                if (dialog.ShowDialog(this) == DialogResult.OK && dialog.SelectedValue is Folder folder)
                {
                    // Quick move and quick copy share the same key, so either one preselects the
                    // other's last choice.
                    formMain.LastQuickMoveCopyFolder[formMain.DisplayItemType.Mail] = folder;
                    MoveOrCopyToFolder(true, folder);
                }
            }
        }

        private void menuItem_Actions_QuickCopy_Click(object sender, EventArgs e)
        {
            // Same flow as quick move, but the folder is copied into instead of moved into.
            formMain.LastQuickMoveCopyFolder.TryGetValue(formMain.DisplayItemType.Mail, out Folder lastFolder);

            using (var dialog = new formQuickSelect(QuickMoveCopySuggestion,
                StringExtensions.RemoveMnemonic(menuItem_Actions_QuickCopy.Text) ?? string.Empty,
                MultiResImageResources.Folder,
                lastFolder))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK && dialog.SelectedValue is Folder folder)
                {
                    formMain.LastQuickMoveCopyFolder[formMain.DisplayItemType.Mail] = folder;
                    MoveOrCopyToFolder(false, folder);
                }
            }
        }

        /// <summary>
        /// Gives the dialog its suggestions for the typed text, taken from the main form's active
        /// folder control for mail. Returns an empty array when no main form or folder set is
        /// found.
        /// </summary>
        private Controls.TextBox.Suggestion[] QuickMoveCopySuggestion(string text)
        {
            var folders = UIUtils.FindMainForm()?.GetActiveControlFolders(formMain.DisplayItemType.Mail);

            if (folders == null)
            {
                return Array.Empty<Controls.TextBox.Suggestion>();
            }

            // Each folder collection is force-loaded only once; QuickMoveCopyReloaded records
            // which collections were already loaded, so later keystrokes skip the reload.
            if (!formMain.QuickMoveCopyReloaded.Contains(folders))
            {
                folders.ForceLoadNodes(false);
                formMain.QuickMoveCopyReloaded.Add(folders);
            }

            // Activities folders are left out, and a folder must be physical or a category. The
            // match is a case-insensitive substring of its display path. Example: "inb" matches
            // "Account/Inbox". At most 10 suggestions are returned.
            return folders.Folders
                .Where(f => !f.Type.HasFlag(FolderType.Activities) && f.IsPhysicalOrCategory && f.DisplayPath.Contains(text, StringComparison.CurrentCultureIgnoreCase))
                .Take(10)
                .Select(f => new Controls.TextBox.Suggestion(f.DisplayPath, null, f))
                .ToArray();
        }

        private void menuItem_Actions_QuickTag_Click(object sender, EventArgs e)
        {
            // The target list is the stored mail, or every mail of the conversation when no stored
            // mail is set. It stays empty when neither is set.
            var mails = new List<MailItem>();

            if (storedMail != null)
            {
                mails.Add(storedMail);
            }
            else if (conversation != null)
            {
                mails.AddRange(getConversationMails());
            }

            // The suggestion function rebuilds the category list for the typed text on every call.
            // Categories without a name are skipped, and at most 10 are returned.
            using (var dialog = new formQuickSelect(text =>
                Categories.CommonOperations.GetUICategories(ItemType.Mail, mails)
                    .ToList()
                    .Where(c => c.CategoryName != null && c.CategoryName.Contains(text, StringComparison.CurrentCultureIgnoreCase))
                    .Take(10)
                    .Select(c => new Controls.TextBox.Suggestion(c.CategoryName, null, c.Category))
                    .ToArray(),
                StringExtensions.RemoveMnemonic(menuItem_Actions_QuickTag.Text) ?? string.Empty,
                MultiResImageResources.Tag,
                null))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK && dialog.SelectedValue is CategoryItem category)
                {
                    // The chosen category is added to every mail in the list in one call.
                    Categories.CommonOperations.AddCategories(mails, [category]);
                }
            }
        }

        private void menuItem_Actions_RemoveAllTags_Click(object sender, EventArgs e)
        {
            var mails = new List<MailItem>();

            if (storedMail != null)
            {
                mails.Add(storedMail);
            }
            else if (conversation != null)
            {
                mails.AddRange(getConversationMails());
            }

            // Each mail loses its own set of categories, so the removal is done one mail at a time
            // rather than with one shared list.
            foreach (var mail in mails)
            {
                Categories.CommonOperations.RemoveCategories([mail], Categories.CommonOperations.GetCategories(mail, true).ToArray());
            }
        }

        private void menuItem_Actions_QuickAction_Click(object sender, EventArgs e)
        {
        }

        private void menuItem_Actions_ForwardAsAttachment_Click(object sender, EventArgs e)
        {
            PerformMailAction(MailClient.UI.Mail.CommonOperations.MailActionType.ForwardAsAttachment);
        }

        private void menuItem_Actions_ForwardAsOriginal_Click(object sender, EventArgs e)
        {
            PerformMailAction(MailClient.UI.Mail.CommonOperations.MailActionType.ForwardAsOriginal);
        }

        private void menuItem_Actions_Resend_Click(object sender, EventArgs e)
        {
            PerformMailAction(MailClient.UI.Mail.CommonOperations.MailActionType.Resend);
        }

        private void menuItem_Actions_Forward1_Click(object sender, EventArgs e)
        {
            PerformMailAction(MailClient.UI.Mail.CommonOperations.MailActionType.Forward);
        }

        private void menuItem_Actions_FollowUp_Click(object sender, EventArgs e)
        {
            followUp();
        }

        private void menuItem_Actions_MarkAsRead_Click(object sender, EventArgs e)
        {
            markAsRead();
        }

        private void menuItem_Actions_MarkAsUnread_Click(object sender, EventArgs e)
        {
            markAsUnread();
        }

        private void menuItem_Actions_ToggleRead_Click(object sender, EventArgs e)
        {
            // A missing mail or conversation counts as not unread. Marking read happens when
            // either one is unread, otherwise both are marked unread.
            if (storedMail?.IsUnread == true || conversation?.IsUnread == true)
            {
                markAsRead();
            }
            else
            {
                markAsUnread();
            }
        }

        private void menuItem_Actions_MoveToSpam_Click(object sender, EventArgs e)
        {
            moveToSpam();
        }

        private void menuItem_Actions_MoveToInbox_Click(object sender, EventArgs e)
        {
            moveToInbox();
        }

        private void menuItem_Actions_MoveToArchive_Click(object sender, EventArgs e)
        {
            MoveToArchive();
        }

        private void menuItem_Actions_Meeting_Click(object sender, EventArgs e)
        {
            createMeetingFromMessage();
        }

        private void menuItem_Actions_Task_Click(object sender, EventArgs e)
        {
            createTaskFromMessage();
        }

        private void menuItem_Actions_DropDownOpening(object sender, EventArgs e)
        {
            // The Flag check mark reflects only a single stored mail. In a conversation it is
            // always unchecked.
            menuItem_Actions_Flag.Checked = storedMail != null && storedMail.Flagged;

            // Get the last received mail from a conversation
            MailItem mail = storedMail;
            // With no stored mail, the newest received mail of the conversation is used. It stays
            // null when the conversation has no mails.
            if (mail == null)
            {
                mail = getConversationMails()
                    .OrderByDescending(m => m.ReceivedDate).FirstOrDefault();
            }

            // The rule entry needs a concrete mail, so it is hidden when none was found.
            menuItem_Actions_Rule.Visible = mail != null;

            if (mail != null)
            {
                menuItem_Actions_Rule.Mail = mail;
                menuItem_Actions_Rule.Account = AccountUtils.GetMailAccount(mail);
                menuItem_Actions_Rule.ParentForm = FindForm();
            }

            // The tag submenu is set up unless the mail's folder is read-only. When no mail was
            // found the condition still holds, so it is set up then as well.
            if (mail?.Folder.IsReadOnly != true)
            {
                menuItem_Actions_Tag.SetCategoryGroup(this, ItemType.Mail);
                menuItem_Actions_Tag.RefreshState();
            }

            // Mail Classification option
            if (Program.MailClassificationFeature.Enabled && messageItem != null &&
                Program.LicensingManager.GetClassificationRestriction()?.ReclassificationDisabled != true)
            {
                menuItem_Actions_Classification.Visible = true;
            }
            else
            {
                menuItem_Actions_Classification.Visible = false;
            }
        }

        private void menuItem_Actions_Categorize_DropDownClosed(object sender, EventArgs e)
        {
            // After the categorize submenu closes, the tag button is rebound to the message item
            // so it shows any categories just changed.
            if (messageItem != null)
            {
                stripButton_Tag.SetSource(messageItem,
                    ItemType.Mail,
                    messageItem.Account as ICategoryAccount);
            }
        }

        private void menuItem_Edit_Find_Click(object sender, EventArgs e)
        {
            controlMessageDetail1.Find();
        }

        private void menuItem_View_Previous_Click(object sender, EventArgs e)
        {
            // false moves to the adjacent item. The matching PreviousUnread handler passes true to
            // skip read items.
            showPrevious(false);
        }

        private void menuItem_View_PreviousUnread_Click(object sender, EventArgs e)
        {
            showPrevious(true);
        }

        private void menuItem_View_Next_Click(object sender, EventArgs e)
        {
            // false moves to the adjacent item. NextUnread passes true to skip read items.
            showNext(false);
        }

        private void menuItem_View_NextUnread_Click(object sender, EventArgs e)
        {
            showNext(true);
        }

        private void stripButton_Reply_Click(object sender, EventArgs e)
        {
            PerformMailAction(MailClient.UI.Mail.CommonOperations.MailActionType.Reply);
        }

        private void stripButton_ReplyAll_Click(object sender, EventArgs e)
        {
            PerformMailAction(MailClient.UI.Mail.CommonOperations.MailActionType.ReplyAll);
        }

        private void menuItem_Reply_ReplyAll_Click(object sender, EventArgs e)
        {
            // The Reply drop-down's ReplyAll entry runs the same action as the ReplyAll button.
            PerformMailAction(MailClient.UI.Mail.CommonOperations.MailActionType.ReplyAll);
        }

        private void menuItem_Reply_ReplyWithAI_Click(object sender, EventArgs e)
        {
            // Unlike the other reply handlers, this one passes the sender and event arguments
            // along with the action type.
            menuItem_ReplyWithAI(MailClient.UI.Mail.CommonOperations.MailActionType.ReplyWithAI, sender, e);
        }
    }
}
