/*
 * Runs the actions that the mail window offers for the message or conversation it currently shows.
 * These include creating a meeting or task from it, categorizing, flagging and read-state changes,
 * moving to the next or previous item, editing notes, dispatching work to the UI thread, and
 * recomputing which toolbar buttons and menu items are shown or enabled. Most methods read the
 * shared fields storedMail and conversation, and storedMail wins when both are set. When the form
 * switches items, the static-style registries openedMailForms and openedConversationForms are
 * updated so each entry keeps pointing at this form. refreshToolStripButtons gathers all button
 * state in one pass, and it runs once the toolstrip items have loaded and a window handle exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;

using MailClient.Abstractions;
using MailClient.Accounts;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Mail.Query;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Note;
using MailClient.Storage.Query;
using MailClient.Storage.Views;

using MailClient.UI.Controls;
using MailClient.UI.Controls.ControlMessageDetail;
using MailClient.UI.Controls.ToolStripButtons;
using MailClient.UI.Controls.ToolStripMenuItems;
using MailClient.UI.Categories;

using MailClient.Mail;

using MailClient.Attachments;
using MailClient.Categories;
using MailClient.Settings.Client;

namespace MailClient.UI.Forms
{
    public partial class formMail : BorderlessBaseForm, ICategoryGroupEditable, IUIDispatcher, IToolStripEditable
    {
        private void createMeetingFromMessage()
        {
            // Picks the mail to base the meeting on: the shown single mail, or else the most
            // recently received mail of the shown conversation. If the conversation yields no
            // mails, or neither field is set, messageToUse stays null and nothing opens.
            MailItem messageToUse = null;
            if (storedMail != null)
            {
                messageToUse = storedMail;
            }
            else if (conversation != null)
            {
                // Sorting descending by ReceivedDate and breaking on the first pass takes the
                // newest mail without building a list.
                foreach (MailItem m in getConversationMails().OrderByDescending(m => m.ReceivedDate))
                {
                    messageToUse = m;
                    break;
                }
            }

            if (messageToUse != null)
            {
                // A mail with no resolvable account falls back to the default local account, so a
                // calendar can still be looked up.
                IAccount mailAccount = messageToUse.GetMailAccount() ?? Program.AccountManager.DefaultLocalAccount;
                Folder calendarFolder = UIUtils.GetDefaultFolderCalendar(mailAccount);
                // When the account has no default calendar folder, the request is silently
                // dropped.
                if (calendarFolder != null)
                {
                    formEvent.ShowEventForm(calendarFolder, messageToUse);
                }
            }
        }

        /// <summary>
        /// Mirrors createMeetingFromMessage, using the newest conversation mail when no single mail
        /// is shown, but it targets the account's default task folder and opens the task editor.
        /// </summary>
        private void createTaskFromMessage()
        {
            MailItem messageToUse = null;
            if (storedMail != null)
            {
                messageToUse = storedMail;
            }
            else if (conversation != null)
            {
                foreach (MailItem m in getConversationMails().OrderByDescending(m => m.ReceivedDate))
                {
                    messageToUse = m;
                    break;
                }
            }

            if (messageToUse != null)
            {
                IAccount mailAccount = messageToUse.GetMailAccount() ?? Program.AccountManager.DefaultLocalAccount;
                Folder taskFolder = UIUtils.GetDefaultFolderTask(mailAccount);
                if (taskFolder != null)
                {
                    formTask.ShowTaskForm(taskFolder, messageToUse);
                }
            }
        }

        #region Categories

        /// <summary>
        /// Lazily yields the items category commands act on: the single shown mail, or every mail
        /// sharing the conversation's ConversationId, found through a filtered view of the
        /// account's all-items folder. The query runs again on every enumeration and yields nothing
        /// when neither field is set.
        /// </summary>
        public IEnumerable<ICategorizableItem> ActiveCategoriesItems
        {
            get
            {
                if (storedMail != null)
                {
                    yield return storedMail;
                }
                else if (conversation != null)
                {
                    foreach (MailItem i in conversation.Folder.Account.FolderCache.AllItemFolder.CreateFilteredFolder(new ConversationIdQuery(conversation.ConversationId), false).MailItems)
                    {
                        yield return i;
                    }
                }
            }
        }

        /// <summary>
        /// The window has no separate selection, so "selected" items are the same set as the active
        /// ones.
        /// </summary>
        public IEnumerable<ICategorizableItem> SelectedCategoriesItems => ActiveCategoriesItems;

        public ControlToolStrip ToolStrip => toolStrip_Main;
        #endregion

        #region Toolbar buttons

        /// <summary>
        /// Opens the icons-only toolbar editor modally with grouping turned off, and disposes it
        /// when the dialog closes.
        /// </summary>
        public void EditToolbar(IWin32Window owner)
        {
            using (var form = new FormEditToolStripItemsWithIconsOnly(toolStripItemsLoader_Mail) { UseGroups = false })
            {
                form.ShowDialog(owner);
            }
        }

        #endregion
        #region Category operations

        /// <summary>
        /// These three category operations pass straight through to CommonOperations for whatever
        /// item set the caller supplies.
        /// </summary>
        public void GroupCategorize(IEnumerable<ICategorizableItem> items, params CategoryItem[] categories)
        {
            CommonOperations.AddCategories(items, categories);
        }

        public void GroupUncategorize(IEnumerable<ICategorizableItem> items, params CategoryItem[] categories)
        {
            CommonOperations.RemoveCategories(items, categories);
        }

        public void GroupToggleCategory(IEnumerable<ICategorizableItem> items, CategoryItem category)
        {
            CommonOperations.ToggleCategory(items, category);
        }

        #endregion
        /// <summary>
        /// For a single mail this flips its Flagged state; a conversation instead goes through
        /// toggleCategoryFlag.
        /// </summary>
        private void followUp()
        {
            if (storedMail != null)
            {
                storedMail.Flagged = !storedMail.Flagged;
            }
            else if (conversation != null)
            {
                toggleCategoryFlag();
            }
        }

        private void markAsRead()
        {
            if (storedMail != null)
            {
                // ORing sets only the IsRead bit and leaves every other flag on the mail
                // unchanged.
                storedMail.Flags |= MailFlags.IsRead;
            }
            else if (conversation != null)
            {
                // Conversation mails can live in several folders, so they are grouped by folder,
                // and each folder's MailItems collection marks its own mails in one call.
                var mails = getConversationMails().GroupBy(m => m.Folder).ToList();
                mails.ForEach(g => { g.Key.MailItems.MarkAsRead(g); });
            }
        }

        private void markAsUnread()
        {
            if (storedMail != null)
            {
                // Clearing with AND NOT removes only IsRead; for example, flags IsRead|Note become
                // just Note.
                storedMail.Flags &= ~MailFlags.IsRead;
            }
            else if (conversation != null)
            {
                var mails = getConversationMails().GroupBy(m => m.Folder).ToList();
                mails.ForEach(g => { g.Key.MailItems.MarkAsUnread(g); });
            }
        }

        /// <summary>
        /// A next single message takes priority. Its registry entry for the old mail is removed
        /// before loadMail replaces storedMail, and the return keeps the conversation path from
        /// running. If neither a message nor a conversation is found, the window keeps its current
        /// content.
        /// </summary>
        private void showNext(bool unread = false)
        {
            var mailToUse = getNextMessage(unread);
            if (mailToUse != null)
            {
                RemoveOpenedFormForMail(storedMail);
                loadMail(mailToUse);
                openedMailForms.Add(new Tuple<IMail, formMail>(mailToUse, this));
                return;
            }

            var conversationToUse = getNextConversation(unread);
            if (conversationToUse != null)
            {
                // The old conversation is unregistered while the conversation field still refers
                // to it, which is before loadConversation overwrites it.
                RemoveOpenedFormForConversation(conversation);
                loadConversation(conversationToUse);
                openedConversationForms.Add(new Tuple<ConversationItem, formMail>(conversationToUse, this));
            }
        }

        /// <summary>
        /// Same flow as showNext, but it moves backwards. The old entry is removed before loading
        /// so the lookup still uses the outgoing item.
        /// </summary>
        private void showPrevious(bool unread = false)
        {
            var mailToUse = getPreviousMessage(unread);
            if (mailToUse != null)
            {
                RemoveOpenedFormForMail(storedMail);
                loadMail(mailToUse);
                openedMailForms.Add(new Tuple<IMail, formMail>(mailToUse, this));
                return;
            }

            var conversationToUse = getPreviousConversation(unread);
            if (conversationToUse != null)
            {
                RemoveOpenedFormForConversation(conversation);
                loadConversation(conversationToUse);
                openedConversationForms.Add(new Tuple<ConversationItem, formMail>(conversationToUse, this));
            }
        }

        /// <summary>
        /// Removes only the first registry entry whose item equals the given mail under ==, and
        /// ignores null inputs.
        /// </summary>
        private void RemoveOpenedFormForMail(MailItem mail)
        {
            if (openedMailForms != null && mail != null)
            {
                foreach (var openedMailForm in openedMailForms)
                {
                    if (openedMailForm.Item1 == mail)
                    {
                        openedMailForms.Remove(openedMailForm);
                        // Returning right after Remove stops the enumeration, so the loop never
                        // advances over the collection it just changed.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Conversation counterpart of RemoveOpenedFormForMail, with the same
        /// first-match-then-return behaviour.
        /// </summary>
        private void RemoveOpenedFormForConversation(ConversationItem conversation)
        {
            if (openedConversationForms != null && conversation != null)
            {
                foreach (var openedConversationForm in openedConversationForms)
                {
                    if (openedConversationForm.Item1 == conversation)
                    {
                        openedConversationForms.Remove(openedConversationForm);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// When any active item already has notes, all of those are edited together; otherwise a
        /// new note goes on the last active item. The Edit Note button and menu item are disabled
        /// when there are no active items.
        /// </summary>
        private void EditNote()
        {
            var items = ActiveItems.ToList();
            var itemsWithNote = new List<MailItem>();
            var notedItems = ActiveItems.Where(i => i.HasNotes);
            if (notedItems.Any())
            {
                itemsWithNote.AddRange(notedItems);
            }
            else
            {
                itemsWithNote.Add(items.Last());
            }

            FormEditNote.Show(this, itemsWithNote);
        }

        #region IUIDispatcher

        /// <summary>
        /// Queues the delegate on the UI thread through SafeBeginInvoke and returns without
        /// waiting, so the caller never sees a result or exception from DynamicInvoke.
        /// </summary>
        void IUIDispatcher.Dispatch(Delegate methodDelegate, params object[] parameters)
        {
            this.SafeBeginInvoke(() => methodDelegate.DynamicInvoke(parameters));
        }

        /// <summary>
        /// Reports access when no cross-thread marshaling is needed, meaning the caller is already
        /// on this form's thread.
        /// </summary>
        bool IUIDispatcher.CheckAccess() => !this.SafeInvokeRequired();

        #endregion

        private void toolStrip_Main_Paint(object sender, PaintEventArgs e)
        {
            using (var pen = new Pen(ThemeManager.Instance.GetActiveTheme(this).LightLine))
            {
                // Draws a one-pixel divider in the theme's LightLine colour along the toolstrip's
                // bottom row, across the full form width.
                e.Graphics.DrawLine(pen, 0, toolStrip_Main.Height - 1, this.Width, toolStrip_Main.Height - 1);
            }
        }

        private void StripButton_Category_CategoriesChanged(object sender, CategoryChangedEventArgs e)
        {
            // Only Added adds categories; every other change type is treated as a removal from the
            // same item set.
            if (e.Change == CategoryChangeType.Added)
            {
                GroupCategorize(SelectedCategoriesItems, e.Categories);
            }
            else
            {
                GroupUncategorize(SelectedCategoriesItems, e.Categories);
            }
        }

        private void toolStripMenuItem_Customize_Click(object sender, EventArgs e)
        {
            EditToolbar(this);
        }

        private void toolStripItemsLoader_Mail_Loaded(object sender, EventArgs e)
        {
            // Skips the refresh when no window handle exists yet.
            if (IsHandleCreated)
            {
                refreshToolStripButtons();
            }
        }

        #region ToolStrip buttons refresh

        /// <summary>
        /// Determines the state of the toolbar buttons based on the changes to the state of the message or its properties.
        /// </summary>
        private void refreshToolStripButtons()
        {
            // Layout of the form and of the Mark dropdown is suspended across the bulk changes;
            // they resume later, the dropdown before its items are counted and the form at the
            // very end.
            SuspendLayout();
            stripButton_Mark.DropDown?.SuspendLayout();

            // Category entries are cleared from the Mark menu every time and only rebuilt when
            // categories belong there.
            markButtonCategoryMenu.RemoveCategories();
            // Categories appear in the Mark menu only when the Tag button is not on the bar
            // itself, because it is either hidden or moved into the overflow dropdown.
            var isCategoryEnabled = stripButton_Tag.Visibility == ToolStripItemVisibility.Never ||
                                  stripButton_Tag.Position == ToolStripItemPosition.DropDown;

            if (isCategoryEnabled)
            {
                ICategoryAccount account = null;
                ICategorizableItem item = null;
                // Unlike the action methods, this checks conversation before storedMail. When
                // neither is set, null is passed as the item list.
                if (conversation != null)
                {
                    item = conversation;
                    account = Program.AccountManager.GetAccountById(conversation.AccountId) as ICategoryAccount;
                }
                else if (storedMail != null)
                {
                    item = storedMail;
                    account = Program.AccountManager.GetAccountById(storedMail.AccountId) as ICategoryAccount;
                }

                markButtonCategoryMenu.RefreshMenu(ItemType.MailItem, item != null ? new[] { item } : null, account);
            }

            // If the item label is not in the ToolStrip element then its corresponding menu item is made visible
            foreach (ToolStripPair pair in mailToolStripPairs)
                pair.MenuItem.Available = pair.Button.Position == ToolStripItemPosition.DropDown &&
                                          pair.Button.Visibility == ToolStripItemVisibility.Undefined;

            // Hiding unnecessary separators in dropdown menus
            foreach (MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItem item in toolStrip_Main.Items)
            {
                // For each button with a dropdown, the separators are tidied. A separator stays
                // visible only when an available item follows it, and a run of separators keeps at
                // most its last one. Example: A, Sep1, Sep2, hidden B, Sep3 leaves Sep1 and Sep2
                // hidden by their successors and Sep3 hidden as trailing, so only A shows. Every
                // separator is set on each pass, so no visibility carries over from an earlier
                // refresh.
                if (item is ControlToolStripButton stripButton && stripButton.HasDropDownItems)
                {
                    var allEmpty = true;
                    ToolStripSeparator lastSeparator = null;

                    foreach (System.Windows.Forms.ToolStripItem dropDownItem in stripButton.DropDownItems)
                    {
                        if (dropDownItem is ToolStripSeparator separator)
                        {
                            // Hide consecutive separators (two separators after each other)
                            if (lastSeparator != null)
                            {
                                // Two consecutive separators
                                lastSeparator.Available = false;
                            }
                            lastSeparator = separator;
                        }
                        else if (dropDownItem.Available)
                        {
                            allEmpty = false;
                            if (lastSeparator != null)
                            {
                                lastSeparator.Available = true;
                                lastSeparator = null;
                            }
                        }
                    }

                    if (lastSeparator != null)
                    {
                        // The last item is a separator
                        lastSeparator.Available = false;
                    }

                    // The drop-down arrow is hidden when no non-separator item in the dropdown is
                    // available.
                    stripButton.DropDownArrowVisible = !allEmpty;
                }
            }

            // Read-only comes from the mail's folder, or else the conversation's folder; it is
            // null when neither exists, and only an explicit true disables actions.
            var readOnly = storedMail?.Folder?.IsReadOnly ?? conversation?.Folder?.IsReadOnly;
            var disiabled = readOnly == true;

            stripButton_Mark.DropDown?.ResumeLayout();
            // The query is lazy. It is evaluated after the dropdown resumes layout, and again for
            // FirstOrDefault.
            var availableStripButtonMarkItems = stripButton_Mark.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>().Where(x => x.Available);
            stripButton_Mark.Enabled =
                !disiabled &&
                (storedMail != null || conversation != null) && 
                (availableStripButtonMarkItems.Count() > 0 || isCategoryEnabled);

            // The Mark button takes the icon of the first available item in its dropdown. With no
            // match it shows the tag icon if categories are in the menu, otherwise the generic
            // mark icon.
            var matchingToolStripItem = availableStripButtonMarkItems.FirstOrDefault();
            if (matchingToolStripItem == menuItem_Mark_FollowUp)
            {
                stripButton_Mark.ImageList = MultiResImageResources.FlagOutline;
            }
            else if (matchingToolStripItem == menuItem_Mark_MarkAsRead)
            {
                stripButton_Mark.ImageList = MultiResImageResources.Read;
            }
            else if (matchingToolStripItem == menuItem_Mark_MarkAsUnread)
            {
                stripButton_Mark.ImageList = MultiResImageResources.Unread;
            }
            else if (matchingToolStripItem == menuItem_Mark_MoveToJunk)
            {
                stripButton_Mark.ImageList = MultiResImageResources.Junk;
            }
            else if (matchingToolStripItem == menuItem_Mark_MoveToInbox)
            {
                stripButton_Mark.ImageList = MultiResImageResources.MoveToInbox;
            }
            else if (matchingToolStripItem == menuItem_Mark_MoveToArchive)
            {
                stripButton_Mark.ImageList = MultiResImageResources.Archive;
            }
            else if (isCategoryEnabled)
            {
                stripButton_Mark.ImageList = MultiResImageResources.TagOutline;
            }
            else
            {
                stripButton_Mark.ImageList = MultiResImageResources.Mark;
            }

            var items = ActiveItems.ToList();

            // Each flag turns on if any active item qualifies, so a mixed conversation can enable
            // opposite actions together, such as both read and unread.
            bool enableMoveToJunk = false;
            bool enableMoveToInbox = false;
            bool enableSnooze = false;
            bool enableAddEditNote = false;
            bool activeItemsAreRead = false;
            bool activeItemAreUnread = false;
            foreach (var item in items)
            {
                // Junk and Inbox moves are offered only for writable folders. Items in the spam
                // folder enable Move to Inbox, and all others enable Move to Junk.
                if (!disiabled)
                {
                    if (item.Folder.IsFolderSpamFolder())
                    {
                        enableMoveToInbox = true;
                    }
                    else
                    {
                        enableMoveToJunk = true;
                    }
                }

                if (item.Flags.HasFlag(MailFlags.WatchForReply))
                {
                    enableSnooze = true;
                }

                if (item.Flags.HasFlag(MailFlags.Note))
                {
                    enableAddEditNote = true;
                }

                if ((item.Flags & MailFlags.IsRead) != 0)
                {
                    activeItemsAreRead = true;
                }
                else
                {
                    activeItemAreUnread = true;
                }

                // Break the loop if we already found that all menu item can be enabled.
                if (enableMoveToJunk && enableMoveToInbox && enableSnooze && enableAddEditNote && activeItemsAreRead &&
                    activeItemAreUnread)
                {
                    // Once all six flags are true, later items cannot change anything, so the scan
                    // stops.
                    break;
                }
            }

            /*
             * 'MarkButton' menu:
             * 1. 'Junk/Inbox'
             */
            menuItem_Mark_MoveToJunk.Visible = menuItem_Actions_MoveToJunk.Visible = enableMoveToJunk;
            // The Mark menu and Actions menu entries share each visibility value, so the two menus
            // always agree.
            menuItem_Mark_MoveToInbox.Visible = menuItem_Actions_MoveToInbox.Visible = enableMoveToInbox;

            // MailDetail: Actions/Separator4
            menuItem_Actions_Separator4.Visible = enableMoveToJunk || enableMoveToInbox || menuItem_Actions_MoveToArchive.Visible;

            // Never removes the button from the bar and its overflow, while Undefined lets the
            // toolstrip place it normally.
            stripButton_MoveToJunk.Visibility = enableMoveToJunk ? ToolStripItemVisibility.Undefined : ToolStripItemVisibility.Never;
            stripButton_MoveToInbox.Visibility = enableMoveToInbox ? ToolStripItemVisibility.Undefined : ToolStripItemVisibility.Never;

            // WatchForReply / Snooze
            stripButton_WatchForReply.Visibility = enableSnooze ? ToolStripItemVisibility.Undefined : ToolStripItemVisibility.Never;
            // The two buttons are exclusive. When any active item carries WatchForReply, the
            // WatchForReply button shows and Snooze hides; otherwise the reverse.
            stripButton_Snooze.Visibility = !enableSnooze ? ToolStripItemVisibility.Undefined : ToolStripItemVisibility.Never;

            // Note / Edit note
            menuItem_Actions_EditNote.Text = stripButton_EditNote.Text = enableAddEditNote ? Resources.UI.Controls_base.EditNote : Resources.UI.Controls_base.AddNote;
            // The label reflects the Note flag, and the command is enabled whenever at least one
            // active item exists.
            menuItem_Actions_EditNote.Enabled = stripButton_EditNote.Enabled = items.Any();

            // Forward
            stripButton_Resend.Enabled = enableSnooze;
            menuItem_Actions_Resend.Visible = enableSnooze;
            // ANDing with Available keeps the item hidden if it was already made unavailable, for
            // example by the separator and pair logic above.
            menuItem_Forward_Resend.Visible = menuItem_Forward_Resend.Available && enableSnooze;

            // Mark
            menuItem_Mark_FollowUp.Enabled = !disiabled;
            // Mark as read needs at least one unread active item, and mark as unread needs at
            // least one read one, so both are enabled for a mixed conversation.
            menuItem_Actions_MarkAsRead.Enabled = stripButton_MarkAsRead.Enabled = !disiabled && (storedMail != null || conversation != null) && activeItemAreUnread;
            menuItem_Actions_MarkAsUnread.Enabled = stripButton_MarkAsUnread.Enabled = !disiabled && (storedMail != null || conversation != null) && activeItemsAreRead;

            // The common gate is that something is loaded and its folder is not read-only; it
            // drives the bulk of the remaining actions.
            bool enabled = !disiabled && (storedMail != null || conversation != null);

            menuItem_Actions_Tag.Enabled =
            menuItem_Main_View.Enabled = enabled;

            menuItem_Actions_Flag.Enabled =
            menuItem_Actions_Snooze.Enabled =
            menuItem_Context_WatchForReply.Enabled =
            menuItem_Actions_MoveToJunk.Enabled =
            menuItem_Actions_MoveToArchive.Enabled =
            menuItem_Mark_MoveToArchive.Enabled =
            menuItem_Actions_MoveToFolder.Enabled =
            menuItem_Actions_Delete.Enabled = enabled;

            stripButton_Tag.Enabled = enabled;
            stripButton_WatchForReply.Enabled = stripButton_Snooze.Enabled =
            stripButton_MoveToArchive.Enabled = stripButton_MoveToFolder.Enabled =
            stripButton_MoveToJunk.Enabled = stripButton_FollowUp.Enabled =
            stripButton_MoveToInbox.Enabled = stripButton_Delete.Enabled = enabled;

            ResumeLayout();
        }

        #endregion

        private void controlMessageDetail1_ZoomChanged(object sender, EventArgs e)
        {
            // Every zoom change is written straight into settings, so later message views open at
            // this zoom.
            Program.Settings.EmailViewZoomFactor = controlMessageDetail1.Zoom;
        }
    }
}
