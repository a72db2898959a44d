/*
 * Supplies contact-specific behaviour for the contacts grid. The main handler maps each grid
 * column to a search query type, and the values of that query become the words highlighted in the
 * column. Other members reapply column images on a theme change and allow only left row swipes. A
 * Delete swipe action deletes the swiped contact, or every contact in a swiped group, through the
 * parent control. Further members drop a contact's cached avatar and let a nullable setting on the
 * parent control override row selection. UIGender wraps a gender with a localized caption and
 * value equality, and ContactViewType lists the view layouts.
 */
using Licensing;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlDataGrid.Searching;
using MailClient.Contact;
using static MailClient.Extensions;
using MailClient.HtmlOperations;
using MailClient.Interop;
using MailClient.Resources;
using MailClient.Storage;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Contact;
using MailClient.Storage.Contact.Query;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Query;
using MailClient.UI.Categories;
using MailClient.UI.Contacts;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Web;
using System.Windows.Forms;

namespace MailClient.UI.Controls.Contact
{
    public partial class ControlContacts : ControlContactsNonGenericParent, ICategoryGroupEditable, IControlWithPopup
    {
        protected partial class ContactItemBehaviour : ItemBehaviour
        {
            /// <summary>
            /// Wraps a contact gender with a localized caption. Equality and hashing depend only on
            /// the wrapped value, so two separately created instances for the same gender compare
            /// equal.
            /// </summary>
            public class UIGender
            {
                private readonly MailClient.Contact.Gender gender;
                public MailClient.Contact.Gender Gender => gender;

                /// <summary>
                /// Male and Female get their own captions, and every other value falls to
                /// Unspecified, including values outside the named members.
                /// </summary>
                public string Caption => gender switch
                {
                    MailClient.Contact.Gender.Male => Resources.UI.Controls_base.Male,
                    MailClient.Contact.Gender.Female => Resources.UI.Controls_base.Female,
                    _ => Resources.UI.Controls_base.Unspecified
                };

                public UIGender(MailClient.Contact.Gender gender)
                {
                    this.gender = gender;
                }

                /// <summary>
                /// Only another UIGender can be equal. A raw Gender value passed in returns false
                /// even when it matches the wrapped one.
                /// </summary>
                public override bool Equals(object obj)
                {
                    if (obj is UIGender uiGender)
                    {
                        return gender.Equals(uiGender.Gender);
                    }
                    return false;
                }

                /// <summary>
                /// The hash comes from the same field that Equals compares, so equal instances
                /// always produce equal hashes.
                /// </summary>
                public override int GetHashCode()
                {
                    return gender.GetHashCode();
                }
            }

            /// <summary>
            /// Answers per column which words to highlight, choosing the query type whose values
            /// fit that column's content. Columns not named below leave HighlightWords as the event
            /// arguments already hold it.
            /// </summary>
            protected override void DataGrid_ColumnNeedHighlightWord(object sender, DataGridColumnNeedHighlightWordEventArgs e)
            {
                // Without a highlight query there are no values to take, so the handler returns
                // and leaves every column unhighlighted by this method.
                if (parentItemList.HighlightQuery == null) { return; }

                if (e.Column.Name == DetailColumnName)
                {
                    // The detail column can show either an address or a phone. The mail address
                    // query wins, and the phone query is used only when that result is null. For
                    // example, a search holding only a phone term gives null here, so the phone
                    // values are highlighted.
                    e.HighlightWords = GetValueFromSearchQuery<MailAddressQuery>();
                    e.HighlightWords ??= GetValueFromSearchQuery<PhoneQuery>();
                }
                else if (e.Column.Name == FullNameColumnName)
                {
                    e.HighlightWords = GetValueFromSearchQuery<DisplayNameQuery>();
                }
                else if (e.Column.Name == PrefixColumnName)
                {
                    e.HighlightWords = GetValueFromSearchQuery<PrefixQuery>();
                }
                else if (e.Column.Name == GivenNameColumn)
                {
                    e.HighlightWords = GetValueFromSearchQuery<FirstNameQuery>();
                }
                else if (e.Column.Name == MiddleNameColumn)
                {
                    e.HighlightWords = GetValueFromSearchQuery<MiddleNameQuery>();
                }
                else if (e.Column.Name == SurnameColumnName)
                {
                    e.HighlightWords = GetValueFromSearchQuery<LastNameQuery>();
                }
                else if (e.Column.Name == FileAsColumnName)
                {
                    e.HighlightWords = GetValueFromSearchQuery<FileAsQuery>();
                }
                else if (e.Column.Name == NicknameColumnName)
                {
                    e.HighlightWords = GetValueFromSearchQuery<NickNameQuery>();
                }
                else if (e.Column.Name == JobTitleColumnName)
                {
                    e.HighlightWords = GetValueFromSearchQuery<TitleQuery>();
                }
                else if (e.Column.Name == CompanyColumnName)
                {
                    e.HighlightWords = GetValueFromSearchQuery<OrganizationQuery>();
                }
                else if (e.Column.Name == MobilePhoneColumnName
                    || e.Column.Name == WorkPhoneColumnName
                    || e.Column.Name == WorkPhone2ColumnName
                    || e.Column.Name == FaxColumnName
                    || e.Column.Name == CarPhoneColumnName
                    || e.Column.Name == CompanyPhoneColumnName
                    || e.Column.Name == HomePhoneColumnName
                    || e.Column.Name == HomePhone2ColumnName
                    || e.Column.Name == HomeFaxColumnName
                    || e.Column.Name == OtherPhoneColumnName
                )
                {
                    // All ten phone columns share one query type, so a phone term is highlighted
                    // in whichever phone column holds it.
                    e.HighlightWords = GetValueFromSearchQuery<PhoneQuery>();
                }
                else if (e.Column.Name == EmailColumnName
                    || e.Column.Name == Email2ColumnName
                    || e.Column.Name == Email3ColumnName
                )
                {
                    // The three e-mail address columns all draw from the address query, while
                    // their display-as columns below use the name query instead.
                    e.HighlightWords = GetValueFromSearchQuery<MailAddressQuery>();
                }
                else if (e.Column.Name == EmailDisplayAsColumnName
                    || e.Column.Name == Email2DisplayAsColumnName
                    || e.Column.Name == Email3DisplayAsColumnName
                )
                {
                    e.HighlightWords = GetValueFromSearchQuery<MailNameQuery>();
                }
                else if (e.Column.Name == WorkAddressStreetColumnName
                    || e.Column.Name == HomeAddressStreetColumnName
                    || e.Column.Name == OtherAddressStreetColumnName
                )
                {
                    // The work, home and other addresses share one query type per address part, so
                    // a street term highlights in all three street columns.
                    e.HighlightWords = GetValueFromSearchQuery<AddressStreetQuery>();
                }
                else if (e.Column.Name == WorkAddressCityColumnName
                    || e.Column.Name == HomeAddressCityColumnName
                    || e.Column.Name == OtherAddressCityColumnName
                )
                {
                    e.HighlightWords = GetValueFromSearchQuery<AddressCityQuery>();
                }
                else if (e.Column.Name == WorkAddressZipColumnName
                    || e.Column.Name == HomeAddressZipColumnName
                    || e.Column.Name == OtherAddressZipColumnName
                )
                {
                    e.HighlightWords = GetValueFromSearchQuery<AddressZipQuery>();
                }
                else if (e.Column.Name == WorkAddressCountyColumnName
                    || e.Column.Name == HomeAddressCountyColumnName
                    || e.Column.Name == OtherAddressCountyColumnName
                )
                {
                    e.HighlightWords = GetValueFromSearchQuery<AddressCountyQuery>();
                }
                else if (e.Column.Name == WorkAddressCountryColumnName
                    || e.Column.Name == HomeAddressCountryColumnName
                    || e.Column.Name == OtherAddressCountryColumnName
                )
                {
                    e.HighlightWords = GetValueFromSearchQuery<AddressCountryQuery>();
                }
                else if (e.Column.Name == IMAIMColumnName
                    || e.Column.Name == IMGaduGaduColumnName
                    || e.Column.Name == IMGoogleTalkColumnName
                    || e.Column.Name == IMIRCColumnName
                    || e.Column.Name == IMJabberColumnName
                    || e.Column.Name == IMMSNColumnName
                    || e.Column.Name == IMSkypeColumnName
                    || e.Column.Name == IMYahooColumnName
                    || e.Column.Name == IMOtherIMColumnName
                )
                {
                    // Every instant-messaging column uses the same identifier query, whatever
                    // network the column is for.
                    e.HighlightWords = GetValueFromSearchQuery<ImUinQuery>();
                }
                else if (e.Column.Name == CommentColumnName)
                {
                    e.HighlightWords = GetValueFromSearchQuery<CommentQuery>();
                }
                else if (e.Column.Name == HobbiesColumnName)
                {
                    e.HighlightWords = GetValueFromSearchQuery<HobbiesQuery>();
                }
                else if (e.Column.Name == DepartmentColumnName)
                {
                    e.HighlightWords = GetValueFromSearchQuery<DepartmentQuery>();
                }
                else if (e.Column.Name == ProfessionColumnName)
                {
                    e.HighlightWords = GetValueFromSearchQuery<ProfessionQuery>();
                }
                else if (e.Column.Name == OfficeColumnName)
                {
                    e.HighlightWords = GetValueFromSearchQuery<OfficeQuery>();
                }

            }

            /// <summary>
            /// Calls SetColumnImages for each column currently in the grid when the theme changes.
            /// </summary>
            public override void OnThemeChanged()
            {
                foreach (DataGridColumn column in parentItemList.DataGrid.Columns)
                {
                    SetColumnImages(column);
                }
            }

            /// <summary>
            /// Swipes in any direction other than left are cancelled here, before the base class
            /// sees them, so only left swipes can start.
            /// </summary>
            public override void RowSwipeStart(object sender, DataGridRowSwipeEventArgs e)
            {
                if (e.SwipeDirection == ControlDataGrid.RowSwipeDirection.Left)
                {
                    base.RowSwipeStart(sender, e);
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }

            /// <summary>
            /// The base class handles the action first. The swiped row's bound object then becomes
            /// a list of contacts: every item of a group row, or the single contact. Any other
            /// bound object yields null, and nothing is deleted.
            /// </summary>
            public override void RowSwipeActionPerformed(object sender, DataGridRowSwipeActionEventArgs e)
            {
                base.RowSwipeActionPerformed(sender, e);
                IEnumerable<ContactItem> contactItems = null;
                if (e.BoundObject is DataGridGroup dataGridGroup)
                {
                    // Cast assumes every item in the group is a ContactItem; an item of another
                    // type throws when the sequence is enumerated.
                    contactItems = dataGridGroup.Cast<ContactItem>();
                }
                else if (e.BoundObject is ContactItem contactItem)
                {
                    contactItems = new List<ContactItem> { contactItem };
                }

                if (contactItems != null
                    && e.ActionTag is RowSwipeAction rowSwipeAction
                    && rowSwipeAction == RowSwipeAction.Delete)
                {
                    // Only the Delete swipe action reaches this point. ToList turns a group's lazy
                    // sequence into a concrete list before it is passed on.
                    parentControl.Delete(contactItems.ToList(), false, false);
                }
            }

            /// <summary>
            /// Schovej z cache data obrazku v men. velikosti svatku pro tento kontakt
            /// </summary>
            public void UpdateContactAvatar(ContactItem contact)
            {
                // The null-conditional call makes this a no-op when no avatar cache exists, so the
                // method is safe to call before a cache is created.
                avatarCache?.RemoveFromCache(contact, null);
            }

            /// <summary>
            /// A value set on the parent control's nullable ShouldSelectRow overrides the base
            /// decision. Only when it is unset does the base class decide.
            /// </summary>
            public override bool ShouldSelectRow()
            {
                if (parentControl.ShouldSelectRow.HasValue)
                {
                    return parentControl.ShouldSelectRow.Value;
                }
                return base.ShouldSelectRow();
            }
        }

        /// <summary>
        /// Six named view layouts for the contacts control.
        /// </summary>
        public enum ContactViewType
        {
            People,
            Custom,
            PhoneList,
            ByCompany,
            ByLocation,
            AddressBook
        }
    }
}
