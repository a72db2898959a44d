/*
 * Supplies the contact-specific behaviour that the generic item-list grid calls into: cell text
 * and images, sort fields, group titles, creation of new rows, cell editing and the multi-line
 * People layout. Most members read state from the parent ControlContacts and its DataGrid, and
 * write back to the grid, to the contact or to Program.Settings. Cell edits span three handlers.
 * OnValueChanging opens a BeginUpdate on the contact and records the alias built from the old name
 * and organization in oldFileAs. SavingEditedValue compares against that value, so it depends on
 * OnValueChanging having run for the same edit. OnValueChanged closes the update and shows the
 * saved popup.
 */
using BaseCommonOperations = MailClient.UI.Contacts.BaseCommonOperations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Themes;
using MailClient.Contact;
using MailClient.HtmlConversion;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Contact.Query;
using MailClient.Storage.Query;
using MailClient.UI.Categories;
using MailClient.UI.Contacts;
using MailClient.UI.DataObjects;

namespace MailClient.UI.Controls.Contact
{
	partial class ControlContacts
	{
		#region -- ContactItemBehaviour --

		/// <summary>
		/// Implementation of the contacts behaviour.
		/// </summary>
		protected partial class ContactItemBehaviour : controlItemListGeneric<ContactItem>.ItemBehaviour
		{
			#region -- Behaviour Members --

			/// <summary>
			/// Gets the binding property for current cell font. Null or empty string if not in use.
			/// </summary>
			/// <returns>The binding property.</returns>
			/// <since>9.1</since>
			public override string GetFontSelectionBindingProperty()
			{
				// An empty string means no per-cell font binding is used for contact rows.
				return string.Empty;
			}

			/// <summary>
			/// Gets the cell image.
			/// </summary>
			/// <returns>The cell image.</returns>
			/// <param name="rowIndex">Row index.</param>
			/// <param name="column">Column.</param>
			/// <param name="contact">Contact.</param>
			public override Image? GetCellImage(int rowIndex, DataGridColumn column, ContactItem contact)
			{
                // Only the account column has a per-row image. It is the account avatar sized at
                // 16x16, scaled for the parent control's DPI.
                if (column.Name == AccountColumnName)
                {
					return DesktopAccountUtils.GetAccountAvatar(contact, ScaleUtils.Scale(parentControl, new Size(16, 16)));
                }
				else
				{
					// Null means the cell draws no image, so every other column shows text only.
					return null;
				}
			}

			/// <summary>
			/// Gets text for the grid item.
			/// </summary>
			public override string GetCellText(int rowIndex, DataGridColumn column, ContactItem contact)
			{
				// Columns not listed here are handled by the base behaviour.
				switch (column.Name)
				{
					case FullNameColumnName:
                        // In multi-line view sorted by FileAs, the row headline shows the
                        // non-blank FileAs, so the visible text matches the sort order.
                        if (parentControl.DataGrid.MultiLine && parentControl.DataGrid.SortColumn?.Name == FileAsColumnName && !string.IsNullOrWhiteSpace(contact.FileAs))
                        {
							return contact.FileAs;
                        }

						// In multi-line view a contact without a display name would leave the
						// headline empty, so Caption is used instead. In single-line view an empty
						// display name is shown as it is.
						if (parentControl.DataGrid.MultiLine && (contact.Name.DisplayName.IsNullOrEmpty()))
						{
							return contact.Caption;
						}

						return contact.Name.DisplayName;

					case "Gender":
						// Any Gender value other than Male or Female, including Unspecified, falls
						// through to the Unspecified text below.
						switch (contact.Gender)
						{
							case Gender.Male:
								return Resources.UI.Controls_base.Male;
							case Gender.Female:
								return Resources.UI.Controls_base.Female;
						}

						return Resources.UI.Controls_base.Unspecified;
					case ControlContacts.CommentColumnName:
						// The HTML comment is flattened to plain text and its line breaks become
						// spaces so it fits on one grid line. "\r\n" is replaced first, so
						// "a\r\nb" becomes "a b". Replacing "\n" first would leave a stray "\r".
						return HtmlConversion.HtmlConversion.MakePlainTextFromHtml(contact.Comment, false).Replace("\r\n", " ").Replace("\n", " ");
					case "AccountName":
						return AccountUtils.GetAccountName(contact);
					case ControlContacts.DetailColumnName:
						// The detail string comes from the shared contact operations, so the grid
						// shows the same detail text as other contact views.
						return BaseCommonOperations.GetContactDetailString(contact);
					default:
						return base.GetCellText(rowIndex, column, contact);
				}
			}

			/// <summary>
			/// Gets the sort field.
			/// </summary>
			/// <returns>The sort field.</returns>
			/// <param name="columnName">Column name.</param>
			public override SortField GetSortField(string columnName)
			{
				// Maps a grid column name to the storage sort field. Some columns are matched by
				// constant and others by literal name, so renaming a column must be mirrored here.
				switch (columnName)
				{
					case "Contact Icon":
						return ContactSort.Type;
					case ControlContacts.AttachmentColumnName:
						return ContactSort.HasAttachments;
					case ControlContacts.FullNameColumnName:
						return ContactSort.DisplayName;
					case ControlContacts.PrefixColumnName:
						return ContactSort.Prefix;
					case ControlContacts.GivenNameColumn:
						return ContactSort.FirstName;
					case ControlContacts.MiddleNameColumn:
						return ContactSort.MiddleName;
					case ControlContacts.SurnameColumnName:
						return ContactSort.LastName;
					case ControlContacts.SuffixColumnName:
						return ContactSort.Suffix;
					case ControlContacts.FileAsColumnName:
						return ContactSort.FileAs;
					case ControlContacts.JobTitleColumnName:
						return ContactSort.Title;
					case ControlContacts.CompanyColumnName:
						return ContactSort.Organization;
					case ControlContacts.MobilePhoneColumnName:
						return ContactSort.MobilePhone;
					case ControlContacts.WorkPhoneColumnName:
						return ContactSort.WorkPhone;
					case ControlContacts.WorkPhone2ColumnName:
						return ContactSort.WorkPhone2;
					case ControlContacts.FaxColumnName:
						return ContactSort.Fax;
					case ControlContacts.CarPhoneColumnName:
						return ContactSort.CarPhone;
					case ControlContacts.CompanyPhoneColumnName:
						return ContactSort.CompanyPhone;
					case ControlContacts.HomePhoneColumnName:
						return ContactSort.HomePhone;
					case ControlContacts.HomePhone2ColumnName:
						return ContactSort.HomePhone2;
					case ControlContacts.HomeFaxColumnName:
						return ContactSort.HomeFax;
					case ControlContacts.OtherPhoneColumnName:
						return ContactSort.OtherPhone;
					case ControlContacts.EmailColumnName:
						return ContactSort.Email1Address;
					case ControlContacts.EmailDisplayAsColumnName:
						return ContactSort.Email1DisplayAs;
					case ControlContacts.Email2ColumnName:
						return ContactSort.Email2Address;
					case ControlContacts.Email2DisplayAsColumnName:
						return ContactSort.Email2DisplayAs;
					case ControlContacts.Email3ColumnName:
						return ContactSort.Email3Address;
					case ControlContacts.Email3DisplayAsColumnName:
						return ContactSort.Email3DisplayAs;
					case "Work Address Mailing Name":
						return ContactSort.WorkAddressMailingName;
					case ControlContacts.WorkAddressStreetColumnName:
						return ContactSort.WorkAddressStreet;
					case ControlContacts.WorkAddressCityColumnName:
						return ContactSort.WorkAddressCity;
					case ControlContacts.WorkAddressZipColumnName:
						return ContactSort.WorkAddressZip;
					case ControlContacts.WorkAddressCountyColumnName:
						return ContactSort.WorkAddressCounty;
					case ControlContacts.WorkAddressCountryColumnName:
						return ContactSort.WorkAddressCountry;
					case "Home Address Mailing Name":
						return ContactSort.HomeAddressMailingName;
					case ControlContacts.HomeAddressStreetColumnName:
						return ContactSort.HomeAddressStreet;
					case ControlContacts.HomeAddressCityColumnName:
						return ContactSort.HomeAddressCity;
					case ControlContacts.HomeAddressZipColumnName:
						return ContactSort.HomeAddressZip;
					case ControlContacts.HomeAddressCountyColumnName:
						return ContactSort.HomeAddressCounty;
					case ControlContacts.HomeAddressCountryColumnName:
						return ContactSort.HomeAddressCountry;
					case "Other Address Mailing Name":
						return ContactSort.OtherAddressMailingName;
					case ControlContacts.OtherAddressStreetColumnName:
						return ContactSort.OtherAddressStreet;
					case ControlContacts.OtherAddressCityColumnName:
						return ContactSort.OtherAddressCity;
					case ControlContacts.OtherAddressZipColumnName:
						return ContactSort.OtherAddressZip;
					case ControlContacts.OtherAddressCountyColumnName:
						return ContactSort.OtherAddressCounty;
					case ControlContacts.OtherAddressCountryColumnName:
						return ContactSort.OtherAddressCountry;
					case ControlContacts.IMAIMColumnName:
						return ContactSort.AIM;
					case ControlContacts.IMGaduGaduColumnName:
						return ContactSort.GaduGadu;
					case ControlContacts.IMGoogleTalkColumnName:
						return ContactSort.GoogleTalk;
					case ControlContacts.IMIRCColumnName:
						return ContactSort.IRC;
					case ControlContacts.IMJabberColumnName:
						return ContactSort.Jabber;
					case ControlContacts.IMMSNColumnName:
						return ContactSort.MSN;
					case ControlContacts.IMSkypeColumnName:
						return ContactSort.Skype;
					case ControlContacts.IMYahooColumnName:
						return ContactSort.Yahoo;
					case ControlContacts.IMOtherIMColumnName:
						return ContactSort.OtherIM;
					case ControlContacts.CommentColumnName:
						return ContactSort.Comment;
					case "Languages":
						return ContactSort.Languages;
					case "Assistant's Name":
						return ContactSort.AssistantsName;
					case "Assistant's Phone":
						return ContactSort.AssistantsPhone;
					case "Referred By":
						return ContactSort.ReferredBy;
					case "Spouse":
						return ContactSort.Spouse;
					case "Children":
						return ContactSort.Children;
					case "Birthday":
						// The birthday sort field is built by a factory that takes
						// DateTime.MinValue rather than using a fixed field.
						return ContactSort.GetBirthdaySortfield(DateTime.MinValue);
					case "Anniversary":
						return ContactSort.Anniversary;
					case ControlContacts.HobbiesColumnName:
						return ContactSort.Hobbies;
					case ControlContacts.DepartmentColumnName:
						return ContactSort.Department;
					case ControlContacts.ProfessionColumnName:
						return ContactSort.Profession;
					case ControlContacts.OfficeColumnName:
						return ContactSort.Office;
					case "Bank Account":
						return ContactSort.BankAccount;
					case "Salutation":
						return ContactSort.Salutation;
					case ControlContacts.NicknameColumnName:
						return ContactSort.NickName;
					case "Gender":
						return ContactSort.Gender;
					case "Web page":
						return ContactSort.WebPage;
					case "Web page 2":
						return ContactSort.WebPage2;
					case "Web page 3":
						return ContactSort.WebPage3;
					case "Freebusy URL":
						return ContactSort.FreeBusyURL;
					case "Calendar URI":
						return ContactSort.CalendarURI;
					case "Calendar Request URI":
						return ContactSort.CalendarRequestURI;
					case "Created":
						return ContactSort.Created;
					case "Updated":
						return ContactSort.Updated;
					case "Folder":
						return ContactSort.Folder;
					case ControlContacts.CATEGORY_COLUMN_NAME:
						// Category sorting is given the localizing function, so categories order
						// by the names the user sees, not by stored names.
						return ContactSort.GetCategorySort(MailClient.UI.Categories.CommonOperations.LocalizeCategoryName);
					case "AccountName":
					// Both account columns sort by the same field.
					case ControlContacts.AccountColumnName:
						return ContactSort.Account;
					default:
						// Any unknown column name, including an empty one, sorts by Caption rather
						// than throwing.
						return ContactSort.Caption;
				}
			}

			/// <summary>
			/// Request group title.
			/// </summary>
			public override void NeedGroupTitle(object? sender, DataGridNeedGroupTitleEventArgs e)
			{
				// A group's title is taken from its first item, since every item in the group
				// shares the grouped value. Columns not listed leave e.Text unchanged.
				switch (e.Column.Name)
				{
					case CATEGORY_COLUMN_NAME:
						// EnsureNotNull turns an empty or null first entry into a failure here
						// instead of showing a blank title.
						e.Text = MailClient.UI.Categories.CommonOperations.GetCategoryDisplayNames(((ContactItem?)e.Group[0]).EnsureNotNull(), null);
						break;
					case "Folder":
						e.Text = ((ContactItem?)e.Group[0]).EnsureNotNull().Folder.DisplayPath;
						break;
					case AccountColumnName:
					case "AccountName":
						e.Text = AccountUtils.GetAccountName(((ContactItem?)e.Group[0]).EnsureNotNull());
						break;
				}
			}

			/// <summary>
			/// Item open.
			/// </summary>
			public override void OnOpen(object? sender, EventArgs e)
			{
				// Opening is delegated to the parent control, which decides how the current
				// contact is opened.
				parentControl.HandleBehaviourOnOpen();
			}

			/// <summary>
			/// Settings changed.
			/// </summary>
			public override void OnUseGroupsChanged(bool useGroups)
			{
				// The grouping choice is persisted, and ReloadSettings reads the same setting back
				// into the grid.
				Program.Settings.UseGroupsInContactsView = useGroups;
			}

			/// <summary>
			/// An error ocurred while updating the value of a cell.
			/// </summary>
			public override void OnSetPropertyError(object? sender, DataGridSetPropertyErrorHandlerEventArgs e)
			{
				// Only the inner exception's message is shown, because the property setter's own
				// error wraps it. If either exception is null, the message box gets null text.
				MailClient.Common.UI.MessageBox.Show(e.Exception?.InnerException?.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			/// <summary>
			/// Need datasource for master detail cell.
			/// </summary>
			public override void OnNeedMasterDetailDataSource(object? sender, DataGridNeedMasterDetailDataSourceEventArgs e)
			{
				if (e.Column.Name == "Gender")
				{
					// The Gender column edits through a drop-down grid listing listGenders. Other
					// columns get no master-detail source.
					e.MasterDetailDataGrid.SetDataSource(listGenders);
				}
			}

			/// <summary>
			/// Gets the data object representation of the given item list.
			/// </summary>
			public override BaseDataObject GetDataObject(IEnumerable<ContactItem> items)
			{
				// If Folder is not a Folder, the data object is built against FolderNew instead.
				return ContactDataObject.Create(items, parentControl.Folder as Folder ?? parentControl.FolderNew);
			}

			/// <summary>
			/// Reloads settings.
			/// </summary>
			public override void ReloadSettings()
			{
				// Applies the persisted grouping flag written by OnUseGroupsChanged.
				parentControl.DataGrid.UseGroups = Program.Settings.UseGroupsInContactsView;
			}

			/// <summary>
			/// Scale column images.
			/// </summary>
			public override void Scale()
			{
				// Base scaling runs first. Then the header and cell images are re-rendered at the
				// new size, because SetColumnImages uses sizes computed from the current scale.
				base.Scale();

				foreach (DataGridColumn column in parentControl.DataGrid.Columns)
				{
					SetColumnImages(column);
				}
			}

			/// <summary>
			/// Gets the category parent type type.
			/// </summary>
			public override ItemType CategoryParentType
			{
				// Category operations on this list work with contact items.
				get { return ItemType.Contact; }
			}

			#endregion

			#region -- NewItemBehaviour Members --

			/// <summary>
			/// Something should happen before a new item is added to the list. For example it's a good
			/// opportunity to fill the new item with start values.
			/// </summary>
			public override object? OnNeedItemToAdd()
			{
				// Builds a blank contact for the grid's new row. It is a Normal type with
				// Unspecified gender, empty name parts and text fields, an empty email list, null
				// optional values, DateTime.MinValue dates and ContactClass.None.
				return new ContactItem(new ContactComposer(ContactType.Normal, Gender.Unspecified, DateTime.MinValue, new ContactName(string.Empty, string.Empty, string.Empty, string.Empty,
					string.Empty, string.Empty, string.Empty, string.Empty, string.Empty), string.Empty, string.Empty, string.Empty, string.Empty, new List<ContactEmail>(), null, null, null, null,
					string.Empty, string.Empty, string.Empty, string.Empty, null, null, null, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
					DateTime.MinValue, string.Empty, string.Empty, DateTime.MinValue, DateTime.MinValue, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
					ContactClass.None));
			}

			/// <summary>
			/// Item added to the list.
			/// </summary>
			public override object? OnAddingNewItem(object itemToAdd)
			{
				// The new contact is stored and the saved popup shown only when FolderNew exists.
				// Otherwise the item is returned without being added to any folder.
				if (parentControl.FolderNew != null)
				{
					parentControl.FolderNew.ContactItems.Add((ContactItem)itemToAdd);
					parentControl.contactSavedPopup.RunAnimation(Resources.UI.Controls_base.ContactSaved, false);
				}

				return itemToAdd;
			}

            /// <summary>
            /// The datagrid is saving an edited value of a cell.
            /// </summary>
            public override void SavingEditedValue(object? sender, DataGridSavingEditedValueEventArgs e)
			{
				// A null contact is tolerated in the full-name and company branches. The name-part
				// branches below dereference it directly.
				ContactItem? contact = e.BoundObject as ContactItem;

				// A null column is treated like the full-name column. e.Handled stops the grid
				// from assigning the raw string itself.
				if (e.Column == null || e.Column.Name == FullNameColumnName)
				{
					e.Handled = true;

					if (contact != null)
					{
						// This nests inside the BeginUpdate from OnValueChanging, so the name and
						// FileAs changes are grouped into one update.
						contact.BeginUpdate();

						// An empty entry clears the name. Text that ContactName.TryParse rejects
						// leaves the existing name unchanged.
						if ((string)e.Value == string.Empty)
						{
							contact.Name = new ContactName();
						}
						else if (ContactName.TryParse((string)e.Value, out ContactName contactName))
						{
							contact.Name = contactName;
						}

						// The alias is recomposed from the new name and the current organization.
						string fileAs = MailClient.UI.Contacts.CommonOperations.ComposeAlias(contact.Name, contact.Organization);

						// FileAs is replaced only if it still equals the alias built from the old
						// values before the edit. A FileAs the user set by hand differs from that
						// alias and is kept.
						if (oldFileAs == contact.FileAs)
						{
							contact.FileAs = fileAs;
						}

						contact.EndUpdate();
					}
				}
				else if (e.Column.Name == CompanyColumnName)
				{
					if (contact != null)
					{
						// The organization is not assigned here, since e.Handled stays false and
						// the grid stores the value. The new alias is built from the edited
						// company text, so FileAs follows it under the same rule as the name
						// branch.
						string fileAs = MailClient.UI.Contacts.CommonOperations.ComposeAlias(contact.Name, (string)e.Value);

						if (oldFileAs == contact.FileAs)
						{
							contact.FileAs = fileAs;
						}
					}
				}
				else if (e.Column.Name == PrefixColumnName)
				{
					e.Handled = true;

					// Each name-part branch swaps one component on the immutable name and then
					// applies WithDefaultDisplayName to recompute the display name. FileAs is not
					// touched in these branches.
					contact.Name = contact.Name.WithPrefix((string)e.Value).WithDefaultDisplayName();
				}
				else if (e.Column.Name == GivenNameColumn)
				{
					e.Handled = true;

					contact.Name = contact.Name.WithFirstName((string)e.Value).WithDefaultDisplayName();
				}
				else if (e.Column.Name == MiddleNameColumn)
				{
					e.Handled = true;

					contact.Name = contact.Name.WithMiddleName((string)e.Value).WithDefaultDisplayName();
				}
				else if (e.Column.Name == SurnameColumnName)
				{
					e.Handled = true;

					contact.Name = contact.Name.WithLastName((string)e.Value).WithDefaultDisplayName();
				}
				else if (e.Column.Name == SuffixColumnName)
				{
					e.Handled = true;

					contact.Name = contact.Name.WithSuffix((string)e.Value).WithDefaultDisplayName();
				}
				else if (e.Column.Name == "Salutation")
				{
					e.Handled = true;

					contact.Name = contact.Name.WithSalutation((string)e.Value).WithDefaultDisplayName();
				}
				else if (e.Column.Name == NicknameColumnName)
				{
					e.Handled = true;

					contact.Name = contact.Name.WithNickName((string)e.Value).WithDefaultDisplayName();
				}
			}
			
			/// <summary>
			/// The datagrid is about to change the value of a cell.
			/// </summary>
			public override void OnValueChanging(object? sender, DataGridValueChangingEventArgs e)
			{
				// Runs before the value is written. Read-only folders get no BeginUpdate, and
				// OnValueChanged skips EndUpdate for them too, so the calls stay paired.
				ContactItem? contact = e.BoundObject as ContactItem;

				if (contact != null)
				{
					if (!contact.Folder.IsReadOnly)
					{
						contact.BeginUpdate();

						if ((e.Column == null) ||
							((e.Column.Name == FullNameColumnName) || (e.Column.Name == CompanyColumnName)))
						{
							oldFileAs = MailClient.UI.Contacts.CommonOperations.ComposeAlias(contact.Name, contact.Organization);
						}
					}
				}
			}
			
			/// <summary>
			/// The value of the cell was changed.
			/// </summary>
			public override void OnValueChanged(object? sender, DataGridValueChangedEventArgs e)
			{
				ContactItem? contact = e.BoundObject as ContactItem;

				if (contact != null)
				{
					if (!contact.Folder.IsReadOnly)
					{
						// Closes the update opened in OnValueChanging.
						contact.EndUpdate();

						// A row index of -1 means no real row was edited, so no saved popup is
						// shown.
						if (e.RowIndex > -1)
						{
							parentControl.contactSavedPopup.RunAnimation(Resources.UI.Controls_base.ContactSaved, false);
						}
					}
				}
			}

            /// <summary>
            /// Rebuilds images for the attachment and account columns from the active theme at a
            /// 16x16 size scaled to the control. Other columns are left as they are.
            /// </summary>
            private void SetColumnImages(DataGridColumn column)
			{
				// The theme is resolved for the parent item list, so tint colors follow the theme
				// the list is drawn with.
				IColorTheme colorTheme = ThemeManager.Instance.GetActiveTheme(parentItemList);
				Size scaledImageSize = ScaleUtils.Scale(parentControl, new Size(16, 16));

				switch (column.Name)
				{
					case AttachmentColumnName:
						// The header icon uses the header tint. The cell icon bound to
						// HasAttachments uses the grid tint, so header and rows can differ in
						// color.
						column.Image = MultiResImageResources.Attachment.GetSuitableImageForSizeRecolored(null, scaledImageSize, Color.Black, colorTheme.MainFormGridHeaderImageTintColor).EnsureNotNull();
						column.SetBindingImage("HasAttachments", MultiResImageResources.Attachment.GetSuitableImageForSizeRecolored(null, scaledImageSize, Color.Black, colorTheme.MainFormGridImageTintColor).EnsureNotNull());
						break;
					case AccountColumnName:
						// If the header tint is transparent, the fallback color is used so the
						// icon stays visible.
						Image? headerImage = MultiResImageResources.UserOutline.GetSuitableImageForSizeRecolored(null, scaledImageSize, Color.Black, CommonPaintUtils.ReplaceWhenTransparent(colorTheme.MainFormGridHeaderImageTintColor, GridImageHeaderFallbackColor));
						column.Image = headerImage;
						break;
				}
			}

			/// <summary>
			/// Indicates whether custom layout is in use.
			/// </summary>
			/// <returns><c>true</c> if custom layout is in use; otherwise, <c>false</c>.</returns>
			/// <since>7.2</since>
			public override bool UseCustomLayout
			{
				get
				{
					// The custom multi-line layout applies only in the People view type.
					return parentControl.viewType == ContactViewType.People;
				}
			}

			/// <summary>
			/// Lays out displayed fields if <see cref="UseCustomLayout">UseCustomLayout</see> returns <c>true</c>.
			/// </summary>
			/// <remarks>
			/// Descendant classes which need their own optimized layouting sould override this method. Use it
			/// to assign the desired positions and orders of the fields.
			/// </remarks>
			/// <since>7.2</since>
			public override void LayoutFields(ControlDataGrid controlDataGrid, DataGridRefreshMultilineContentPositionsEventArgs e)
			{
				// The cached column fields are reset so columns removed since the last layout are
				// not positioned. categoryColumn is not reset here and keeps its previous value if
				// no category column is found.
				firstTextColumn = null;
				secondTextColumn = null;
				imageColumn = null;
                accountColumn = null;

                List<DataGridColumn>? attachmentColumns = new();

				foreach (DataGridColumn column in controlDataGrid.Columns)
				{
					// Only the first full-name or FileAs column becomes the headline. A later
					// duplicate matches no other branch and gets no position.
					if (firstTextColumn == null && (column.Name == FullNameColumnName || column.Name == FileAsColumnName))
					{
						firstTextColumn = column;
					}
					else if (secondTextColumn == null && column.Name == DetailColumnName)
					{
						secondTextColumn = column;
					}
					else if (column.Name == CATEGORY_COLUMN_NAME)
					{
						categoryColumn = column;
					}
					else if (column.Name == "Icon")
					{
						imageColumn = column;
					}
                    else if (column.Name == AccountColumnName)
                    {
						accountColumn = column;
                    }
					else if (column.Name == AttachmentColumnName)
					{
						attachmentColumns.Add(column);
					}
				}

				// For example, with LineHeight 16 and an unscaled row height of 48: imageWidth is
				// 32, textPaddingTop is (48-32-0)/2 = 8, and iconImageOffset is 0. With LineHeight
				// 20, iconImageOffset is (20-16)/2 = 2. Math.Max keeps both paddings at zero or
				// above for short rows.
				int imageWidth = 2 * e.LineHeight;
				// The detail and category text on the second row are indented by the image width
				// only when an image column exists.
				int textMarginBetween = (imageColumn != null) ? imageWidth : 0;
				int unscaledPaddingOffset = 0;
				int textPaddingTop = Math.Max(0, (parentItemList.DataGrid!.CurrentRowHeightUnscaled - 2 * e.LineHeight - unscaledPaddingOffset) / 2);
				int unscaledFirstColumnLeftPadding = (imageColumn != null) ? 8 : 3;
				int textPaddingRight = (imageColumn != null) ? 5 : 0;
				int attachmentOrderIndex = 1;
				int iconImageOffset = Math.Max(0, e.LineHeight - 16) / 2;

				// Attachment icons sit right-aligned on the second row. The pre-increment gives
				// them orders 2, 3 and so on, following the account at order 0 and the category at
				// order 1.
				foreach (DataGridColumn attachmentColumn in attachmentColumns)
				{
					attachmentColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(row: 1, order: ++attachmentOrderIndex, width: 16, padding: new Padding(3, textPaddingTop + unscaledPaddingOffset + iconImageOffset, 6, 0), isRightAligned: true, forceColor: SystemColors.ControlText, customTextFlags: TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
				}

				// Secondary text uses a color 30% of the way from the text color toward the dark
				// control color, so it reads as less prominent than the headline.
				Color detailColor = ColorMixer.Mix(SystemColors.ControlText, SystemColors.ControlDark, 0.3f);

				TextFormatFlags basicTextFormatFlags = TextFormatFlags.NoPadding;

				if (imageColumn != null)
				{
					// Row 0 holds the image at order 1, followed by the headline text at order 2.
					imageColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(row: 0, order: 1, width: imageWidth, padding: new Padding(unscaledFirstColumnLeftPadding + e.HorizontalMargin, 6, textPaddingRight, 0), isRightAligned: false, forceColor: controlDataGrid.ForeColor, customTextFlags: basicTextFormatFlags | TextFormatFlags.VerticalCenter);
				}

				if (firstTextColumn != null)
				{
					firstTextColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(row: 0, order: 2, width: 0, padding: new Padding(unscaledFirstColumnLeftPadding + e.HorizontalMargin, textPaddingTop, 3, 0), isRightAligned: false, forceColor: controlDataGrid.ForeColor, customTextFlags: basicTextFormatFlags | TextFormatFlags.Bottom);
				}

				if (secondTextColumn != null)
				{
					// The detail order is placed after all attachment icons. With no attachments
					// it is 1 + 2 = 3, and with two attachments it is 3 + 2 = 5.
					secondTextColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(row: 1, order: attachmentOrderIndex + 2, width: 0, padding: new Padding(unscaledFirstColumnLeftPadding + e.HorizontalMargin + textMarginBetween + textPaddingRight, textPaddingTop + unscaledPaddingOffset, 30, 0), isRightAligned: false, forceColor: detailColor, customTextFlags: basicTextFormatFlags | TextFormatFlags.VerticalCenter);
				}

				if (categoryColumn != null)
				{
					categoryColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(row: 1, order: 1, width: 0, padding: new Padding(unscaledFirstColumnLeftPadding + e.HorizontalMargin + textMarginBetween + textPaddingRight, textPaddingTop + unscaledPaddingOffset, 7, 0), isRightAligned: true, forceColor: detailColor, customTextFlags: basicTextFormatFlags | TextFormatFlags.VerticalCenter);
				}

                if (accountColumn != null)
                {
                    // The account name is right-aligned on the second row at order 0, ahead of the
                    // category and attachments.
                    accountColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(row: 1, order: 0, width: 0, padding: new Padding(3 + e.HorizontalMargin, textPaddingTop + unscaledPaddingOffset, 3, 0), isRightAligned: true, forceColor: detailColor, customTextFlags: TextFormatFlags.NoPadding | TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                }
            }

			/// <summary>
			/// Refreshes the selected item in the master detail panel.
			/// </summary>
			/// <since>7.2</since>
			protected override void UpdateSelectedItem()
			{
                // Listeners are notified before the bound detail panel receives the new
                // CurrentItem. A null BoundContactDetail only skips the panel update.
                parentControl.OnSelectedContactChanged(EventArgs.Empty);
				
				if (parentControl.BoundContactDetail != null)
				{
					parentControl.BoundContactDetail.Contact = parentControl.CurrentItem;
				}
			}

			#endregion
		}

		#endregion
	}
}
