/*
 * Provides the conversations control's actions for selected mail: replying and forwarding,
 * opening, saving, moving, copying, archiving, printing, downloading, snoozing, notes, and
 * creating events or tasks, plus the context menu handlers that call them. Most actions first
 * resolve their target messages through GetActionableItems, GetActionableItemsLastOnly,
 * ActiveItems or SelectedItems, where a context flag of true picks the right-clicked items over
 * the grid selection. The resolved items are then handed to CommonOperations, to a command, to
 * MailPrinter, to a form, or to each source folder's MailItems collection. Several operations
 * group messages by Folder first, so every folder processes only its own messages.
 */
using BaseCommonOperations = MailClient.UI.Mail.BaseCommonOperations;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Filters;
using MailClient.Licensing;
using MailClient.Licensing.Restrictions;
using MailClient.Mail;
using MailClient.Printing.Mail;
using MailClient.Resources.UI;
using MailClient.Resources.UI.Controls;
using MailClient.Security;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Mail.Query;
using MailClient.Storage.Query;
using MailClient.Storage.Synchronization;
using MailClient.UI.Categories;
using MailClient.UI.Commands;
using MailClient.UI.Forms;
using MailClient.UI.Mail;
using MailClient.Utils;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MailClient.UI.Controls.Mail
{
    using AppTools = Program;
    using MessageBox = MailClient.Common.UI.MessageBox;
    using FormsResources = MailClient.Resources.UI.Forms;
    using CommonOperations = MailClient.UI.Mail.CommonOperations;

    /// <summary>
    /// A control for showing and reading mail messages.
    /// </summary>
    public partial class controlConversations : controlConversationsNonGenericParent, Categories.ICategoryGroupEditable, IControlWithPopup
    {
        #region Public methods

        /// <summary>
        /// Builds the target list in two parts, the items from GetActionableItemsLastOnly plus the
        /// actionable sub-items, then joins them and passes them to
        /// CommonOperations.PerformMailActionAsync with the parent form. It returns whatever list
        /// of compose forms that call produces.
        /// </summary>
        public async Task<List<formSendMail>> PerformMailAction(bool context, CommonOperations.MailActionType forwardReplyType, Storage.Application.Template.Template template = null, Storage.Application.Snippet.Snippet signature = null, bool restore = true, params object[] additionalParameters)
        {
            IEnumerable<MailItem> actionableItems;
            List<MailItem> actionableSubItems;
            // For Resend both parts are limited to items carrying FlagUserDraftOrTemplate. The
            // top-level items are filtered by an ItemFlagsQuery and the sub-items by an in-memory
            // HasFlag check. Every other action type takes them unfiltered.
            if (forwardReplyType == CommonOperations.MailActionType.Resend)
            {
                actionableItems = GetActionableItemsLastOnly(context, true, new ItemFlagsQuery((ItemFlags)MailFlags.FlagUserDraftOrTemplate));
                actionableSubItems = GetActionableSubItems(context).Where(m => m.Flags.HasFlag(MailFlags.FlagUserDraftOrTemplate)).ToList();
            }
            else
            {
                actionableItems = GetActionableItemsLastOnly(context, true, null);
                actionableSubItems = GetActionableSubItems(context).ToList();
            }

            return await CommonOperations.PerformMailActionAsync(actionableItems.Concat(actionableSubItems), forwardReplyType, ParentForm, template, signature, restore, additionalParameters);
        }

        /// <summary>
        /// Splits each selection tuple into a mail or a conversation. A row with a mail opens as
        /// that mail even if it also has a conversation, and a row with neither is skipped.
        /// </summary>
        public void PerformOpenAction(bool context)
        {
            var conversationItems = new List<ConversationItem>();
            var mailItems = new List<MailItem>();
            // A context of true takes ActiveItems, otherwise SelectedItems.
            foreach (var sel in context ? ActiveItems : SelectedItems)
            {
                var (conv, mail) = sel;
                if (mail != null)
                {
                    mailItems.Add(mail);
                }
                else if (conv != null)
                {
                    conversationItems.Add(conv);
                }
            }
            // Only the conversation call receives the current sort fields. Conversations open
            // before single mails.
            CommonOperations.OpenMultiple(conversationItems, ParentForm, Folder, ViewModifiers, GetCurrentSortFields());
            CommonOperations.OpenMultiple(mailItems, ParentForm, Folder, ViewModifiers);
        }

        /// <summary>
        /// Exactly one item goes to the single-item SaveAs overload. Zero or several items go to
        /// the collection overload.
        /// </summary>
        public void SaveAs(bool fromContextMenu)
        {
            var actionableItems = GetActionableItems(fromContextMenu, shouldSkipCollectingSubItems: false, applyConversationFilter: true, expandConversationItems: false, skipFilterCondition: null, maxItemsPerConversation: -1, select: false);
            if (actionableItems.Count() == 1)
            {
                CommonOperations.SaveAs(FindForm(), actionableItems.First());
            }
            else
            {
                CommonOperations.SaveAs(FindForm(), actionableItems);
            }
        }

        /// <summary>
        /// Unlike SaveAttachments, this passes applyConversationFilter: false, so the set checked
        /// for attachments can differ from the set SaveAttachments would save.
        /// </summary>
        public bool HasAttachments(bool fromContextMenu)
        {
            var actionableItems = GetActionableItems(fromContextMenu, shouldSkipCollectingSubItems: false, applyConversationFilter: false, expandConversationItems: false, skipFilterCondition: null, maxItemsPerConversation: -1, select: false);
            return BaseCommonOperations.HasAttachments(null, actionableItems);
        }

        public void SaveAttachments(bool fromContextMenu)
        {
            var actionableItems = GetActionableItems(fromContextMenu, shouldSkipCollectingSubItems: false, applyConversationFilter: true, expandConversationItems: false, skipFilterCondition: null, maxItemsPerConversation: -1, select: false);
            CommonOperations.SaveAttachments(FindForm(), actionableItems);
        }

        /// <summary>
        /// A null targetFolder makes MoveOrCopyToFolder ask the user for a folder.
        /// </summary>
        public void MoveToFolder(Folder targetFolder, bool fromContextMenu)
        {
            MoveOrCopyToFolder(targetFolder, true, fromContextMenu);
        }

        public void CopyToFolder(Folder targetFolder, bool fromContextMenu)
        {
            MoveOrCopyToFolder(targetFolder, false, fromContextMenu);
        }

        /// <summary>
        /// The items are copied into a list so the emptiness check and MoveToSpam work on the same
        /// materialized set. An empty selection returns without calling MoveToSpam.
        /// </summary>
        public void MoveToJunk(bool fromContextMenu, MoveToSpamCommand.MoveToSpamType type)
        {
            var actionableMessages = new List<MailItem>(GetActionableItems(fromContextMenu));

            if (actionableMessages == null || actionableMessages.Count == 0)
                return;

            CommonOperations.MoveToSpam(actionableMessages, type);
        }

        public void MoveToInbox(bool fromContextMenu, MoveOutFromSpamCommand.MoveToInboxType type)
        {
            var actionableMessages = new List<MailItem>(GetActionableItems(fromContextMenu));

            if (actionableMessages == null || actionableMessages.Count == 0)
                return;

            CommonOperations.MoveToInbox(actionableMessages, type);
        }

        /// <summary>
        /// The archived animation runs with true no matter how many items were resolved.
        /// </summary>
        public void MoveToArchive(bool fromContextMenu)
        {
            CommonOperations.MoveToArchive(GetActionableItems(fromContextMenu));
            RunAnimation(Controls_base.MailArchived, true);
        }

        /// <summary>
        /// Resolves the messages with shouldSkipCollectingSubItems: true. With no messages it
        /// returns before any folder dialog is shown.
        /// </summary>
        private void MoveOrCopyToFolder(Folder targetFolder, bool move, bool fromContextMenu)
        {
            var SelectedMessages = GetActionableItems(fromContextMenu, shouldSkipCollectingSubItems: true, applyConversationFilter: true, expandConversationItems: false, skipFilterCondition: null, maxItemsPerConversation: -1, select: false).ToList();
            if (SelectedMessages.Count == 0)
                return;

            if (targetFolder == null)
            {
                // The picker starts at formSelectFolder.LastSelectedMailFolder. If the user
                // cancels or selects nothing, targetFolder stays null and neither move nor copy
                // happens.
                using (var form = new formSelectFolder(formSelectFolder.LastSelectedMailFolder, FolderType.Mail))
                {
                    if (form.ShowDialog(TopLevelControl) == DialogResult.OK && form.SelectedFolder != null)
                    {
                        targetFolder = form.SelectedFolder;
                    }
                }
            }

            if (targetFolder != null)
            {
                // The category of the folder being viewed is passed to the move command as a
                // one-element list. It is null when there is no folder or the folder has no
                // associated category.
                var currentCategoryFolder = Folder as Folder ?? FolderNew;
                string currentCategory = currentCategoryFolder?.AssociatedCategoryName;

                try
                {
                    if (move)
                    {
                        // The move history is updated before the command runs, so the target is
                        // recorded even if execution then throws.
                        AppTools.MoveToFolderHistory.AddOrMoveToTop(FolderType.Mail, targetFolder);
                        ICommandWithUndo command = BaseMoveToFolderCommandFactory.Create(SelectedMessages, targetFolder,
                                                                                         currentCategory != null ? new List<string> { currentCategory } : null,
                                                                                         AppTools.AccountManager, AppTools.Settings, AppTools.LongOperationService);
                        // CanUndo is read before SetUndoIfPossibleAndExecute and is passed to
                        // RunAnimation as its second argument.
                        var undo = command.CanUndo;
                        command.SetUndoIfPossibleAndExecute();
                        RunAnimation(Controls_base.MailMoved, undo);
                    }
                    else
                    {
                        AppTools.CopyToFolderHistory.AddOrMoveToTop(FolderType.Mail, targetFolder);
                        // The copy runs inside FormLongOperation with a cancellation token.
                        // Messages are grouped by source folder, and groups whose folder is null
                        // or not Connected are skipped. Each remaining folder copies its own group
                        // through MailItems.CopyRange.
                        FormLongOperation.InitOperation(
                            FormsResources.CopyingItems,
                            cancellationToken =>
                            {
                                SelectedMessages
                                .GroupBy(c => c.Folder)
                                .Where(g => g.Key?.Connected == true)
                                .ToList()
                                .ForEach(g => g.Key.MailItems.CopyRange(g, targetFolder, cancellationToken));
                            });
                    }
                }
                catch (TargetInvocationException ex) when (ex.InnerException is OperationException)
                {
                    MessageBox.Show(ex.InnerException.Message, FormsResources.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
        }
        /// <summary>
        /// Handles changes from standard to complete date in app settings.
        /// </summary>
        public void UpdateDateSettings()
        {
            // Despite its name, prevFormat holds the format to apply: "g" when ShowCompleteDate is
            // set, otherwise "[smart2]".
            var prevFormat = AppTools.Settings.ShowCompleteDate ? "g" : "[smart2]";

            foreach (DataGridColumn column in DataGrid.Columns)
            {
                // Only the Received and Sent columns are touched, and each is assigned only when
                // its format actually differs.
                if (column.Name == "Received" || column.Name == "Sent")
                {
                    if (column.DateTimeFormat != prevFormat)
                    {
                        column.DateTimeFormat = prevFormat;
                    }
                }
            }
        }

        /// <summary>
        /// True whenever the grid has any rows, whether or not anything is selected. PrintSelected
        /// itself warns when nothing is actionable.
        /// </summary>
        public bool CanPrint => DataGrid.DataSource != null && DataGrid.DataSource.Count > 0;

        public void PrintSelected(bool printPreview, bool fromContextMenu)
        {
            // In parameter order these are shouldSkipCollectingSubItems false,
            // applyConversationFilter false, expandConversationItems false, no skip filter,
            // maxItemsPerConversation -1, and select true.
            var enumerable = GetActionableItems(fromContextMenu, false, false, false, null, -1, true);
            var mailItems = new List<IMail>(enumerable.Cast<IMail>());
            if (mailItems.Count > 0)
            {
                // When a preview pane with a browser exists, the printer receives the focused
                // mail, whether that mail is translated in memory, and the browser. Otherwise
                // those arguments are null or false. The last argument is true only for more than
                // one mail.
                if (messageDetail != null && messageDetail.WebBrowser != null)
                {
                    var displayedMail = messageDetail.GetFocusedMail();
                    // displayedMail can be null, and the null-conditional then passes a null id to
                    // the translation cache lookup.
                    var IsTranslated = AppTools.InMemoryTranslationCache.GetIsInMemoryTranslated(displayedMail?.Envelope.MessageId.Id);

                    MailPrinter.PrintMultipleWithSelected(this, mailItems, printPreview, displayedMail, IsTranslated, messageDetail.WebBrowser, null, mailItems.Count > 1);
                }
                else
                {
                    MailPrinter.PrintMultipleWithSelected(this, mailItems, printPreview, null, false, null, null, mailItems.Count > 1);
                }
            }
            else MessageBox.Show(ParentForm, Controls_base.PleaseSelectMessage, Controls_base.Printing, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Downloads the selected messages from the server
        /// </summary>
        public void DownloadSelected()
        {
            // Always uses the non-context selection. Messages are grouped by folder and each
            // folder prefetches attachments and headers at high priority.
            GetActionableItems(false)
            .GroupBy(m => m.Folder)
            .ToList()
            .ForEach(g => g.Key.MailItems.Prefetch(g, PrefetchType.AttachmentsAndHeader, SynchronizationPriority.High, e =>
            {
                // The callback is registered per folder group, so failures in several folders can
                // each show their own error box. A failure without an exception shows the generic
                // unknown-error text.
                if (e.CompletionStatus == CompletionStatus.Failed)
                {
                    MessageBox.Show(e.Exception?.Message ?? FormsResources.UnknownError, FormsResources.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }));
        }

        /// <summary>
        /// Creates a new event from the selected message.
        /// </summary>
        public void CreateMeetingFromCurrentMessage(bool fromContextMenu)
        {
            // Only the first last-only item is used. The calendar comes from that item's mail
            // account, falling back to the default local account, and nothing opens when no
            // calendar folder is found.
            var item = GetActionableItemsLastOnly(fromContextMenu, false).FirstOrDefault();
            if (item != null)
            {
                var folder = UIUtils.GetDefaultFolderCalendar(AccountUtils.GetMailAccount(item) ?? AppTools.AccountManager.DefaultLocalAccount);

                if (folder != null)
                {
                    formEvent.ShowEventForm(folder, item);
                }
            }
        }

        /// <summary>
        ///  Creates a new task from the selected message.
        /// </summary>
        public void CreateTaskFromCurrentMessage(bool fromContextMenu)
        {
            // Same resolution as CreateMeetingFromCurrentMessage, but it looks up the default task
            // folder and opens the task form.
            var item = GetActionableItemsLastOnly(fromContextMenu, false).FirstOrDefault();
            if (item != null)
            {
                var folder = UIUtils.GetDefaultFolderTask(AccountUtils.GetMailAccount(item) ?? AppTools.AccountManager.DefaultLocalAccount);

                if (folder != null)
                {
                    formTask.ShowTaskForm(folder, item);
                }
            }
        }

        /// <summary>
        /// Snooze the selected conversation or message to appear later.
        /// </summary>
        /// <param name="snoozeUntil"></param>
        public void Snooze(DateTime? snoozeUntil)
        {
            // The licensing check applies only when snoozing. Passing null, which unsnoozes, is
            // allowed even when Snooze is restricted.
            if (snoozeUntil != null)
            {
                if (AppTools.LicensingManager.IsFeatureRestricted(this, FeatureRestriction.RestrictedFeature.Snooze, true))
                {
                    return;
                }
            }

            // Always resolves with the context flag true and excludes drafts and templates through
            // a NotQuery over FlagUserDraftOrTemplate.
            var messages = GetActionableItems(true, false, false, false, new NotQuery(new ItemFlagsQuery((ItemFlags)MailFlags.FlagUserDraftOrTemplate)), -1, false).ToList();
            Snooze(messages, snoozeUntil);
        }

        /// <summary>
        /// When snoozing, nulls are dropped and only the last message of each ConversationId, in
        /// input order, is kept. For example, messages A1, A2, B1 from conversations A, A, B reduce
        /// to A2 and B1. Unsnoozing keeps every message, and afterwards each folder snoozes or
        /// unsnoozes its own group.
        /// </summary>
        public void Snooze(IEnumerable<MailItem> selectedMessages, DateTime? snoozeUntil)
        {
            var effectiveSelectedMessages = selectedMessages;

            if (snoozeUntil != null)
            {
                effectiveSelectedMessages = effectiveSelectedMessages
                    .Where(i => i != null)
                    .Cast<MailItem>()
                    .GroupBy(g => g.DataObject.ConversationId)
                    .Select(g => g.LastOrDefault());
            }

            effectiveSelectedMessages
            .Where(m => m != null)
            .GroupBy(m => m.Folder)
            .ToList()
            .ForEach(g => g.Key.MailItems.Snooze(g, snoozeUntil));

            if (snoozeUntil != null)
            {
                RunAnimation(Controls_base.MailSnoozed, false);
            }

            // After the folders are updated, every mail main form shows the Snoozed special folder
            // when snoozing. When unsnoozing it hides that folder if it is empty.
            var mainForms = UIUtils.FindMainForms(ItemType.Mail);

            foreach (var mainForm in mainForms)
            {
                if (snoozeUntil != null)
                {
                    mainForm.ShowSpecialFolder(SpecialFolderType.Snoozed);
                }
                else
                {
                    mainForm.HideSpecialFolderIfEmpty(SpecialFolderType.Snoozed);
                }
            }
        }

        /// <summary>
        /// Collects the messages whose notes will be edited. ContainsMessage records whether any
        /// came from a mail row or from a conversation that already had notes.
        /// </summary>
        public void EditNotes(bool context)
        {
            var selection = (context ? ActiveItems : SelectedItems).ToList();
            var messages = new List<MailItem>();
            bool ContainsMessage = false;

            foreach (var sel in selection)
            {
                var (conv, mail) = sel;

                if (mail != null)
                {
                    messages.Add(mail);
                    ContainsMessage = true;
                }
                else if (conv != null)
                {
                    // A conversation row is expanded by filtering its folder on the ConversationId
                    // and ordering by received date. All messages with notes are taken, or only
                    // the last one in that order when none have notes.
                    var items = conv.Folder.CreateFilteredFolder(new ConversationIdQuery(conv.ConversationId), false).MailItems.OrderBy(new OrderModifier(ConversationSort.ReceivedDate));

                    var itemsWithNotes = items.Where(i => i.HasNotes);
                    if (itemsWithNotes.Any())
                    {
                        messages.AddRange(itemsWithNotes);
                        ContainsMessage = true;
                    }
                    else
                    {
                        var last = items.LastOrDefault();
                        if (last != null)
                        {
                            messages.Add(last);
                        }
                    }
                }
            }

            // Exactly one message opens the note editor on it. Otherwise, if every entry is a
            // note-less conversation's last message, or each selection row gave exactly one
            // message, a single note is applied to all of them. Example: three note-less
            // conversations give three messages, ContainsMessage false, so one shared note is
            // asked for.
            if (messages.Count == 1)
            {
                FormEditNote.Show(this, messages);
            }
            else if (!ContainsMessage || messages.Count == selection.Count)
            {
                int noteCount = messages.Count(m => m.HasNotes);
                // When some targets already have notes, the user is told how many and must confirm
                // with OK before they are overwritten.
                if (noteCount > 0 && MessageBox.Show(this, string.Format(Controls_base.EditNoteItemsContainNote, noteCount), Controls_base.EditNote) != DialogResult.OK)
                {
                    return;
                }

                // A null result means the input was cancelled, and nothing is changed.
                string note = FormEditNote.GetText(this, string.Empty);
                if (note is null)
                {
                    return;
                }

                foreach (MailItem message in messages)
                {
                    message.Notes = note;
                }
            }
            else if (messages.Count > 0)
            {
                FormEditNote.Show(this, messages);
            }
        }

        #endregion

        #region Context menu

        /// <summary>
        /// Context menu handlers pass true so they act on the right-clicked items. The Print entry
        /// opens a print preview.
        /// </summary>
        private void menuOpen_Click(object sender, EventArgs e)
        {
            PerformOpenAction(true);
        }

        private void menuPrint_Click(object sender, EventArgs e)
        {
            PrintSelected(true, true);
        }

        private void menuApplyRule_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The async void handlers await PerformMailAction and discard the returned compose forms.
        /// </summary>
        private async void menuReply_Click(object sender, EventArgs e)
        {
            await PerformMailAction(true, CommonOperations.MailActionType.Reply);
        }

        private async void menuItem_Context_ReplyToAll_Click(object sender, EventArgs e)
        {
            await PerformMailAction(true, CommonOperations.MailActionType.ReplyAll);
        }

        private void menuItem_Context_Reply_ReplyWithAI_Click(object sender, EventArgs e)
        {
            menuItem_ReplyWithAI(CommonOperations.MailActionType.ReplyWithAI, sender, e);
        }

        private void menuItem_Context_ReplyAll_ReplyWithAI_Click(object sender, EventArgs e)
        {
            menuItem_ReplyWithAI(CommonOperations.MailActionType.ReplyAllWithAI, sender, e);
        }

        /// <summary>
        /// Note: Explicitly void instead of Task to allow events (in UI) with non-Task return type like void.
        /// </summary>
        /// <param name="action">Either reply or reply to all with AI</param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void menuItem_ReplyWithAI(CommonOperations.MailActionType action, object sender, EventArgs e)
        {
            if (AppTools.LicensingManager.IsFeatureRestricted(this, FeatureRestriction.RestrictedFeature.AI, false))
            {
                zaltaVikLicenseSource.ShowAIFeatureRestrictedDialog(this);
                return;
            }

            if (!(sender is ToolStripMenuItemEx menuItem))
            {
                return;
            }

            string contactName = null;
            if (menuItem.Tag is Protocols.AI.ReplyWithAI replyAI && replyAI == Protocols.AI.ReplyWithAI.ContactSpecific)
            {
                // Start a new email w/ contact-specific prompts
                using (var chooseContactWithPromptForm = new formSelectContact(formSelectContact.SelectContactType.ChooseContact, false))
                {
                    if (chooseContactWithPromptForm.ShowDialog() == DialogResult.OK && chooseContactWithPromptForm.SelectedContact != null)
                    {
                        var contact = chooseContactWithPromptForm.SelectedContact;
                        contactName = contact.Name.DisplayName ?? "";
                        if (contact.PrimaryEmail != null)
                        {
                            contactName += $" ({contact.PrimaryEmail.Email})";
                        }
                    }
                }
            }
            // Passes context false, so the grid selection is used even though the call comes from
            // a context menu. The menu item's Tag and the contact name travel as additional
            // parameters.
            await PerformMailAction(false, action, restore: true, additionalParameters: [menuItem.Tag, contactName]);
        }

        private async void menuForward_Click(object sender, EventArgs e)
        {
            await PerformMailAction(true, CommonOperations.MailActionType.Forward);
        }

        private async void menuForward_Forward_Click(object sender, EventArgs e)
        {
            await PerformMailAction(true, CommonOperations.MailActionType.ForwardWithCustomSetting);
        }

        private async void menuItem_Context_ForwardAsAttachment_Click(object sender, EventArgs e)
        {
            await PerformMailAction(true, CommonOperations.MailActionType.ForwardAsAttachment);
        }

        private async void menuItem_Context_ForwardAsOriginal_Click(object sender, EventArgs e)
        {
            await PerformMailAction(true, CommonOperations.MailActionType.ForwardAsOriginal);
        }

        private async void menuItem_Context_Resend_Click(object sender, EventArgs e)
        {
            await PerformMailAction(true, CommonOperations.MailActionType.Resend);
        }

        private void menuMarkAsRead_Click(object sender, EventArgs e)
        {
            MarkAsRead(true);
        }

        private void menuMarkAsUnread_Click(object sender, EventArgs e)
        {
            MarkAsUnread(true);
        }

        private void menuMove_Click(object sender, EventArgs e)
        {
            MoveToFolder(true);
        }

        private void menuCopy_Click(object sender, EventArgs e)
        {
            CopyToFolder(true);
        }

        private void menuDelete_Click(object sender, EventArgs e)
        {
            base.Delete(false, true, UIUtils.IsFusePressed);
        }

        private void menuItem_Context_SaveAs_Click(object sender, EventArgs e)
        {
            SaveAs(true);
        }

        private void menuFlag_Click(object sender, EventArgs e)
        {
            FollowUp(true);
        }

        #endregion
    }
}
