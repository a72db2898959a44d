/*
 * Adapts the generic message list behaviour to mail items. It builds the mail-specific grid
 * columns, supplies cell text and images, maps column names to sort fields and fills group titles.
 * In multi-line mode it also places each column inside the row. LayoutFields sorts the grid's
 * columns into the shared fields (firstTextColumn, timeColumn, thirdTextColumn and the rest), and
 * UseCompactCategories and IsTimeColumn read those fields afterwards. Scale must set scaled16
 * before images are built, because cell images, unread detection and column images all size
 * themselves from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Contact;
using MailClient.Mail;
using MailClient.Mail.Classification;
using MailClient.Protocols.AI;
using MailClient.Settings;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Mail.Query;
using MailClient.Storage.Query;
using MailClient.UI.DataObjects;
using MailClient.UI.Mail;
using MailClient.UI.Tags;
using MailClient.Utils;
using ContentAlignment = System.Drawing.ContentAlignment;
using Image = System.Drawing.Image;

namespace MailClient.UI.Controls.Mail;
using Themes = MailClient.Common.UI.Themes;

public partial class controlMessages
{
	protected partial class MailItemBehaviour : MessageItemBehaviour<MailItem, MailItem>
	{
		/// <summary>
		/// Builds six mail-specific columns here; any other name is handed to the base and returned
		/// at once, so SetColumnImages is applied only to columns that pass through the switch. The
		/// Icon column is created by the base, then rebound to ActionFlags before images are set.
		/// </summary>
		public override DataGridColumn CreateDataGridColumn(string name)
		{
			DataGridColumn column;
			
			switch (name)
			{
				case PriorityColumnName:
					// Fixed 24-pixel image-only column. Its group intervals are keyed by Low and
					// Normal, and the last interval has no bound and is labelled High.
					column = new DataGridColumn(name, Resources.UI_base.Priority, 24)
					{
						DisplayMode = DataGridColumn.DisplayModeType.ImageOnly,
						HorizontalAlign = HorizontalAlignment.Center,
						ContentHorizontalAlign = HorizontalAlignment.Center,
						ContentVerticalAlign = VerticalAlignment.Center,
						AllowSelection = false,
						UseFixedWidth = true,
						GroupIntervals = new List<GroupInterval>
						{
							new GroupInterval((long)MailImportance.Low, Resources.UI.Controls_base.Low),
							new GroupInterval((long)MailImportance.Normal, Resources.UI.Controls_base.Normal),
							new GroupInterval(null, Resources.UI.Controls_base.High),
						},
						GroupTextType = DataGridGroupTextType.ImageTextOnly,
						UseLetterLookup = false
					};
					break;
				
				case SizeColumnName:
					// Uses a custom binding named after the column; the displayed text comes from
					// GetCellText, which formats mail.Size.
					column = new DataGridColumn(name, Resources.UI_base.Size, 70)
					{
						ContentHorizontalAlign = HorizontalAlignment.Right,
						GroupIntervals = DateTimeGroupUtils.GetGroupIntervalsForSize(),
						GroupTextType = DataGridGroupTextType.Text,
						Binding = SizeColumnName,
						UseCustomBinding = true,
						UseLetterLookup = false
					};
					break;
				
				case FolderColumnName:
					// Cell text comes from DisplayFolderName in GetCellText, while group titles
					// come from the folder's DisplayPath in NeedGroupTitle.
					column = new DataGridColumn(name, Resources.UI_base.Folder, 150)
					{
						UseCustomBinding = true,
						GroupTextType = DataGridGroupTextType.Image,
						UseLetterLookup = true
					};
					break;
				
				case IconColumnName:
					column = base.CreateDataGridColumn(IconColumnName);
					column.SetBindingImage(nameof(MailItem.ActionFlags));
					break;
				
				case FromColumnName:
					column = new DataGridColumn(name, Resources.UI_base.From, 150)
					{
						UseLetterLookup = true
					};
					break;
				
				case ToColumnName:
					column = new DataGridColumn(name, Resources.UI_base.To, 150)
					{
						UseLetterLookup = true
					};
					break;
				
				default:
					return base.CreateDataGridColumn(name);
			}

			SetColumnImages(column);
			return column;
		}

		/// <summary>
		/// Runs after the grid's columns are rebuilt and appends the trash column last. Its binding
		/// images are turned on only when the grid is in single-line mode.
		/// </summary>
		public override void AfterColumnsRefreshed()
		{
			if (ShowTrash())
			{
				var column = CreateDataGridColumn(TrashColumnName);
				column.UseBindingImages = !parentItemList.DataGrid.MultiLine;
				parentItemList.DataGrid.Columns.Add(column);
			}
		}

		/// <summary>
		/// Returns the mail icon tinted with the active theme's grid image tint. Any other bound
		/// object yields null, which GetItemFlaggedAndIcon reads as "not unread".
		/// </summary>
		protected override Image GetUnreadIcon(object boundObject, Size size)
		{
			if (boundObject is MailItem mail)
			{
				var theme = Themes.ThemeManager.Instance.GetActiveTheme(parentItemList);
				return CommonOperations.GetMailIcon(this, mail, size,
					theme.MainFormGridImageTintColor);
			}

			return null;
		}

		/// <summary>
		/// Only the account column gets special handling, an avatar sized to scaled16. The cast to
		/// object selects the object overload, so the call does not recurse into this method.
		/// </summary>
		public override Image GetCellImage(int rowIndex, DataGridColumn column, MailItem mail)
		{
			if (column.Name == AccountColumnName)
			{
				return DesktopAccountUtils.GetAccountAvatar<MailItem, IMailRepositoryItem>(mail, scaled16);
			}
			
			return GetCellImage(rowIndex, column, (object)mail);
		}
		
		/// <summary>
		/// Uses the contact's caption only when the setting is on, a contact is found and its
		/// BaseCaption is non-null; in every other case it falls back to the address's own short
		/// form.
		/// </summary>
		private string ToShortString(MailAddress email)
		{
			if (Program.Settings.ShowNameFromContact)
			{
				if (GetContact(email) is { } contact && contact.BaseCaption is { } caption)
				{
					return caption;
				}
			}
			return email.ToShortString();
		}

		/// <summary>
		/// Joins each address with ", ", so an empty collection gives an empty string.
		/// </summary>
		private string ToShortString(MailAddressCollection emails) => string.Join(", ", emails.Select(e => ToShortString(e)));

		public override string GetCellText(int rowIndex, DataGridColumn column, MailItem mail)
		{
			switch (column.Name)
			{
				case IconColumnName:
					// Shows the action flags' enum text when any flag is set; otherwise it shows
					// the Unread label.
					if (mail.ActionFlags != MailFlags.None)
					{
						return mail.ActionFlags.ToString();
					}
					return Resources.UI.Controls_base.Unread;
				
				case FromColumnName:
					return ToShortString(mail.Envelope.From);
				
				case ToColumnName:
					return ToShortString(mail.Envelope.To);
				
				case AccountNameColumnName:
					return AccountUtils.GetAccountName<MailItem, IMailRepositoryItem>(mail);
				
				case SizeColumnName:
					return BaseTextHelpers.SizeToString(mail.Size);
				
				case SentColumnName:
					var text = parentItemList.DataGrid.GetDateTimeCellText(column, mail.Envelope.OriginationDate);
					// A send date that is now or later is wrapped in the delayed-send format. If
					// NotifyWhenReplied holds a value above DateTime.MinValue, ", Replied" and
					// that date are appended as well.
					if (mail.Envelope.OriginationDate.ToUniversalTime() >= DateTime.UtcNow)
					{
						text = string.Format(Resources.UI_base.SendingDelayedTo, text);
					}
					if (mail.NotifyWhenReplied is { } notifyWhenReplied)
					{
						if (notifyWhenReplied > DateTime.MinValue)
						{
							text += ", " + Resources.UI_base.Replied + " " + parentItemList.DataGrid.GetDateTimeCellText(column, notifyWhenReplied);
						}
					}
					return text;
				
				case ClassificationColumnName:
					return mail.Classification.GetDisplayName();
				
				case FolderColumnName:
					return mail.DisplayFolderName;

				default:
					return base.GetCellText(rowIndex, column, mail);
			}
		}
		
		/// <summary>
		/// The avatar column has no field of its own. It sorts by sender when a From column is
		/// configured and by recipient otherwise. Names not listed below fall back to
		/// ShowAfterDate.
		/// </summary>
		public override SortField GetSortField(string columnName)
		{
			if (columnName == AvatarColumnName)
			{
				if (parentItemList.ColumnConfig.Columns.Any(c => c.Name == FromColumnName))
				{
					return MailSort.From;
				}
				else
				{
					return MailSort.To;
				}
			}
			
			switch (columnName)
			{
				case FromColumnName:
					return MailSort.From;
				
				case ToColumnName:
					return MailSort.To;
				
				case SubjectColumnName:
					return MailSort.Subject;
				
				case AccountColumnName:
				case AccountNameColumnName:
					// The sort key is the localized name when the account id resolves to an
					// account and that name is non-null. Otherwise the raw id is used, and an
					// empty string if the id is null.
					return MailSort.GetAccountSort(
						a =>
						{
							return (Program.AccountManager.GetAccountById(a) is { } account
								? AccountUtils.GetLocalizedAccountName(account.Configuration)
								: null) ?? a ?? string.Empty;
						});
				
				case PriorityColumnName:
					return MailSort.Importance;

				case AttachmentColumnName:
					return MailSort.HasAttachments;

				case EncryptedColumnName:
					return MailSort.IsEncrypted;

				case SignedColumnName:
					return MailSort.IsSigned;

				case FlagColumnName:
					return MailSort.Flagged;

				case SizeColumnName:
					return MailSort.Size;

				case SentColumnName:
					return MailSort.OriginationDate;

				case FolderColumnName:
					return MailSort.Folder;

				case IconColumnName:
					return MailSort.HasBeenRead;

				case SnoozedColumnName:
					return MailSort.EverSnoozed;

				case CATEGORY_COLUMN_NAME:
					return MailSort.GetCategorySort(Categories.CommonOperations.LocalizeCategoryName);

				case DeliveredColumnName:
					return MailSort.ReceivedDate;

				case TrackingPixelColumnName:
					return MailSort.TrackingPixel;

				case NoteColumnName:
					return MailSort.Notes;

				case SyncStateColumnName:
					return MailSort.SyncState;

				case PreviewColumnName:
					return MailSort.Preview;

				case ClassificationColumnName:
					return MailSort.Classification;
			}

			return MailSort.ShowAfterDate;
		}

		/// <summary>
		/// Takes the title from the group's first item, so it assumes a non-empty group of MailItem
		/// objects; the cast throws otherwise. Other columns leave e.Text untouched.
		/// </summary>
		public override void NeedGroupTitle(object sender, DataGridNeedGroupTitleEventArgs e)
		{
			switch (e.Column.Name)
			{
				case CATEGORY_COLUMN_NAME:
					e.Text = Categories.CommonOperations.GetCategoryDisplayNames((MailItem)e.Group[0]!);
					break;
				
				case FolderColumnName:
					e.Text = ((MailItem)e.Group[0]!).Folder.DisplayPath;
					break;
					
				case AccountColumnName:
				case AccountNameColumnName:
					e.Text = AccountUtils.GetAccountName<MailItem, IMailRepositoryItem>((MailItem)e.Group[0]!);
					break;
			}
		}

		public override bool ShouldSelectFirst(SortField[] sortFields) => ColumnUtils.MailShouldSelectFirst(sortFields);

		public override void OnOpen(object sender, EventArgs e)
		{
			messagesControl.PerformOpenAction(false);
		}

		/// <summary>
		/// Re-enables auto mark-as-read on the bound detail before the base selection handling
		/// runs, so the newly selected message can be marked.
		/// </summary>
		public override void OnSelect(object sender, EventArgs e)
		{
			if (messagesControl.BoundMessageDetail != null)
			{
				messagesControl.BoundMessageDetail.AllowAutoMarkAsRead = true;
			}

			base.OnSelect(sender, e);
		}

		/// <summary>
		/// The order matters. Listeners of SelectedMessageChanging run before the detail is
		/// refreshed with CurrentMessage, and SelectedMessageChanged listeners run after it.
		/// </summary>
		protected override void UpdateSelectedItem()
		{
			messagesControl.SelectedMessageChanging?.Invoke(this, EventArgs.Empty);
			messagesControl.messageDetail?.Refresh(messagesControl.CurrentMessage!);
			messagesControl.SelectedMessageChanged?.Invoke(this, EventArgs.Empty);
		}

		protected override void GetItemFlaggedAndIcon(object item, out bool flagged, out bool unread)
		{
			if (item is MailItem mail)
			{
				flagged = mail.Flagged;
				// Unread here means an unread icon exists. IsItemUnread below tests the IsUnread
				// property instead.
				unread = GetUnreadIcon(item, scaled16) != null;
			}
			else
			{
				flagged = unread = false;
			}
		}

		protected override bool IsItemUnread(object item) => item is MailItem { IsUnread: true };

		/// <summary>
		/// For sent or draft mail the first recipient is used, falling back to the sender when
		/// there are no recipients. Received mail uses the sender, and non-mail objects give null.
		/// </summary>
		protected override MailAddress? GetEmail(object boundObject)
		{
			if (boundObject is MailItem mail)
			{
				if (mail.Flags.HasFlag(MailFlags.Sent) || mail.Flags.HasFlag(MailFlags.Draft))
				{
					return mail.Envelope.To.FirstOrDefault() ?? mail.Envelope.From;
				}
				else
				{
					return mail.Envelope.From;
				}
			}

			return null;
		}

		/// <summary>
		/// Stops at the first new item that matches the mail in the detail, so the envelope is
		/// refreshed at most once per notification.
		/// </summary>
		public override void OnRefreshItems(object sender, NotifyCollectionChangedEventArgs<MailItem> e)
		{
			// Refresh the envelope of the mail that is currently shown in the detail.
			if (e.NewItems != null)
			{
				foreach (var newItem in e.NewItems)
				{
					if (messagesControl.messageDetail?.CurrentMail == newItem)
					{
						messagesControl.messageDetail.RefreshEnvelope();
						break;
					}
				}
			}
		}

		/// <summary>
		/// In multi-line mode, categories are compact when there are no preview lines, no preview
		/// column was chosen by LayoutFields, or the compact option puts tags in the subject row.
		/// In single-line mode only the single-line option decides.
		/// </summary>
		public override bool UseCompactCategories => parentItemList.DataGrid.MultiLine
			? PreviewMaxNumberOfLines == 0 || thirdTextColumn == null || Program.Settings.InlinedTagsInCompactOptions == ShowTagsOptionsCompact.InSubjectRow
			: Program.Settings.InlinedTagsInSinglelineOptions == ShowTagsOptionsSingleline.InSubjectRow;

		/// <summary>
		/// timeColumn is the Received or Sent column picked by the last LayoutFields run.
		/// </summary>
		protected override bool IsTimeColumn(DataGridColumn column) => column == timeColumn;

		/// <summary>
		/// Works in three phases: clear the positions left by the previous layout, sort the grid's
		/// columns into roles in grid order, then give each role a content position and padding. A
		/// column with no role keeps a null position.
		/// </summary>
		public override void LayoutFields(ControlDataGrid controlDataGrid, DataGridRefreshMultilineContentPositionsEventArgs e)
		{
			// Clearing the old positions first keeps a column that loses its role from keeping a
			// stale place.
			IEnumerable<DataGridColumn> columns = new[] { firstTextColumn, timeColumn, secondTextColumn, thirdTextColumn, avatarColumn, trashColumn, folderColumn, rsvpColumn };
			foreach (var column in columns)
			{
				if (column != null)
				{
					column.MultiLineContentPosition = null;
				}
			}

			const int MARGIN_X = 6;
			bool specialColumnsToRight = false;

			firstTextColumn = null;
			timeColumn = null;
			secondTextColumn = null;
			thirdTextColumn = null;
			avatarColumn = null;
			trashColumn = null;
			folderColumn = null;
			rsvpColumn = null;

			List<DataGridColumn> regularColumns = new List<DataGridColumn>();

			foreach (var column in controlDataGrid.Columns)
			{
				// The first From, To or Subject column becomes the first text and the second
				// becomes the second text. The avatar, preview and trash columns are accepted only
				// when their feature is enabled. Remaining fixed-width columns become regular
				// columns, and the Icon column is also remembered separately.
				if (firstTextColumn == null && (column.Name == FromColumnName || column.Name == ToColumnName || column.Name == SubjectColumnName))
				{
					firstTextColumn = column;
				}
				else if (timeColumn == null && (column.Name == ReceivedColumnName || column.Name == SentColumnName))
				{
					timeColumn = column;
				}
				else if (secondTextColumn == null && (column.Name == FromColumnName || column.Name == ToColumnName || column.Name == SubjectColumnName))
				{
					secondTextColumn = column;
				}
				else if (column.Name == CATEGORY_COLUMN_NAME)
				{
					categoryColumn = column;
				}
				else if (column.Name == AccountColumnName)
				{
					accountColumn = column;
				}
				else if (column.Name == AvatarColumnName && ShowAvatar)
				{
					avatarColumn = column;
				}
				else if (column.Name == PreviewColumnName && PreviewMaxNumberOfLines > 0)
				{
					thirdTextColumn = column;
				}
				else if (column.Name == TrashColumnName && ShowTrash())
				{
					trashColumn = column;
				}
				else if (column.Name == FolderColumnName)
				{
					folderColumn = column;
				}
				else if (column.Name == RsvpColumnName)
				{
					rsvpColumn = column;
				}
				else if (column.UseFixedWidth)
				{
					if (column.Name == IconColumnName)
					{
						iconColumn = column;
					}
					
					regularColumns.Add(column);
				}
			}

			if (folderColumn != null)
			{
				// Inside the Sent folder the folder column is dropped from the layout.
				if (parentItemList.Folder is Folder folder && folder.SpecialType == SpecialFolderType.Sent)
				{
					folderColumn = null;
				}
			}

			// True only when both the preview and folder columns are present; this moves the
			// regular columns and the second text to other positions.
			specialColumnsToRight = thirdTextColumn != null && folderColumn != null;

			const int PADDING = 2;

			SizeF factor = ScaleUtils.GetScaleFactor(parentItemList);
			
			int scaledTrashWidth = trashColumn != null ? base.GetPreferredWidthForTrash() : 0;
			// A preview column removes the 2-pixel small padding.
			var paddingSmall = thirdTextColumn == null ? PADDING : 0;
			
			
			// Half of the row height left after two text lines, the preview lines and the small
			// padding, clamped at 0. The first preview line counts as LineHeight and each further
			// line as the unscaled font height. Example: row 60, LineHeight 16, no preview, gives
			// (60-32-2)/2 = 13.
			int secondTextYPaddingBig = Math.Max(0, (parentItemList.DataGrid.CurrentRowHeightUnscaled - (2 * e.LineHeight) - (PreviewMaxNumberOfLines > 0 ? e.LineHeight + ((PreviewMaxNumberOfLines - 1) * (int)Math.Round(parentItemList.DataGrid.Font.Height / factor.Height)) : 0) - (thirdTextColumn == null ? paddingSmall : 0)) / 2);
			// Centres a 16-pixel element in one line when a preview column exists; for example,
			// LineHeight 20 gives 2.
			int secondTextYPaddingSmall = thirdTextColumn != null ? Math.Max(0, e.LineHeight - 16) / 2 : 0;
			const int AVATAR_RIGHT_MARGIN = 6;
			// A 16-pixel icon plus its 6-pixel margin, 22 in total.
			int avatarPlussSpacing = 16 + AVATAR_RIGHT_MARGIN;

			bool iconMoved = false;
			bool flagMoved = false;

			// Starts at Count-1 and decreases for each regular column other than Icon and Flag.
			// With four regular columns including Icon, the other three get 3, 2 and 1.
			int column_position = regularColumns.Count - 2 + 1;
			foreach (var column in regularColumns)
			{
				// Seeing the Icon column sets flagMoved, and seeing the Flag column sets
				// iconMoved; the offsets below depend on these names as they stand.
				if (column.Name == IconColumnName)
				{
					flagMoved = true;
				}
				else if (column.Name == FlagColumnName)
				{
					// The top offset is 4 without an avatar and 0 with one.
					column.MultiLineContentPosition = new DataGridMultiLineContentPosition(1, 0, 16, new Padding(MARGIN_X + e.HorizontalMargin, avatarColumn != null ? 0 : 4, 6, 0), false, SystemColors.ControlText, TextFormatFlags.Default);
					

					iconMoved = true;
				}
				else
				{
					// Other regular columns are placed only when a second text column exists.
					// Their right padding leaves room for the trash icon when special columns sit
					// to the right.
					if (secondTextColumn != null)
					{
						column.MultiLineContentPosition = new DataGridMultiLineContentPosition(specialColumnsToRight ? 2 : 1,
							column_position,
							16,
							new Padding(3, secondTextYPaddingBig + paddingSmall + (specialColumnsToRight ? 0: secondTextYPaddingSmall), 10 + (specialColumnsToRight ? scaledTrashWidth : 0), 0),
							true,
							SystemColors.ControlText,
							TextFormatFlags.Right
							);
					}

					column_position -- ;
				}
			}

			int avatarColumnSize = avatarColumn != null ? CurrentAvatarColumnSize : 0;

			var avatarForeColor = controlDataGrid.ForeColor;

			Color faintTextColor = ColorMixer.Mix(SystemColors.ControlText, SystemColors.ControlDark, 0.3f);
			

			var normalTextFlags = TextFormatFlags.NoPadding;

			if (iconColumn != null)
			{
				// The top padding is 2 with an avatar and 8 without. A full multi-line line height
				// is added unless a Flag column was seen.
				iconColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(0, 0, 16, new Padding(MARGIN_X + e.HorizontalMargin, (avatarColumn != null ? 2 : 8) + (iconMoved ? 0: parentItemList.DataGrid.MultilineLineHeight), 6, 0), false, SystemColors.ControlText, TextFormatFlags.Default);
			}

			if (timeColumn != null)
			{
				// Right- and bottom-aligned, with right padding that keeps clear of the trash
				// icon. The top offset is secondTextYPaddingBig minus 2, clamped at 0.
				timeColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(0,
					1,
						0,
					new Padding(MARGIN_X + 16, Math.Max(0, secondTextYPaddingBig - PADDING), MARGIN_X + scaledTrashWidth, 0),
					true,
					SystemColors.ControlText,
						TextFormatFlags.Right | TextFormatFlags.Bottom
					);

			}


			if (avatarColumn != null)
			{
				// The left padding is MARGIN_X only when neither Icon nor Flag was seen. When only
				// Flag was seen it is shifted 22 pixels past the flag; for example,
				// HorizontalMargin 4 gives 26.
				avatarColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(0,
					2,
					CurrentAvatarColumnSize,
					new Padding((flagMoved | iconMoved ? 0 : MARGIN_X) + e.HorizontalMargin + ((iconMoved && !flagMoved) ? avatarPlussSpacing : 0), MARGIN_X, 0, 0),
					false,
					avatarForeColor,
					normalTextFlags);
			}

			if (firstTextColumn != null)
			{
				// Indented 22 when only Flag was seen, 6 when neither was seen, and 0 when Icon
				// was seen.
				firstTextColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(0,
					3,
					0,
					new Padding(MARGIN_X + e.HorizontalMargin + ((iconMoved && !flagMoved) ? avatarPlussSpacing : (!flagMoved && !iconMoved) ? 6 : 0), secondTextYPaddingBig, 3, 0),
					false,
					SystemColors.ControlText,
					normalTextFlags | TextFormatFlags.Bottom);
			}

			if (secondTextColumn != null)
			{
				// Starts to the right of the avatar. It is vertically centred when a preview is
				// shown and drawn in the faint colour.
				secondTextColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(1,
					specialColumnsToRight ? 5 : regularColumns.Count,
					0,
					new Padding(MARGIN_X + e.HorizontalMargin + avatarColumnSize + ((flagMoved && !iconMoved) ? avatarPlussSpacing : ((!flagMoved && !iconMoved) ? 6: 0)), secondTextYPaddingBig + paddingSmall, 15, 0),
					false,
					faintTextColor,
					thirdTextColumn != null ? TextFormatFlags.VerticalCenter | normalTextFlags : normalTextFlags);
			}
			


			if (accountColumn != null)
			{
				accountColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(1,
					1,
					0,
					new Padding(3, secondTextYPaddingBig + paddingSmall + secondTextYPaddingSmall, 10, 0),
					true,
					faintTextColor,
					TextFormatFlags.Right);
			}

			if (trashColumn != null)
			{
				// The top offset centres a 16-pixel icon in the line, plus PADDING.
				trashColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(1,
				0,
				0,
				new Padding(0, secondTextYPaddingBig + paddingSmall + (e.LineHeight - 16) / 2 + PADDING, 2, 0),
				true,
				faintTextColor,
				TextFormatFlags.Right);
			}

			//CATEGORIES
			int currentLeftStartForMessagePreview = MARGIN_X + e.HorizontalMargin + avatarColumnSize + ((flagMoved || iconMoved) ? avatarPlussSpacing : MARGIN_X);

			// Categories share the preview row at the preview's left start when a preview is
			// shown. Otherwise they are right-aligned beside the second text.
			if (categoryColumn != null)
			{
				if (thirdTextColumn != null && PreviewMaxNumberOfLines > 0)
				{
					categoryColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(2,
						0,
						0,
						new Padding(currentLeftStartForMessagePreview, secondTextYPaddingBig + paddingSmall, 3 + 4, 0),
						true,
						faintTextColor,
						TextFormatFlags.Default
						);
				}
				else
				{
					categoryColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(1,
						4,
						0,
						new Padding(3, secondTextYPaddingBig + paddingSmall, 10, 0),
						true,
						faintTextColor,
						TextFormatFlags.Right);
				}
			}
			

			// The RSVP and folder columns are placed only when a preview column exists; otherwise
			// they keep the null position set at the start.
			if (thirdTextColumn != null)
			{
				if (rsvpColumn != null)
				{
					if (folderColumn != null)
					{
						rsvpColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(1, 3, 0, new Padding(3, secondTextYPaddingBig + paddingSmall, scaledTrashWidth, 0), true, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
					} else
					{
						rsvpColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(2, 2, 0, new Padding(3, secondTextYPaddingBig + paddingSmall, 8 + scaledTrashWidth + 4, 0), true, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
					}
				}

				// Its order value is the regular column count or 2, plus one when an RSVP column
				// is present.
				thirdTextColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(2,
					(specialColumnsToRight ? regularColumns.Count : 2) + (rsvpColumn != null ? 1 : 0),
					0,
					new Padding(currentLeftStartForMessagePreview, secondTextYPaddingBig + 2 * paddingSmall, 8 + scaledTrashWidth, 0),
					false,
					faintTextColor,
					normalTextFlags
				);

				if (folderColumn != null)
				{
					// The left padding is 3 next to an account column and 22 without one.
					folderColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(1, 2, 0, new Padding(accountColumn != null ? 3 : 22, secondTextYPaddingBig + paddingSmall, scaledTrashWidth, 0), true, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
				}
			}
		}

		/// <summary>
		/// Uses the first element of each pair. The folder is Folder when it is one, otherwise
		/// FolderNew.
		/// </summary>
		public override BaseDataObject GetDataObject(IEnumerable<(MailItem, MailItem)> items) => MailDataObject.Create(items.Select(i => i.Item1).OfType<MailItem>().ToList(), parentItemList.Folder as Folder ?? parentItemList.FolderNew);

		public override void ReloadSettings()
		{
			// The grouping setting is applied before the base reload runs.
			parentItemList.DataGrid.UseGroups = Program.Settings.UseGroupsInMailView;
			base.ReloadSettings();
		}

		public override void Scale()
		{
			// Must be recomputed before base.Scale and before the images are reapplied, because
			// every 16-pixel image here is sized from it.
			scaled16 = ScaleUtils.Scale(parentItemList, new Size(16, 16));

			base.Scale();
			foreach (var column in parentItemList.DataGrid.Columns)
			{
				SetColumnImages(column);
			}
		}

		public override void OnMultilineChanged()
		{
			base.OnMultilineChanged();
			messagesControl.UpdateDateSettings();
		}

		protected override void SetColumnImagesInt(DataGridColumn column, Themes.IColorTheme theme)
		{
			if (column.Name == PriorityColumnName)
			{
				// The header image is tinted with the theme colour. Low and High get green and red
				// bound images; Normal has no entry in the dictionary.
				column.Image = MultiResImageResources.Importance.GetSuitableImageForSizeRecolored(null, scaled16, Color.Black, theme.MainFormGridHeaderImageTintColor);
				var imageDictionary = new Dictionary<object, Image>
				{
					[MailImportance.Low] = MultiResImageResources.Importance.GetSuitableImageForSizeRecolored(null, scaled16, Color.Black, Color.Green),
					[MailImportance.High] = MultiResImageResources.Importance.GetSuitableImageForSizeRecolored(null, scaled16, Color.Black, Color.Red),
				};
				
				column.SetBindingImage("Envelope.Importance", imageDictionary);
			}
			else
			{
				base.SetColumnImagesInt(column, theme);
			}
		}
	}
}
