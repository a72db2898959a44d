/*
 * Works out which mail items an action should apply to, based on the current list control, its
 * column layout and the caller's flags. GetItemsForSelection first finds the conversation list,
 * either the main window's current control or the list inside a search result. It then takes one
 * of three paths: expand the selected conversations into their displayed sub-items, read the
 * right-hand item list or query storage, or gather conversations by category and filter. Every
 * path streams results with yield return, so no work happens until the caller enumerates, and it
 * is repeated on each enumeration.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MailClient.Abstractions;
using MailClient.Accounts;
using MailClient.Common;
using MailClient.Interop;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Query;
using MailClient.UI.Categories;
using MailClient.UI.Forms;
using MailClient.Protocols.OnlineMeeting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WinApi.Shlwapi;
using MailItem = MailClient.Storage.Application.Mail.MailItem;

namespace MailClient.UI.Controls.Mail
{
    /// <summary>
    /// Gives the generic categorizable list base a non-generic name, with ConversationItem as the
    /// item and MailItem as the sub-item. GetItemsForSelection holds either this control or a
    /// search result's inner list in a variable of this type.
    /// </summary>
    public class controlConversationsNonGenericParent : controlCategorizableItemListWithSubItem<ConversationItem, MailItem>
    {
        public controlConversationsNonGenericParent()
        {
        }
    }
    public partial class controlConversations : controlConversationsNonGenericParent, ICategoryGroupEditable, IControlWithPopup
    {
        /// <summary>
        /// Lazily yields the mail items for the current selection. limit is used only by the
        /// storage queries. mainItemsOnly and additionalCondition are passed through to each
        /// sub-item expansion. filterToThisFolder picks between the column-based selection path and
        /// the category-wide path.
        /// </summary>
        public IEnumerable<MailItem> GetItemsForSelection(QueryCondition additionalCondition, bool useConversationsDetailOrder, bool fromContextMenu, bool groupSelect, int limit, bool mainItemsOnly, bool filterToThisFolder)
        {
            controlConversationsNonGenericParent controlConversations = null;
            // Only a conversation control or a search result supplies a list. Any other current
            // control leaves the variable null, and the sequence ends empty.
            switch (mailBase.CurrentControlMailItem)
            {
                case controlConversations _:
                    controlConversations = (controlConversations)mailBase.CurrentControlMailItem;
                    break;
                case controlSearchResult _:
                    controlConversations = ((controlSearchResult)mailBase.CurrentControlMailItem).controlCategorizableItemWithSubItemListSearch;
                    break;
            }

            if (controlConversations == null)
            {
                yield break;
            }

            List<MailItem> listMailItems;
            IEnumerable<MailItem> temp;
            CategorizableItemListViewInfo<ConversationItem, MailItem, IControlWithSubItemView> conversationsViewInfo;
            MailItem selectedSubItem;
            System.Collections.Generic.IReadOnlyList<ConversationItem> itemsInVisibilityOrder;
            List<ConversationItem> conversations;
            Predicate<object> matches;
            // The column path reads this control's displayed view info, but it switches on the
            // column position of the list resolved above.
            if (filterToThisFolder)
            {
                CategorizableItemListViewInfo<ConversationItem, MailItem, IControlWithSubItemView> categorizableItemListViewInfo = CurrentDisplayedViewInfo;
                switch (controlConversations.CurrentColumnPosition)
                {
                    case ColumnPosition.Left:
                    case ColumnPosition.Center:
                        listMailItems = new List<MailItem>();

                        // Get main item
                        var mainViewInfo = categorizableItemListViewInfo;
                        // GetSelectedItems also returns, through its out parameter, the item
                        // chosen for a context menu. When exactly one conversation is selected and
                        // that collection is not null, the collection replaces the selection.
                        conversations = mainViewInfo.GetSelectedItems(
                            out System.Collections.Generic.ICollection<ConversationItem> singleSelectedItemForContextMenu);

                        // temp for context menu
                        conversations = conversations.Count == 1 && singleSelectedItemForContextMenu != null
                                            ? singleSelectedItemForContextMenu.ToList()
                                            : conversations;
                        // A context menu walks the list from the top and other callers walk from
                        // the bottom. This decides the order that the multi-selection branch
                        // rebuilds below.
                        itemsInVisibilityOrder = mainViewInfo.GetItemsInVisibilityOrder(fromContextMenu ? TraversalType.Top : TraversalType.Bottom);

                        // Keeps only the selected conversations, in on-screen order. For example,
                        // with A, B, C visible and A and C selected, a context menu gets A then C,
                        // and other callers get C then A after the reverse.
                        if (conversations.Count > 1)
                        {
                            // Filter based on conversations
                            var filteredConversations = itemsInVisibilityOrder
                                .Where(conversation => conversations.Contains(conversation)).ToList();
                            if (!fromContextMenu)
                            {
                                filteredConversations.Reverse();
                            }

                            // Expands each conversation into its displayed sub-items, each
                            // conversation's mails sorted newest first by DateSent. The overall
                            // order is therefore conversation order, then date within each
                            // conversation. Each call also writes the conversation's ViewInfo
                            // through its out parameter.
                            temp = filteredConversations.SelectMany(
                                conversation => controlConversations.GetDisplayedSubItemViewInfo(
                                    conversation,
                                    false,
                                    out selectedSubItem,
                                    out System.Collections.Generic.ICollection<MailItem> subItemsForContextMenu,
                                    out conversation.ViewInfo,
                                    SnapToViewInfoBasedOnDesiredSelectedSubItem.DoNotUse,
                                    null,
                                    useConversationsDetailOrder ? SortOrder.Descending : SortOrder.Ascending,
                                    null,
                                    false,
                                    fromContextMenu,
                                    controlConversationsNonGenericParent.ItemSelectionStrategy.OnlyUseSubItemsForContextMenu,
                                    mainItemsOnly,
                                    additionalCondition).OrderByDescending(item => item.DateSent));
                            // Copying into the list runs the deferred SelectMany here, so every
                            // expansion and its out writes happen before any item is yielded.
                            foreach (MailItem item in temp)
                            {
                                listMailItems.Add(item);
                            }

                            // Check if we are filtering to this folder
                            // Filter only folder which the user right clicked at (only applies if the selected conversation consists of one or more folders)
                            if ((CurrentViewMode == controlConversationsNonGenericParent.cviewMode.vmGrid) &&
                                fromContextMenu && conversations.Count == 1 && conversations[0] != null &&
                                controlConversations.CurrentCategory is Folder
                                    folderCurrentCategory)
                            {
                                // Keeps mails that sit directly in the current folder or whose
                                // cached containing folder has the same id.
                                listMailItems = listMailItems.Where(item =>
                                        item.FolderId == folderCurrentCategory.Id ||
                                        item.CachedFolderByContainFolderId != null &&
                                        item.CachedFolderByContainFolderId.Id == folderCurrentCategory.Id)
                                    .ToList();
                            }

                            foreach (MailItem? mailItem in listMailItems)
                            {
                                yield return mailItem;
                            }
                        }
                        else
                        {
                            // The single-conversation branch reads conversations[0], so it needs
                            // at least one element. It also overwrites that conversation's
                            // ViewInfo through the out parameter.
                            temp = controlConversations.GetDisplayedSubItemViewInfo(
                                    conversations[0],
                                    false,
                                    out selectedSubItem,
                                    out System.Collections.Generic.ICollection<MailItem> subItemsForContextMenu,
                                    out conversations[0].ViewInfo,
                                    SnapToViewInfoBasedOnDesiredSelectedSubItem.DoNotUse,
                                    null,
                                    useConversationsDetailOrder ? SortOrder.Descending : SortOrder.Ascending,
                                    null,
                                    false,
                                    fromContextMenu,
                                    controlConversationsNonGenericParent.ItemSelectionStrategy.OnlyUseSubItemsForContextMenu,
                                    mainItemsOnly,
                                    additionalCondition)
                                .OrderByDescending(item => item.DateSent);

                            foreach (MailItem item in temp)
                            {
                                listMailItems.Add(item);
                            }

                            // Filter folders
                            if (CurrentViewMode == controlConversationsNonGenericParent.cviewMode.vmGrid && fromContextMenu &&
                                controlConversations.CurrentCategory is Folder if2)
                            {
                                // In grid view from a context menu inside a Folder category, a
                                // mail is kept when its FolderId matches the folder or its cached
                                // containing folder does. For example, with folder id 7, a mail
                                // with FolderId 3 whose cached folder is 7 stays.
                                listMailItems = listMailItems.Where(item =>
                                        item.FolderId == if2.Id ||
                                        item.CachedFolderByContainFolderId != null &&
                                        item.CachedFolderByContainFolderId.Id == if2.Id)
                                    .ToList();
                            }

                            foreach (MailItem mailItem in listMailItems)
                            {
                                yield return mailItem;
                            }
                        }

                        break;
                    // The right column reads the third item list control, its current parent and
                    // its displayed view info instead of the conversation selection.
                    case ColumnPosition.Right:
                        // Grab all items
                        controlCategorizableItemWithSubItemListParent rightCategorizableItemWithSubItemListParent =
                            mailBase.controlCategorizableItemWithSubItemList3;
                        CategorizableItemWithSubItemListParent categorizableItemWithSubItemListParent =
                            rightCategorizableItemWithSubItemListParent.CurrentParent;
                        CategorizableItemWithSubItemListViewInfo categorizableItemWithSubItemListViewInfo =
                            rightCategorizableItemWithSubItemListParent.CurrentDisplayedViewInfo;
                        MailItem mailItem3;

                        // A group selection returns every visible item, reversed unless it came
                        // from a context menu. The break after the loop stops the single-item
                        // logic below from running.
                        if (groupSelect)
                        {
                            listMailItems = categorizableItemWithSubItemListViewInfo.GetItemsInVisibilityOrder()
                                .ToList();
                            if (!fromContextMenu)
                            {
                                listMailItems.Reverse();
                            }

                            foreach (MailItem item in listMailItems)
                            {
                                yield return item;
                            }

                            break;
                        }

                        // A filtered list whose parent is a search result supplies its own
                        // selected sub-item directly.
                        if (rightCategorizableItemWithSubItemListParent.IsFiltered &&
                            categorizableItemWithSubItemListParent is CategorizableItemWithSubItemListViewInfoSearchResult
                                categorizableItemWithSubItemListViewInfoSearchResult)
                        {
                            mailItem3 = categorizableItemWithSubItemListViewInfoSearchResult
                                .GetSelectedSubItem(false);
                        }
                        else
                        {
                            // Otherwise storage is queried for mails in the selected folder that
                            // match additionalCondition and a peek state equal to the inverse of
                            // useConversationsDetailOrder. Results are sorted by DateSent
                            // ascending and capped at limit. Single() requires exactly one handled
                            // result. Only its first mail, the oldest match, is used.
                            IQueryHandlerWrapper<GetMailsQuery.Result> retval = Custodian.AskForRetain(new GetMailsQuery
                            {
                                ExtraConditions = [
                                    new FolderQueryCondition { Value = mailBase.SelectedFolder },
                                    additionalCondition,
                                    new MailPeekBodyEmptyCondition
                                    {
                                        Peeked = !useConversationsDetailOrder
                                    }
                                ],
                                SortProperty = "DateSent",
                                SortOrder = SortOrder.Ascending,
                                Limit = limit
                            });
                            mailItem3 = retval.Handled.Single().MailItems.FirstOrDefault();
                        }

                        // This branch yields at most one item, and nothing when the lookup found
                        // none.
                        if (mailItem3 != null)
                        {
                            yield return mailItem3;
                        }

                        break;
                    default:
                        // Any column position other than Left, Center or Right throws.
                        throw new ArgumentOutOfRangeException();
                }
            }
            else if (controlConversations.CurrentCategory is Folder currentCategory &&
                     currentCategory.Type == Folder.EFolderType.FS_ARCHIVE)
            {
                // When the current category is an archive folder, the sequence holds exactly one
                // null element, not an empty sequence.
                yield return null;
            }
            else
            {
                // Get and filter items globally by the desired item stack
                List<ConversationItem> inboxConversations =
                    controlConversations.CategorizableItemWithSubItemListViewInfo.GetItemsByCategory(null);
                // Starts from every conversation with no category restriction, then narrows the
                // list with the control's current filter.
                inboxConversations = controlConversations
                    .FilterCategorizableItems(inboxConversations, controlConversations.CurrentFilter).ToList();
                // With an extra condition and at least one conversation, a single query over all
                // the conversation ids replaces the per-conversation expansion used in the else
                // branch.
                if (additionalCondition != null && inboxConversations.Count > 0)
                {
                    // Sorts by DateSent in the order set by useConversationsDetailOrder, capped at
                    // limit. The handled results are copied into a list before use.
                    List<MailItem> mailItems = Custodian.Ask(new GetMailsQuery
                    {
                        ExtraConditions = new List<QueryCondition?>
                        {
                            new ConversationContainsItemsCondition
                            {
                                Value = inboxConversations.Select(conversation => conversation.Id).ToList()
                            },
                            additionalCondition
                        },
                        SortProperty = "DateSent",
                        SortOrder = useConversationsDetailOrder ? SortOrder.Descending : SortOrder.Ascending,
                        Limit = limit
                    }, retainUi: false).Handled.ToList();

                    MailItem? selectedSubMailItem;

                    // A group selection yields every non-null mail from the query, in query order.
                    if (groupSelect)
                    {
                        foreach (MailItem mailItem in mailItems)
                        {
                            selectedSubMailItem = mailItem;
                            if (selectedSubMailItem != null)
                            {
                                yield return selectedSubMailItem;
                            }
                        }
                    }
                    else
                    {
                        // In lite mode the first query result is the only item returned.
                        if (CurrentProductLiteMode && mailItems.Count > 0)
                        {
                            yield return mailItems[0];
                        }
                        else
                        {
                            // Outside lite mode the item comes from the indexer with the current
                            // child view info, not from the query results. The sequence holds that
                            // one item, or nothing when it is null.
                            selectedSubMailItem = controlConversations[
                                controlConversations.CurrentSelectedItemChildViewInfo];
                            if (controlConversations.currentConversationSelectionStrategy ==
                                controlConversationsNonGenericParent.ItemSelectionStrategy.OnlyUseSubItemsForContextMenu)
                            {
                                mailItems.Reverse();
                            }

                            if (selectedSubMailItem != null)
                            {
                                yield return selectedSubMailItem;
                            }
                        }
                    }
                }
                else
                {
                    // A list holding only a null entry is replaced by the currently selected
                    // conversation. YieldNotNull leaves the list empty when nothing is selected.
                    if (inboxConversations.Count == 1 && inboxConversations[0] == null)
                    {
                        inboxConversations = controlConversationBaseParent.GetSelectedConversation().YieldNotNull()
                            .ToList();
                    }

                    foreach (ConversationItem item in inboxConversations)
                    {
                        // Uses this control's displayed view info. When that is null, a view info
                        // is built for the conversation and stored on it before expansion. The out
                        // argument then overwrites the local.
                        conversationsViewInfo = CurrentDisplayedViewInfo;
                        if (conversationsViewInfo == null)
                        {
                            conversationsViewInfo = GetCategorizableItmeWithSubItemViewInfo(item);
                            item.ViewInfo = conversationsViewInfo;
                        }

                        // Expands each conversation in turn, newest mail first. Because this is
                        // lazy, the next conversation is expanded only after the caller has
                        // consumed the current one's items.
                        temp = GetDisplayedSubItemViewInfo(
                                item,
                                false,
                                out selectedSubItem,
                                out System.Collections.Generic.ICollection<MailItem> subItemsForContextMenu,
                                out conversationsViewInfo,
                                SnapToViewInfoBasedOnDesiredSelectedSubItem.DoNotUse,
                                null,
                                useConversationsDetailOrder ? SortOrder.Descending : SortOrder.Ascending,
                                null,
                                false,
                                fromContextMenu,
                                controlConversationsNonGenericParent.ItemSelectionStrategy.OnlyUseSubItemsForContextMenu,
                                mainItemsOnly,
                                additionalCondition)
                            .OrderByDescending(mailItem => mailItem.DateSent);

                        foreach (MailItem mailItem in temp)
                        {
                            // Null sub-items are skipped, so callers on this path receive only
                            // non-null mails.
                            if (mailItem != null)
                            {
                                yield return mailItem;
                            }
                        }
                    }
                }
            }
        }
        }
}
