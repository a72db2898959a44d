/*
 * Extends the conversation list control with two static folder and mail predicates and with the
 * grid behaviour for conversation rows and their expanded mail rows. The behaviour's constructor
 * hooks into the parent's data grid and stores the parent, and every handler below reads that
 * grid. The handlers keep the trash column from being reordered or sorted, and supply
 * accessibility text and tooltips. They also supply preferred widths for the message-count badge
 * and for the multi-line folder label, and then always defer to the base width handler.
 */
using System;
using System.Drawing;
using System.Linq;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.Mail;
using MailClient.Storage.Mail.Data;
using System.Drawing.Imaging;
using System.Windows.Forms;
using MailClient.UI.Categories;
using MailClient.Attachments;
using MailClient.Protocols.CloudStorage;
using Microsoft.Extensions.DependencyInjection;
using MailClient.Common.UI.Controls.ControlDataGrid.DataFlowTiles;
using MailClient.Storage.Filter;
using MailClient.Resources.UI;
using MailClient.Accounts;
using SyncItemState = MailClient.UI.Controls.ControlMessageDetail.SynchronizationState;

namespace MailClient.UI.Controls.Mail
{
    public partial class controlConversations
    {
        /// <summary>
        /// True only when the folder has the Virtual flag and no QueryTextAndFolders value, so a
        /// virtual folder that has a query returns false.
        /// </summary>
        internal static bool IsVirtualFolderWithoutQuery(Folder f)
        {
            return f.Type.HasFlag(FolderType.Virtual) && f.QueryTextAndFolders == null;
        }

        /// <summary>
        /// A mail counts as archivable if its folder is archivable, or if the folder is a Gmail
        /// all-mail or label folder and the mail carries the "\\Inbox" category name.
        /// </summary>
        internal static bool IsArchivableMail(MailItem mi)
        {
            return mi.Folder.IsArchivableFolder()
                || (mi.Folder.IsGmailAllOrLabelFolder() && mi.CategoryNames.Contains("\\Inbox"));
        }

        /// <summary>
        /// Class ConversationItemBehaviour.
        /// </summary>
        /// <seealso cref="MessageItemBehaviour{MailClient.Storage.Application.Conversation.ConversationItem,MailClient.Storage.Application.Mail.MailItem}" />
        protected partial class ConversationItemBehaviour : MessageItemBehaviour<ConversationItem, MailItem>, IDisposable
        {
            /// <summary>
            /// Column names the handlers compare against e.Column.Name; only the message-count name
            /// is public.
            /// </summary>
            private const string PeopleColumnName = "People";
            private const string SendersColumnName = "Senders";
            private const string PeopleOutgoingColumnName = "PeopleOutgoing";
            private const string RecipientsColumnName = "Recipients";
            public const string MessageCountColumnName = "MessageCount";
            private Font messageCountFont;
            private MailAddress myAddress;
            /// <summary>
            /// Built once in the constructor with an empty size and no-padding flags, and kept for
            /// the behaviour's lifetime.
            /// </summary>
            private readonly MeasureTextCache measureCache;
            /// <summary>
            /// Same object as the constructor's parentControl, kept as the concrete control type
            /// for its DataGrid.
            /// </summary>
            private readonly controlConversations conversationsControl;

            private Image bitmapArrowDown;
            private Image bitmapArrowRight;

            private Rectangle messageCountRect;

            protected override bool IsMailBehavior => false;

            /// <summary>
            /// Columns for conversation rows; the subItems fields below hold the matching columns
            /// for expanded mail rows.
            /// </summary>
            private DataGridColumn timeColumn;
            private DataGridColumn categoryColumn;
            private DataGridColumn messageCountColumn;
            private DataGridColumn accountColumn;
            private DataGridColumn thirdTextColumn;
            private DataGridColumn avatarColumn;
            private DataGridColumn iconColumn;
            private DataGridColumn trashColumn;
            private DataGridColumn folderColumn;
            private DataGridColumn rsvpColumn;

            private DataGridColumn subItemsSecondTextColumn;
            private DataGridColumn subItemsTimeColumn;
            private DataGridColumn subItemsAvatarColumn;
            private DataGridColumn subItemsCategoryColumn;
            private DataGridColumn subItemsIconColumn;
            private DataGridColumn subitemsTrashColumn;
            private DataGridColumn subItemsFolderColumn;
            private DataGridColumn subItemsRsvpColumn;

            /// <summary>
            /// Initializes a new instance of the <see cref="ConversationItemBehaviour"/> class.
            /// </summary>
            /// <param name="parentControl">The parent control.</param>
            public ConversationItemBehaviour(controlConversations parentControl)
                : base(parentControl)
            {
                conversationsControl = parentControl;

                // Handlers attach as soon as the behaviour is built, so each new instance adds its
                // own subscriptions to the parent's grid.
                parentControl.DataGrid.CellNeedForegroundColor += DataGrid_CellNeedForegroundColor;
                parentControl.DataGrid.CellClicked += DataGrid_CellClicked;
                parentControl.DataGrid.CellNeedToolTip += DataGrid_CellNeedToolTip;

                parentControl.DataGrid.NeedAccessibilityItemText += DataGrid_NeedAccessibilityItemText;
                parentControl.DataGrid.NeedAccessibilityColumnValue += DataGrid_NeedAccessibilityColumnValue;

                parentControl.DataGrid.BeforeSortChanging += DataGrid_BeforeSortChanging;
                parentControl.DataGrid.BeforeColumnReordering += DataGrid_BeforeColumnReordering;

                measureCache = new MeasureTextCache(Size.Empty, TextFormatFlags.NoPadding, 1000);
            }

            /// <summary>
            /// Cancels any drag that would move the trash column; events with a null column are let
            /// through.
            /// </summary>
            private void DataGrid_BeforeColumnReordering(object sender, DataGridCellColumnCancelEventArgs e)
            {
                if (e.Column != null && e.Column.Name == TrashColumnName)
                {
                    e.Cancel = true;
                }
            }

            /// <summary>
            /// Same rule for sorting: a click on the trash column header never changes the sort
            /// order.
            /// </summary>
            private void DataGrid_BeforeSortChanging(object sender, DataGridCellColumnCancelEventArgs e)
            {
                if (e.Column != null && e.Column.Name == TrashColumnName)
                {
                    e.Cancel = true;
                }
            }


            /// <summary>
            /// Conversation rows are described by IsUnread, mail rows by the Read action flag, so
            /// the two tests have opposite polarity; other bound objects leave the value untouched.
            /// </summary>
            private void DataGrid_NeedAccessibilityItemText(object sender, DataGridCellNeedValueEventArgs e)
            {
                if (e.BoundObject is ConversationItem ci)
                {
                    e.Value = ci.IsUnread ? Controls_base.UnreadConversation : Controls_base.ReadConversation;
                }
                else if (e.BoundObject is MailItem mi)
                {
                    e.Value = mi.ActionFlags.HasFlag(ActionFlags.Read) ? Controls_base.ReadMessage : Controls_base.UnreadMessage;
                }
            }

            private void DataGrid_NeedAccessibilityColumnValue(object sender, DataGridCellNeedValueEventArgs e)
            {
                if (e.Column != null)
                {
                    // The icon column reports no value, and every other column reports the grid's
                    // own cell text.
                    if (e.Column.Name == IconColumnName)
                    {
                        e.Value = null;
                    }
                    else
                    {
                        // If conversationsControl were null, the null-conditional would make the
                        // value null rather than throw.
                        e.Value = conversationsControl?.DataGrid.GetCellText(e.Column, e.BoundObject);
                    }
                }
            }

            /// <summary>
            /// Branches are tried in order and the first match wins. In multi-line mode the sent
            /// and received columns use the cell tag and return early. Then come the account
            /// column, the sync-state column for a conversation or a mail, and the subject column
            /// for a single-line mail row.
            /// </summary>
            private void DataGrid_CellNeedToolTip(object sender, DataGridNeedToolTipEventArgs e)
            {
                if (parentItemList.DataGrid.MultiLine)
                {
                    if (e.Column.Name == SentColumnName || e.Column.Name == ReceivedColumnName)
                    {
                        e.Action = CustomToolTipAction.CellTag;
                        return;
                    }
                }

                if (e.Column.Name == AccountColumnName)
                {
                    // Rows that are not conversations get an empty account tooltip.
                    e.Text = (e.BoundObject as ConversationItem)?.GetAccountName() ?? string.Empty;
                    e.Action = CustomToolTipAction.ColumnText;
                }
                else if (e.Column.Name == SyncStateColumnName
                    && e.BoundObject is ConversationItem ci && ci.SyncState > SyncItemState.NotStarted)
                {
                    // Only states above NotStarted get a tooltip; a row that has not started
                    // syncing matches no later branch either, so it gets none.
                    e.Action = CustomToolTipAction.ColumnText;
                    e.Text = GetSyncStateTooltip(ci);
                }
                else if (e.Column.Name == SyncStateColumnName
                    && e.BoundObject is MailItem mi && mi.SyncState > SyncItemState.NotStarted)
                {
                    e.Action = CustomToolTipAction.ColumnText;
                    e.Text = GetSyncStateTooltip(mi);
                }
                /***
                 * show the preview text as a multiline tooltip in the single line grid
                 */
                else if (e.Column.Name == SubjectColumnName && !parentItemList.DataGrid.MultiLine && e.BoundObject is MailItem subitem)
                {
                    // A null preview becomes an empty string, so the tooltip is never null.
                    string text = subitem.Preview ?? string.Empty;

                    // The folder is added as a prefix only when no Folder column is shown, for
                    // example "[Archive] preview text".
                    if (parentItemList.DataGrid.Columns.All(c => c.Name != FolderColumnName))
                    {
                        if (subitem != null)
                        {
                            text = "[" + subitem.DisplayFolderName + "] " + text;
                        }
                    }

                    e.Action = CustomToolTipAction.MultiLineText;
                    e.Text = text;
                }
            }

            /// <summary>
            /// The badge width grows with the digit count. For 12 messages there are 2 digits,
            /// giving 17 + 12 + 5 = 34 units, which ScaleUtils then scales for the list.
            /// </summary>
            private int getMessageCountSize(ConversationItem conv)
            {
                int messageCountLength = conv.MessageCount.ToString().Length;
                return ScaleUtils.Scale(parentItemList, 17 + messageCountLength * 6 + 5);
            }

            protected override void DataGrid_CellNeedWidth(object sender, DataGridMasterDetailComboOwnerDrawNeedWidthEventArgs e)
            {
                if (e.DataObject is ConversationItem convItem)
                {
                    if (e.Column.Name == MessageCountColumnName)
                    {
                        // A single-message conversation gets width 0, so the badge takes no room.
                        if (convItem.MessageCount > 1)
                        {
                            e.PreferredWidth = getMessageCountSize(convItem);
                        }
                        else
                        {
                            e.PreferredWidth = 0;
                        }
                    }

                    else if (e.Column.Name == FolderColumnName && parentItemList.DataGrid.MultiLine && e.Column.MultiLineContentPosition != null)
                    {
                        // The folder label may use at most half of the space left after the trash
                        // area and one scaled 16-pixel glyph.
                        int trashWidth = GetPreferredWidthForTrash();
                        // Example: 300 available, trash 20 and glyph 16 give (300 - 20 - 16) / 2 =
                        // 132.
                        int space = (e.AvailableSpace - trashWidth - scaled16.Width) / 2;
                        string text = parentItemList.GetFolderTextConversation(convItem, false);
                        // Measured on one line with unbounded size and NoPrefix, so an ampersand
                        // is drawn as text; the folder font falls back to the grid font when it is
                        // null.
                        var width = System.Windows.Forms.TextRenderer.MeasureText(e.Graphics,
                                 text,
                                 folderNameFont ?? parentItemList.DataGrid.Font,
                                 new Size(int.MaxValue, int.MaxValue),
                                 e.Column.MultiLineContentPosition.TextFlags
                                 | TextFormatFlags.PreserveGraphicsTranslateTransform
                                 | TextFormatFlags.NoPrefix
                                 | TextFormatFlags.SingleLine).Width;
                        // The width is clamped to the half-space and given 4 pixels of margin; a
                        // 200-pixel name with 132 available gives 136.
                        e.PreferredWidth = Math.Min(width, space) + 4;
                    }
                }
                else
                {
                    // Mail rows get a folder width only in multi-line mode with a content position
                    // and with ConversationsShowMessagesFromOtherFolders on; otherwise this branch
                    // sets nothing.
                    if (e.DataObject is MailItem mailItem && e.Column.Name == FolderColumnName && parentItemList.DataGrid.MultiLine && e.Column.MultiLineContentPosition != null && Program.Settings.ConversationsShowMessagesFromOtherFolders)
                    {
                        int trashWidth = GetPreferredWidthForTrash();
                        int space = (e.AvailableSpace - trashWidth - scaled16.Width) / 2;
                        // A mail row shows its own DisplayFolderName, unlike the conversation
                        // branch, which asks the parent for combined conversation folder text.
                        string text = mailItem.DisplayFolderName;
                        var width = System.Windows.Forms.TextRenderer.MeasureText(e.Graphics,
                                 text,
                                 folderNameFont ?? parentItemList.DataGrid.Font,
                                 new Size(int.MaxValue, int.MaxValue),
                                 e.Column.MultiLineContentPosition.TextFlags
                                 | TextFormatFlags.PreserveGraphicsTranslateTransform
                                 | TextFormatFlags.NoPrefix
                                 | TextFormatFlags.SingleLine).Width;

                        e.PreferredWidth = Math.Min(width, space) + 4;
                    }
                }
                // The base handler always runs last, for every row type and column, including
                // those given a width above.
                base.DataGrid_CellNeedWidth(sender, e);
            }
        }
    }
}
