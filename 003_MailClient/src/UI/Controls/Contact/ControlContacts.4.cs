/*
 * Maps a contact-list column name to a configured grid column for the contact view. The single
 * factory method switches on the requested name and builds a DataGridColumn with a header caption,
 * a default width and, for most columns, a binding path into the contact object. Each branch also
 * sets edit mode, grouping and alignment as needed. Every column that is built then goes through
 * SetColumnImages before it is returned. The "ICQ" name is the one exception: it returns null and
 * skips that step. Any name the switch does not match throws.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.Generic;
using MailClient.QuickActions;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI;
using MailClient.Utils;
using MailClient.UI.Categories;
using MailClient.Attachments;
using MailClient.Settings.Client;
using MailClient.Storage.Application.Contact;
using static MailClient.Storage.Application.Folder;
using static MailClient.Common.UI.Controls.ControlDataGrid.DataGridColumn;
using controlItemList = MailClient.UI.Controls.tplItems.controlItemList;
using MailClient.Resources;
using MailClient.Resources.UI.Controls;
using MailClient.Resources.UI;
using static MacBridge.WindowsFormsBridge;

namespace MailClient.UI.Controls.Contact
{
    public partial class ControlContacts : ControlContactsNonGenericParent, ICategoryGroupEditable, IControlWithPopup
    {
        protected partial class ContactItemBehaviour : ItemBehaviour
        {
            /// <summary>
            /// Builds one column per call and shares no state between calls, so callers can ask for
            /// columns in any order. Matching is ordinal and case-sensitive, as with any C# string
            /// switch. For example, "Icon" gets the image column, but "icon" falls through to the
            /// default branch and throws. Callers must handle two results besides a column: a null
            /// return for "ICQ" and an ArgumentOutOfRangeException for unknown names. Header
            /// captions come from the UI_base and Controls_base resources, except for the
            /// instant-messenger columns, which show the raw name.
            /// </summary>
            public override DataGridColumn CreateDataGridColumn(string name)
            {
                // Declared without a value because every branch that reaches the shared tail
                // assigns it exactly once. The compiler's definite-assignment check enforces this,
                // so a new case must assign it or return before the break.
                DataGridColumn result;

                // Some cases use named constants and others use string literals such as "Icon",
                // "Gender" or "Web page". The incoming name has to match whichever form is used
                // here exactly, spaces and apostrophes included.
                switch (name)
                {
                    // The width comes from IMAGE_COLUMN_SIZE rather than a literal, and no Binding
                    // is set. UseFixedWidth keeps the width constant, and AllowSelection is off,
                    // so clicking this column does not select cell content.
                    case "Icon":
                        // icon column
                        result = new DataGridColumn(name, UI_base.Icon, IMAGE_COLUMN_SIZE)
                        {
                            DisplayMode = DataGridColumn.DisplayModeType.Images,
                            HorizontalAlign = HorizontalAlignment.Center,
                            ContentHorizontalAlign = HorizontalAlignment.Center,
                            ContentVerticalAlign = VerticalAlignment.Middle,
                            UseFixedWidth = true,
                            AllowSelection = false
                        };
                        break;
                    // The Details column sets no Binding path. UseCustomBinding is on instead, so
                    // its cell values are supplied through the custom binding route rather than a
                    // property path. Grouping by this column is turned off.
                    case DetailColumnName:
                        result = new DataGridColumn(name, Controls_base.Details, 120)
                        {
                            UseGroups = false,
                            UseCustomBinding = true
                        };
                        break;
                    // Shows images rather than text in a fixed 24-pixel column. It sets no
                    // Binding, so the attachment value comes from elsewhere in the grid setup.
                    case AttachmentColumnName:
                        result = new DataGridColumn(name, UI_base.Attachment, 24)
                        {
                            DisplayMode = DataGridColumn.DisplayModeType.Images,
                            HorizontalAlign = HorizontalAlignment.Center,
                            ContentHorizontalAlign = HorizontalAlignment.Center,
                            ContentVerticalAlign = VerticalAlignment.Middle,
                            UseFixedWidth = true,
                            AllowSelection = false
                        };

                        // Grouping by this column uses two predefined intervals instead of one
                        // group per distinct value. One is built with 0L and the NoAttachments
                        // caption, the other with null and the WithAtachments caption.
                        result.GroupIntervals = new List<GroupInterval>
                        {
                            new GroupInterval(0L, Controls_base.NoAttachments),
                            new GroupInterval(null, Controls_base.WithAtachments),
                        };
                        // IntervalCaption makes each group header show the caption of its
                        // interval, such as the localized no-attachments text, rather than a
                        // formatted range.
                        result.GroupTextType = DataGridGroupTextType.IntervalCaption;
                        break;
                    // The dotted path reads DisplayName from the contact's nested Name object.
                    // UseCustomBinding is also on, so the displayed value may come from the custom
                    // binding route, while the path stays available for editing. Grouping is off.
                    case FullNameColumnName:
                        result = new DataGridColumn(name, UI_base.FullName, 120)
                        {
                            Binding = "Name.DisplayName",
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            UseCustomBinding = true,
                        };
                        break;
                    // The name-part columns (prefix, given, middle, surname, suffix) all bind into
                    // sub-properties of Name. None of them sets UseGroups, so they keep whatever
                    // grouping default DataGridColumn has.
                    case PrefixColumnName:
                        result = new DataGridColumn(name, UI_base.Prefix, 70)
                        {
                            EditMode = EditModeType.Default,
                            Binding = "Name.Prefix"
                        };
                        break;
                    case GivenNameColumn:
                        result = new DataGridColumn(name, UI_base.GivenName, 100)
                        {
                            EditMode = EditModeType.Default,
                            Binding = "Name.FirstName"
                        };
                        break;
                    case MiddleNameColumn:
                        result = new DataGridColumn(name, UI_base.MiddleName, 100)
                        {
                            EditMode = EditModeType.Default,
                            Binding = "Name.MiddleName"
                        };
                        break;
                    case SurnameColumnName:
                        result = new DataGridColumn(name, UI_base.Surname, 100)
                        {
                            EditMode = EditModeType.Default,
                            Binding = "Name.LastName"
                        };
                        break;
                    case SuffixColumnName:
                        result = new DataGridColumn(name, UI_base.Suffix, 70)
                        {
                            EditMode = EditModeType.Default,
                            Binding = "Name.Suffix"
                        };
                        break;
                    // Binds the top-level FileAs property. It differs from the name parts in that
                    // grouping is explicitly turned off.
                    case FileAsColumnName:
                        result = new DataGridColumn(name, UI_base.FileAs, 120)
                        {
                            EditMode = EditModeType.Default,
                            Binding = "FileAs",
                            UseGroups = false
                        };
                        break;
                    // The binding path and the column name differ: the job-title column reads the
                    // Title property. In the same way, the company column below reads
                    // Organization. Renaming a contact property means updating these literal
                    // paths, not the column constants.
                    case JobTitleColumnName:
                        result = new DataGridColumn(name, UI_base.JobTitle, 80)
                        {
                            EditMode = EditModeType.Default,
                            Binding = "Title"
                        };
                        break;
                    case CompanyColumnName:
                        result = new DataGridColumn(name, UI_base.Company, 120)
                        {
                            EditMode = EditModeType.Default,
                            Binding = "Organization"
                        };
                        break;
                    // Category column. Editing uses a dropdown and a custom edit control instead
                    // of a plain text box. SortFieldCallback passes each value through
                    // CommonOperations.LocalizeCategories, so sorting uses the localized form.
                    // Grouping is on, and groups show the caption text. CellSpacing uses Padding's
                    // left, top, right, bottom order: 2 pixels on each side and 1 pixel above and
                    // below.
                    case CATEGORY_COLUMN_NAME:
                        result = new DataGridColumn(name, UI_base.Tag, 60)
                        {
                            EditMode = EditModeType.Default,
                            EditStyle = EditStyleType.Dropdown,
                            Binding = "Categories",
                            GroupTextType = DataGridGroupTextType.Caption,
                            SortFieldCallback = v => CommonOperations.LocalizeCategories(v),
                            UseGroups = true,
                            UseCustomEditControl = true,
                            CellSpacing = new Padding(2, 1, 2, 1),
                        };
                        break;
                    // The phone columns all share one shape: 80 pixels wide, editable, not
                    // groupable, and bound to a top-level contact property of a similar name.
                    case MobilePhoneColumnName:
                        result = new DataGridColumn(name, UI_base.MobilePhone, 80)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "MobilePhone"
                        };
                        break;
                    case WorkPhoneColumnName:
                        result = new DataGridColumn(name, UI_base.WorkPhone, 80)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "WorkPhone"
                        };
                        break;
                    case WorkPhone2ColumnName:
                        result = new DataGridColumn(name, UI_base.WorkPhone2, 80)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "WorkPhone2"
                        };
                        break;
                    // The fax column binds FaxWork, not a property named after the column. This is
                    // one of the places where the caption, the column name and the bound property
                    // name do not line up.
                    case FaxColumnName:
                        result = new DataGridColumn(name, UI_base.Fax, 80)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "FaxWork"
                        };
                        break;
                    case CarPhoneColumnName:
                        result = new DataGridColumn(name, UI_base.CarPhone, 80)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "CarPhone"
                        };
                        break;
                    case CompanyPhoneColumnName:
                        result = new DataGridColumn(name, UI_base.CompanyPhone, 80)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "CompanyPhone"
                        };
                        break;
                    case HomePhoneColumnName:
                        result = new DataGridColumn(name, UI_base.HomePhone, 80)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "HomePhone"
                        };
                        break;
                    case HomePhone2ColumnName:
                        result = new DataGridColumn(name, UI_base.HomePhone2, 80)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "HomePhone2"
                        };
                        break;
                    case HomeFaxColumnName:
                        result = new DataGridColumn(name, UI_base.HomeFax, 80)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "HomeFax"
                        };
                        break;
                    case OtherPhoneColumnName:
                        result = new DataGridColumn(name, UI_base.OtherPhone, 80)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "OtherPhone"
                        };
                        break;
                    // The three e-mail address columns bind the Primary, Secondary and Tertiary
                    // address properties, and each DisplayAs column binds the matching
                    // display-name property. All of them are 100 pixels wide and not groupable.
                    case EmailColumnName:
                        result = new DataGridColumn(name, UI_base.Email, 100)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "PrimaryEmailAddress"
                        };
                        break;
                    case EmailDisplayAsColumnName:
                        result = new DataGridColumn(name, UI_base.EmailDisplayAs, 100)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "PrimaryEmailDisplayAs"
                        };
                        break;
                    case Email2ColumnName:
                        result = new DataGridColumn(name, UI_base.Email2, 100)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "SecondaryEmailAddress"
                        };
                        break;
                    case Email2DisplayAsColumnName:
                        result = new DataGridColumn(name, UI_base.Email2DisplayAs, 100)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "SecondaryEmailDisplayAs"
                        };
                        break;
                    case Email3ColumnName:
                        result = new DataGridColumn(name, UI_base.Email3, 100)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "TertiaryEmailAddress"
                        };
                        break;
                    case Email3DisplayAsColumnName:
                        result = new DataGridColumn(name, UI_base.Email3DisplayAs, 100)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "TertiaryEmailDisplayAs"
                        };
                        break;
                    // The mailing-name columns for work, home and other addresses are matched by
                    // string literals, while their street, city, zip, county and country siblings
                    // use constants. All of them bind into the nested WorkAddress, HomeAddress or
                    // OtherAddress object.
                    case "Work Address Mailing Name":
                        result = new DataGridColumn(name, UI_base.WorkAddressMailingName, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "WorkAddress.MailingName"
                        };
                        break;
                    // Each work-address part binds the same-named member of WorkAddress. For
                    // example, the street column reads WorkAddress.Street. The home and other
                    // address blocks below repeat this pattern with their own parent object.
                    case WorkAddressStreetColumnName:
                        result = new DataGridColumn(name, UI_base.WorkAddressStreet, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "WorkAddress.Street"
                        };
                        break;
                    case WorkAddressCityColumnName:
                        result = new DataGridColumn(name, UI_base.WorkAddressCity, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "WorkAddress.City"
                        };
                        break;
                    case WorkAddressZipColumnName:
                        result = new DataGridColumn(name, UI_base.WorkAddressZip, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "WorkAddress.Zip"
                        };
                        break;
                    case WorkAddressCountyColumnName:
                        result = new DataGridColumn(name, UI_base.WorkAddressCounty, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "WorkAddress.County"
                        };
                        break;
                    case WorkAddressCountryColumnName:
                        result = new DataGridColumn(name, UI_base.WorkAddressCountry, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "WorkAddress.Country"
                        };
                        break;
                    case "Home Address Mailing Name":
                        result = new DataGridColumn(name, UI_base.HomeAddressMailingName, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "HomeAddress.MailingName"
                        };
                        break;
                    case HomeAddressStreetColumnName:
                        result = new DataGridColumn(name, UI_base.HomeAddressStreet, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "HomeAddress.Street"
                        };
                        break;
                    case HomeAddressCityColumnName:
                        result = new DataGridColumn(name, UI_base.HomeAddressCity, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "HomeAddress.City"
                        };
                        break;
                    case HomeAddressZipColumnName:
                        result = new DataGridColumn(name, UI_base.HomeAddressZip, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "HomeAddress.Zip"
                        };
                        break;
                    case HomeAddressCountyColumnName:
                        result = new DataGridColumn(name, UI_base.HomeAddressCounty, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "HomeAddress.County"
                        };
                        break;
                    case HomeAddressCountryColumnName:
                        result = new DataGridColumn(name, UI_base.HomeAddressCountry, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "HomeAddress.Country"
                        };
                        break;
                    case "Other Address Mailing Name":
                        result = new DataGridColumn(name, UI_base.OtherAddressMailingName, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "OtherAddress.MailingName"
                        };
                        break;
                    case OtherAddressStreetColumnName:
                        result = new DataGridColumn(name, UI_base.OtherAddressStreet, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "OtherAddress.Street"
                        };
                        break;
                    case OtherAddressCityColumnName:
                        result = new DataGridColumn(name, UI_base.OtherAddressCity, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "OtherAddress.City"
                        };
                        break;
                    case OtherAddressZipColumnName:
                        result = new DataGridColumn(name, UI_base.OtherAddressZip, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "OtherAddress.Zip"
                        };
                        break;
                    case OtherAddressCountyColumnName:
                        result = new DataGridColumn(name, UI_base.OtherAddressCounty, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "OtherAddress.County"
                        };
                        break;
                    case OtherAddressCountryColumnName:
                        result = new DataGridColumn(name, UI_base.OtherAddressCountry, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "OtherAddress.Country"
                        };
                        break;
                    // The instant-messenger columns pass name as both the column name and the
                    // header text, so their headers are not localized. Binding is set to the same
                    // constant, so the value of each IM column-name constant must also be a
                    // readable contact property name.
                    case IMAIMColumnName:
                        result = new DataGridColumn(name, name, 80)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = IMAIMColumnName
                        };
                        break;
                    case IMGaduGaduColumnName:
                        result = new DataGridColumn(name, name, 80)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = IMGaduGaduColumnName
                        };
                        break;
                    case IMGoogleTalkColumnName:
                        result = new DataGridColumn(name, name, 80)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = IMGoogleTalkColumnName
                        };
                        break;
                    // "ICQ" is recognized but returns null straight away instead of breaking. No
                    // column is built, and SetColumnImages is not reached.
                    case "ICQ":
                        return null;
                    case IMIRCColumnName:
                        result = new DataGridColumn(name, name, 80)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = IMIRCColumnName
                        };
                        break;
                    case IMJabberColumnName:
                        result = new DataGridColumn(name, name, 80)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = IMJabberColumnName
                        };
                        break;
                    case IMMSNColumnName:
                        result = new DataGridColumn(name, name, 80)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = IMMSNColumnName
                        };
                        break;
                    case IMSkypeColumnName:
                        result = new DataGridColumn(name, name, 80)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = IMSkypeColumnName
                        };
                        break;
                    case IMYahooColumnName:
                        result = new DataGridColumn(name, name, 80)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = IMYahooColumnName
                        };
                        break;

                    // Unlike the other IM columns, this one has a localized header from
                    // UI_base.OtherIM. Its binding is the literal OtherIM rather than the
                    // constant's value.
                    case IMOtherIMColumnName:
                        result = new DataGridColumn(name, UI_base.OtherIM, 80)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "OtherIM"
                        };
                        break;

                    // Binding reuses the column-name constant as the property path, and
                    // UseCustomBinding is also on. The constant's value therefore has to work both
                    // as a column key and as a binding path.
                    case CommentColumnName:
                        result = new DataGridColumn(name, UI_base.Comment, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = CommentColumnName,
                            UseCustomBinding = true
                        };
                        break;
                    // The initializer sets EditMode to Default, but the assignment after the
                    // constructor replaces it. The Languages column is therefore read-only in the
                    // grid.
                    case "Languages":
                        result = new DataGridColumn(name, UI_base.Languages, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "Languages"
                        };
                        result.EditMode = EditModeType.ReadOnly;
                        break;
                    // The assistant, manager, referral and family columns are matched by literals
                    // whose spaces and apostrophes differ from their binding paths. For example,
                    // "Assistant's Name" binds AssistantsName.
                    case "Assistant's Name":
                        result = new DataGridColumn(name, UI_base.AssistantsName, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "AssistantsName"
                        };
                        break;
                    case "Assistant's Phone":
                        result = new DataGridColumn(name, UI_base.AssistantsPhone, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "AssistantsPhone"
                        };
                        break;
                    case "Manager's Name":
                        result = new DataGridColumn(name, UI_base.ManagersName, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "ManagersName"
                        };
                        break;
                    case "Manager's Phone":
                        result = new DataGridColumn(name, UI_base.ManagersPhone, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "ManagersPhone"
                        };
                        break;
                    case "Referred By":
                        result = new DataGridColumn(name, UI_base.ReferredBy, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "ReferredBy"
                        };
                        break;
                    case "Spouse":
                        result = new DataGridColumn(name, UI_base.Spouse, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "Spouse"
                        };
                        break;
                    case "Children":
                        result = new DataGridColumn(name, UI_base.Children, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "Children"
                        };
                        break;
                    // The standard .NET "d" format shows only the date, using the current
                    // culture's short date pattern. Birthday and Anniversary both use it and stay
                    // editable.
                    case "Birthday":
                        result = new DataGridColumn(name, UI_base.Birthday, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "Birthday",
                            DateTimeFormat = "d"
                        };
                        break;
                    case "Anniversary":
                        result = new DataGridColumn(name, UI_base.Anniversary, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "Anniversary",
                            DateTimeFormat = "d"
                        };
                        break;
                    // The hobbies and department columns bind the value of their column-name
                    // constants directly. Changing a constant's text therefore changes which
                    // contact property is read.
                    case HobbiesColumnName:
                        result = new DataGridColumn(name, UI_base.Hobbies, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = HobbiesColumnName
                        };
                        break;
                    case DepartmentColumnName:
                        result = new DataGridColumn(name, UI_base.Department, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding= DepartmentColumnName
                        };
                        break;
                    // The profession and office columns bind their constants in the same way, but
                    // do not set UseGroups. They keep the column's default grouping, unlike their
                    // neighbours, which turn it off.
                    case ProfessionColumnName:
                        result = new DataGridColumn(name, UI_base.Profession, 120)
                        {
                            EditMode = EditModeType.Default,
                            Binding = ProfessionColumnName
                        };
                        break;
                    case OfficeColumnName:
                        result = new DataGridColumn(name, UI_base.Office, 120)
                        {
                            EditMode = EditModeType.Default,
                            Binding = OfficeColumnName
                        };
                        break;
                    case "Bank Account":
                        result = new DataGridColumn(name, UI_base.BankAccount, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "BankAccount"
                        };
                        break;
                    // Salutation and nickname bind into the nested Name object, like the name-part
                    // columns, but they explicitly turn grouping off.
                    case "Salutation":
                        result = new DataGridColumn(name, UI_base.Salutation, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "Name.Salutation"
                        };
                        break;
                    case NicknameColumnName:
                        result = new DataGridColumn(name, UI_base.Nickname, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "Name.NickName"
                        };
                        break;
                    // The gender column is built in two stages. First a one-column master list is
                    // made: a column named "Gender", 200 pixels wide, bound to Caption. Then the
                    // visible column gets its binding and is switched to master-detail mode with
                    // that list. The arguments to SetMasterDetailMode are the "Gender" and
                    // "Caption" member names.
                    case "Gender":
                        var masterData = new List<DataGridColumn>();
                        var outlookMale = new DataGridColumn("Gender", 200) { Binding = "Caption" };
                        masterData.Add(outlookMale);
                        result = new DataGridColumn(name, UI_base.Gender, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            UseCustomBinding = true
                        };
                        // The explicit EditMode and Binding assignments come after construction.
                        // This means Binding is already set when SetMasterDetailMode runs on the
                        // next step.
                        result.EditMode = EditModeType.Default;
                        result.Binding = "Gender";
                        result.SetMasterDetailMode(masterData, "Gender", "Caption");
                        break;
                    // The web-page, free/busy and calendar URI columns are plain editable text
                    // columns that are not groupable. Each binds a top-level property, whose
                    // spelling can differ from the key, as with FreeBusyURL.
                    case "Web page":
                        result = new DataGridColumn(name, UI_base.WebPage, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "WebPage"
                        };
                        break;
                    case "Web page 2":
                        result = new DataGridColumn(name, UI_base.WebPage2, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "WebPage2"
                        };
                        break;
                    case "Web page 3":
                        result = new DataGridColumn(name, UI_base.WebPage3, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "WebPage3"
                        };
                        break;
                    case "Freebusy URL":
                        result = new DataGridColumn(name, UI_base.FreebusyURL, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "FreeBusyURL"
                        };
                        break;
                    case "Calendar URI":
                        result = new DataGridColumn(name, UI_base.CalendarURI, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "CalendarURI"
                        };
                        break;
                    case "Calendar Request URI":
                        result = new DataGridColumn(name, UI_base.CalendarRequestURI, 120)
                        {
                            EditMode = EditModeType.Default,
                            UseGroups = false,
                            Binding = "CalendarRequestURI"
                        };
                        break;
                    // The "g" format shows the date with a short time. Created is read-only, and
                    // grouping builds date intervals through
                    // DateTimeGroupUtils.GetGroupIntervalsForUniversalDate, with headers shown as
                    // formatted intervals. Updated below is configured the same way.
                    case "Created":
                        result = new DataGridColumn(name, UI_base.Created, 120)
                        {
                            Binding = "Created",
                            DateTimeFormat = "g",
                            EditMode = EditModeType.ReadOnly,
                            GroupIntervalsGenerator = DateTimeGroupUtils.GetGroupIntervalsForUniversalDate,
                            GroupTextType = DataGridGroupTextType.FormattedInterval,
                        };
                        break;
                    case "Updated":
                        result = new DataGridColumn(name, UI_base.Updated, 120)
                        {
                            Binding = "Updated",
                            DateTimeFormat = "g",
                            EditMode = EditModeType.ReadOnly,
                            GroupIntervalsGenerator = DateTimeGroupUtils.GetGroupIntervalsForUniversalDate,
                            GroupTextType = DataGridGroupTextType.FormattedInterval,
                        };
                        break;
                    // Binds the display name of the contact's folder through a nested path, and
                    // groups by caption. EditMode is left at the column default.
                    case "Folder":
                        result = new DataGridColumn(name, UI_base.Folder, 150)
                        {
                            Binding = "Folder.DisplayName",
                            GroupTextType = DataGridGroupTextType.Caption,
                        };
                        break;
                    // No Binding is set, and EditMode None keeps the column from entering edit
                    // mode. Grouping uses the caption text.
                    case "AccountName":
                        result = new DataGridColumn(name, UI_base.AccountName, 90)
                        {
                            EditMode = EditModeType.None,
                            GroupTextType = DataGridGroupTextType.Caption,
                        };
                        break;
                    // A fixed 24-pixel image column with UseBindingImages on, so its image comes
                    // through the binding mechanism rather than a text value. It is not editable
                    // and groups by caption.
                    case AccountColumnName:
                        result = new DataGridColumn(name, UI_base.AccountIcon, 24)
                        {
                            GroupTextType = DataGridGroupTextType.Caption,
                            EditMode = EditModeType.None,
                            UseFixedWidth = true,
                            DisplayMode = DataGridColumn.DisplayModeType.Images,

                            UseBindingImages = true,
                            ContentVerticalAlign = VerticalAlignment.Middle,
                        };
                        break;
                    // Any other name, including null, which matches no case label in a string
                    // switch, throws. The name is passed as the exception's parameter-name
                    // argument, so the unknown column name appears in the message.
                    default:
                        throw new ArgumentOutOfRangeException(name);
                }

                // Reached by every branch except "ICQ" and the default branch. Each column is
                // therefore passed to SetColumnImages exactly once, after all its properties are
                // set, and only then returned.
                SetColumnImages(result);
                return result;
            }
        }   }
}
