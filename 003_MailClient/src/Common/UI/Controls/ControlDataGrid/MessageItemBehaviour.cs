using System.Drawing;
using System.Windows.Forms;
using MailClient.Categories;
using MailClient.Common.UI.Themes;
using MailClient.Contact;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail.Query;
using MailClient.UI;
using MailClient.UI.Categories;
using MailClient.UI.Controls;
using MailClient.UI.Controls.Mail;
using MailClient.UI.Controls.tplItems;
using MailClient.UI.DataObjects;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// The item behaviour of the mail lists, whose rows (T1: conversations or mails) can be expanded
/// into their mails (T2): the mail columns, the multiline layout with the sender's picture, the
/// read and flag icons, the categories and the trash of the hovered row, and the sub-item rows.
/// </summary>
public class MessageItemBehaviour<T1, T2> : controlItemListGeneric<T1>.ItemBehaviour
	where T1 : StoredItem
	where T2 : StoredItem
{
	public const string PriorityColumnName = "Priority";
	public const string SizeColumnName = "Size";
	public const string FolderColumnName = "Folder";
	public const string IconColumnName = "Icon";
	public const string FromColumnName = "From";
	public const string ToColumnName = "To";
	public const string TrashColumnName = "Trash";
	public const string AccountColumnName = "Account";
	public const string AccountNameColumnName = "AccountName";
	public const string SentColumnName = "Sent";
	public const string ReceivedColumnName = "Received";
	public const string DeliveredColumnName = "Delivered";
	public const string SubjectColumnName = "Subject";
	public const string PreviewColumnName = "Preview";
	public const string ClassificationColumnName = "Classification";
	public const string EncryptedColumnName = "Encrypted";
	public const string SignedColumnName = "Signed";
	public const string FlagColumnName = "Flag";
	public const string SnoozedColumnName = "Snoozed";
	public const string TrackingPixelColumnName = "TrackingPixel";
	public const string NoteColumnName = "Note";
	public const string SyncStateColumnName = "SyncState";
	public const string RsvpColumnName = "Rsvp";
	public const string AttachmentColumnName = "Attachment";
	public const string AvatarColumnName = "Avatar";

	private const int AVATAR_SIZE = 32;

	protected DataGridColumn? firstTextColumn;
	protected DataGridColumn? secondTextColumn;
	protected DataGridColumn? thirdTextColumn;
	protected DataGridColumn? timeColumn;
	protected DataGridColumn? avatarColumn;
	protected DataGridColumn? trashColumn;
	protected DataGridColumn? folderColumn;
	protected DataGridColumn? rsvpColumn;
	protected DataGridColumn? categoryColumn;
	protected DataGridColumn? accountColumn;
	protected DataGridColumn? iconColumn;

	/// <summary>
	/// 16 x 16 scaled for the DPI of the list; the size of the icons of the cells.
	/// </summary>
	protected Size scaled16;

	/// <summary>
	/// The font of the category chips and of the folder names (made when first drawn).
	/// </summary>
	protected Font? categoryFont;
	protected Font? folderNameFont;

	/// <summary>
	/// The pen of the category chips' outline (made again when the text color changes).
	/// </summary>
	protected Pen? foregroundPen;

	/// <summary>
	/// The measured widths of the category names.
	/// </summary>
	protected readonly Dictionary<string, int> cachedStringWidths = new Dictionary<string, int>();

	private readonly UIAvatarImageCache avatarCache;
	private readonly Dictionary<string, IContact?> contactsByAddress = new Dictionary<string, IContact?>(StringComparer.OrdinalIgnoreCase);
	private int previewMaxNumberOfLines = 1;
	private bool showAvatar;

	public MessageItemBehaviour(controlItemList parentControl)
		: base(parentControl)
	{
		scaled16 = ScaleUtils.Scale(parentControl, new Size(16, 16));
		showAvatar = Program.Settings.ShowAvatarsInMessageList;
		avatarCache = new UIAvatarImageCache(Program.AvatarManager);
		avatarCache.AvatarUpdated += AvatarCache_AvatarUpdated;
		parentControl.DataGrid.NeedSubItemsDataSource += DataGrid_NeedSubItemsDataSource;
		parentControl.DataGrid.HoveredRowChanged += DataGrid_HoveredRowChanged;
	}

	public override void Dispose()
	{
		parentItemList.DataGrid.NeedSubItemsDataSource -= DataGrid_NeedSubItemsDataSource;
		parentItemList.DataGrid.HoveredRowChanged -= DataGrid_HoveredRowChanged;
		avatarCache.AvatarUpdated -= AvatarCache_AvatarUpdated;
		avatarCache.Dispose();
		base.Dispose();
	}

	/// <summary>
	/// True for the list of mails, false for the list of conversations.
	/// </summary>
	protected virtual bool IsMailBehavior => true;

	public override ItemType CategoryParentType => ItemType.Mail;

	public override ICollectionView<T1> CreateView(IViewProvider viewProvider, MailClient.Storage.Views.IUIDispatcher dispatcher, CancellationToken cancellationToken, params MailClient.Storage.Query.SortField[] sortFields)
	{
		return (ICollectionView<T1>)(object)viewProvider.CreateMailView(dispatcher, cancellationToken, parentItemList.ViewModifiers, sortFields);
	}

	#region Settings

	/// <summary>
	/// The number of lines of the preview in the multiline layout (0: no preview).
	/// </summary>
	public int PreviewMaxNumberOfLines
	{
		get => previewMaxNumberOfLines;
		set
		{
			if (previewMaxNumberOfLines == value)
				return;
			previewMaxNumberOfLines = Math.Max(0, value);
			ReloadSettings();
			parentItemList.DataGrid.Invalidate();
		}
	}

	/// <summary>
	/// Whether the pictures of the senders are shown in the multiline layout.
	/// </summary>
	public bool ShowAvatar
	{
		get => showAvatar;
		set
		{
			if (showAvatar == value)
				return;
			showAvatar = value;
			ReloadSettings();
			parentItemList.DataGrid.Invalidate();
		}
	}

	/// <summary>
	/// The width (unscaled) the sender's picture takes in the multiline layout.
	/// </summary>
	protected int CurrentAvatarColumnSize => ShowAvatar && HasAvatarColumn() ? AVATAR_SIZE + 6 : 0;

	/// <summary>
	/// Whether the categories are drawn as small colored dots rather than named chips.
	/// </summary>
	public virtual bool UseCompactCategories => false;

	/// <summary>
	/// Whether the synchronization state column is offered: for folders kept in step with a
	/// server.
	/// </summary>
	protected bool ShowSyncStateColumn => parentItemList.Folder is Folder folder && folder.Account != null && !folder.Type.HasFlag(FolderType.Virtual);

	/// <summary>
	/// The multiline layout of the mail lists is placed by the behaviour.
	/// </summary>
	public override bool UseCustomLayout => true;

	public override string GetFontSelectionBindingProperty()
	{
		return nameof(MailItem.IsUnread);
	}

	public override void ReloadSettings()
	{
		contactsByAddress.Clear();
		base.ReloadSettings();
		ControlDataGrid grid = parentItemList.DataGrid;
		grid.SubItemsColumns.Clear();
		foreach (DataGridColumn column in GetSubItemsColumns(grid.Columns.ToList()))
			grid.SubItemsColumns.Add(column);
		grid.SubItemsBindingFontSelectionProperty = GetSubItemFontSelectionBindingProperty();
	}

	public override void Scale()
	{
		scaled16 = ScaleUtils.Scale(parentItemList, new Size(16, 16));
		categoryFont = null;
		folderNameFont = null;
		cachedStringWidths.Clear();
		avatarCache.Clear();
		base.Scale();
	}

	public override void OnThemeChanged()
	{
		foreach (DataGridColumn column in parentItemList.DataGrid.Columns)
			SetColumnImages(column);
		base.OnThemeChanged();
	}

	#endregion

	#region Columns

	public override DataGridColumn CreateDataGridColumn(string name)
	{
		DataGridColumn column;
		string dateFormat = Program.Settings.ShowCompleteDate ? "g" : "[smart2]";
		switch (name)
		{
			case IconColumnName:
				column = ImageColumn(name, MailClient.Resources.UI.Controls_base.ReadStatus);
				column.UseCustomBinding = true;
				break;
			case FlagColumnName:
				column = ImageColumn(name, MailClient.Resources.UI_base.Flag);
				column.SetBindingImage(nameof(MailItem.Flagged));
				break;
			case AttachmentColumnName:
				column = ImageColumn(name, MailClient.Resources.UI_base.Attachment);
				column.SetBindingImage(nameof(MailItem.HasAttachments));
				break;
			case EncryptedColumnName:
				column = ImageColumn(name, MailClient.Resources.UI.Controls_base.Encrypted2);
				column.SetBindingImage(nameof(MailItem.IsEncrypted));
				break;
			case SignedColumnName:
				column = ImageColumn(name, MailClient.Resources.UI.Controls_base.Signed);
				column.SetBindingImage(nameof(MailItem.IsSigned));
				break;
			case SnoozedColumnName:
				column = ImageColumn(name, MailClient.Resources.UI_base.Snoozed);
				column.SetBindingImage(nameof(MailItem.EverSnoozed));
				break;
			case TrackingPixelColumnName:
				column = ImageColumn(name, MailClient.Resources.UI.Controls_base.TrackingPixel);
				column.SetBindingImage(nameof(MailItem.HasTrackingPixel));
				break;
			case NoteColumnName:
				column = ImageColumn(name, MailClient.Resources.UI.Forms.Notes);
				column.SetBindingImage(nameof(MailItem.HasNotes));
				break;
			case SyncStateColumnName:
				column = ImageColumn(name, MailClient.Resources.UI.Mail.SyncState_Column);
				column.UseCustomBinding = true;
				break;
			case TrashColumnName:
				column = ImageColumn(name, MailClient.Resources.UI.Notifications.Delete);
				column.UseCustomBinding = true;
				column.ShowSortArrow = false;
				break;
			case AccountColumnName:
				column = ImageColumn(name, MailClient.Resources.UI_base.AccountIcon);
				column.UseCustomBinding = true;
				break;
			case AvatarColumnName:
				column = ImageColumn(name, MailClient.Resources.UI_base.Avatar);
				column.Width = 30;
				column.UseCustomBinding = true;
				break;
			case RsvpColumnName:
				column = new DataGridColumn(name, MailClient.Resources.UI.Controls_base.rsvp, 24) { AllowSelection = false, UseCustomBinding = true };
				break;
			case SubjectColumnName:
				column = new DataGridColumn(name, MailClient.Resources.UI_base.Subject, 260) { Binding = nameof(MailItem.Subject), UseLetterLookup = true };
				break;
			case PreviewColumnName:
				column = new DataGridColumn(name, MailClient.Resources.UI_base.Preview, 150) { Binding = PreviewColumnName, UseLetterLookup = true, MayContainEmoji = true };
				break;
			case ReceivedColumnName:
				column = new DataGridColumn(name, MailClient.Resources.UI_base.Received, 120) { Binding = nameof(MailItem.ShowAfterDate), DateTimeFormat = dateFormat, UseLetterLookup = false, ContentHorizontalAlign = HorizontalAlignment.Right };
				break;
			case DeliveredColumnName:
				column = new DataGridColumn(name, MailClient.Resources.UI_base.Delivered, 120) { Binding = nameof(MailItem.ReceivedDate), DateTimeFormat = dateFormat, UseLetterLookup = false };
				break;
			case SentColumnName:
				column = new DataGridColumn(name, MailClient.Resources.UI_base.Sent, 120) { DateTimeFormat = dateFormat, UseLetterLookup = false, UseCustomBinding = true };
				break;
			case AccountNameColumnName:
				column = new DataGridColumn(name, MailClient.Resources.UI_base.AccountName, 120) { UseCustomBinding = true, UseLetterLookup = true };
				break;
			case ClassificationColumnName:
				column = new DataGridColumn(name, MailClient.Resources.UI_base.Classification, 60) { Binding = ClassificationColumnName, UseCustomBinding = true, UseLetterLookup = false };
				break;
			case FolderColumnName:
				column = new DataGridColumn(name, MailClient.Resources.UI_base.Folder, 150) { UseCustomBinding = true };
				break;
			case CATEGORY_COLUMN_NAME:
				column = new DataGridColumn(name, MailClient.Resources.UI_base.Tag, 60) { Binding = "Categories", UseCustomEditControl = true, EditMode = EditModeType.CellImmediate, EditStyle = EditStyleType.Popup, CellSpacing = new Padding(2, 1, 2, 1), UseLetterLookup = false };
				break;
			default:
				return base.CreateDataGridColumn(name);
		}
		SetColumnImages(column);
		return column;
	}

	private static DataGridColumn ImageColumn(string name, string text)
	{
		return new DataGridColumn(name, text, 24)
		{
			DisplayMode = DataGridColumn.DisplayModeType.Image,
			HorizontalAlign = HorizontalAlignment.Center,
			ContentHorizontalAlign = HorizontalAlignment.Center,
			ContentVerticalAlign = VerticalAlignment.Center,
			AllowSelection = false,
			UseFixedWidth = true,
			UseLetterLookup = false,
		};
	}

	/// <summary>
	/// Gives the column its images for the active theme.
	/// </summary>
	protected void SetColumnImages(DataGridColumn column)
	{
		SetColumnImagesInt(column, ThemeManager.Instance.GetActiveTheme(parentItemList));
	}

	/// <summary>
	/// Gives the column its header image and the images of its values, tinted for the theme.
	/// </summary>
	protected virtual void SetColumnImagesInt(DataGridColumn column, IColorTheme theme)
	{
		Image Tinted(MailClient.Common.UI.ImageList.ImageList list, Color color) => list.GetSuitableImageForSizeRecolored(null, scaled16, Color.Black, color);
		Color header = theme.MainFormGridHeaderImageTintColor.ReplaceWhenTransparent(GridImageHeaderFallbackColor);
		Color cell = theme.MainFormGridImageTintColor;
		switch (column.Name)
		{
			case FlagColumnName:
				column.Image = Tinted(MultiResImageResources.Flag, header);
				column.SetBindingImage(nameof(MailItem.Flagged), Tinted(MultiResImageResources.Flag, Color.Red), null);
				break;
			case IconColumnName:
				column.Image = Tinted(MultiResImageResources.Read, header);
				break;
			case AttachmentColumnName:
				column.Image = Tinted(MultiResImageResources.Attachment, header);
				column.SetBindingImage(nameof(MailItem.HasAttachments), Tinted(MultiResImageResources.Attachment, cell), null);
				break;
			case EncryptedColumnName:
				column.Image = Tinted(MultiResImageResources.Encrypt, header);
				column.SetBindingImage(nameof(MailItem.IsEncrypted), Tinted(MultiResImageResources.Encrypt, cell), null);
				break;
			case TrackingPixelColumnName:
				column.Image = Tinted(MultiResImageResources.TrackingPixel, header);
				column.SetBindingImage(nameof(MailItem.HasTrackingPixel), Tinted(MultiResImageResources.TrackingPixel, cell), null);
				break;
			case NoteColumnName:
				column.Image = Tinted(MultiResImageResources.Note, header);
				column.SetBindingImage(nameof(MailItem.HasNotes), Tinted(MultiResImageResources.Note, cell), null);
				break;
			case TrashColumnName:
				column.Image = Tinted(MultiResImageResources.Trash, header);
				break;
			case AccountColumnName:
				column.Image = Tinted(MultiResImageResources.UserOutline, header);
				break;
			case AvatarColumnName:
				column.Image = Tinted(MultiResImageResources.UserOutline, header);
				break;
		}
	}

	/// <summary>
	/// Whether the trash of the hovered row (that deletes it) is shown: in folders whose mails
	/// can be deleted.
	/// </summary>
	protected bool ShowTrash()
	{
		return parentItemList.Folder != null;
	}

	/// <summary>
	/// The width (scaled) the trash takes at the right of a row.
	/// </summary>
	protected int GetPreferredWidthForTrash()
	{
		return scaled16.Width + ScaleUtils.Scale(parentItemList, 8);
	}

	/// <summary>
	/// Whether the layout has the column of the senders' pictures.
	/// </summary>
	protected bool HasAvatarColumn()
	{
		return parentItemList.DataGrid.Columns.Any(c => c.Name == AvatarColumnName);
	}

	/// <summary>
	/// Whether the column is the one of the time of the mail.
	/// </summary>
	protected virtual bool IsTimeColumn(DataGridColumn column)
	{
		return column.Name == ReceivedColumnName || column.Name == SentColumnName || column.Name == DeliveredColumnName;
	}

	#endregion

	#region Items

	/// <summary>
	/// The address whose picture the row shows (the sender).
	/// </summary>
	protected virtual MailAddress? GetEmail(object boundObject)
	{
		return boundObject switch
		{
			MailItem mail => mail.Envelope.From,
			ConversationItem conversation => conversation.DataObject?.Envelope.From,
			_ => null,
		};
	}

	/// <summary>
	/// The contact that has the address, or null.
	/// </summary>
	protected IContact? GetContact(MailAddress? address)
	{
		if (address == null || string.IsNullOrEmpty(address.Address))
			return null;
		if (!contactsByAddress.TryGetValue(address.Address, out IContact? contact))
		{
			contact = Program.AccountManager.FindContactByEmail(address.Address).FirstOrDefault();
			contactsByAddress[address.Address] = contact;
		}
		return contact;
	}

	/// <summary>
	/// Whether the item is unread.
	/// </summary>
	protected virtual bool IsItemUnread(object item)
	{
		return item switch
		{
			MailItem mail => mail.IsUnread,
			ConversationItem conversation => conversation.IsUnread,
			_ => false,
		};
	}

	/// <summary>
	/// Whether the item is flagged, and whether it shows the read state icon.
	/// </summary>
	protected virtual void GetItemFlaggedAndIcon(object item, out bool flagged, out bool unread)
	{
		flagged = item switch
		{
			MailItem mail => mail.Flagged,
			ConversationItem conversation => conversation.IsFlagged,
			_ => false,
		};
		unread = IsItemUnread(item);
	}

	/// <summary>
	/// The icon of the read state of the item (of the given size), or null.
	/// </summary>
	protected virtual Image GetUnreadIcon(object boundObject, Size size)
	{
		if (!IsItemUnread(boundObject))
			return null!;
		IColorTheme theme = ThemeManager.Instance.GetActiveTheme(parentItemList);
		return MultiResImageResources.Unread.GetSuitableImageForSizeRecolored(null, size, Color.Black, theme.MessagesUnreadMarkerColor);
	}

	/// <summary>
	/// The text of the tooltip of the synchronization state of the item.
	/// </summary>
	protected string GetSyncStateTooltip(object item)
	{
		MailClient.UI.Controls.ControlMessageDetail.SynchronizationState state = item switch
		{
			MailItem mail => mail.SyncState,
			ConversationItem conversation => conversation.SyncState,
			_ => default,
		};
		return state.ToString();
	}

	public override string GetCellText(int rowIndex, DataGridColumn column, object boundObject)
	{
		if (column.IsSubItemColumn && boundObject is T2 subItem)
			return GetSubItemCellText(rowIndex, column, subItem);
		return base.GetCellText(rowIndex, column, boundObject);
	}

	public override Image GetCellImage(int rowIndex, DataGridColumn column, object boundObject)
	{
		if (column.IsSubItemColumn && boundObject is T2 subItem && boundObject is not T1)
			return GetSubItemCellImage(rowIndex, column, subItem);
		if (column.Name == IconColumnName)
			return GetUnreadIcon(boundObject, scaled16);
		return base.GetCellImage(rowIndex, column, boundObject);
	}

	/// <summary>
	/// The data object of the dragged or copied rows (each with its selected sub-item).
	/// </summary>
	public virtual BaseDataObject GetDataObject(IEnumerable<(T1, T2)> items)
	{
		return GetDataObject(items.Select(i => i.Item1));
	}

	#endregion

	#region Sub-items

	/// <summary>
	/// The sub-items of a row (the mails of a conversation), in their order.
	/// </summary>
	public virtual IList<T2> NeedSubItemsDataSource(T1 boundObject)
	{
		return boundObject is T2 self ? new List<T2> { self } : new List<T2>();
	}

	/// <summary>
	/// Whether the row can be expanded into its sub-items.
	/// </summary>
	public virtual bool CanExpandSubItems(T1 boundObject)
	{
		return false;
	}

	/// <summary>
	/// The columns of the sub-item rows, made for the columns of the rows.
	/// </summary>
	public virtual IEnumerable<DataGridColumn> GetSubItemsColumns(List<DataGridColumn> columns)
	{
		return Enumerable.Empty<DataGridColumn>();
	}

	/// <summary>
	/// The property of the sub-items whose value makes their row bold.
	/// </summary>
	public virtual string GetSubItemFontSelectionBindingProperty()
	{
		return nameof(MailItem.IsUnread);
	}

	/// <summary>
	/// The text of a cell of a sub-item row.
	/// </summary>
	public virtual string GetSubItemCellText(int rowIndex, DataGridColumn column, T2 item)
	{
		return GetBoundText(column, item);
	}

	/// <summary>
	/// The image of a cell of a sub-item row.
	/// </summary>
	public virtual Image GetSubItemCellImage(int rowIndex, DataGridColumn column, T2 item)
	{
		if (column.Name == IconColumnName)
			return GetUnreadIcon(item, scaled16);
		object? value = parentItemList.DataGrid.GetBoundValue(item, column);
		return (column.ImageBinding?.GetImage(value) ?? value as Image)!;
	}

	private void DataGrid_NeedSubItemsDataSource(object? sender, DataGridNeedSubItemsDataSourceEventArgs e)
	{
		if (e.BoundObject is T1 row && CanExpandSubItems(row))
			e.DataSource = (System.Collections.IList)NeedSubItemsDataSource(row);
	}

	#endregion

	#region Drawing

	/// <summary>
	/// Draws the picture of the sender in the avatar column, the read and flag icons of the
	/// multiline layout and the trash of the hovered row.
	/// </summary>
	public override void DataGrid_DrawCell(object sender, DrawDataGridCellEventArgs e)
	{
		base.DataGrid_DrawCell(sender, e);
		if (e.Handled || e.BoundObject == null)
			return;
		ControlDataGrid grid = parentItemList.DataGrid;

		if (e.Column.Name == AvatarColumnName)
		{
			e.Graphics.FillRectangle(e.BackBrush, e.ClientBounds);
			if (ShowAvatar)
			{
				MailAddress? address = GetEmail(e.BoundObject);
				int size = Math.Min(Math.Min(e.ClientBounds.Width, e.RowBounds.Height), ScaleUtils.Scale(parentItemList, AVATAR_SIZE));
				Image? avatar = avatarCache.GetAvatar(GetContact(address) as MailClient.Storage.Application.Contact.ContactItem, address, new Size(size, size));
				if (avatar != null)
					AvatarPaintUtils.DrawAvatar(e.Graphics, avatar, new Rectangle(e.ClientBounds.X + (e.ClientBounds.Width - size) / 2, e.ClientBounds.Y + (e.ClientBounds.Height - size) / 2, size, size));
			}
			e.Handled = true;
		}
		else if (e.Column.Name == TrashColumnName)
		{
			e.Graphics.FillRectangle(e.BackBrush, e.ClientBounds);
			if (e.RowIndex == grid.HoveredRow && !grid.InSelectMode)
			{
				Rectangle bounds = grid.MultiLine ? GetTrashBoundsForRow(e.RowIndex) : new Rectangle(e.ClientBounds.X + (e.ClientBounds.Width - scaled16.Width) / 2, e.ClientBounds.Y + (e.ClientBounds.Height - scaled16.Height) / 2, scaled16.Width, scaled16.Height);
				IColorTheme theme = ThemeManager.Instance.GetActiveTheme(parentItemList);
				e.Graphics.DrawImage(MultiResImageResources.Trash.GetSuitableImageForSizeRecolored(null, scaled16, Color.Black, theme.MainFormGridImageTintColor), bounds);
			}
			e.Handled = true;
		}
		else if (grid.MultiLine && (e.Column.Name == IconColumnName || e.Column.Name == FlagColumnName))
		{
			GetItemFlaggedAndIcon(e.BoundObject, out bool flagged, out bool unread);
			Rectangle unreadBounds, flaggedBounds;
			if (HasAvatarColumn() && ShowAvatar)
				GetUnreadFlagIconBoundsWithAvatar(e.ClientBounds, e.RowBounds, e.RowIndex, e.Column.IsSubItemColumn, false, flagged, unread, null, out unreadBounds, out flaggedBounds);
			else
				GetUnreadFlagIconBoundsWithoutAvatar(e.Column, e.RowBounds, e.RowIndex, false, flagged, unread, out unreadBounds, out flaggedBounds);
			e.Graphics.FillRectangle(e.BackBrush, e.ClientBounds);
			if (!unreadBounds.IsEmpty && GetUnreadIcon(e.BoundObject, scaled16) is { } unreadIcon)
				e.Graphics.DrawImage(unreadIcon, unreadBounds);
			if (!flaggedBounds.IsEmpty)
				e.Graphics.DrawImage(MultiResImageResources.Flag.GetSuitableImageForSizeRecolored(null, scaled16, Color.Black, Color.Red), flaggedBounds);
			e.Handled = true;
		}
	}

	/// <summary>
	/// The bounds of the read and flag icons of a row whose layout has the sender's picture:
	/// the icons sit one above the other in the column's cell. onlyWhenSet leaves the bounds of an
	/// icon that is not shown (not unread, not flagged) empty; iconSize overrides the icon size.
	/// </summary>
	protected void GetUnreadFlagIconBoundsWithAvatar(Rectangle cellBounds, Rectangle rowBounds, int rowIndex, bool isSubItem, bool forHitTest, bool isFlagged, bool isUnread, Size? iconSize, out Rectangle unreadBounds, out Rectangle flaggedBounds)
	{
		Size size = iconSize ?? scaled16;
		int x = cellBounds.X + (cellBounds.Width - size.Width) / 2;
		unreadBounds = isUnread || forHitTest ? new Rectangle(x, cellBounds.Y, size.Width, size.Height) : Rectangle.Empty;
		flaggedBounds = isFlagged || forHitTest ? new Rectangle(x, Math.Min(cellBounds.Bottom, rowBounds.Bottom) - size.Height, size.Width, size.Height) : Rectangle.Empty;
	}

	/// <summary>
	/// The bounds of the read and flag icons of a row whose layout has no picture: the icons sit
	/// at the left of the row, the read icon on the first line and the flag on the second.
	/// </summary>
	protected void GetUnreadFlagIconBoundsWithoutAvatar(DataGridColumn column, Rectangle rowBounds, int rowIndex, bool forHitTest, bool isFlagged, bool isUnread, out Rectangle unreadBounds, out Rectangle flaggedBounds)
	{
		ControlDataGrid grid = parentItemList.DataGrid;
		Rectangle cell = column.MultiLineContentPosition != null ? grid.GetMultilineCellBoundaries(column, rowIndex, rowBounds, false) : rowBounds;
		int lineHeight = Math.Max(scaled16.Height, grid.MultilineLineHeight);
		int x = cell.X;
		int y = rowBounds.Y + (lineHeight - scaled16.Height) / 2;
		unreadBounds = isUnread || forHitTest ? new Rectangle(x, y, scaled16.Width, scaled16.Height) : Rectangle.Empty;
		flaggedBounds = isFlagged || forHitTest ? new Rectangle(x, y + lineHeight, scaled16.Width, scaled16.Height) : Rectangle.Empty;
	}

	/// <summary>
	/// The bounds (in the grid) of the trash of the row in the multiline layout: at the right of
	/// its second line.
	/// </summary>
	protected Rectangle GetTrashBoundsForRow(int rowIndex)
	{
		ControlDataGrid grid = parentItemList.DataGrid;
		if (rowIndex < 0)
			return Rectangle.Empty;
		Rectangle row = grid.GetRowBoundaries(rowIndex);
		if (row.IsEmpty)
			return Rectangle.Empty;
		int lineHeight = Math.Max(scaled16.Height, grid.MultilineLineHeight);
		int margin = ScaleUtils.Scale(parentItemList, 4);
		return new Rectangle(row.Right - scaled16.Width - margin, row.Y + Math.Min(lineHeight, Math.Max(0, row.Height - scaled16.Height)) + (lineHeight - scaled16.Height) / 2, scaled16.Width, scaled16.Height);
	}

	/// <summary>
	/// Repaints the row (its trash follows the hovered row).
	/// </summary>
	protected void RefreshHoveredRowTrash(int rowIndex)
	{
		ControlDataGrid grid = parentItemList.DataGrid;
		if (rowIndex >= 0)
			grid.InvalidateWithCheck(rowIndex);
		if (grid.HoveredRow >= 0 && grid.HoveredRow != rowIndex)
			grid.InvalidateWithCheck(grid.HoveredRow);
	}

	private int lastHoveredRow = -1;

	private void DataGrid_HoveredRowChanged(object? sender, DataGridHoveredRowChangedEventArgs e)
	{
		if (!ShowTrash())
			return;
		if (lastHoveredRow >= 0)
			parentItemList.DataGrid.InvalidateWithCheck(lastHoveredRow);
		lastHoveredRow = parentItemList.DataGrid.HoveredRow;
		RefreshHoveredRowTrash(lastHoveredRow);
	}

	/// <summary>
	/// Draws the name of the folder as a label at the right of the cell (left of rightOffset
	/// pixels kept free, the whole cell when null); the label of the junk folder is red. Gives
	/// the bounds of the label.
	/// </summary>
	protected Rectangle DrawFolderName(DrawDataGridCellEventArgs e, int? rightOffset, IColorTheme theme, TextFormatFlags flags, string folderName, bool isJunk)
	{
		folderNameFont ??= FontCache.CreateFont(parentItemList.Font.FontFamily, parentItemList.Font.SizeInPoints * 0.9f);
		Rectangle area = e.ClientBounds;
		if (rightOffset.HasValue)
			area.Width = Math.Max(0, area.Width - rightOffset.Value);
		Size textSize = TextRenderer.MeasureText(e.Graphics, folderName, folderNameFont, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
		int padding = ScaleUtils.Scale(parentItemList, 4);
		int width = Math.Min(area.Width, textSize.Width + 2 * padding);
		int height = Math.Min(area.Height, textSize.Height + 2);
		var label = new Rectangle(area.Right - width, area.Y + (area.Height - height) / 2, width, height);
		if (label.Width <= 0 || label.Height <= 0)
			return Rectangle.Empty;
		Color color = isJunk ? Color.Red : theme.MessagesMultilineThirdLineColor;
		using (var pen = new Pen(color))
			e.Graphics.DrawRectangle(pen, label.X, label.Y, label.Width - 1, label.Height - 1);
		TextRendererEx.DrawText(e.Graphics, folderName, folderNameFont, Rectangle.Inflate(label, -padding, 0), color, flags | TextFormatFlags.NoPadding | TextFormatFlags.HorizontalCenter);
		return label;
	}

	/// <summary>
	/// The words of the search in the subject, the senders and the recipients.
	/// </summary>
	protected override void DataGrid_ColumnNeedHighlightWord(object sender, DataGridColumnNeedHighlightWordEventArgs e)
	{
		if (parentItemList.HighlightQuery == null)
			return;
		switch (e.Column.Name)
		{
			case SubjectColumnName:
				e.HighlightWords = GetValueFromSearchQuery<SubjectQuery>();
				break;
			case FromColumnName:
			case ToColumnName:
				e.HighlightWords = parentItemList.HighlightQuery.Find<FuzzyMailAddressQuery>().Select(q => q.DisplayNameOrAddress).ToList();
				break;
		}
	}

	protected override void DataGrid_CellNeedWidth(object sender, DataGridMasterDetailComboOwnerDrawNeedWidthEventArgs e)
	{
		if (e.Column.Name == CATEGORY_COLUMN_NAME && e.DataObject is ICategorizableItem item)
		{
			IEnumerable<CategoryItem> categories = CommonOperations.GetDisplayCategories(item, parentItemList.Folder);
			if (!categories.Any())
			{
				e.PreferredWidth = 0;
				return;
			}
			categoryFont ??= FontCache.CreateFont(parentItemList.Font.FontFamily, parentItemList.Font.SizeInPoints * 0.9f);
			SizeF scaleFactor = ScaleUtils.GetScaleFactor(parentItemList);
			e.PreferredWidth = UseCompactCategories
				? CategoryPaintUtils.GetTotalCategoryCompactWidth(categories, scaleFactor)
				: CategoryPaintUtils.GetTotalCategoryWidth(categories, categoryFont, scaleFactor, cachedStringWidths);
		}
	}

	private void AvatarCache_AvatarUpdated(object? sender, EventArgs e)
	{
		parentItemList.DataGrid.SafeBeginInvoke(() => parentItemList.DataGrid.Invalidate());
	}

	#endregion

	#region Swipes

	/// <summary>
	/// A swipe over a mail row runs the action chosen for its direction in the settings.
	/// </summary>
	public override void RowSwipeStart(object sender, DataGridRowSwipeEventArgs e)
	{
		if (RowSwipeActionConverter.TryGetRowSwipeAction(
			e.SwipeDirection == ControlDataGrid.RowSwipeDirection.Left ? Program.Settings.MailSwipeLeftActionOption : Program.Settings.MailSwipeRightActionOption,
			out RowSwipeAction action))
		{
			SetSwipe(sender, e, action, action == RowSwipeAction.Flag ? (object)(e.BoundObject is MailItem { Flagged: true }) : null);
		}
		else
		{
			e.Cancel = true;
		}
	}

	#endregion
}
