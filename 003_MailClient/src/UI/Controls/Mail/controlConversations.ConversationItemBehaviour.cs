/*
 * Handles how conversation rows in the mail grid react to swipes and how they expand into their
 * individual messages. A swipe first picks its action from the left or right swipe setting in
 * RowSwipeStart. RowSwipeActionPerformed then turns a group, a conversation or a single message
 * row into mail items and passes them to one shared dispatcher that runs the mail operation.
 * Expanded conversations get sub-row columns built by mapping each parent column by name. Their
 * rows come from a conversation-id query on the conversation's folder, which can be narrowed to
 * the current folder or category. Search terms are highlighted in the subject and people columns.
 */
using MailClient.Categories;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.QuickActions;
using MailClient.Settings;
using MailClient.Settings.Client;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.Utils;
using MailClient.UI.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Attachments;
using MailClient.Common.UI.Controls.ControlDataGrid.Providers;
using MailClient.Common.UI.Controls.ControlDataGrid.Events;
using MailClient.Resources;
using MailClient.Resources.UI;
using MailClient.UI.Mail;

using MailClient.Accounts;

using System.IO.Compression;
using MailClient.Widget;
using MailClient.Abstractions;
using MailClient.Protocols.ZaltaVex;

using MailClient.Storage.Mail.Query;
using MailClient.Storage.Query;

using MailClient.Storage.Application;
using Measure = MailClient.Common.UI.Controls.ControlDataGrid.Providers.MeasureUtils;

namespace MailClient.UI.Controls.Mail
{
    public partial class controlConversations
    {
        protected partial class ConversationItemBehaviour : MessageItemBehaviour<ConversationItem, MailItem>
        {
            /// <summary>
            /// Resolves the bound object in one of three ways. A group expands to all of its
            /// conversations, and a single conversation becomes a one-item list. A message sub-row
            /// is acted on at once, on that one message only. Nothing further happens when the
            /// action tag is not a RowSwipeAction or the bound object is none of these.
            /// </summary>
            public override void RowSwipeActionPerformed(object sender, DataGridRowSwipeActionEventArgs e)
            {
                // first call base implementation in order to directly process things that change look of grid
                base.RowSwipeActionPerformed(sender, e);

                // now perform action itself
                IEnumerable<ConversationItem> conversationItems = null;

                // Cast is lazy, so an element that is not a ConversationItem only throws once the
                // sequence is enumerated by the GroupBy below.
                if (e.BoundObject is DataGridGroup group)
                {
                    conversationItems = group.Cast<ConversationItem>();
                }
                else if (e.BoundObject is ConversationItem conversationItem)
                {
                    conversationItems = new List<ConversationItem>{conversationItem};
                }
                else if (e.BoundObject is MailItem mailItem && e.ActionTag is RowSwipeAction mailAction)
                {
                    // conversationItems stays null on this path, so the per-folder block below is
                    // skipped and the rest of the conversation is not touched.
                    performSwipeActionOnMails(Enumerable.Repeat(mailItem, 1), mailAction);
                }

                // For example, a swiped group holding two Inbox conversations and one Sent
                // conversation produces two folder groups. That means two filtered queries and two
                // dispatches.
                if (conversationItems != null && e.ActionTag is RowSwipeAction action)
                {
                    // We need to split the method by the folders of the individual items
                    // so we can use special filters over MailItemCollection 

                    var itemsPerFolder =
                        conversationItems.GroupBy(i => ((Item<ConversationItem, IConversationRepositoryItem>)i).Folder);

                    foreach (var folderItems in itemsPerFolder)
                    {
                        // All conversation ids of one folder go into a single ConversationIdQuery,
                        // so each folder is queried once rather than once per conversation. The
                        // messages are ordered by received date before the operation runs.
                        var mailItems = folderItems.Key.CreateFilteredFolder(new ConversationIdQuery(folderItems.Select(i => i.ConversationId).ToArray()))
                            .MailItems.OrderBy(new OrderModifier(ConversationSort.ReceivedDate));
                        
                        // Each folder group dispatches separately, so an operation like Delete is
                        // invoked once per folder, not once for the whole swipe.
                        performSwipeActionOnMails(mailItems, action);
                    }
                }
            }
            
            /// <summary>
            /// Maps a swipe action to one mail operation over the whole sequence. Values without a
            /// case do nothing.
            /// </summary>
            private void performSwipeActionOnMails(IEnumerable<MailItem> mailItems, RowSwipeAction action)
            {
                switch (action)
                {
                    case RowSwipeAction.Delete:
                        conversationsControl.Delete(mailItems);
                        break;
                    case RowSwipeAction.Flag:
                        conversationsControl.FollowUp(mailItems, Enumerable.Empty<MailItem>());
                        break;
                    case RowSwipeAction.Archive:
                        CommonOperations.MoveToArchive(mailItems);
                        break;
                    case RowSwipeAction.MoveToJunk:
                        // Only the junk move also needs the parent list alongside the messages.
                        CommonOperations.MoveMessagesToSpam(parentItemList, mailItems);
                        break;
                    case RowSwipeAction.MarkAsRead:
                        conversationsControl.MarkAsRead(mailItems);
                        break;
                    case RowSwipeAction.MarkAsUnread:
                        conversationsControl.MarkAsUnread(mailItems);
                        break;
                    case RowSwipeAction.Snooze:
                        // Snooze from a swipe always uses the Tomorrow option. No other snooze
                        // choice is offered on this path.
                        var snoozedUntil = MailClient.Reminders.Common.GetSnoozeTimeFromOption(MailClient.Reminders.Common.SnoozeOptions.Tomorrow);
                        conversationsControl.Snooze(mailItems, snoozedUntil);
                        break;
                    case RowSwipeAction.Forward:
                        break;
                }
            }
            
            
            /// <summary>
            /// The swipe direction picks the left or right setting. If that setting does not
            /// convert to a RowSwipeAction, SetSwipe is not called and no action is armed.
            /// </summary>
            public override void RowSwipeStart(object sender, DataGridRowSwipeEventArgs e)
            {
                if (RowSwipeActionConverter.TryGetRowSwipeAction(
                    e.SwipeDirection == ControlDataGrid.RowSwipeDirection.Left
                        ? Program.Settings.MailSwipeLeftActionOption
                        : Program.Settings.MailSwipeRightActionOption,
                    out var action))
                {
                    // Only Flag carries a tag, holding the current flagged state. It falls back to
                    // false when the row is not a ConversationItem, such as a group or a message
                    // sub-row.
                    object? actionTag = null;
                    if (action == RowSwipeAction.Flag)
                    {
                        actionTag = (e.BoundObject as ConversationItem)?.IsFlagged ?? false;
                    }
                
                    SetSwipe(sender, e, action, actionTag);
                }
            }
            
            /// <summary>
            /// Builds one sub-item column for each parent column, in the same order, so sub-row
            /// cells follow the parent layout. Every returned column is marked as a sub-item
            /// column, including the placeholders.
            /// </summary>
            public override IEnumerable<DataGridColumn> GetSubItemsColumns(List<DataGridColumn> columns)
            {
                var newColumns = new List<DataGridColumn>();
                foreach (var column in columns)
                {
                    DataGridColumn subItemColumn = MapColumnToSubItemColumn(column);
                    subItemColumn.IsSubItemColumn = true;
                    newColumns.Add(subItemColumn);
                }

                // In multi-line layout a folder column is appended at the end. This happens only
                // when no mapped column already carries the folder name, so the folder never
                // appears twice.
                if (parentItemList.DataGrid.MultiLine)
                {
                    // The mapped folder column keeps FolderColumnName, which is why this name test
                    // catches it.
                    if(newColumns.All(f => f.Name != FolderColumnName))
                    {
                        newColumns.Add(CreateSubItemFolderColumn());  
                    }
                }
                
                return newColumns;
            }

            /// <summary>
            /// Picks a sub-row definition by the parent column's name. Most columns keep the parent
            /// name with their own header, width and binding. Image columns also get their images
            /// set.
            /// </summary>
            private DataGridColumn MapColumnToSubItemColumn(DataGridColumn column)
            {
                switch (column.Name)
                {
                    case FolderColumnName:
                        return CreateSubItemFolderColumn();
                    case RsvpColumnName:
                        return new DataGridColumn(column.Name, Controls_base.rsvp, 24) { AllowSelection = false, UseCustomBinding = true };
                    case AvatarColumnName:
                        return new DataGridColumn(column.Name, UI_base.Avatar, 30) { DisplayMode = DataGridColumn.DisplayModeType.Image, HorizontalAlign = HorizontalAlignment.Center, ContentHorizontalAlign = HorizontalAlignment.Center, ContentVerticalAlign = VerticalAlignment.Center, UseFixedWidth = true, AllowSelection = false };
                    case AttachmentColumnName:
                        var attachmentColumn = new DataGridColumn(column.Name, UI_base.Attachment, 24) { DisplayMode = DataGridColumn.DisplayModeType.Image, HorizontalAlign = HorizontalAlignment.Center, ContentHorizontalAlign = HorizontalAlignment.Center, ContentVerticalAlign = VerticalAlignment.Center, AllowSelection = false, UseFixedWidth = true };
                        attachmentColumn.SetBindingImage(nameof(ConversationItem.HasAttachments));
                        SetColumnImages(attachmentColumn);
                        return attachmentColumn;
                    case PeopleColumnName:
                    // Senders and People share the same definition, with UseLetterLookup off.
                    case SendersColumnName:
                        // mimic behavior of flat view and show all senders for subitems, since group is also by senders
                        return new DataGridColumn(column.Name, UI_base.From, 150) { UseLetterLookup = false };
                    case RecipientsColumnName:
                    case PeopleOutgoingColumnName:
                        // mimic behavior of flat view and show all recipients for subitems, since group is also by recipients
                        return new DataGridColumn(column.Name, UI_base.From, 150) { UseLetterLookup = false };
                    case FlagColumnName:
                        var flagColumn = new DataGridColumn(column.Name, UI_base.Flag, 24) { DisplayMode = DataGridColumn.DisplayModeType.Image, HorizontalAlign = HorizontalAlignment.Center, ContentHorizontalAlign = HorizontalAlignment.Center, ContentVerticalAlign = VerticalAlignment.Center, AllowSelection = false, UseFixedWidth = true };
                        flagColumn.SetBindingImage(nameof(ConversationItem.Flagged));
                        SetColumnImages(flagColumn);
                        return flagColumn;
                    case SnoozedColumnName:
                        var snoozedColumn = new DataGridColumn(column.Name, UI_base.Snoozed, 24) { DisplayMode = DataGridColumn.DisplayModeType.Image, HorizontalAlign = HorizontalAlignment.Center, ContentHorizontalAlign = HorizontalAlignment.Center, ContentVerticalAlign = VerticalAlignment.Center, AllowSelection = false, UseFixedWidth = true, UseLetterLookup = false };
                        snoozedColumn.SetBindingImage(nameof(ConversationItem.EverSnoozed));
                        SetColumnImages(snoozedColumn);
                        return snoozedColumn;
                    case ReceivedColumnName:
                        // The sub-row Received column shows ShowAfterDate, not the received date.
                        // The format is the standard short date-time "g" when ShowCompleteDate is
                        // on, else the "[smart2]" format.
                        return new DataGridColumn(column.Name, UI_base.Received, 120) { Binding = nameof(ConversationItem.ShowAfterDate), UseLetterLookup = false, DateTimeFormat = Program.Settings.ShowCompleteDate ? "g" : "[smart2]", ContentHorizontalAlign = HorizontalAlignment.Right };
                    case IconColumnName:
                        var iconsColumn = new DataGridColumn(column.Name, Controls_base.ReadStatus, 24) { DisplayMode = DataGridColumn.DisplayModeType.Image, HorizontalAlign = HorizontalAlignment.Center, ContentHorizontalAlign = HorizontalAlignment.Center, ContentVerticalAlign = VerticalAlignment.Center, AllowSelection = false, UseFixedWidth = true, UseCustomBinding = true };
                        iconsColumn.SetBindingImage(nameof(ConversationItem.ActionFlags));
                        return iconsColumn;
                    case DeliveredColumnName:
                        // Delivered is the column bound to ReceivedDate and uses the same date
                        // format rule as Received.
                        return new DataGridColumn(column.Name, UI_base.Delivered, 120) { Binding = "ReceivedDate", UseLetterLookup = false, DateTimeFormat = Program.Settings.ShowCompleteDate ? "g" : "[smart2]" };
                    case SentColumnName:
                        return new DataGridColumn(column.Name, UI_base.Sent, 120) { DateTimeFormat = Program.Settings.ShowCompleteDate ? "g" : "[smart2]", UseLetterLookup = false };
                    case CATEGORY_COLUMN_NAME:
                        // Categories are edited in place through a popup with a custom edit
                        // control.
                        return new DataGridColumn(column.Name, UI_base.Tag, 60) { EditMode = EditModeType.CellImmediate, EditStyle = EditStyleType.Popup, Binding = nameof(ConversationItem.Categories), UseCustomEditControl = true, CellSpacing = new Padding(2, 1, 2, 1), UseLetterLookup = false };
                    case EncryptedColumnName:
                        var encryptedColumn = new DataGridColumn(column.Name, Controls_base.Encrypted2, 24) { DisplayMode = DataGridColumn.DisplayModeType.Image, HorizontalAlign = HorizontalAlignment.Center, ContentHorizontalAlign = HorizontalAlignment.Center, ContentVerticalAlign = VerticalAlignment.Center, AllowSelection = false, UseFixedWidth = true, IsSubItemColumn = true };
                        SetColumnImages(encryptedColumn);
                        return encryptedColumn;
                    case SignedColumnName:
                        var signedColumn = new DataGridColumn(column.Name, Controls_base.Signed, 24) { DisplayMode = DataGridColumn.DisplayModeType.Image, HorizontalAlign = HorizontalAlignment.Center, ContentHorizontalAlign = HorizontalAlignment.Center, ContentVerticalAlign = VerticalAlignment.Center, AllowSelection = false, UseFixedWidth = true, IsSubItemColumn = true };
                        SetColumnImages(signedColumn);
                        return signedColumn;
                    case PreviewColumnName:
                        // The preview column groups by date intervals and may contain emoji,
                        // unlike the plain text columns above.
                        return new DataGridColumn(column.Name, UI_base.Preview, 150) { UseLetterLookup = true, Binding = PreviewColumnName, GroupIntervalsGenerator = DateTimeGroupUtils.GetGroupIntervalsForUniversalDate, GroupTextType = DataGridGroupTextType.Custom, MayContainEmoji = true };
                    case TrackingPixelColumnName:
                        var trackingPixelColumn = new DataGridColumn(column.Name, Controls_base.TrackingPixel, 24) { DisplayMode = DataGridColumn.DisplayModeType.Image, HorizontalAlign = HorizontalAlignment.Center, ContentHorizontalAlign = HorizontalAlignment.Center, ContentVerticalAlign = VerticalAlignment.Center, AllowSelection = false, UseFixedWidth = true, IsSubItemColumn = true };
                        SetColumnImages(trackingPixelColumn);
                        return trackingPixelColumn;
                    case SubjectColumnName:
                        // The subject is read through the nested Envelope.Subject path of the mail
                        // item.
                        return new DataGridColumn(column.Name, UI_base.Subject, 260) { Binding = "Envelope.Subject", UseLetterLookup = true };
                    case NoteColumnName:
                        var noteColumn = new DataGridColumn(column.Name, Resources.UI.Forms.Notes, 24) { DisplayMode = DataGridColumn.DisplayModeType.Image, HorizontalAlign = HorizontalAlignment.Center, ContentHorizontalAlign = HorizontalAlignment.Center, ContentVerticalAlign = VerticalAlignment.Center, AllowSelection = false, UseFixedWidth = true };
                        SetColumnImages(noteColumn);
                        return noteColumn;
                    case ClassificationColumnName:
                        return new DataGridColumn(column.Name, UI_base.Classification, 60) { Binding = ClassificationColumnName, UseLetterLookup = false, UseCustomBinding = true };
                    case SyncStateColumnName:
                        var syncStateColumn = new DataGridColumn(column.Name, Resources.UI.Mail.SyncState_Column, 24) { DisplayMode = DataGridColumn.DisplayModeType.Image, HorizontalAlign = HorizontalAlignment.Center, ContentHorizontalAlign = HorizontalAlignment.Center, ContentVerticalAlign = VerticalAlignment.Center, AllowSelection = false, UseFixedWidth = true };
                        SetColumnImages(syncStateColumn);
                        return syncStateColumn;
                    // Unknown parent columns still get a slot so the positions stay aligned. For
                    // example, a parent column "Size" with text "Size" becomes "subitemDummy_Size"
                    // with header "dummy_Size" and width -1.
                    default:
                        return new DataGridColumn("subitemDummy_" + column.Name, "dummy_" + column.Text, -1);
                }
            }

            /// <summary>
            /// Shared by the name mapping and the multi-line append, so both paths yield the same
            /// folder column.
            /// </summary>
            private DataGridColumn CreateSubItemFolderColumn()
            {
                return new DataGridColumn(FolderColumnName, UI_base.Folder, 150) { UseCustomBinding = true, GroupTextType = DataGridGroupTextType.Name, IsSubItemColumn = true };
            }

            /// <summary>
            /// Sub-row font selection follows IsUnread, so unread messages inside a conversation
            /// are styled apart from read ones.
            /// </summary>
            public override string GetSubItemFontSelectionBindingProperty()
            {
                return nameof(ConversationItem.IsUnread);
            }

            /// <summary>
            /// Returns an empty list for conversations that cannot expand, so the grid gets no
            /// sub-rows rather than a null.
            /// </summary>
            public override IList<MailItem> NeedSubItemsDataSource(ConversationItem boundObject)
            {
                if (!CanExpandSubItems(boundObject))
                {
                    return new List<MailItem>();
                }
                
                // The current sort is kept only when its first field is one of the four listed.
                // Otherwise the rows fall back to ShowAfterDate. For example, a list sorted by
                // "size", or a sort with null Fields, gives sub-rows sorted by ShowAfterDate.
                var sortField = conversationsControl.CurrentSortField;
                string[] supportedSortFields = { "subject", "showAfterDate", "receivedDate", "date" };

                var query = supportedSortFields.Contains(sortField.Fields?.FirstOrDefault() ?? string.Empty)
                    ? new OrderModifier(sortField)
                    : new OrderModifier(ConversationSort.ShowAfterDate);

                // Starts from the conversation id alone. It is narrowed below only when messages
                // from other folders are hidden.
                QueryCondition cond = new ConversationIdQuery(boundObject.ConversationId);

                // Narrowing happens only when the setting hides other folders, the list's folder
                // is a Folder and that folder has no QueryTextAndFolders. In every other case the
                // condition stays the plain conversation id.
                if (!Program.Settings.ConversationsShowMessagesFromOtherFolders && parentItemList.Folder is Folder currentFolder)
                {
                    // filter only this folder (or relevant category within folder)
                    if (currentFolder.QueryTextAndFolders is null)
                    {
                        // We give priority to filtering by category name, because it is more specific
                        QueryCondition filter = currentFolder.AssociatedCategoryName is null ? new FolderIdQuery(currentFolder.Oid) : new CategoryNameQuery(currentFolder.AssociatedCategoryName);
                        // Both the conversation id and the folder or category filter must match.
                        cond = BooleanQuery.MatchAll(cond, filter);
                    }
                }

                // The query runs on the conversation's own folder and is turned into a list, so
                // the grid gets a fixed snapshot of the messages.
                return ((Item<ConversationItem, IConversationRepositoryItem>)boundObject).Folder.CreateFilteredFolder(cond)
                    .MailItems.OrderBy(query)
                    .ToList();
            }

            /// <summary>
            /// A conversation with a single message has nothing to expand, so expansion needs more
            /// than one.
            /// </summary>
            public override bool CanExpandSubItems(ConversationItem boundObject)
            {
               return  boundObject.MessageCount > 1;
            }
            
            /// <summary>
            /// Does nothing without a highlight query. Subject words come from SubjectQuery values.
            /// Columns other than subject and the four people columns defer to the base class.
            /// </summary>
            protected override void DataGrid_ColumnNeedHighlightWord(object sender, DataGridColumnNeedHighlightWordEventArgs e)
            {
                if (parentItemList.HighlightQuery is not { } highlightQuery)
                    return;
                
                if (e.Column.Name == SubjectColumnName)
                {
                    e.HighlightWords = GetValueFromSearchQuery<SubjectQuery>();
                }
                else if(e.Column.Name == PeopleColumnName || e.Column.Name == PeopleOutgoingColumnName
                            || e.Column.Name == SendersColumnName || e.Column.Name == RecipientsColumnName)
                {
                    // A people column uses either a top-level fuzzy address query or the fuzzy
                    // address predicates found inside a boolean query. Any other query shape
                    // leaves HighlightWords unchanged.
                    if (highlightQuery is FuzzyMailAddressQuery fromQuery)
                    {
                        e.HighlightWords = Enumerable.Repeat(fromQuery.DisplayNameOrAddress, 1);
                    }
                    else if(highlightQuery is BooleanQuery booleanQuery)
                    {
                        var predicates = booleanQuery.GetValueFromSearchConditionQuery<FuzzyMailAddressQuery>();
                        // When no predicates are found, HighlightWords is set to null through the
                        // null-conditional.
                        e.HighlightWords = predicates?.Select(p => p.DisplayNameOrAddress);
                    }
                }
                else
                {
                    base.DataGrid_ColumnNeedHighlightWord(sender, e);
                }
            }
            
            /// <summary>
            /// Reapplies the column images after a theme change, but only for the columns in the
            /// grid's Columns collection.
            /// </summary>
            public override void OnThemeChanged()
            {
                foreach (var column in parentItemList.DataGrid.Columns)
                {
                    SetColumnImages(column);
                }
            }
        }
    }
}
