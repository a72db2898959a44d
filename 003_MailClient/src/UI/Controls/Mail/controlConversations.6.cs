/*
 * Custom painting and text colouring for a conversation grid whose rows hold either a
 * ConversationItem or a MailItem. DataGrid_DrawCell runs the base drawing first, then takes over
 * the message-count, people, single-line subject and multi-line folder cells, and sets e.Handled
 * for each cell it paints. The single-line subject cell is laid out from both edges: status icons,
 * the count badge and the folder name are reserved from the right, category labels from the left,
 * and the subject or preview text fills the gap. DrawMessageCount paints the rounded count badge
 * with its expand arrow, CreateView records myAddress before building the view, and
 * DataGrid_CellNeedForegroundColor picks text colours from unread state, categories, snoozing and
 * line position.
 */
using System.Windows.Forms;
using System.Xml.Xsl;
using MailClient.Categories;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.ImageList;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.UI.Forms;
using MailClient.Utils;
using MailClient.Storage.Mail;
using MailClient.Storage.Query;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Views;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Mail;
using MailClient.UI.Mail;
using MailClient.Common.UI.Message;
using MailClient.Resources;
using MailClient.Settings;
using MailClient.UI.Sharing;
using MailClient.Accounts.Mail;
using MailClient.UI.Categories;
using MailClient.Accounts.AutoDiscover;
using System.Drawing;
using MailClient.Attachments;
using MailClient.Common.UI.Themes;
using MailClient.Security;
using MailClient.UI.Attachments;
using ProtocolResources = MailClient.Resources.Protocol;
using CommonOperations = MailClient.UI.Categories.CommonOperations;

namespace MailClient.UI.Controls.Mail;

public partial class controlConversations : controlConversationsNonGenericParent, ICategoryGroupEditable, IControlWithPopup
{
	protected partial class ConversationItemBehaviour : MessageItemBehaviour<ConversationItem, MailItem>, IDisposable
	{
		/// <summary>
		/// The bound object is cast three ways with "as", so each variable is null unless the row
		/// holds that type. Cells this method does not match keep the base drawing and e.Handled
		/// stays as the base left it.
		/// </summary>
		public override void DataGrid_DrawCell(object? sender, DrawDataGridCellEventArgs e)
		{
			base.DataGrid_DrawCell(sender, e);
			if (e.Column == null)
			{
				return;
			}
			ConversationItem conversationItem = e.BoundObject as ConversationItem;
			MailItem mailItem = e.BoundObject as MailItem;
			IMailMessageItem mailItem2 = e.BoundObject as IMailMessageItem;
			// A count of 1 or less paints nothing here and leaves e.Handled unset, so a
			// single-message conversation shows the base cell content.
			if (conversationItem != null && e.Column.Name == "MessageCount")
			{
				long messageCount = conversationItem.MessageCount;
				if (messageCount > 1)
				{
					Rectangle clientBounds = e.ClientBounds;
					e.Handled = true;
					e.Graphics.FillRectangle(e.BackBrush!, clientBounds);
					DrawMessageCount(e.Column, e.Graphics, clientBounds, e.RowIndex, messageCount);
				}
			}
			else
			{
				if (conversationItem != null && (e.Column.Name == "People" || e.Column.Name == "Senders" || e.Column.Name == "PeopleOutgoing" || e.Column.Name == "Recipients"))
				{
					string text;
					// People and Senders list the senders; the outgoing columns list recipients
					// after the localized "To: " prefix. FitPeopleToColumn gets the cell width to
					// shorten the list.
					if (e.Column.Name == "People" || e.Column.Name == "Senders")
					{
						text = FitPeopleToColumn("", conversationItem.Senders, e.ClientBounds.Width, e.Graphics, e.Font);
					}
					else
					{
						text = FitPeopleToColumn(MailClient.Resources.UI_base.To + ": ", conversationItem.Recipients, e.ClientBounds.Width, e.Graphics, e.Font);
					}
					e.Graphics.FillRectangle(e.BackBrush!, e.ClientBounds);
					// In multi-line mode the column's own content-position flags set the
					// alignment; otherwise the text is vertically centred. Both branches force one
					// line with an end ellipsis and no '&' prefix handling.
					TextFormatFlags textFormatFlags = (parentItemList.DataGrid.MultiLine && e.Column.MultiLineContentPosition != null) ? (e.Column.MultiLineContentPosition.TextFlags | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine) : (TextFormatFlags.NoPadding | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
					// For a cell starting at or above ContentVerticalStart,
					// PreserveGraphicsClipping makes the renderer keep the Graphics clip region
					// instead of ignoring it.
					if (e.Bounds.Y <= parentItemList.DataGrid.ContentVerticalStart)
					{
						textFormatFlags |= TextFormatFlags.PreserveGraphicsClipping;
					}
					if (e.HighlightWords != null)
					{
						TextRendererEx.DrawTextWithHighlightAndOffset(e.Graphics, text, e.HighlightWords, 0, e.Font, e.ClientBounds, e.TextColor, Color.Transparent, e.HighlightColor, textFormatFlags);
					}
					else
					{
						TextRendererEx.DrawText(e.Graphics, text, e.Font, e.ClientBounds, e.TextColor, textFormatFlags);
					}
					e.Handled = true;
				}
				else
				{
					if (e.Column.Name == SubjectColumnName && !parentItemList.DataGrid.MultiLine)
					{
						e.Handled = true;
						e.Graphics.FillRectangle(e.BackBrush!, e.ClientBounds);
						// num is the width used on the left by category labels; num2 is the width
						// reserved on the right for icons, the count badge and the folder name.
						int num = 0;
						int num2 = 0;
						bool flag = false;
						bool flag2 = false;
						bool flag3 = false;
						bool flag4 = false;
						bool flag5 = false;
						bool flag6 = false;
						bool flag7 = false;
						bool flag8 = false;
						bool flag9 = false;
						bool flag10 = false;
						bool flag11 = false;
						// Records which indicator columns exist in the grid. An indicator that
						// already has its own column is not repeated inline in the subject cell.
						foreach (DataGridColumn column in parentItemList.DataGrid.Columns)
						{
							if (column.Name == MessageItemBehaviour<ConversationItem, MailItem>.CATEGORY_COLUMN_NAME)
							{
								flag = true;
							}
							else if (column.Name == MessageItemBehaviour<ConversationItem, MailItem>.AttachmentColumnName)
							{
								flag2 = true;
							}
							else if (column.Name == MessageItemBehaviour<ConversationItem, MailItem>.EncryptedColumnName)
							{
								flag3 = true;
							}
							else if (column.Name == MessageItemBehaviour<ConversationItem, MailItem>.SignedColumnName)
							{
								flag4 = true;
							}
							else if (column.Name == MessageItemBehaviour<ConversationItem, MailItem>.SnoozedColumnName)
							{
								flag5 = true;
							}
							else if (column.Name == "MessageCount")
							{
								flag6 = true;
							}
							else if (column.Name == MessageItemBehaviour<ConversationItem, MailItem>.TrackingPixelColumnName)
							{
								flag7 = true;
							}
							else if (column.Name == MessageItemBehaviour<ConversationItem, MailItem>.NoteColumnName)
							{
								flag8 = true;
							}
							else if (column.Name == MessageItemBehaviour<ConversationItem, MailItem>.SyncStateColumnName)
							{
								flag9 = true;
							}
							else if (column.Name == MessageItemBehaviour<ConversationItem, MailItem>.FolderColumnName)
							{
								flag11 = true;
							}
							else if (column.Name == MessageItemBehaviour<ConversationItem, MailItem>.PreviewColumnName)
							{
								flag10 = true;
							}
						}
						IColorTheme activeTheme = ThemeManager.Instance.GetActiveTheme(parentItemList);
						List<Image>? list = null;
						// Each inline indicator adds one scaled16 width to num2 and its image to
						// list. The images are later drawn left to right in the order they were
						// added here.
						if (!flag2 && ((conversationItem != null && conversationItem.HasAttachments) || (mailItem != null && mailItem.HasAttachments)))
						{
							num2 += scaled16.Width;
							(list ?? (list = new List<Image>())).Add(MultiResImageResources.Attachment.GetSuitableImageForSizeRecolored(null, scaled16, Color.Black, activeTheme.MainFormGridImageTintColor).EnsureNotNull());
						}
						if (!flag3 && ((conversationItem != null && conversationItem.HasEncryptedMessages) || (mailItem != null && mailItem.IsEncrypted)))
						{
							num2 += scaled16.Width;
							(list ?? (list = new List<Image>())).Add(MultiResImageResources.Encrypt.GetSuitableImageForSizeRecolored(null, scaled16, Color.Black, activeTheme.MainFormGridImageTintColor).EnsureNotNull());
						}
						if (!flag4 && ((conversationItem != null && conversationItem.HasSignedMessages) || (mailItem != null && mailItem.IsSigned)))
						{
							num2 += scaled16.Width;
							(list ?? (list = new List<Image>())).Add(MultiResImageResources.Sign.GetSuitableImageForSizeRecolored(null, scaled16, Color.Black, activeTheme.MainFormGridImageTintColor).EnsureNotNull());
						}
						if (!flag5 && ((conversationItem != null && conversationItem.EverSnoozed) || (mailItem != null && mailItem.EverSnoozed)))
						{
							num2 += scaled16.Width;
							(list ?? (list = new List<Image>())).Add(MultiResImageResources.Snooze.GetSuitableImageForSizeRecolored(null, scaled16, Color.Black, activeTheme.MainFormGridImageTintColor).EnsureNotNull());
						}
						if (!flag7 && ((conversationItem != null && conversationItem.ShowTrackingPixelIndicator) || (mailItem != null && mailItem.HasTrackingPixel)))
						{
							num2 += scaled16.Width;
							(list ?? (list = new List<Image>())).Add(MultiResImageResources.TrackingPixel.GetSuitableImageForSizeRecolored(null, scaled16, Color.Black, activeTheme.MainFormGridImageTintColor).EnsureNotNull());
						}
						if (!flag8 && ((conversationItem != null && conversationItem.HasNotes) || (mailItem != null && mailItem.HasNotes)))
						{
							num2 += scaled16.Width;
							(list ?? (list = new List<Image>())).Add(MultiResImageResources.Note.GetSuitableImageForSizeRecolored(null, scaled16, Color.Black, activeTheme.MainFormGridImageTintColor).EnsureNotNull());
						}
						// Any sync state other than Synchronized gets an icon: PendingMove shows
						// the move icon, every other unsynced state shows the uploading icon.
						if (!flag9 && mailItem2 != null && mailItem2.SyncState != MailSyncState.Synchronized)
						{
							num2 += scaled16.Width;
							(list ?? (list = new List<Image>())).Add((mailItem2.SyncState == MailSyncState.PendingMove ? MultiResImageResources.MoveMail : MultiResImageResources.Uploading).GetSuitableImageForSizeRecolored(null, scaled16, Color.Black, activeTheme.MainFormGridImageTintColor).EnsureNotNull());
						}
						if (conversationItem != null && !flag6)
						{
							long messageCount2 = conversationItem.MessageCount;
							if (messageCount2 > 1)
							{
								// Badge width grows with the digit count. For 12 messages the
								// length is 2, giving 17 + 2*6 + 5 = 34 logical pixels before
								// scaling.
								int length = conversationItem.MessageCount.ToString().Length;
								int num3 = ScaleUtils.Scale(parentItemList, 17 + length * 6 + 5);
								Rectangle rectangle = new Rectangle(e.ClientBounds.Right - num3, e.ClientBounds.Top, num3, e.ClientBounds.Height);
								DrawMessageCount(e.Column, e.Graphics, rectangle, e.RowIndex, messageCount2);
								num2 += num3;
								// The badge bounds are kept in the messageCountRect field for use
								// outside this method.
								messageCountRect = new Rectangle(rectangle.Left, rectangle.Top, rectangle.Width, rectangle.Height);
							}
						}
						if (list != null)
						{
							// Icons start at Right - num2, and num2 already includes the badge
							// width, so they end where the badge begins. With two icons of 16 and
							// a badge of 34, num2 = 66: the icons sit at Right-66 and Right-50,
							// and the badge starts at Right-34.
							Rectangle rectangle2 = new Rectangle(e.ClientBounds.Right - num2, e.ClientBounds.Top + (e.ClientBounds.Height - scaled16.Height) / 2, scaled16.Width, scaled16.Height);
							foreach (Image item in list)
							{
								e.Graphics.DrawImage(item, rectangle2);
								rectangle2.X += scaled16.Width;
							}
						}
						// A fixed 6-pixel gap is added only when something was reserved on the
						// right.
						if (num2 > 0)
						{
							num2 += 6;
						}
						TextFormatFlags flags = TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.EndEllipsis | TextFormatFlags.TextBoxControl | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
						// Falls back from the conversation subject to the mail envelope subject,
						// then to an empty string.
						string text2 = conversationItem?.Subject ?? mailItem?.Envelope.Subject ?? string.Empty;
						if (mailItem != null)
						{
							// For a mail sub-row, the preview text replaces the subject unless a
							// separate preview column exists.
							if (!flag10 && mailItem.Preview != null)
							{
								text2 = mailItem.Preview;
							}
							if (!flag11 && mailItem != null && MailClient.Program.Settings.ConversationsShowMessagesFromOtherFolders)
							{
								string folderName = mailItem.DisplayFolderName;
								if (!string.IsNullOrEmpty(folderName))
								{
									Rectangle rectangle3 = DrawFolderName(e, num2, activeTheme, flags, folderName, mailItem.Folder.SpecialType == SpecialFolderType.Junk);
									// Reserves the folder label width plus a 6-pixel gap, and 6
									// more when nothing was reserved before. For example, num2 = 0
									// with a 40-pixel label gives 52.
									num2 += rectangle3.Width + 6 + ((num2 > 0) ? 0 : 6);
								}
							}
						}
						// Categories are drawn inline unless they have their own column or the
						// setting sends them to the notification side panel.
						if (!flag && MailClient.Program.Settings.InlinedTagsInSinglelineOptions != ShowTagsOptionsSingleline.CategoriesInNotificationSidePanel)
						{
							SizeF scaleFactor = ScaleUtils.GetScaleFactor(parentItemList);
							Size size = TextRenderer.MeasureText(e.Graphics, text2, e.Font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
							// num4 is the width left after the right-side items. num5 is what
							// would remain after keeping room for the subject, capped at 100
							// scaled pixels. With num4 = 300 and a 250-pixel subject, 100 is kept,
							// so num5 = 200; full labels of 220 exceed that and the compact width
							// is used instead.
							int num4 = e.ClientBounds.Width - num2;
							int num5 = num4 - Math.Min(size.Width, ScaleUtils.Scale(scaleFactor, 100));
							IEnumerable<CategoryItem> enumerable = Enumerable.Empty<CategoryItem>();
							if (conversationItem != null)
							{
								enumerable = CommonOperations.GetDisplayCategories(conversationItem, parentItemList.Folder, true, false);
							}
							else if (mailItem != null)
							{
								enumerable = CommonOperations.GetDisplayCategories(mailItem, parentItemList.Folder, !e.Column.IsSubItemColumn, e.Column.IsSubItemColumn);
							}
							if (enumerable.Any())
							{
								// The category font is created once at 90% of the list font size
								// and reused for later cells.
								if (categoryFont == null)
								{
									categoryFont = FontCache.CreateFont(parentItemList.Font.FontFamily, parentItemList.Font.SizeInPoints * 0.9f);
								}
								if (!UseCompactCategories)
								{
									num = CategoryPaintUtils.GetTotalCategoryWidth(enumerable, categoryFont, scaleFactor, cachedStringWidths);
									if (num5 < num)
									{
										num = CategoryPaintUtils.GetTotalCategoryCompactWidth(enumerable, scaleFactor);
									}
								}
								else
								{
									num = CategoryPaintUtils.GetTotalCategoryCompactWidth(enumerable, scaleFactor);
								}
								// If even the chosen width does not fit in num4, categories are
								// dropped and num returns to 0, so the subject keeps the whole
								// left side.
								if (num4 >= num)
								{
									Color? color = foregroundPen?.Color;
									Color textColor = e.TextColor;
									// A new pen is created only when there is none yet or the cell
									// text colour differs from the cached pen's colour.
									if (!color.HasValue || color.GetValueOrDefault() != textColor)
									{
										foregroundPen = new Pen(e.TextColor);
									}
									CategoryPaintUtils.DrawCategories(e.Graphics, new Rectangle(e.ClientBounds.X, e.ClientBounds.Y, num, e.ClientBounds.Height), enumerable, categoryFont, cachedStringWidths, scaleFactor, foregroundPen, UseCompactCategories);
									// Adds a 6-pixel gap between the categories and the subject
									// text.
									num += 6;
								}
								else
								{
									num = 0;
								}
							}
						}
						// The text area is the cell shrunk by num on the left and by num2 on the
						// right.
						Rectangle clientBounds = e.ClientBounds;
						clientBounds.X += num;
						clientBounds.Width -= num + num2;
						TextRendererEx.DrawTextWithHighlightAndOffset(e.Graphics, text2, e.HighlightWords, 0, e.Font, clientBounds, e.TextColor, Color.Transparent, e.HighlightColor, TextFormatFlags.NoPadding | flags);
					}
					else
					{
						// Multi-line folder cell. A row that is neither a conversation nor a mail
						// item returns without setting e.Handled.
						if (e.Column.Name == FolderColumnName && parentItemList.DataGrid.MultiLine && e.Column.MultiLineContentPosition != null)
						{
							if (conversationItem == null && mailItem == null)
							{
								return;
							}
							// Conversations get their folder text from the list; a mail item shows
							// its folder only when messages from other folders are enabled.
							// e.Handled is set even when the text is empty, so no base text is
							// drawn.
							string folderName2 = ((conversationItem != null) ? parentItemList.GetFolderTextConversation(conversationItem, withNameTranslation: false) : (MailClient.Program.Settings.ConversationsShowMessagesFromOtherFolders ? mailItem.DisplayFolderName : string.Empty));
							if (!string.IsNullOrEmpty(folderName2))
							{
								DrawFolderName(e, null, ThemeManager.Instance.GetActiveTheme(parentItemList), TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.EndEllipsis | TextFormatFlags.TextBoxControl | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter, folderName2, mailItem != null && mailItem.Folder.SpecialType == SpecialFolderType.Junk);
							}
							e.Handled = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Paints a themed rounded rectangle holding the count and an arrow showing whether the
		/// row's sub-items are expanded, then restores the caller's smoothing mode.
		/// </summary>
		private void DrawMessageCount(DataGridColumn column, Graphics graphics, Rectangle clientBounds, int rowIndex, long messageCount)
		{
			System.Drawing.Drawing2D.SmoothingMode smoothingMode = graphics.SmoothingMode;
			SizeF scaleFactor = ScaleUtils.GetScaleFactor(parentItemList);
			// The badge font is created on first use at 90% of the grid font size.
			if (messageCountFont == null)
			{
				messageCountFont = FontCache.CreateFont(parentItemList.DataGrid.Font.Name, parentItemList.DataGrid.Font.SizeInPoints * 0.9f);
			}
			int height = messageCountFont.Height;
			// Badge height is the font height but at least 16 scaled pixels, and never taller than
			// the cell. With font height 13, scale 1 and a 20-pixel cell, height is 16 and the top
			// is Y + 2.
			int num = Math.Min(Math.Max(height, ScaleUtils.Scale(scaleFactor, 16)), clientBounds.Height);
			int num2 = clientBounds.Height - num;
			int num3 = clientBounds.Y + num2 / 2;
			// In multi-line mode the column's flags override centring: Bottom aligns the badge to
			// the cell bottom, and neither Bottom nor VerticalCenter aligns it to the top.
			if (column.MultiLineContentPosition != null)
			{
				if ((column.MultiLineContentPosition.TextFlags & TextFormatFlags.Bottom) != 0)
				{
					num3 = clientBounds.Bottom - num;
				}
				else if ((column.MultiLineContentPosition.TextFlags & TextFormatFlags.VerticalCenter) == 0)
				{
					num3 = clientBounds.Y;
				}
			}
			int num5 = ScaleUtils.Scale(scaleFactor, 1);
			// The half-pixel offsets place the anti-aliased outline on pixel boundaries. The badge
			// is 4 scaled pixels narrower than the cell.
			RectangleF rect = new RectangleF((float)clientBounds.X + (float)num5 - 0.5f, (float)num3 - 0.5f, clientBounds.Width - ScaleUtils.Scale(scaleFactor, 4), num);
			// A height with a remainder after division by 2 is grown by one scaled pixel and moved
			// up by the same amount. For example, 15 becomes 16 with Y one pixel higher.
			if (rect.Height % 2f > 0f)
			{
				rect.Y -= num5;
				rect.Height += num5;
			}
			// A zero or negative width or height paints nothing and leaves SmoothingMode
			// untouched.
			if (!(rect.Width <= 0f) && !(rect.Height <= 0f))
			{
				graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				IColorTheme activeTheme = ThemeManager.Instance.GetActiveTheme(parentItemList);
				RectangleF rect2 = rect;
				rect2.Height += 0.5f;
				using System.Drawing.Drawing2D.GraphicsPath path = ExtendedGraphics.GetRoundedRect(rect2, 3f);
				using SolidBrush brush = new SolidBrush(activeTheme.MainFormGridConversationCountBackground);
				graphics.FillPath(brush, path);
				// The arrow bitmaps are built on first use; on macOS they are rebuilt on every
				// call.
				if (bitmapArrowDown == null || OperatingSystem.IsMacOS())
				{
					RefreshBitmaps(graphics);
				}
				// The down arrow marks the row whose sub-items are currently expanded; every other
				// row gets the right arrow.
				Image image = ((parentItemList.DataGrid.SubItemsExpandedItemRow == rowIndex) ? bitmapArrowDown : bitmapArrowRight);
				// The arrow is inset from the badge's right edge by three quarters of an icon plus
				// 3 scaled pixels and centred vertically in the badge.
				Rectangle rectangle = new Rectangle((int)(Math.Ceiling(rect.X) + rect.Width - scaled16.Width * 3 / 4 - ScaleUtils.Scale(scaleFactor, 3)), (int)(Math.Ceiling(rect.Y) + (rect.Height - scaled16.Height) / 2f), scaled16.Width, scaled16.Height);
				graphics.DrawImage(image, rectangle);
				int width = TextRendererEx.MeasureText(messageCount.ToString(), messageCountFont!, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding | TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter).Width;
				// The count text box ends near the arrow's left edge and is 8 scaled pixels wider
				// than the measured text, which is centred inside it.
				RectangleF rectangleF = new RectangleF((float)rectangle.X - (float)width - (float)num5, rect.Y + (rect.Height - height) / 2f, (float)width + (float)ScaleUtils.Scale(scaleFactor, 8), height);
				// On macOS the text rectangle is shifted down by one pixel before drawing.
				Rectangle rectangle2 = (OperatingSystem.IsMacOS() ? CommonUIUtils.Move(CommonUIUtils.ToRectangle(rectangleF), 0, 1) : Rectangle.Round(rectangleF));
				TextRendererEx.DrawText(graphics, messageCount.ToString(), messageCountFont!, rectangle2, activeTheme.MainFormGridConversationCountForeground, TextFormatFlags.NoPadding | TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
				graphics.SmoothingMode = smoothingMode;
			}
		}

		/// <summary>
		/// myAddress is set to the first address of the folder's bound MailAccount when IsSet holds
		/// for it, and cleared for other view providers. The view itself comes from
		/// CreateConversationView with the list's modifiers and the given sort.
		/// </summary>
		public override ICollectionView<ConversationItem> CreateView(IViewProvider viewProvider, IUIDispatcher dispatcher, CancellationToken cancellationToken, params SortField[] sortFields)
		{
			MailAccount? mailAccount;
			if (viewProvider is MailClient.Storage.Application.Folder folder && (mailAccount = folder.Account.GetBindingAccount<MailAccount>()).IsSet())
			{
				myAddress = mailAccount?.MailAddresses.FirstOrDefault();
			}
			else
			{
				myAddress = null;
			}
			return viewProvider.CreateConversationView(dispatcher, cancellationToken, parentItemList.ViewModifiers, sortFields);
		}

		/// <summary>
		/// Colours are chosen in priority order: the unread colour, then the category colour
		/// (conversations only), then the snooze colour for the received column, then the
		/// multi-line position colours, and finally the default grid font colour.
		/// </summary>
		private void DataGrid_CellNeedForegroundColor(object? sender, DataGridCellNeedColorEventArgs e)
		{
			IColorTheme activeTheme = ThemeManager.Instance.GetActiveTheme(parentItemList);
			IMailMessageItem? mailMessageItem = e.BoundObject as IMailMessageItem;
			bool isUnread = mailMessageItem != null && mailMessageItem.IsUnread;
			// flag is true when unread style is BackgroundOnly, or when it follows main-form
			// defaults and the theme enables unread colours. A transparent unread foreground falls
			// through to the later rules.
			bool flag = MailClient.Program.Settings.TextAndBackgroundStyleForUnreadOptions == TextAndBackgroundStyleForUnreadOptions.BackgroundOnly || (MailClient.Program.Settings.TextAndBackgroundStyleForUnreadOptions == TextAndBackgroundStyleForUnreadOptions.MainFormDefaults && activeTheme.UseMessagesUnreadColorsByDefault);
			if (isUnread && !activeTheme.MessagesUnreadForeground.IsTransparent() && flag)
			{
				e.Color = activeTheme.MessagesUnreadForeground;
				return;
			}
			if (e.BoundObject is ConversationItem conversationItem)
			{
				Color primaryCategoryColor = parentItemList.DataGrid.ForeColor;
				// The lambda's out argument writes the first non-system category's colour into
				// primaryCategoryColor, which is then adjusted for contrast against the grid
				// background.
				if (MailClient.Program.Settings.UseCategoryColorsForLists && MailClient.UI.Categories.CommonOperations.GetDisplayCategories(conversationItem, parentItemList.Folder, true, false).FirstOrDefault((CategoryItem c) => !c.IsSystemCategory && c.TryGetDrawingColor(out primaryCategoryColor)) != null)
				{
					e.Color = PaintUtils.ChangeColorForLowContrast(primaryCategoryColor, parentItemList.DataGrid.BackColor);
				}
				else if (e.Column.Name == ReceivedColumnName && conversationItem.ShowAfterDate > conversationItem.ReceivedDate)
				{
					e.Color = activeTheme.MainFormGridSnoozeFontColor;
				}
				else if (parentItemList.DataGrid.MultiLine)
				{
					if (e.Column == firstTextColumn)
					{
						e.Color = activeTheme.MessagesMultilineFirstLineColor;
					}
					else if (e.Column == timeColumn)
					{
						e.Color = activeTheme.MessagesMultilineTimeColor;
					}
					else if (e.Column.Name == PreviewColumnName || e.Column.Name == FolderColumnName || e.Column.Name == RsvpColumnName)
					{
						e.Color = activeTheme.MessagesMultilineThirdLineColor;
					}
					else
					{
						// Columns not matched above use the first-line colour for unread rows and
						// the second-line colour for read ones.
						e.Color = (isUnread ? activeTheme.MessagesMultilineFirstLineColor : activeTheme.MessagesMultilineSecondLineColor);
					}
				}
				else
				{
					e.Color = activeTheme.MainFormDataGridColors.FontColor;
				}
			}
			else if (e.BoundObject is MailItem mailItem)
			{
				if (e.Column.Name == ReceivedColumnName && mailItem.ShowAfterDate > mailItem.ReceivedDate)
				{
					e.Color = activeTheme.MainFormGridSnoozeFontColor;
				}
				else if (parentItemList.DataGrid.MultiLine)
				{
					if (e.Column == subItemsFirstTextColumn)
					{
						e.Color = activeTheme.MessagesMultilineFirstLineColor;
					}
					else if (e.Column == subItemsTimeColumn)
					{
						e.Color = activeTheme.MessagesMultilineTimeColor;
					}
					else if (e.Column.Name == PreviewColumnName || e.Column.Name == FolderColumnName || e.Column.Name == RsvpColumnName)
					{
						e.Color = ThemeManager.Instance.GetActiveTheme(this).MessagesMultilineThirdLineColor;
					}
					else
					{
						// Unlike conversation rows, remaining sub-row columns always use the
						// second-line colour, because unread rows have already returned through
						// the unread rule when it applies.
						e.Color = activeTheme.MessagesMultilineSecondLineColor;
					}
				}
				else
				{
					e.Color = activeTheme.MainFormDataGridColors.FontColor;
				}
			}
		}
	}
}
