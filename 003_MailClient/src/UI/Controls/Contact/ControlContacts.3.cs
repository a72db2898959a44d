/*
 * Supplies the contact-specific behaviour for the contacts grid: it decides which columns each
 * contact list layout shows, paints cells the base item behaviour does not, and sets per-cell text
 * colour and tooltips. The constructor hooks the grid's colour and tooltip events and creates an
 * avatar image cache. Cache updates repaint the grid, removals from the bound collection evict
 * their avatars, and folder changes empty the cache. GetColumnConfig builds a column list by
 * appending columns in a fixed order according to the requested kind and the all flag, and names
 * the first text column as the ascending sort column. Dispose detaches from and disposes the cache
 * after the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Themes;
using MailClient.Contact;
using MailClient.Licensing;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Query;
using MailClient.Storage.Views;
using MailClient.UI.Categories;
using MailClient.Utils;

namespace MailClient.UI.Controls.Contact
{
    public partial class ControlContacts : ControlContactsNonGenericParent, ICategoryGroupEditable, IControlWithPopup
    {
        protected new partial class ContactItemBehaviour : controlItemListGeneric<ContactItem>.ItemBehaviour
        {
            #region Constants

            /// <summary>
            /// Column names serve both as keys in ColumnConfig and as the values compared against
            /// e.Column.Name in the draw, colour and tooltip handlers, so changing one string
            /// changes which cells get the special handling.
            /// </summary>
            private const string DetailColumnName = "Detail";
            private const string FullNameColumnName = "Full Name";
            private const string PrefixColumnName = "Prefix";
            private const string GivenNameColumn = "Given Name";
            private const string MiddleNameColumn = "Middle Name";
            private const string SurnameColumnName = "Surname";
            private const string SuffixColumnName = "Suffix";
            private const string FileAsColumnName = "File As";
            private const string JobTitleColumnName = "Job Title";
            private const string CompanyColumnName = "Company";
            private const string NicknameColumnName = "Nickname";
            private const string MobilePhoneColumnName = "Mobile Phone";
            private const string WorkPhoneColumnName = "Work Phone";
            private const string WorkPhone2ColumnName = "Work Phone 2";
            private const string FaxColumnName = "Fax";
            private const string CarPhoneColumnName = "Car Phone";
            private const string CompanyPhoneColumnName = "Company Phone";
            private const string HomePhoneColumnName = "Home Phone";
            private const string HomePhone2ColumnName = "Home Phone 2";
            private const string HomeFaxColumnName = "Home Fax";
            private const string OtherPhoneColumnName = "Other Phone";
            private const string EmailColumnName = "E-mail";
            private const string Email2ColumnName = "E-mail 2";
            private const string Email3ColumnName = "E-mail 3";
            private const string EmailDisplayAsColumnName = "E-mail Display As";
            private const string Email2DisplayAsColumnName = "E-mail 2 Display As";
            private const string Email3DisplayAsColumnName = "E-mail 3 Display As";
            private const string WorkAddressStreetColumnName = "Work Address Street";
            private const string WorkAddressCityColumnName = "Work Address City";
            private const string WorkAddressZipColumnName = "Work Address Zip";
            private const string WorkAddressCountyColumnName = "Work Address County";
            private const string WorkAddressCountryColumnName = "Work Address Country";
            private const string HomeAddressStreetColumnName = "Home Address Street";
            private const string HomeAddressCityColumnName = "Home Address City";
            private const string HomeAddressZipColumnName = "Home Address Zip";
            private const string HomeAddressCountyColumnName = "Home Address County";
            private const string HomeAddressCountryColumnName = "Home Address Country";
            private const string OtherAddressStreetColumnName = "Other Address Street";
            private const string OtherAddressCityColumnName = "Other Address City";
            private const string OtherAddressZipColumnName = "Other Address Zip";
            private const string OtherAddressCountyColumnName = "Other Address County";
            private const string OtherAddressCountryColumnName = "Other Address Country";
            private const string IMAIMColumnName = "AIM";
            private const string IMGaduGaduColumnName = "GaduGadu";
            private const string IMGoogleTalkColumnName = "GoogleTalk";
            private const string IMIRCColumnName = "IRC";
            private const string IMJabberColumnName = "Jabber";
            private const string IMMSNColumnName = "MSN";
            private const string IMSkypeColumnName = "Skype";
            private const string IMYahooColumnName = "Yahoo";
            private const string IMOtherIMColumnName = "Other IM";
            private const string CommentColumnName = "Comment";
            private const string HobbiesColumnName = "Hobbies";
            private const string DepartmentColumnName = "Department";
            private const string ProfessionColumnName = "Profession";
            private const string OfficeColumnName = "Office";
            private const string AccountColumnName = "Account";
            /// <summary>
            /// This is the only public name constant here, so code outside this class can refer to
            /// the attachment column by the same string.
            /// </summary>
            public const string AttachmentColumnName = "Attachment";
            #endregion

            /// <summary>
            /// Holds three genders in the fixed order Male, Unknown, Female, each wrapped as a
            /// UIGender.
            /// </summary>
            private readonly BindableList<UIGender> listGenders;
            private readonly ControlContacts parentControl;
            /// <summary>
            /// Compared by reference in DataGrid_CellNeedForegroundColor. While it is null no
            /// column equals it, so in multiline mode every column gets the second-line colour.
            /// </summary>
            private DataGridColumn firstTextColumn;
            private DataGridColumn secondTextColumn;
            private DataGridColumn categoryColumn;
            private DataGridColumn imageColumn;
            private DataGridColumn accountColumn;

            /// <summary>
            /// Avatar side length at 100% scaling. When drawn it is scaled by the control's factor
            /// and capped at twice the cell height.
            /// </summary>
            private const int AVATAR_SIZE = 40;
            /// <summary>
            /// Width of the vCard Icon column, which leaves 8 pixels on each side of an unscaled
            /// 40-pixel avatar.
            /// </summary>
            private const int IMAGE_COLUMN_SIZE = 56;

            private string oldFileAs;

            public ContactItemBehaviour(ControlContacts parentControl) : base(parentControl)
            {
                // Kept so the handlers can reach the grid, the scale factor and the
                // SafeBeginInvoke helper.
                this.parentControl = parentControl;

                listGenders = new BindableList<UIGender>
                {
                    new UIGender(Gender.Male),
                    new UIGender(Gender.Unknown),
                    new UIGender(Gender.Female),
                };

                // Colour and tooltip requests are handled through these subscriptions rather than
                // overrides, so they are what make category colouring, multiline colours and the
                // account tooltip take effect.
                parentControl.DataGrid.CellNeedForegroundColor += DataGrid_CellNeedForegroundColor;
                parentControl.DataGrid.CellNeedToolTip += DataGrid_CellNeedToolTip;

                // The cache is built on the program-wide avatar manager, and its AvatarUpdated
                // event drives grid repaints.
                avatarCache = new UIAvatarImageCache(Program.AvatarManager);
                avatarCache.AvatarUpdated += avatarCache_AvatarUpdated;
            }

            #region Cache
            /// <summary>
            /// Dispose sets this to null. Every use goes through ?., so calls made after disposal
            /// do nothing instead of throwing.
            /// </summary>
            private UIAvatarImageCache avatarCache;

            /// <summary>
            /// Delegates view creation to the provider's contact view and passes the sort fields
            /// through unchanged.
            /// </summary>
            public override ICollectionView<ContactItem> CreateView(IViewProvider viewProvider, IUIDispatcher dispatcher, CancellationToken cancellationToken, params SortField[] sortFields)
            {
                return viewProvider.CreateContactView(dispatcher, cancellationToken, sortFields);
            }

            public override void Dispose()
            {
                // Base cleanup runs first. The handler is then detached before the cache is
                // disposed, so the cache no longer refers to this behaviour.
                base.Dispose();

                if (avatarCache != null)
                {
                    avatarCache.AvatarUpdated -= avatarCache_AvatarUpdated;
                }

                avatarCache?.Dispose();
                // Nulling the field turns every later ?. access into a no-op.
                avatarCache = null;
            }

            private void avatarCache_AvatarUpdated(object sender, EventArgs e)
            {
                // Invalidating the whole grid makes each visible Icon cell call GetAvatar again
                // and draw the refreshed image. The request goes through SafeBeginInvoke rather
                // than calling Invalidate directly.
                parentControl.SafeBeginInvoke(() => parentControl.DataGrid.Invalidate());
            }

            public override void OnFolderChanged(object sender, EventArgs e)
            {
                // All cached avatars are dropped when the folder changes, so the new folder's
                // contacts load their images afresh.
                avatarCache?.Clear();
            }
            #endregion

            public override void DataGrid_DrawCell(object sender, DrawDataGridCellEventArgs e)
            {
                // Base drawing runs first. The branches below either paint over the cell and set
                // Handled, or draw the avatar on top.
                base.DataGrid_DrawCell(sender, e);

                if (e.Column.Name == FullNameColumnName)
                {
                    var item = (ContactItem)e.BoundObject.EnsureNotNull();
                    // Only group contacts get custom painting; other contacts keep the base
                    // rendering of the full name.
                    if (item.Type == ContactType.GroupContact)
                    {
                        var textFlags = TextFormatFlags.NoPadding | TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
                        e.Graphics.FillRectangle(e.BackBrush, e.ClientBounds);

                        // The icon size and gap are given in 100%-scale pixels and scaled to the
                        // control, e.g. 16 and 6 become 32 and 12 at a factor of 2.
                        var scaleFactor = ScaleUtils.GetScaleFactor(parentControl);
                        var imageSize = ScaleUtils.Scale(scaleFactor, 16);
                        // When the cell is not wider than the icon, Handled stays false and no
                        // icon is drawn.
                        if (e.Bounds.Width > imageSize)
                        {
                            var padding = ScaleUtils.Scale(scaleFactor, 6);
                            // The second argument depends on whether the text colour is dark, so
                            // the icon variant follows the colour the name is drawn in.
                            var image = MultiResImageResources.DistributionList.GetSuitableImageForSize(new Size(imageSize, imageSize), !e.TextColor.IsDarkColor());
                            var textBounds = new Size(e.ClientBounds.Width - image.Width + padding, e.ClientBounds.Height);
                            var textSize = TextRendererEx.MeasureText(item.Name.DisplayName, e.Font, textBounds, textFlags);
                            // Places the icon just right of the measured name, clamped so it never
                            // passes the cell's right edge. At scale 1 with a 200-pixel client
                            // width, a 16-pixel icon and 6-pixel padding, an 80-pixel name puts
                            // the icon at left+86. A 250-pixel name is clamped to min(250,178)+6 =
                            // left+184, so the icon ends at the right edge. The icon is centred
                            // vertically.
                            e.Graphics.DrawImage(image, e.ClientBounds.Left + Math.Min(textSize.Width, e.ClientBounds.Width - image.Width - padding) + padding, e.ClientBounds.Top + (e.ClientBounds.Height - image.Height)/2, image.Width, image.Height);
                            // The name is drawn in a rectangle whose width excludes the icon and
                            // padding. EndEllipsis truncates the name there so it stays clear of
                            // the icon.
                            TextRendererEx.DrawText(e.Graphics, item.Name.DisplayName, e.Font, new Rectangle(e.ClientBounds.X, e.ClientBounds.Y, e.Bounds.Width - image.Width - padding, e.ClientBounds.Height), e.TextColor, textFlags);
                            e.Handled = true;
                        }
                    }
                }
                else if(e.Column.Name == "Icon")
                {   
                    var item = (ContactItem)e.BoundObject.EnsureNotNull();
                    var scaleFactor = ScaleUtils.GetScaleFactor(parentControl);

                    // The avatar side is the scaled 40 pixels, capped at twice the cell height. At
                    // scale 1 a 15-pixel cell gives min(30, 40) = 30, and a 25-pixel cell gives
                    // 40.
                    int imageSize = Math.Min(e.Bounds.Height*2, ScaleUtils.Scale(scaleFactor, AVATAR_SIZE));
                    var image = avatarCache?.GetAvatar(item, null, new Size(imageSize, imageSize));

                    // The avatar is centred horizontally in the cell's client area but vertically
                    // in the whole row, so in multiline rows it sits in the middle of all lines.
                    Rectangle imageRect = new Rectangle(e.ClientBounds.X + (e.ClientBounds.Width - imageSize)/2, 
                                                        e.RowBounds.Y + (e.RowBounds.Height - imageSize)/2,
                                                        imageSize, imageSize);

                    //Avatars bound to avatarCache and it will be disposed when updating grid or to close app. So, we cannot dispose it here.
                    AvatarPaintUtils.DrawAvatar(e.Graphics, image, imageRect);
                }
            }

            /// <summary>
            /// Only Remove actions that carry old items evict avatars; adds, resets and other
            /// actions leave the cache as it is.
            /// </summary>
            public void HandleCollectionChanged(NotifyCollectionChangedEventArgs<ContactItem> e)
            {
                if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
                {
                    foreach (var item in e.OldItems)
                    {
                        // Evicts each removed contact, using the same null second argument that
                        // GetAvatar is called with.
                        avatarCache?.RemoveFromCache(item, null);
                    }
                }  
            }

            private void DataGrid_CellNeedToolTip(object sender, DataGridNeedToolTipEventArgs e)
            {
                if (e.Column.Name == AccountColumnName)
                {
                    // Shows the contact's account name as the tooltip. A bound object that is not
                    // a ContactItem, or a null name, yields an empty string.
                    e.Text = (e.BoundObject as ContactItem)?.GetAccountName() ?? String.Empty;
                    e.Action = CustomToolTipAction.Show;
                }
            }

            private void DataGrid_CellNeedForegroundColor(object sender, DataGridCellNeedColorEventArgs e)
            {
                // Category colouring is applied first. It receives the folder of the parent item
                // list and the current colour as its fallback.
                if (e.BoundObject is ICategorizableItem)
                {
                    e.Color = PaintUtils.GetCategorizableItemColorForDataGrid((ICategorizableItem)e.BoundObject, parentItemList.Folder, parentControl.DataGrid.BackColor, e.Color);
                }

                // In multiline mode the theme colours are assigned after the category colour and
                // replace it. The first text column gets the first-line colour and every other
                // column gets the second-line colour.
                if (parentControl.DataGrid.MultiLine)
                {
                    if (e.Column == firstTextColumn)
                    {
                        e.Color = ThemeManager.Instance.GetActiveTheme(this).MessagesMultilineFirstLineColor;
                    }
                    else
                    {
                        e.Color = ThemeManager.Instance.GetActiveTheme(this).MessagesMultilineSecondLineColor;
                    }
                }
            }

            public override ColumnConfig GetColumnConfig(ColumnConfigKind kind, bool multiline, bool all)
            {
                // Each flag covers both the normal and the search variant of a layout. A kind that
                // matches none of these flags and is not vCard falls through to a null return.
                bool isSimpleList = kind == ColumnConfigKind.ContactList || kind == ColumnConfigKind.SearchContactList;
                bool isBusinessList = kind == ColumnConfigKind.ContactBusinessList || kind == ColumnConfigKind.SearchContactBusinessList;
                bool isAddressList = kind == ColumnConfigKind.ContactAddressList || kind == ColumnConfigKind.SearchContactAddressList;
                bool isAllFieldsList = kind == ColumnConfigKind.ContactAllFieldsList || kind == ColumnConfigKind.SearchContactAllFieldsList;
                bool isPhoneList = kind == ColumnConfigKind.ContactPhoneList || kind == ColumnConfigKind.SearchContactPhoneList;
                bool isColumnVCard = kind == ColumnConfigKind.VCard || kind == ColumnConfigKind.VCardMultiline;

                ColumnItem colFullName = new ColumnItem(FullNameColumnName, 120);
                ColumnItem colFileAs = new ColumnItem(FileAsColumnName, 120);

                // This local ColumnItem hides the DataGridColumn field of the same name. It
                // selects the default sort column: Full Name when the licensing source is a
                // RalroVanLicenseSource, File As otherwise.
                ColumnItem firstTextColumn = Program.LicensingManager.Source is RalroVanLicenseSource ? colFullName : colFileAs;
                // Columns are appended in a fixed order, so the order of the ifs below is the
                // grid's left-to-right order. For example, ContactPhoneList with all false yields
                // Attachment, Full Name, File As, Category, Mobile Phone, Work Phone and Home
                // Phone. ContactList yields only Full Name, File As and E-mail.
                if (isSimpleList || isBusinessList || isAddressList || isAllFieldsList || isPhoneList)
                {
                    var items = new List<ColumnItem>();
                    // Attachment, 22 pixels wide, appears in every list layout except the simple
                    // list, which gets it only when all is set.
                    if (!isSimpleList || isAllFieldsList || all)
                    {
                        items.Add(new ColumnItem(AttachmentColumnName, 11+11));
                    }
                    items.Add(colFullName);
                    // The name parts go between Full Name and File As, and only for the all-fields
                    // layout or when all is requested.
                    if (isAllFieldsList || all)
                    {
                        items.Add(new ColumnItem(PrefixColumnName, 70));
                        items.Add(new ColumnItem(GivenNameColumn, 100));
                        items.Add(new ColumnItem(MiddleNameColumn, 100));
                        items.Add(new ColumnItem(SurnameColumnName, 100));
                        items.Add(new ColumnItem(SuffixColumnName, 70));    
                    }
                    
                    items.Add(colFileAs);
                    // Job title and company appear for the business, address and all-fields
                    // layouts, not for the simple or phone lists.
                    if (isBusinessList || isAddressList || isAllFieldsList || all)
                    {
                        items.Add(new ColumnItem(JobTitleColumnName, 80));
                        items.Add(new ColumnItem(CompanyColumnName, 120));
                    }

                    if (!isSimpleList || isAllFieldsList || all)
                    {
                        items.Add(new ColumnItem(CATEGORY_COLUMN_NAME, 60));
                    }

                    // Mobile and work phone appear in every layout except the simple list, which
                    // gets them only when all is set.
                    if (isPhoneList || isBusinessList || isAddressList || isAllFieldsList || all)
                    {
                        items.Add(new ColumnItem(MobilePhoneColumnName, 80));
                        items.Add(new ColumnItem(WorkPhoneColumnName, 80));
                    }

                    if (isAllFieldsList || all)
                    {
                        items.Add(new ColumnItem(WorkPhone2ColumnName, 80));
                        items.Add(new ColumnItem(FaxColumnName, 80));
                        items.Add(new ColumnItem(CarPhoneColumnName, 80));
                        items.Add(new ColumnItem(CompanyPhoneColumnName, 80)); 
                    }

                    if (isPhoneList || isBusinessList || isAddressList || isAllFieldsList || all)
                    {
                        items.Add(new ColumnItem(HomePhoneColumnName, 80));
                    }

                    if (isAllFieldsList || all)
                    {
                        items.Add(new ColumnItem(HomePhone2ColumnName, 80));
                        items.Add(new ColumnItem(HomeFaxColumnName, 80));
                        items.Add(new ColumnItem(OtherPhoneColumnName, 80)); 
                    }
                    
                    // E-mail is left out of the phone layout only; every other layout shows it.
                    if (!isPhoneList || isAllFieldsList || all)
                    {
                        items.Add(new ColumnItem(EmailColumnName, 100));
                    }

                    if (isAllFieldsList || all)
                    {
                        items.Add(new ColumnItem(EmailDisplayAsColumnName, 100));
                        items.Add(new ColumnItem(Email2ColumnName, 100));
                        items.Add(new ColumnItem(Email2DisplayAsColumnName, 100));
                        items.Add(new ColumnItem(Email3ColumnName, 100));
                        items.Add(new ColumnItem(Email3DisplayAsColumnName, 100));
                    }

                    // Several names here are plain literals rather than constants; none of the
                    // handlers here compare against them.
                    if (isAllFieldsList || all)
                    {
                        items.Add(new ColumnItem("Work Address Mailing Name", 120));
                        items.Add(new ColumnItem(WorkAddressStreetColumnName, 120));
                    }

                    // The address layout shows only the work city and work country. The remaining
                    // address parts need the all-fields layout or all.
                    if (isAddressList || isAllFieldsList || all)
                    {
                        items.Add(new ColumnItem(WorkAddressCityColumnName, 120));
                    }
                    
                    if (isAllFieldsList || all)
                    {
                        items.Add(new ColumnItem(WorkAddressZipColumnName, 120));
                        items.Add(new ColumnItem(WorkAddressCountyColumnName, 120));
                    }

                    if (isAddressList || isAllFieldsList || all)
                    {
                        items.Add(new ColumnItem(WorkAddressCountryColumnName, 120));
                    }
                    
                    if (isAllFieldsList || all)
                    {
                        items.Add(new ColumnItem("Home Address Mailing Name", 120));
                        items.Add(new ColumnItem(HomeAddressStreetColumnName, 120));
                        items.Add(new ColumnItem(HomeAddressCityColumnName, 120));
                        items.Add(new ColumnItem(HomeAddressZipColumnName, 120));
                        items.Add(new ColumnItem(HomeAddressCountyColumnName, 120));
                        items.Add(new ColumnItem(HomeAddressCountryColumnName, 120));

                        items.Add(new ColumnItem("Other Address Mailing Name", 120));
                        items.Add(new ColumnItem(OtherAddressStreetColumnName, 120));
                        items.Add(new ColumnItem(OtherAddressCityColumnName, 120));
                        items.Add(new ColumnItem(OtherAddressZipColumnName, 120));
                        items.Add(new ColumnItem(OtherAddressCountyColumnName, 120));
                        items.Add(new ColumnItem(OtherAddressCountryColumnName, 120));
                        items.Add(new ColumnItem("Web page", 120));
                        items.Add(new ColumnItem("Web page 2", 120));
                        items.Add(new ColumnItem("Web page 3", 120));

                        items.Add(new ColumnItem(IMAIMColumnName, 80));
                        items.Add(new ColumnItem(IMGaduGaduColumnName, 80));
                        items.Add(new ColumnItem(IMGoogleTalkColumnName, 80));
                        items.Add(new ColumnItem(IMIRCColumnName, 80));
                        items.Add(new ColumnItem(IMJabberColumnName, 80));
                        items.Add(new ColumnItem(IMMSNColumnName, 80));
                        items.Add(new ColumnItem(IMSkypeColumnName, 80));
                        items.Add(new ColumnItem(IMYahooColumnName, 80));
                        items.Add(new ColumnItem(IMOtherIMColumnName, 80));

                        items.Add(new ColumnItem(CommentColumnName, 120));
                        items.Add(new ColumnItem("Languages", 120));
                        items.Add(new ColumnItem("Assistant's Name", 120));
                        items.Add(new ColumnItem("Assistant's Phone", 120));
                        items.Add(new ColumnItem("Manager's Name", 120));
                        items.Add(new ColumnItem("Manager's Phone", 120));
                        items.Add(new ColumnItem("Referred By", 120));
                        items.Add(new ColumnItem("Spouse", 120));
                        items.Add(new ColumnItem("Children", 120));
                        items.Add(new ColumnItem("Birthday", 120));
                        items.Add(new ColumnItem("Anniversary", 120));

                        items.Add(new ColumnItem(HobbiesColumnName, 120));
                        items.Add(new ColumnItem(DepartmentColumnName, 120));
                        items.Add(new ColumnItem(ProfessionColumnName, 120));
                        items.Add(new ColumnItem(OfficeColumnName, 120)); 

                        items.Add(new ColumnItem("Bank Account", 120));
                        items.Add(new ColumnItem("Salutation", 120));
                        items.Add(new ColumnItem(NicknameColumnName, 120));
                        items.Add(new ColumnItem("Gender", 120));

                        items.Add(new ColumnItem("Freebusy URL", 120));
                        items.Add(new ColumnItem("Calendar URI", 120));
                        items.Add(new ColumnItem("Calendar Request URI", 120));
                        
                        items.Add(new ColumnItem("Created", 120));
                        items.Add(new ColumnItem("Updated", 120));   
                    }

                    // Folder and Account are added for the five search kinds, for the all-fields
                    // layout, or when all is set. Account is only 24 wide, and its tooltip
                    // supplies the full account name.
                    if ((kind == ColumnConfigKind.SearchContactList || kind == ColumnConfigKind.SearchContactBusinessList || kind == ColumnConfigKind.SearchContactAddressList ||
                         kind == ColumnConfigKind.SearchContactAllFieldsList || kind == ColumnConfigKind.SearchContactPhoneList) || isAllFieldsList || all)
                    {
                        items.Add(new ColumnItem("Folder", 150));
                        items.Add(new ColumnItem(AccountColumnName, 24));
                    }
                    
                    // AccountName is added only when every column is requested.
                    if (all)
                    {
                        items.Add(new ColumnItem("AccountName", 120));
                    }

                    // The sort column is the name of the local firstTextColumn chosen above,
                    // sorted ascending; multiline is passed through.
                    return new ColumnConfig(kind, items.ToArray(), firstTextColumn.Name, ColumnSortOrder.Ascending, multiline);
                }

                // vCard layouts use a fixed set: Full Name, the avatar Icon column drawn by
                // DataGrid_DrawCell, File As, Detail, category and attachment. Account is added
                // only when all is set.
                if (isColumnVCard)
                {
                    var items = new List<ColumnItem>();
                    
                    items.Add(colFullName);
                    items.Add(new ColumnItem("Icon", IMAGE_COLUMN_SIZE));
                    items.Add(colFileAs);
                    items.Add(new ColumnItem(DetailColumnName, 100));
                    items.Add(new ColumnItem(CATEGORY_COLUMN_NAME, 60));
                    items.Add(new ColumnItem(AttachmentColumnName, 11 + 11));
                    if (all)
                    {
                        items.Add(new ColumnItem(AccountColumnName, 24));
                    }
                    return new ColumnConfig(kind, items.ToArray(), firstTextColumn.Name, ColumnSortOrder.Ascending, multiline);
                }
                
                // Any other kind yields null, so the caller gets no column configuration for it.
                return null; 
            }
        }
    }
}
