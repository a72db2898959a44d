/*
 * Handles mouse clicks on conversation rows and their expanded message sub-rows, and supplies the
 * column layout, cell text, cell images, sort fields and group titles for the conversation list.
 * DataGrid_CellClicked first passes mail sub-rows to DataGrid_CellClicked_MailItem. It then works
 * only on left clicks on a ConversationItem, testing in order for a trash hit, an expand toggle,
 * and flag or read-state hit areas. All handlers act through the shared parentItemList.DataGrid
 * and conversationsControl, and their behaviour depends on the grid's MultiLine mode and on
 * Program.Settings. Participant names pass through PersonToShortString, which may drop the user's
 * own address, so callers filter out null results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Contact;
using MailClient.Mail;
using MailClient.Mail.Classification;
using MailClient.Resources;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Mail.Query;
using MailClient.Storage.Query;
using MailClient.UI.Categories;

namespace MailClient.UI.Controls.Mail
{
    public partial class controlConversations : controlConversationsNonGenericParent, ICategoryGroupEditable, IControlWithPopup
    {
        protected partial class
            ConversationItemBehaviour : MessageItemBehaviour<ConversationItem, MailItem>, IDisposable
        {
            void DataGrid_CellClicked(object sender, DataGridCellClickedEventArgs e)
            {
                // Mail sub-rows get their own handler first; execution then reaches the
                // conversation check below, which returns unless the bound object is a
                // ConversationItem clicked with the left button.
                if (e.BoundObject is MailItem)
                {
                    DataGrid_CellClicked_MailItem(sender, e);
                }
                
                if (!(e.BoundObject is ConversationItem conversation) || e.MouseButtons != MouseButtons.Left)
                    return;

                // Flagging a conversation flags only its newest message by ReceivedDate, and does
                // nothing if the conversation has no messages. Unflagging clears the flag on every
                // message in the conversation.
                void flag(ConversationItem conversation)
                {
                    var expectedValue = !conversation.IsFlagged;
                    // The conversation's messages are collected by filtering its folder with a
                    // ConversationIdQuery on the conversation id.
                    var mf = conversation.Folder.CreateFilteredFolder(new ConversationIdQuery(conversation.ConversationId), false).MailItems;
                    var message = mf.OrderByDescending(m => m.ReceivedDate).FirstOrDefault();
                    if (expectedValue)
                    {
                        if (message != null)
                        {
                            message.Flagged = true;
                        }
                    }
                    else
                    {
                        // Messages are grouped by folder so that each folder's MailItems.UnFlag
                        // receives only the messages it holds.
                        mf.GroupBy(m => m.Folder).ToList().ForEach(p => p.Key.MailItems.UnFlag(p));
                    }
                }

                // The read state is toggled for every message of the conversation at once, based
                // on the conversation-level IsUnread value.
                void markUnread(ConversationItem conversation)
                {
                    var mf = conversation.Folder.CreateFilteredFolder(new ConversationIdQuery(conversation.ConversationId), false).MailItems;
                    // Automatic mark-as-read in the bound message detail is switched off first, so
                    // that automatic behaviour does not override the state set by hand here.
                    if (conversationsControl.BoundMessageDetail != null)
                    {
                        conversationsControl.BoundMessageDetail.AllowAutoMarkAsRead = false;
                    }
                    if (conversation.IsUnread)
                    {
                        conversationsControl.MarkAsRead(mf);
                    }
                    else
                    {
                        conversationsControl.MarkAsUnread(mf);
                    }
                }

                // Because && binds tighter than ||, this reads as: a click in the trash column in
                // single-line mode, or, in multiline mode, a current mouse position inside the
                // row's computed trash bounds. The multiline case uses the live cursor position
                // converted to grid client coordinates, not e.Location.
                if (e.Column != null && !parentItemList.DataGrid.MultiLine && e.Column.Name == TrashColumnName ||
                    parentItemList.DataGrid.MultiLine && GetTrashBoundsForRow(e.RowIndex).Contains(parentItemList.DataGrid.PointToClient(MousePosition)))
                {
                    conversationsControl.Delete(Enumerable.Repeat(conversation, 1), false, false);
                    return;
                }

                // This gives the click point in grid coordinates, the cell origin plus the offset
                // inside the cell. For example, bounds at (200,40) and location (15,5) give
                // (215,45).
                var cellPoint = e.Bounds.Location.Add(e.Location);
                bool expandedSubItemsGroupChanged = false;

                // The sub-items expand toggle fires on a click in the message count column, or on
                // a click in the subject column whose X lies within messageCountRect. Only the
                // horizontal position is tested.
                if (e.Column != null && e.Column.Name == MessageCountColumnName && CanExpandSubItems(conversation) ||
                    CanExpandSubItems(conversation) && e.Column != null && e.Column.Name == SubjectColumnName && cellPoint.X >= messageCountRect.Left && cellPoint.X <= messageCountRect.Right)
                {
                    expandedSubItemsGroupChanged = true;
                    // Clicking the row that is already expanded collapses it. Otherwise this
                    // conversation becomes the single expanded one.
                    if (parentItemList.DataGrid.SubItemsExpandedItemRow == e.RowIndex)
                    {
                        parentItemList.DataGrid.SubItemsExpandedItem = null;
                    }
                    else
                    {
                        parentItemList.DataGrid.SubItemsExpandedItem = conversation;
                        parentItemList.DataGrid.SubItemsBindingFontSelectionProperty = GetSubItemFontSelectionBindingProperty();
                    }

                    // Selection and focus are reset to just this conversation, so a toggle click
                    // never leaves a multi-selection behind.
                    parentItemList.DataGrid.SelectedItems = new List<Object> {conversation};
                    parentItemList.DataGrid.FocusedItem = conversation;
                    RefreshHoveredRowTrash(e.RowIndex);
                }
                else
                {
                    // In multiline layout, the flag and unread icons are drawn inside the cell.
                    // Hit rectangles are therefore computed and tested against the click point,
                    // instead of relying on the column name alone.
                    if (parentItemList.DataGrid.MultiLine && e.Column != null)
                    {
                        if (e.Column.Name == FlagColumnName || e.Column.Name == IconColumnName)
                        {
                            GetItemFlaggedAndIcon(e.BoundObject, out var isFlagged, out var isIcon);
                            Rectangle unread, flagged;

                            if (HasAvatarColumn() && Program.Settings.ShowAvatarsInMessageList)
                            {
                                var cellBounds = parentItemList.DataGrid.GetMultilineCellBoundaries(e.Column, e.RowIndex, e.RowBounds, false);
                                GetUnreadFlagIconBoundsWithAvatar(cellBounds, e.RowBounds, e.RowIndex, e.Column?.IsSubItemColumn ?? false, true, isFlagged, isIcon, null, out unread, out flagged);
                            }
                            else
                            {
                                GetUnreadFlagIconBoundsWithoutAvatar(e.Column, e.RowBounds, e.RowIndex, true, isFlagged, isIcon, out unread, out flagged);
                            }

                            // Each hit area is grown by 2 pixels on every side, so a 16x16 icon
                            // becomes a 20x20 target. Empty rectangles are left alone, because
                            // inflating one would create a small clickable area where no icon is
                            // drawn.
                            if (!unread.IsEmpty)
                            {
                                unread.Inflate(2, 2);
                            }
                            if (!flagged.IsEmpty)
                            {
                                flagged.Inflate(2, 2);
                            }

                            var cellClickPoint = e.Bounds.Location.Add(e.Location);

                            // The unread area is tested before the flag area, so a point inside
                            // both toggles the read state.
                            if (unread.Contains(cellClickPoint))
                            {
                                markUnread(conversation);
                            }
                            else if (flagged.Contains(cellClickPoint))
                            {
                                flag(conversation);
                            }
                        }
                    }
                    else if (e.Column != null)
                    {
                        // In single-line layout, the column alone decides the action: the flag
                        // column toggles the flag and the icon column toggles read state.
                        if (e.Column.Name == FlagColumnName)
                        {
                            flag(conversation);
                        }
                        else if (e.Column.Name == IconColumnName)
                        {
                            markUnread(conversation);
                        }
                    }
                }

                // With the always-expand setting on, and only if no expand toggle happened above,
                // any other click on this conversation expands it when nothing is expanded. If
                // some row is already expanded, the click collapses that row, whichever
                // conversation it belongs to.
                if (Program.Settings.ConversationsAlwaysExpandSelectedConversation && CanExpandSubItems(conversation) && !expandedSubItemsGroupChanged)
                {
                    if (parentItemList.DataGrid.SubItemsExpandedItem == null)
                    {
                        parentItemList.DataGrid.SubItemsExpandedItem = conversation;
                    }
                    else
                    {
                        parentItemList.DataGrid.SubItemsExpandedItem = null;
                    }

                    RefreshHoveredRowTrash(e.RowIndex);
                }
            }

            /// <summary>
            /// Handles left clicks on a single message in an expanded sub-row: trash deletes the
            /// message, and the icon and flag areas toggle its read or flag state.
            /// </summary>
            private void DataGrid_CellClicked_MailItem(object sender, DataGridCellClickedEventArgs e)
            {
                if (!(e.BoundObject is MailItem mail) || e.MouseButtons != MouseButtons.Left)
                    return;

                if (e.Column != null && !parentItemList.DataGrid.MultiLine && e.Column.Name == TrashColumnName ||
                    parentItemList.DataGrid.MultiLine && GetTrashBoundsForRow(e.RowIndex).Contains(parentItemList.DataGrid.PointToClient(MousePosition)))
                {
                    conversationsControl.Delete(Enumerable.Repeat(mail, 1), false, false);
                    return;
                }

                // Without a column only the trash test can apply, because it works from row bounds
                // and the cursor position.
                if (e.Column == null)
                {
                    return;
                }

                // For multiline sub-rows, the hit areas are always computed from
                // subItemsIconColumn, whichever sub-item column was clicked. This applies only
                // when that column exists.
                if (e.Column.IsSubItemColumn && parentItemList.DataGrid.MultiLine && subItemsIconColumn != null)
                {
                    GetItemFlaggedAndIcon(e.BoundObject, out var isFlagged, out var isIcon);
                    Rectangle iconRect, flaggedRect;

                    if (HasAvatarColumn() && Program.Settings.ShowAvatarsInMessageList)
                    {
                        var cellBounds = parentItemList.DataGrid.GetMultilineCellBoundaries(subItemsIconColumn, e.RowIndex, e.RowBounds, false);
                        GetUnreadFlagIconBoundsWithAvatar(cellBounds, e.RowBounds, e.RowIndex, true, true, isFlagged, isIcon, null, out iconRect, out flaggedRect);
                    }
                    else
                    {
                        GetUnreadFlagIconBoundsWithoutAvatar(subItemsIconColumn, e.RowBounds, e.RowIndex, true, isFlagged, isIcon, out iconRect, out flaggedRect);
                    }

                    if (!iconRect.IsEmpty)
                    {
                        iconRect.Inflate(2, 2);
                    }
                    if (!flaggedRect.IsEmpty)
                    {
                        flaggedRect.Inflate(2, 2);
                    }

                    var cellClickPoint = e.Bounds.Location.Add(e.Location);

                    if (iconRect.Contains(cellClickPoint))
                    {
                        // When preview lines are set to zero, the icon area toggles the flag
                        // instead of the read state.
                        if (PreviewMaxNumberOfLines == 0)
                        {
                            mail.Flagged = !mail.Flagged;
                        }
                        else if (mail.IsUnread)
                        {
                            conversationsControl.MarkAsRead(new[] { mail });
                        }
                        else
                        {
                            conversationsControl.MarkAsUnread(new[] { mail });
                        }
                    }
                    else if (flaggedRect.Contains(cellClickPoint))
                    {
                        mail.Flagged = !mail.Flagged;
                    }
                }
                else
                {
                    if (mail != null)
                    {
                        if (e.Column.Name == IconColumnName)
                        {
                            // As with conversations, automatic mark-as-read in the detail view is
                            // disabled before the manual toggle.
                            if (conversationsControl.BoundMessageDetail != null)
                            {
                                conversationsControl.BoundMessageDetail.AllowAutoMarkAsRead = false;
                            }
                            if (mail.IsUnread)
                            {
                                conversationsControl.MarkAsRead(new[] { mail });
                            }
                            else
                            {
                                conversationsControl.MarkAsUnread(new[] { mail });
                            }
                        }
                        else if (e.Column.Name == FlagColumnName)
                        {
                            mail.Flagged = !mail.Flagged;
                        }
                    }
                }
            }

            /// <summary>
            /// Builds the default column set for the four mail kinds and returns null for any other
            /// kind. 'all' adds the extended columns and 'multiline' adds the columns used by the
            /// multiline layout. For example, AllMailSameFolder with both flags false yields Flag,
            /// Icon, Avatar, Senders, Subject, Received and Attachment, sorted by Received.
            /// SentMailSameFolder with both flags false swaps Senders for Recipients and Received
            /// for Sent.
            /// </summary>
            public override ColumnConfig GetColumnConfig(ColumnConfigKind kind, bool multiline, bool all)
            {
                if (kind == ColumnConfigKind.AllMailSameFolder ||
                    kind == ColumnConfigKind.SentMailSameFolder ||
                    kind == ColumnConfigKind.AllMailAllFolders ||
                    kind == ColumnConfigKind.SentMailAllFolders
                    )
                {
                    var sent = kind == ColumnConfigKind.SentMailSameFolder ||
                               kind == ColumnConfigKind.SentMailAllFolders;
                    var allFolders = kind == ColumnConfigKind.AllMailAllFolders ||
                                     kind == ColumnConfigKind.SentMailAllFolders;
                    var cols = new List<ColumnItem>();
                    ColumnItem dateColumn = null, receivedDateColumn = null;

                    cols.Add(new ColumnItem(FlagColumnName, 24));
                    cols.Add(new ColumnItem(IconColumnName, 24));
                    
                    cols.Add(new ColumnItem(AvatarColumnName, 30));
                    
                    
                    // Sent-mail kinds show recipients in place of senders.
                    if (!sent)
                    {
                        cols.Add(new ColumnItem(SendersColumnName, 150));
                        

                    }
                    else
                    {
                        cols.Add(new ColumnItem(RecipientsColumnName, 150));
                    }
                    cols.Add(new ColumnItem(SubjectColumnName, 260));
                    if (!sent || all)
                    {
                        cols.Add(receivedDateColumn = new ColumnItem(ReceivedColumnName, 120));
                        if (all)
                        {
                            // Date the mail arrived
                            cols.Add(new ColumnItem(DeliveredColumnName, 120));
                        }
                    }
                    // The folder column appears for all-folders kinds, or in the full single-line
                    // set.
                    if (allFolders || (all && !multiline))
                    {
                        cols.Add(new ColumnItem(FolderColumnName, 150));
                    }
                    if (sent || all)
                    {
                        // Date the mail was sent or showAfterDate (sent in case of conversations, showafterdate otherwise)
                        cols.Add(dateColumn = new ColumnItem(SentColumnName, 120));
                    }
                    if (all || multiline)
                    {
                        cols.Add(new ColumnItem(CATEGORY_COLUMN_NAME, 90));
                        cols.Add(new ColumnItem(EncryptedColumnName, 24));
                        cols.Add(new ColumnItem(SignedColumnName, 24));
                        cols.Add(new ColumnItem(SnoozedColumnName, 24));
                        cols.Add(new ColumnItem(TrackingPixelColumnName, 24));
                        cols.Add(new ColumnItem(NoteColumnName, 24));

                        if (ShowSyncStateColumn)
                        {
                            cols.Add(new ColumnItem(SyncStateColumnName, 24));
                        }
                    }
                    cols.Add(new ColumnItem(AttachmentColumnName, 24));
                    if (all || multiline)
                    {
                        cols.Add(new ColumnItem(MessageCountColumnName, 40));
                    }
                    // The account name column is limited to the full single-line set, while the
                    // account icon column is added for every all-folders kind.
                    if (allFolders)
                    {
                        if (all && !multiline)
                        {
                            cols.Add(new ColumnItem(AccountNameColumnName, 120));
                        }

                        cols.Add(new ColumnItem(AccountColumnName, 24));
                    }

                    if (all || multiline)
                    {
                        cols.Add(new ColumnItem(PreviewColumnName, 150));
                    }

                    if (multiline)
                    {
                        cols.Add(new ColumnItem(RsvpColumnName, 24));
                    }

                    // The classification column also requires the Classification feature flag to
                    // be enabled in BrandingUtils.Features.
                    if (all && !multiline && BrandingUtils.Features.HasFlag(ApplicationFeatures.Classification))
                    {
                        cols.Add(new ColumnItem(ClassificationColumnName, 60));
                    }
                    // Sent kinds sort by the Sent column and the others by Received. Each branch
                    // is guaranteed to have created its column above.
                    var dateColumnName = (sent ? dateColumn?.Name : receivedDateColumn?.Name) ?? string.Empty;
                    // The same date column fills both sort slots, with default-valued sort orders.
                    return new ColumnConfig(kind, cols.ToArray(), new[] { dateColumnName, dateColumnName }, new ColumnSortOrder[2], multiline);
                }
                else
                {
                    return null;
                }
            }


            /// <summary>
            /// Creates grid columns for folder, people, recipient and message-count names. Every
            /// other name is handed to the base implementation, which returns directly without the
            /// SetColumnImages call made here.
            /// </summary>
            public override DataGridColumn CreateDataGridColumn(string name)
            {
                DataGridColumn column;
                switch (name)
                {
                    case FolderColumnName:
                        column = new DataGridColumn(name, UI_base.Folder, 150)
                        {
                            UseCustomBinding = true,
                            GroupTextType = DataGridGroupTextType.ForwardSlashSplit
                        };
                        break;
                    case PeopleColumnName:
                    case SendersColumnName:
                        column = new DataGridColumn(name, UI_base.From, 150) {UseLetterLookup = true};
                        break;
                    case PeopleOutgoingColumnName:
                    case RecipientsColumnName:
                        column = new DataGridColumn(name, UI_base.To, 150) {UseLetterLookup = true};
                        break;
                    case MessageCountColumnName:
                        // The message count column shows an image, has a fixed width, cannot be
                        // selected, shows no sort arrow and does not use letter lookup.
                        column = new DataGridColumn(name, UI_base.MessageCount, 45) {DisplayMode = DataGridColumn.DisplayModeType.Image, HorizontalAlign = HorizontalAlignment.Center, AllowSelection = false, UseFixedWidth = true, ShowSortArrow = false, UseLetterLookup = false};
                        break;
                    default:
                        return base.CreateDataGridColumn(name);
                }
                SetColumnImages(column);
                return column;
            }

            /// <summary>
            /// When trash is shown, one trash column is appended to the main columns and a separate
            /// instance to the sub-item columns. Binding images are turned off in multiline mode,
            /// where trash is hit-tested through GetTrashBoundsForRow in the click handlers.
            /// </summary>
            public override void AfterColumnsRefreshed()
            {
                if (ShowTrash())
                {
                    var column = CreateDataGridColumn(TrashColumnName);
                    column.UseBindingImages = !parentItemList.DataGrid.MultiLine;
                    parentItemList.DataGrid.Columns.Add(column);

                    var colsi = CreateDataGridColumn(TrashColumnName);
                    colsi.UseBindingImages = !parentItemList.DataGrid.MultiLine;
                    colsi.IsSubItemColumn = true;
                    parentItemList.DataGrid.SubItemsColumns.Add(colsi);
                }
            }

            /// <summary>
            /// Returns the display text for one participant. The user's own address becomes null
            /// unless including "me" is enabled, so every caller filters with
            /// OfType&lt;string&gt;().
            /// </summary>
            private string PersonToShortString(ConversationPerson person)
            {
                // The user's own address is omitted unless configured otherwise.
                if (person.Address.EqualAddress(this.myAddress))
                {
                    if (!Program.Settings.ConversationsParticipantsIncludeMe)
                    {
                        return null;
                    }
                    else
                    {
                        return MailClient.Resources.UI.Controls_base.MeAsParticipantInConversationList;
                    }
                }

                // If the user decides to also show the name associated with an e-mail address, as stored in Contacts:
                if (Program.Settings.ShowNameFromContact)
                {
                    // If no contact is found, or it has no BaseCaption, the method falls through
                    // to the short address form.
                    IContact contact = this.GetContact(person.Address);
                    var primaryName = contact is not null ? contact.BaseCaption : null;

                    if (primaryName is not null)
                        return primaryName;
                }

                // Otherwise, return the short form of the address.
                return person.Address.ToShortString();
            }


            /// <summary>
            /// Joins participant names after a prefix, shortening the list when the measured width
            /// exceeds the column width minus the prefix width. Shortening needs at least three
            /// names: the second name becomes an ellipsis, then names at index 2 are removed until
            /// the text fits or only three entries remain. The first and last names always stay.
            /// </summary>
            private string FitPeopleToColumn(string prefix, IList<ConversationPerson> people, int columnWidth, Graphics g, Font font)
            {
                var peopleWithName = people.Select(PersonToShortString).OfType<string>();
                if (!Program.Settings.ConversationsParticipantsFromOldestToNewest)
                {
                    // `.Reverse()` if Newest To Oldest
                    peopleWithName = peopleWithName.Reverse();
                }
                var peopleList = new List<string>(peopleWithName);
                var maxWidth = columnWidth - this.measureCache.GetSize(g, font, prefix).Width;
                const string elip = "…";
                const string separator = ", ";
                var separatorWidth = this.measureCache.GetSize(g, font, separator).Width;
                var widths = new List<int>(peopleList.Select(p => this.measureCache.GetSize(g, font, p).Width));
                // Worked example: five names of width 40 with separator width 10 give 200 + 4*10 =
                // 240. Against a maxWidth of 150, replacing the second name with a 10-wide
                // ellipsis gives 210. Removing two names then gives 160 and 110, producing "A, …,
                // E". The result can still exceed maxWidth when three entries remain.
                var total = widths.Sum() + (widths.Count - 1) * separatorWidth;
                if (total > maxWidth)
                {
                    var leastImportantIndex = 1;
                    if (peopleList.Count >= 3)
                    {
                        peopleList[leastImportantIndex] = elip;
                        // widths keeps the original width at index 1 even after the ellipsis
                        // replaces that name. Only index 2 is read or removed afterwards, so this
                        // stale value is never reused.
                        total += this.measureCache.GetSize(g, font, elip).Width - widths[leastImportantIndex];
                        var secondLeastImportantIndex = 2;
                        while (total > maxWidth && peopleList.Count > 3)
                        {
                            total -= separatorWidth + widths[secondLeastImportantIndex];
                            peopleList.RemoveAt(secondLeastImportantIndex);
                            widths.RemoveAt(secondLeastImportantIndex);
                        }
                    }
                }
                return prefix + peopleList.JoinFast(separator);
            }

            // OVERRIDES INHERITED FROM ItemList:
            public override Image GetCellImage(int rowIndex, DataGridColumn column, ConversationItem conversation)
            {
                // The account column shows the account avatar at 16-pixel scale. The cast to
                // object selects the object-typed overload for other columns rather than recursing
                // into this one.
                if (column.Name == AccountColumnName)
                {
                    return DesktopAccountUtils.GetAccountAvatar(conversation, scaled16);
                }
                else
                {
                    return GetCellImage(rowIndex, column, (object) conversation);
                }
            }

            public override Image GetSubItemCellImage(int rowIndex, DataGridColumn column, MailItem mailItem)
            {
                return base.GetSubItemCellImage(rowIndex, column, mailItem);
            }

            public override string GetCellText(int rowIndex, DataGridColumn column, ConversationItem conversation)
            {
                switch (column.Name)
                {
                    case IconColumnName:
                        // The icon column's text is the read state as "True" or "False", where
                        // True means the conversation is read.
                        return (!conversation.IsUnread).ToString();

                    case PeopleColumnName:
                    case SendersColumnName:
                        { 
                            // Names are listed oldest to newest by default and reversed otherwise.
                            // Entries returned as null for the user's own address are dropped
                            // before joining.
                            var unreadSenders = conversation.Senders.Select(PersonToShortString).OfType<string>();
                            if (!Program.Settings.ConversationsParticipantsFromOldestToNewest)
                            {
                                // `.Reverse()` if Newest To Oldest
                                unreadSenders = unreadSenders.Reverse();
                            }
                            return unreadSenders.JoinElements(", ");
                        }

                    case PeopleOutgoingColumnName:
                    case RecipientsColumnName:
                        {
                            var unreadRecipients = conversation.Recipients.Select(PersonToShortString).OfType<string>();
                            if (!Program.Settings.ConversationsParticipantsFromOldestToNewest)
                            {
                                // `.Reverse()` if Newest To Oldest
                                unreadRecipients = unreadRecipients.Reverse();
                            }
                            return unreadRecipients.JoinElements(", ");
                        }

                    case MessageCountColumnName:
                        // A single-message conversation shows no count, so only real threads
                        // display a number.
                        return conversation.MessageCount == 1 ? "" :  conversation.MessageCount.ToString();

                    case AccountNameColumnName:
                        return AccountUtils.GetAccountName(conversation);

                    case SentColumnName:
                        {
                            var val = parentItemList.DataGrid.GetDateTimeCellText(column, conversation.Date);
                            // A date at or after the current UTC time is shown as delayed sending.
                            if (conversation.Date.ToUniversalTime() >= DateTime.UtcNow)
                            {
                                val = string.Format(UI_base.SendingDelayedTo, val);
                            }
                            if (conversation.LastReplyNotificationMessage.HasValue)
                            {
                                // A reply-notification date is appended only when it is later than
                                // DateTime.MinValue.
                                if (conversation.LastReplyNotificationMessage.Value > DateTime.MinValue)
                                {
                                    val += ", " + UI_base.Replied + " " + parentItemList.DataGrid.GetDateTimeCellText(column, conversation.LastReplyNotificationMessage.Value);
                                }
                            }
                            return val;
                        }

                    case ClassificationColumnName:
                        return conversation.DataObject.Classification.GetDisplayName();

                    case FolderColumnName:
                        return this.parentItemList.GetFolderTextConversation(conversation, false);
                }
                return base.GetCellText(rowIndex, column, conversation);
            }

            /// <summary>
            /// Builds sub-row text for one message. Columns not handled here yield an empty string,
            /// with no fallback to a base implementation.
            /// </summary>
            public override string GetSubItemCellText(int rowIndex, DataGridColumn column, MailItem mail)
            {
                string text = string.Empty;
                switch (column.Name)
                {
                    case PeopleColumnName:
                    case SendersColumnName:
                        text = mail.Envelope.From.ToShortString();
                        break;

                    case PeopleOutgoingColumnName:
                    case RecipientsColumnName:
                        text = mail.Envelope.To.ToShortString();
                        break;

                    case SentColumnName:
                        // Sent messages show their origination date with the same delayed and
                        // replied decorations as conversations. Other messages show ShowAfterDate.
                        if (mail.Flags.HasFlag(MailFlags.IsSent))
                        {
                            string val = parentItemList.DataGrid.GetDateTimeCellText(column, mail.Envelope.OriginationDate);
                            if (mail.Envelope.OriginationDate.ToUniversalTime() >= DateTime.UtcNow)
                            {
                                val = string.Format(UI_base.SendingDelayedTo, val);
                            }
                            if (mail.NotifyWhenReplied.HasValue)
                            {
                                if (mail.NotifyWhenReplied.Value > DateTime.MinValue)
                                {
                                    val += ", " + UI_base.Replied + " " + parentItemList.DataGrid.GetDateTimeCellText(column, mail.NotifyWhenReplied.Value);
                                }
                            }
                            text = val;
                        }
                        else
                        {
                            text = parentItemList.DataGrid.GetDateTimeCellText(column, mail.ShowAfterDate);
                        }
                        break;

                    case CATEGORY_COLUMN_NAME:
                        text = CommonOperations.GetCategoryDisplayNames(mail, parentItemList.Folder);
                        break;

                    case ClassificationColumnName:
                        text = mail.Classification.GetDisplayName();
                        break;

                    case FolderColumnName:
                        // The folder name is shown only when messages from other folders are
                        // included in conversations.
                        text = Program.Settings.ConversationsShowMessagesFromOtherFolders ? mail.DisplayFolderName : string.Empty;
                        break;
                }
                // With no preview lines, the first text column gets the message's folder in
                // brackets, for example "[Inbox] " followed by the normal text.
                if (column == subItemsFirstTextColumn && PreviewMaxNumberOfLines == 0 && !string.IsNullOrWhiteSpace(mail.DisplayFolderName))
                {
                    text = "[" + mail.DisplayFolderName + "] " + text;
                }
                return text;
            }

            public override SortField GetSortField(string columnName)
            {
                // The avatar column sorts by recipients when the current configuration contains a
                // recipients column, and by senders otherwise.
                if (columnName == controlConversationsNonGenericParent.AvatarColumnName)
                {
                    if (parentItemList.ColumnConfig.Columns.Any(c => c.Name == RecipientsColumnName))
                    {
                        return ConversationSort.Recipients;
                    }
                    else
                    {
                        return ConversationSort.Senders;
                    }
                }
                else
                {
                    switch (columnName)
                    {
                        case FlagColumnName:
                            return ConversationSort.IsFlagged;

                        case IconColumnName:
                            return ConversationSort.IsUnread;

                        case PeopleColumnName:
                        case SendersColumnName:
                            return ConversationSort.Senders;
                        case PeopleOutgoingColumnName:
                        case RecipientsColumnName:
                            return ConversationSort.Recipients;

                        case SubjectColumnName:
                            return ConversationSort.Subject;

                        case SentColumnName:
                            return ConversationSort.OriginationDate;

                        case CATEGORY_COLUMN_NAME:
                            return ConversationSort.GetCategorySort(CommonOperations.LocalizeCategoryName);

                        case AttachmentColumnName:
                            return ConversationSort.HasAttachments;

                        case EncryptedColumnName:
                            return ConversationSort.HasEncryptedMessages;

                        case SignedColumnName:
                            return ConversationSort.HasSignedMessages;

                        case SnoozedColumnName:
                            return ConversationSort.EverSnoozed;

                        case FolderColumnName:
                        case AccountColumnName:
                        case AccountNameColumnName:
                            // Folder and account columns all sort by account. The sort key is the
                            // localized account name, falling back to the raw id, then to an empty
                            // string when the id is null.
                            return ConversationSort.GetAccountSort(a =>
                            {
                                var account = Program.AccountManager.GetAccountById(a);
                                var accountName = account == null ? null : AccountUtils.GetLocalizedAccountName(account.Configuration);
                                return accountName ?? a ?? string.Empty;
                            });
                        case MessageCountColumnName:
                            return ConversationSort.MessageCount;

                        case DeliveredColumnName:
                            return ConversationSort.ReceivedDate;

                        case TrackingPixelColumnName:
                            return ConversationSort.HasTrackingPixelMessages;

                        case NoteColumnName:
                            return ConversationSort.Notes;

                        case SyncStateColumnName:
                            return ConversationSort.SyncState;

                        case PreviewColumnName:
                            return ConversationSort.Preview;

                        case ClassificationColumnName:
                            return ConversationSort.Classification;

                        // Any unlisted column, including Received, sorts by ShowAfterDate.
                        default:
                            // Received
                            return ConversationSort.ShowAfterDate;
                    }
                }
            }

            /// <summary>
            /// Group titles come from the first item in each group. Folder and account groupings
            /// use the account name, and any other column leaves e.Text unchanged.
            /// </summary>
            public override void NeedGroupTitle(object sender, DataGridNeedGroupTitleEventArgs e)
            {
                switch (e.Column.Name)
                {
                    case CATEGORY_COLUMN_NAME:
                        e.Text = CommonOperations.GetCategoryDisplayNames((ConversationItem)e.Group[0].EnsureNotNull(), null);
                        break;

                    case AccountColumnName:
                    case AccountNameColumnName:
                    case FolderColumnName:
                        e.Text = AccountUtils.GetAccountName((ConversationItem)e.Group[0].EnsureNotNull());
                        break;
                }
            }

            public override bool ShouldSelectFirst(SortField[] sortFields)
            {
                // The decision is delegated to the shared mail rule, so conversation lists select
                // their first row under the same sort conditions as mail lists.
                return ColumnUtils.MailShouldSelectFirst(sortFields);
            }
        }
    }
}
