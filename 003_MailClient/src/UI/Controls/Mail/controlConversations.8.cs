using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using MailClient.Mail;
using MailClient.Mail.Classification;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail.Query;
using MailClient.Storage.Query;
using MailClient.UI.Categories;
using MailClient.UI.Mail;
using MailClient.ErrorReporter;
using MailClient.QuickActions;
using MailClient.UI.Mail.Classification;
using MailClient.Widget;
using MailClient.Storage.Mail.Data;

namespace MailClient.UI.Controls.Mail;

public partial class controlConversations : controlConversationsNonGenericParent, ICategoryGroupEditable, IControlWithPopup
{
    #region Public Methods

    /// <summary>
    ///     Returns enumeration of all mail items that are affected by the current selection.
    /// </summary>
    /// <param name="groupSelect">Indicates whether to handle currently selected group headers.</param>
    /// <param name="mainItemsOnly">
    ///     True to only get main mails contained in conversations.
    /// </param>
    /// <param name="filterToThisFolder">
    ///     Indicates whether to take into account only mails that are directly in the viewed location
    ///     (<i>filter to this folder</i> option). True by default.
    /// </param>
    /// <param name="limit">
    ///     Limit the total amount of items retrieved.
    /// </param>
    /// <param name="additionalCondition">
    ///     Optional query to be appended to conversation search queries in case the action being done
    ///     requires a condition limiting the conversations evaluated (e.g. <see cref="CleanUpAction" />.
    /// </param>
    /// <param name="fromContextMenu">
    ///     Specifies whether this method was called from a context menu, which usually means that it should ignore the
    ///     selection and rely on the <see cref="Item.IsFocused">focused item</see>.
    /// </param>
    /// <param name="useConversationsDetailOrder">
    ///     Specifies whether we should use the order defined by user in the UI. This only affects ordering within a single
    ///     conversation.
    /// </param>
    /// <returns>Collection of mail items.</returns>
    public IEnumerable<MailItem> GetItems(
        bool groupSelect = false,
        bool mainItemsOnly = false,
        bool filterToThisFolder = true,
        int limit = -1,
        QueryCondition? additionalCondition = null,
        bool fromContextMenu = false,
        bool useConversationsDetailOrder = false)
    {
        QueryCondition Filter(QueryCondition baseQuery)
        {
            if (additionalCondition is null)
            {
                return baseQuery;
            }

            return BooleanQuery.MatchAll(baseQuery, additionalCondition);
        }

        // The first sort field is kept only when its leading field is subject, showAfterDate,
        // receivedDate or date; any other sort, or one with no fields, falls back to
        // ShowAfterDate.
        var order = new OrderModifier(this.GetCurrentSortFields()[0] switch
        {
            var sortField when new[] { "subject", "showAfterDate", "receivedDate", "date" }.Contains(sortField.Fields?.FirstOrDefault() ?? string.Empty) => sortField,
            _ => ConversationSort.ShowAfterDate
        });

        IEnumerable<MailItem> GetFolderItems(Folder folder, QueryCondition query)
        {
            var mailItems = folder.CreateFilteredFolder(Filter(query), false).MailItems;

            IEnumerable<MailItem> sort;
            // Detail order sorts by received date only, newest first when the setting asks for
            // latest on top; otherwise the list's own sort order applies.
            if (useConversationsDetailOrder)
            {
                sort = Program.Settings.ConversationsOrderLatestOnTop
                    ? mailItems.OrderByDescending(m => m.ReceivedDate)
                    : mailItems.OrderBy(m => m.ReceivedDate);
            }
            else
            {
                sort = mailItems.OrderBy(order);
            }

            foreach (var mailItem in sort)
            {
                yield return mailItem;
            }
        }

        // From a context menu on an unselected row, the row under the menu replaces the selection,
        // and limit and groupSelect are not used.
        if (!IsFocusedItemSelected && fromContextMenu)
        {
            if (!mainItemsOnly && CurrentItem.Item2 != null)
            {
                yield return CurrentItem.Item2;
                yield break;
            }

            // A single mail under the menu yields nothing when only main items are wanted, because
            // it has no conversation of its own to expand.
            if (CurrentItem.Item2 is not null || CurrentItem.Item1 is null)
            {
                yield break;
            }

            // The viewed folder is used only when it is physical or a category; otherwise the
            // conversation's own folder is searched.
            var targetFolder = filterToThisFolder && Folder is Folder { IsPhysicalOrCategory: true } toFilter
                ? toFilter
                : CurrentItem.Item1.Folder;

            if (targetFolder is null)
            {
                yield break;
            }

            var mailQuery = new ConversationIdQuery(CurrentItem.Item1.ConversationId);
            foreach (var mailItem in GetFolderItems(targetFolder, Filter(mailQuery)))
            {
                yield return mailItem;
            }

            yield break;
        }

        // Selecting the rows of a group header that the form does not allow to change the
        // selection gives no items at all.
        if (groupSelect && DataGrid.SelectRowsOfSelectedGroupHeaders() && !UIUtils.AllowSelectionChangesBySelectedGroupHeaders(ParentForm))
        {
            yield break;
        }

        // A negative limit means no limit. The limit counts selected rows, not mails, so two
        // selected conversations can still yield dozens of mails.
        var selectedItems = limit >= 0
            ? SelectedItems.Take(limit)
            : SelectedItems;

        // A mail selected on its own and also inside a selected conversation is returned only
        // once. Except also drops repeats within the folder results.
        var seen = new HashSet<MailItem>();

        // If we want items of single conversation only, we only need to select these mails themselves
        if (!mainItemsOnly)
        {
            // Rows with an Item2 are single mails picked inside a conversation; they come first,
            // in selection order.
            foreach (var mailItem in selectedItems.Where(i => i.Item2 != null).Select(i => i.Item2).Cast<MailItem>())
            {
                seen.Add(mailItem);
                yield return mailItem;
            }
        }

        // Handle filtering of items to the current folder
        if (filterToThisFolder && Folder is Folder { IsPhysicalOrCategory: true } folder)
        {
            var conversationIdQuery = new ConversationIdQuery(selectedItems.Where(i => i.Item2 == null).Select(i => i.Item1.ConversationId).ToArray());

            foreach (var mailItem in GetFolderItems(folder, Filter(conversationIdQuery)).Except(seen))
            {
                yield return mailItem;
            }
        }
        else
        {
            // If the conversation is only opened, we dont need to ungroup it for filtering by folders.
            // This just gets all mails in the given folder.
            var itemsByFolder = selectedItems.Where(i => i.Item2 == null)
                .Select(i => i.Item1)
                .GroupBy(i => i.Folder);

            // Each group gets one query for all its conversation ids, run against that group's
            // folder.
            foreach (var folderItems in itemsByFolder)
            {
                var folderQuery = new ConversationIdQuery(folderItems.Select(i => i.ConversationId).ToArray());

                // get the mails in the conversations by their ids
                foreach (var mailItem in GetFolderItems(folderItems.Key, Filter(folderQuery)).Except(seen))
                {
                    yield return mailItem;
                }
            }
        }
    }
    #endregion
}
