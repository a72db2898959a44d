/*
 * Assigns each column of the conversation grid a slot in the multiline row layout, and recolours
 * the arrows of the count badge. LayoutFields clears every column's position and sorts the columns
 * by name into the behaviour's fields. It then gives each column it found a position with a line
 * (0, 1 or 2), an order, padding, a theme colour and text flags. Last, it calls
 * LayoutSubItemFields with the text indent and trash width it computed, so the message rows of an
 * expanded conversation line up with their conversation. A column that ends up in no field keeps a
 * null position and gets no slot.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Themes;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Controls.Mail;

public partial class controlConversations
{
	protected partial class ConversationItemBehaviour
	{
		/// <summary>
		/// The first text line of the message rows of an expanded conversation.
		/// </summary>
		private DataGridColumn? subItemsFirstTextColumn;

		/// <summary>
		/// Makes the arrows of the message count badge (down for the expanded conversation,
		/// right otherwise) in the colour of the badge's text.
		/// </summary>
		private void RefreshBitmaps(Graphics graphics)
		{
			// Both arrows are taken at the scaled 16-pixel size and recoloured using Color.Black
			// and the theme's count foreground. They follow a theme change only when this method
			// runs again.
			Color color = ThemeManager.Instance.GetActiveTheme(parentItemList).MainFormGridConversationCountForeground;
			bitmapArrowDown = MultiResImageResources.Down.GetSuitableImageForSizeRecolored(graphics, scaled16, Color.Black, color);
			bitmapArrowRight = MultiResImageResources.NextBlack.GetSuitableImageForSizeRecolored(graphics, scaled16, Color.Black, color);
		}

		/// <summary>
		/// Places the fields of the multiline layout: the people (with their picture) and the
		/// time on the first line, the subject, the message count and the categories on the second,
		/// the preview (with the folder) on the third; the message rows of an expanded conversation
		/// get the sender, the time and the preview.
		/// </summary>
		public override void LayoutFields(ControlDataGrid controlDataGrid, DataGridRefreshMultilineContentPositionsEventArgs e)
		{
			const int MARGIN_X = 6;
			// The switch below only assigns fields, so all of them are reset first. Otherwise a
			// column removed since the last layout would stay in its old field.
			firstTextColumn = secondTextColumn = null;
			timeColumn = thirdTextColumn = avatarColumn = iconColumn = trashColumn = folderColumn = rsvpColumn = null;
			categoryColumn = messageCountColumn = accountColumn = null;
			foreach (DataGridColumn column in controlDataGrid.Columns)
			{
				// Dropping each old position means a column that is no longer picked is not drawn
				// in a stale slot.
				column.MultiLineContentPosition = null;
				switch (column.Name)
				{
					// The null guard lets the first of the people, senders, outgoing-people or
					// recipients columns win. Later columns with these names fall through and keep
					// no position. The subject and time cases below work the same way.
					case PeopleColumnName or SendersColumnName or PeopleOutgoingColumnName or RecipientsColumnName when firstTextColumn == null:
						firstTextColumn = column;
						break;
					case SubjectColumnName when secondTextColumn == null:
						secondTextColumn = column;
						break;
					case ReceivedColumnName or SentColumnName when timeColumn == null:
						timeColumn = column;
						break;
					case PreviewColumnName when PreviewMaxNumberOfLines > 0:
						thirdTextColumn = column;
						break;
					case AvatarColumnName when ShowAvatar:
						avatarColumn = column;
						break;
					// The cases without a guard keep the last column of that name. An earlier
					// column of the same name is left with a null position.
					case IconColumnName:
						iconColumn = column;
						break;
					case TrashColumnName:
						trashColumn = column;
						break;
					case FolderColumnName:
						folderColumn = column;
						break;
					case RsvpColumnName:
						rsvpColumn = column;
						break;
					case CATEGORY_COLUMN_NAME:
						categoryColumn = column;
						break;
					case MessageCountColumnName:
						messageCountColumn = column;
						break;
					case AccountColumnName:
						accountColumn = column;
						break;
				}
			}

			IColorTheme theme = ThemeManager.Instance.GetActiveTheme(parentItemList);
			// The text indent is 6 + HorizontalMargin plus either the avatar size or 22 (16 +
			// MARGIN_X) without an avatar. For example, a margin of 4 with a 40-pixel avatar gives
			// 50, and without the avatar gives 32.
			int left = MARGIN_X + e.HorizontalMargin + (avatarColumn != null ? CurrentAvatarColumnSize : 16 + MARGIN_X);
			// The trash width is added to the right padding of the time, count, preview, folder
			// and RSVP columns, so their text stops before the trash glyph.
			int trashWidth = trashColumn != null ? GetPreferredWidthForTrash() : 0;
			TextFormatFlags text = TextFormatFlags.NoPadding;

			if (iconColumn != null)
				iconColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(0, 0, 16, new Padding(MARGIN_X + e.HorizontalMargin, 2, 0, 0), false, SystemColors.ControlText, TextFormatFlags.Default);
			if (avatarColumn != null)
				avatarColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(0, 1, CurrentAvatarColumnSize, new Padding(MARGIN_X + e.HorizontalMargin, MARGIN_X, 0, 0), false, theme.MessagesMultilineFirstLineColor, text);
			if (firstTextColumn != null)
				firstTextColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(0, 2, 0, new Padding(left, 2, 3, 0), false, theme.MessagesMultilineFirstLineColor, text | TextFormatFlags.Bottom);
			if (timeColumn != null)
				timeColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(0, 3, 0, new Padding(3, 2, MARGIN_X + trashWidth, 0), true, theme.MessagesMultilineTimeColor, TextFormatFlags.Right | TextFormatFlags.Bottom);
			if (secondTextColumn != null)
				secondTextColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(1, 0, 0, new Padding(left, 0, 3, 0), false, theme.MessagesMultilineSecondLineColor, text);
			if (messageCountColumn != null)
				messageCountColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(1, 1, 0, new Padding(3, 0, MARGIN_X + trashWidth, 0), true, theme.MessagesMultilineSecondLineColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
			if (categoryColumn != null)
				categoryColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(1, 2, 0, new Padding(3, 0, 3, 0), true, theme.MessagesMultilineSecondLineColor, TextFormatFlags.Right);
			if (accountColumn != null)
				accountColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(1, 3, 0, new Padding(3, 0, 3, 0), true, theme.MessagesMultilineSecondLineColor, TextFormatFlags.Right);
			// (LineHeight - 16) / 2 centres a 16-pixel glyph vertically. For example, a line
			// height of 21 gives 2, since integer division rounds down.
			if (trashColumn != null)
				trashColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(1, 4, 0, new Padding(0, (e.LineHeight - 16) / 2, 2, 0), true, theme.MessagesMultilineSecondLineColor, TextFormatFlags.Right);
			if (thirdTextColumn != null)
				thirdTextColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(2, 0, 0, new Padding(left, 0, 8 + trashWidth, 0), false, theme.MessagesMultilineThirdLineColor, text);
			if (folderColumn != null)
				folderColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(thirdTextColumn != null ? 2 : 1, 5, 0, new Padding(3, 0, trashWidth, 0), true, theme.MessagesMultilineThirdLineColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
			if (rsvpColumn != null)
				rsvpColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(thirdTextColumn != null ? 2 : 1, 6, 0, new Padding(3, 0, trashWidth, 0), true, theme.MessagesMultilineThirdLineColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);

			// The sub-item layout reuses the parent's indent and trash width, so message text
			// starts at the same x as the conversation's text.
			LayoutSubItemFields(controlDataGrid, e, left, trashWidth, theme);
		}

		/// <summary>
		/// Places the fields of the message rows of an expanded conversation: the sender and the
		/// time on the first line, the preview (or the subject) on the second.
		/// </summary>
		private void LayoutSubItemFields(ControlDataGrid controlDataGrid, DataGridRefreshMultilineContentPositionsEventArgs e, int left, int trashWidth, IColorTheme theme)
		{
			// Resetting the fields has the same purpose here as in LayoutFields: a removed
			// sub-item column must not keep its old field.
			subItemsFirstTextColumn = subItemsSecondTextColumn = subItemsTimeColumn = subItemsAvatarColumn = null;
			subItemsCategoryColumn = subItemsIconColumn = subitemsTrashColumn = subItemsFolderColumn = subItemsRsvpColumn = null;
			foreach (DataGridColumn column in controlDataGrid.SubItemsColumns)
			{
				column.MultiLineContentPosition = null;
				switch (column.Name)
				{
					case PeopleColumnName or SendersColumnName or PeopleOutgoingColumnName or RecipientsColumnName when subItemsFirstTextColumn == null:
						subItemsFirstTextColumn = column;
						break;
					// The preview case has no null guard. When preview lines are enabled, it takes
					// the second line whatever the column order: a subject picked earlier is
					// replaced and keeps a null position.
					case PreviewColumnName when PreviewMaxNumberOfLines > 0:
						subItemsSecondTextColumn = column;
						break;
					case SubjectColumnName when subItemsSecondTextColumn == null:
						subItemsSecondTextColumn = column;
						break;
					case ReceivedColumnName or SentColumnName when subItemsTimeColumn == null:
						subItemsTimeColumn = column;
						break;
					case AvatarColumnName when ShowAvatar:
						subItemsAvatarColumn = column;
						break;
					case IconColumnName:
						subItemsIconColumn = column;
						break;
					case TrashColumnName:
						subitemsTrashColumn = column;
						break;
					case FolderColumnName:
						subItemsFolderColumn = column;
						break;
					case RsvpColumnName:
						subItemsRsvpColumn = column;
						break;
					case CATEGORY_COLUMN_NAME:
						subItemsCategoryColumn = column;
						break;
				}
			}

			// The icon ends 2 pixels before the text indent. For example, an indent of 50 puts it
			// at x 32.
			if (subItemsIconColumn != null)
				subItemsIconColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(0, 0, 16, new Padding(left - 16 - 2, 2, 0, 0), false, SystemColors.ControlText, TextFormatFlags.Default);
			if (subItemsFirstTextColumn != null)
				subItemsFirstTextColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(0, 1, 0, new Padding(left, 2, 3, 0), false, theme.MessagesMultilineFirstLineColor, TextFormatFlags.NoPadding | TextFormatFlags.Bottom);
			if (subItemsTimeColumn != null)
				subItemsTimeColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(0, 2, 0, new Padding(3, 2, 6 + trashWidth, 0), true, theme.MessagesMultilineTimeColor, TextFormatFlags.Right | TextFormatFlags.Bottom);
			// The second line uses the theme's third-line colour, the same colour as the
			// conversation's preview line.
			if (subItemsSecondTextColumn != null)
				subItemsSecondTextColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(1, 0, 0, new Padding(left, 0, 3, 0), false, theme.MessagesMultilineThirdLineColor, TextFormatFlags.NoPadding);
			if (subItemsCategoryColumn != null)
				subItemsCategoryColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(1, 1, 0, new Padding(3, 0, 3, 0), true, theme.MessagesMultilineSecondLineColor, TextFormatFlags.Right);
			if (subItemsFolderColumn != null)
				subItemsFolderColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(1, 2, 0, new Padding(3, 0, trashWidth, 0), true, theme.MessagesMultilineThirdLineColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
			if (subItemsRsvpColumn != null)
				subItemsRsvpColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(1, 3, 0, new Padding(3, 0, trashWidth, 0), true, theme.MessagesMultilineThirdLineColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
			if (subitemsTrashColumn != null)
				subitemsTrashColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(1, 4, 0, new Padding(0, (e.LineHeight - 16) / 2, 2, 0), true, theme.MessagesMultilineSecondLineColor, TextFormatFlags.Right);
			// The avatar's left and top padding (6 + HorizontalMargin, 6) match the conversation
			// row's avatar, so the two stack in one column.
			if (subItemsAvatarColumn != null)
				subItemsAvatarColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(0, 3, CurrentAvatarColumnSize, new Padding(6 + e.HorizontalMargin, 6, 0, 0), false, theme.MessagesMultilineFirstLineColor, TextFormatFlags.NoPadding);
		}
	}
}
