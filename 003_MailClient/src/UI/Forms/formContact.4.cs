/*
 * Builds a contact from the edit form's controls and saves it, and adds new email, IM, web page
 * and phone rows to the overview table. SaveDataToContactWithDescription reads every editor,
 * checks emails through CreateEmail and the caption through hasCaption, and refreshes the name and
 * alias through parseName and updateAlias. It then writes the fields into either an existing
 * ContactItem or a new ContactComposer, stores the result in the selected folder and hands it to
 * onSuccess. Folder callbacks are detached for the whole save. AddEmail inserts its rows below the
 * last email block and records them in emailEditControls, which the save loop reads back; the
 * other add methods pass their own lists to addEditControl.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Schema;
using MailClient.Abstractions;
using MailClient.Accounts;
using MailClient.Attachments;
using MailClient.Common;
using MailClient.Common.UI;
using MailClient.UI.Contacts;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Contact;
using MailClient.Filters;
using MailClient.HtmlConversion;
using MailClient.Mail;
using MailClient.Security;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.UI.Controls;
using MailClient.UI.Controls.ToolStripButtons;
using MailClient.UI.Controls.TextBox;
using Resources = MailClient.Resources;
using Button = System.Windows.Forms.Button;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;
using CheckBox = System.Windows.Forms.CheckBox;
using Clipboard = System.Windows.Forms.Clipboard;
using ProgressBar = System.Windows.Forms.ProgressBar;
using Label = System.Windows.Forms.Label;
using TextBox = System.Windows.Forms.TextBox;

namespace MailClient.UI.Forms
{
    public partial class formContact : BorderlessBaseFormWithToolbar
    {
        /// <summary>
        /// Fills contactToSave, which is the passed contact when it is not null and a new
        /// ContactComposer otherwise, and stores it in the selected folder when saveToFolder is
        /// true. An early return skips onSuccess. That happens on an invalid email, a missing or
        /// deleted folder, a declined caption prompt, a failed add or an OperationException.
        /// onSuccess receives contactToSave only when the try block runs to its end.
        /// </summary>
        private void SaveDataToContactWithDescription
        (
            string innerHtmlText,
            string innerDocumentHtml,
            Action<IContact> onSuccess,
            bool saveToFolder,
            ref ContactItem contact)
        {
            IContact contactToSave;
            try
            {
                // Converting to plain text and comparing shows whether the editor content has any
                // markup. For the text "hello" both strings match, so the bare inner text is kept.
                // Otherwise the full document HTML is stored so the formatting survives.
                string innerPlainText = HtmlConversion.HtmlConversion.MakePlainTextFromHtml(innerHtmlText);
                string notes = innerHtmlText == innerPlainText ? innerHtmlText : innerDocumentHtml;

                // When HTML is not supported, the notes become the HTML-escaped plain text,
                // whatever the editor held.
                if (!SupportsHtml)
                {
                    notes = HtmlConversion.HtmlConversion.HtmlEscape(innerPlainText);
                }

                // Callbacks stay detached for the whole save. The finally block re-attaches them
                // only while Changed is still true.
                DetachFolderCallbacks();

                // The full name is re-parsed before the alias update so that composeAliasName sees
                // the new name parts. A change to the company alone only refreshes the alias.
                if (fullNameChanged)
                {
                    parseName();
                    updateAlias();
                }
                else if (companyChanged)
                    updateAlias();

                // Each known purpose starts at zero. The same dictionary instance is passed to
                // changePurpose for every email, so any count it keeps carries from one email to
                // the next. Addresses get their own dictionary below.
                Dictionary<string, int> knownEmailTypes = new Dictionary<string, int>()
                                                          {
                                                              {"EMAIL", 0},
                                                              {"WORK", 0},
                                                              {"HOME", 0}
                                                          };
                Dictionary<string, int> knownAddressTypes = new Dictionary<string, int>()
                                                          {
                                                              {"WORK", 0},
                                                              {"HOME", 0},
                                                              {"OTHER", 0}
                                                          };
                List<ContactEmail> emails = new List<ContactEmail>();
                foreach (EmailControls emailControls in emailEditControls)
                {
                    // A row is skipped only when both the address and the display-as text are
                    // empty. A display name with no address still goes to CreateEmail for
                    // validation.
                    if (string.IsNullOrEmpty(emailControls.EmailTextBox.Text) && string.IsNullOrEmpty(emailControls.DisplayAsTextBox.Text))
                        continue;

                    ContactEmail email;
                    try
                    {
                        // The preference comes from emails.Count, which counts only rows already
                        // kept. The first non-empty row gets 1 and every later one gets 100, even
                        // if blank rows came before it.
                        email = CreateEmail(emailControls).WithPreference(emails.Count == 0 ? 1 : 100);
                    }
                    catch (FormatException ex)
                    {
                        // One invalid address aborts the whole save with a warning. The return
                        // passes through finally and skips onSuccess.
                        MailClient.Common.UI.MessageBox.Show(this, ex.Message,
                                                  Resources.UI.Forms.ValueNotValid,
                                                  MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        return;
                    }

                    // The email is rebuilt only when changePurpose returns a purpose that differs
                    // from the current one.
                    var emailPurpose = changePurpose(email.Purpose, knownEmailTypes);
                    if (emailPurpose != email.Purpose)
                        email = email.WithPurpose(emailPurpose);

                    emails.Add(email);
                }

                // Without a selected folder, the default contact folder is used. If there is no
                // default either, the save stops without a message.
                if (stripButtonContactFolders_Folder.SelectedFolder == null)
                {
                    stripButtonContactFolders_Folder.SelectedFolder = UIUtils.GetDefaultFolderContact();
                    if (stripButtonContactFolders_Folder.SelectedFolder == null)
                        return;
                }

                // A ghost folder cannot receive the item. The user is told, and the picker is
                // reset to the form's own folder when that folder is physical, or to the default
                // folder otherwise. The save then stops, so a second attempt uses the reset
                // folder.
                if (stripButtonContactFolders_Folder.SelectedFolder.IsGhost)
                {
                    MailClient.Common.UI.MessageBox.Show(this, Resources.UI_base.CannotSaveItemIntoSpecifiedFolder,
                                              Resources.UI.Forms.FolderHasBeenDeleted,
                                              MessageBoxButtons.OK, MessageBoxIcon.Error);

                    stripButtonContactFolders_Folder.SelectedFolder = folder != null && folder.IsPhysical ? folder : UIUtils.GetDefaultFolderContact();
                    return;
                }

                // With neither a full name nor a company, the user is asked whether to continue,
                // and answering No cancels the save.
                if (!this.hasCaption())
                {
                    if (MailClient.Common.UI.MessageBox.Show(MailClient.Resources.UI.Forms.NoDataThatWouldAllowConvenient, MailClient.Resources.UI.Forms.NoIdentifyingDataEntered, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        return;
                }

                // An existing contact is edited in place between BeginUpdate here and EndUpdate
                // further down. Otherwise a fresh ContactComposer collects the values and is
                // wrapped in a ContactItem later.
                if (contact != null)
                {
                    contactToSave = contact;
                    contact.BeginUpdate();
                }
                else
                    contactToSave = new ContactComposer();

                // The name combines composedContactName, which parseName may just have refreshed,
                // with the raw full name text and the nickname and salutation details.
                contactToSave.Name = new ContactName(composedContactName.Prefix, composedContactName.FirstName, composedContactName.MiddleName, composedContactName.LastName, composedContactName.Suffix, text_Overview_FullName.EmbeddedControl.Text, getDetailsStringValue("NICKNAME"), string.Empty, getDetailsStringValue("SALUTATION"));

                contactToSave.FileAs = getDetailsStringValue("FILE_AS");
                contactToSave.Comment = notes;
                contactToSave.Organization = text_Overview_Company.Text;
                contactToSave.Title = text_Overview_JobTitle.Text;
                contactToSave.Avatar = AvatarHelper.ToData(controlAvatar.Image);

                // ToList copies the matching entries first, so removing them from URIs does not
                // disturb the enumeration.
                foreach (var url in contactToSave.URIs.Where(u => u.Purpose.StartsWith("PHOTO_")).ToList())
                    contactToSave.URIs.Remove(url);

                contactToSave.AssistantsName = getDetailsStringValue("ASSISTANT_NAME");
                contactToSave.AssistantsPhone = getDetailsStringValue("ASSISTANT_PHONE");
                contactToSave.ManagersName = getDetailsStringValue("MANAGER_NAME");
                contactToSave.ManagersPhone = getDetailsStringValue("MANAGER_PHONE");
                contactToSave.ReferredBy = getDetailsStringValue("REFERRED_BY");
                contactToSave.Spouse = getDetailsStringValue("SPOUSE");
                contactToSave.Children = getDetailsStringValue("CHILDREN");
                contactToSave.Hobbies = getDetailsStringValue("HOBBIES");
                contactToSave.Department = getDetailsStringValue("DEPARTMENT");
                contactToSave.Profession = getDetailsStringValue("PROFESSION");
                contactToSave.Office = getDetailsStringValue("OFFICE");
                contactToSave.BankAccount = getDetailsStringValue("BANK_ACCOUNT");

                // Languages, emails, URIs, IMs, phones, addresses and categories are each cleared
                // and rebuilt from the editors, so entries removed in the form also disappear from
                // the contact.
                contactToSave.LanguageList.Clear();
                foreach (var language in languageList) contactToSave.LanguageList.Add(language.Code);


                contactToSave.Emails.Clear();
                foreach (var email in emails)
                {
                    contactToSave.Emails.Add(email);
                }

                contactToSave.URIs.Clear();
                Dictionary<string, int> typesWebpage = new Dictionary<string, int>();

                foreach (TextControlPair textControl in webpageEditControls)
                {
                    if (!string.IsNullOrEmpty(textControl.StringValue))
                    {
                        // An empty or missing tag trims to an empty base and is saved with the
                        // purpose "_1".
                        string purpose = textControl.Label.Tag as string ?? string.Empty;
                        // Trailing underscores and digits are stripped, then each base purpose is
                        // renumbered in editor order. Labels tagged WORK_3, HOME and WORK_1 become
                        // WORK_1, HOME_1 and WORK_2, so the suffixes stay unique and without gaps
                        // after rows are removed.
                        string trimmedPurpose = purpose.TrimEnd('_', '1', '2', '3', '4', '5', '6', '7', '8', '9', '0');
                        if (typesWebpage.ContainsKey(trimmedPurpose))
                            typesWebpage[trimmedPurpose]++;
                        else
                            typesWebpage[trimmedPurpose] = 1;
                        purpose = $"{trimmedPurpose}_{typesWebpage[trimmedPurpose]}";
                        contactToSave.URIs.Add(new ContactHomepage(textControl.StringValue, purpose, string.Empty));
                    }
                }

                contactToSave.InstantMessengers.Clear();
                foreach (TextControlPair textControl in imEditControls)
                {
                    // Only rows whose edit control carries a ContactIM tag and non-blank text are
                    // kept. A new ContactIM is built from the typed text, with every other field
                    // copied from that tag.
                    if (textControl.EditControl.Tag is ContactIM && !textControl.StringValue.IsNullOrEmptyOrWhitespace())
                    {
                        ContactIM originalTag = (ContactIM)textControl.EditControl.Tag;
                        ContactIM tag = new ContactIM(textControl.StringValue, originalTag.IMType, originalTag.Uin,
                            originalTag.Uri, originalTag.SpecificUin, originalTag.Purpose, originalTag.Description,
                            originalTag.Group, originalTag.LastMessage, originalTag.LastRead, originalTag.UnreadCount,
                            originalTag.ContactType, originalTag.Subscription);

                        contactToSave.InstantMessengers.Add(tag);
                    }
                }

                contactToSave.Telephones.Clear();
                Dictionary<string, int> typesPhone = new Dictionary<string, int>();
                foreach (TextControlPair textControl in phoneEditControls)
                {
                    if (!string.IsNullOrEmpty(textControl.StringValue))
                    {
                        string purpose = textControl.Label.Tag as string ?? string.Empty;
                        // Phones use the same trim-and-renumber scheme as web pages, with a
                        // separate counter dictionary, so WORK phones and WORK web pages are
                        // numbered independently.
                        string trimmedPurpose = purpose.TrimEnd('_', '1', '2', '3', '4', '5', '6', '7', '8', '9', '0');
                        if (typesPhone.ContainsKey(trimmedPurpose))
                            typesPhone[trimmedPurpose]++;
                        else
                            typesPhone[trimmedPurpose] = 1;
                        purpose = $"{trimmedPurpose}_{typesPhone[trimmedPurpose]}";

                        contactToSave.Telephones.Add(new ContactTelephone(string.Empty, textControl.StringValue, string.Empty, purpose, string.Empty));
                    }
                }

                contactToSave.Addresses.Clear();
                foreach (TableLayoutPanel addressControl in addressControls)
                {
                    // CreateAddress returns null for a block whose fields are all empty, so such a
                    // block adds nothing.
                    ContactAddress address = CreateAddress(addressControl);
                    if (address != null)
                    {
                        // Address purposes go through changePurpose with knownAddressTypes, as
                        // emails do, and the address is replaced only when the returned purpose
                        // differs.
                        var addressPurpose = changePurpose(address.Purpose, knownAddressTypes);
                        if (addressPurpose != address.Purpose)
                            address = address.WithPurpose(addressPurpose);
                        contactToSave.Addresses.Add(address);
                    }
                }

                // These detail URIs are appended after the web page loop, because the earlier
                // URIs.Clear would otherwise drop them. Each gets a fixed purpose ending in _1.
                string fb = getDetailsStringValue("FBURL");
                if (!string.IsNullOrEmpty(fb))
                    contactToSave.URIs.Add(new ContactHomepage(fb, "FBURL_1", ""));

                fb = getDetailsStringValue("CALURI");
                if (!string.IsNullOrEmpty(fb))
                    contactToSave.URIs.Add(new ContactHomepage(fb, "CALURI_1", ""));

                fb = getDetailsStringValue("CALREQURI");
                if (!string.IsNullOrEmpty(fb))
                    contactToSave.URIs.Add(new ContactHomepage(fb, "CALADRURI_1", ""));

                if (check_Details_Private.Checked)
                    contactToSave.PrivacyClass = new ContactClass(StandardContactClass.Private);
                else
                    contactToSave.PrivacyClass = new ContactClass(StandardContactClass.Public);

                // A gender detail that is not a UIGender, including null, is saved as Unknown.
                UIGender gender = getDetailsValue("GENDER") as UIGender;
                contactToSave.Gender = gender != null ? gender.Gender : Contact.Gender.Unknown;

                DateTime? birthday = getDetailsValue("BIRTHDAY") as DateTime?;
                // An empty date detail is written as DateTime.MinValue rather than leaving the
                // contact's previous date in place. The anniversary below follows the same rule.
                if (!birthday.HasValue)
                    contactToSave.Birthday = DateTime.MinValue;
                else
                    contactToSave.Birthday = birthday.Value;

                DateTime? anniversary = getDetailsValue("ANNIVERSARY") as DateTime?;
                if (!anniversary.HasValue)
                    contactToSave.Anniversary = DateTime.MinValue;
                else
                    contactToSave.Anniversary = anniversary.Value;

                try
                {
                    // The bare catch also covers a failed cast to IAttachmentsItem. Either failure
                    // only shows a warning, and the rest of the save still runs.
                    controlAttachments.SaveAttachments((MailClient.UI.Attachments.IAttachmentsItem)contactToSave);
                }
                catch
                {
                    MailClient.Common.UI.MessageBox.Show(this, MailClient.Resources.UI.Forms.OneOrMoreAttachmentContact, MailClient.Resources.UI.Forms.AttachmentOpeningFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                contactToSave.CategoryNames.Clear();
                foreach (string item in combo_Overview_Category.AllSelectedItems)
                {
                    // Null selections are skipped so that only real category names are stored.
                    if (item is not null)
                    {
                        contactToSave.CategoryNames.Add(item);
                    }
                }
                var target = stripButtonContactFolders_Folder.SelectedFolder;
                if (contact != null)
                {
                    // The update ends before the contact is moved or added. A contact in a
                    // physical, non-virtual folder is moved only when the form's folder differs
                    // from the picked one and both are set. A contact whose folder is virtual or
                    // not physical is added to the picked folder instead.
                    contact.EndUpdate();
                    if (saveToFolder)
                    {
                        if (contact.Folder.IsPhysical && !contact.Folder.Flags.HasFlag(FolderFlags.IsVirtual))
                        {
                            if (folder != target)
                                if (stripButtonContactFolders_Folder.SelectedFolder != null && folder != null)
                                    folder.ContactItems.Move(contact, target);
                        }
                        else
                            target.ContactItems.Add(contact);
                    }
                    // Changed is cleared whether or not saveToFolder was set, so the finally block
                    // will not re-attach the folder callbacks.
                    Changed = false;
                }
                else
                {
                    var item = new ContactItem(contactToSave);
                    // A new item switches to the picked folder only when it differs from the
                    // form's folder and both are set. If the picked folder carries an associated
                    // category and has an account set, the item goes to that account's Contacts
                    // folder and gets the category instead.
                    if (folder != stripButtonContactFolders_Folder.SelectedFolder && stripButtonContactFolders_Folder.SelectedFolder != null && folder != null)
                    {
                        folder = stripButtonContactFolders_Folder.SelectedFolder;
                        if (folder.AssociatedCategoryName is string cat
                            && folder.Account.IsSet())
                        {
                            folder = folder.Account.GetSpecialFolder(SpecialFolderType.Contacts);
                            item.CategoryNames.Add(cat);
                        }
                    }

                    // When saveToFolder is false, the item is not stored and Changed is left as it
                    // was, but onSuccess still runs with contactToSave.
                    if (saveToFolder)
                    {
                        try
                        {
                            folder?.ContactItems.Add(item);
                            Changed = false;
                        }
                        catch (OperationException ex)
                        {
                            // If the failed add had already assigned a non-zero Oid, the partly
                            // stored item is removed again. Changed stays true, so finally
                            // re-attaches the callbacks, and onSuccess is skipped.
                            if (item.DataObject.Oid != UInt64.MinValue)
                            {
                                folder?.ContactItems.Remove(item);
                            }
                            MailClient.Common.UI.MessageBox.Show
                            (
                                this,
                                ex.Message,
                                Resources.UI.Controls_base.ItemSavingFailed,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error
                            );
                            Changed = true;
                            return;
                        }
                    }
                }
            }
            catch (OperationException oex)
            {
                // Any other OperationException raised during the save shows a warning and stops
                // before onSuccess.
                MailClient.Common.UI.MessageBox.Show(oex.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            finally
            {
                if (Changed)
                    AttachFolderCallbacks();
            }
            onSuccess(contactToSave);
        }

        /// <summary>
        /// Strips the current prefix and suffix from the typed full name before
        /// ContactName.TryParse, then puts them back in front of any prefix or suffix the parser
        /// found. For example, with Prefix "Dr" and Suffix "Jr", the text " Dr Given Family Jr "
        /// trims and is cut to "Given Family" for parsing, and the parsed name gets prefix "Dr" and
        /// suffix "Jr". An empty prefix or suffix never matches, because trimmed text cannot begin
        /// or end with a space. When parsing fails, composedContactName stays unchanged.
        /// </summary>
        private void parseName()
        {
            string prefix = "";
            string suffix = "";
            string name = text_Overview_FullName.EmbeddedControl.Text.Trim();
            if (name.StartsWith(composedContactName.Prefix + " "))
            {
                name = name.Substring(composedContactName.Prefix.Length + 1);
                prefix = composedContactName.Prefix;
            }

            if (name.EndsWith(" " + composedContactName.Suffix))
            {
                name = name.Substring(0, name.Length - composedContactName.Suffix.Length - 1);
                suffix = composedContactName.Suffix;
            }

            if (ContactName.TryParse(name, out ContactName nameParsed))
            {
                if (!string.IsNullOrEmpty(prefix))
                    nameParsed = nameParsed.WithPrefix((prefix + " " + nameParsed.Prefix).Trim());
                if (!string.IsNullOrEmpty(suffix))
                    nameParsed = nameParsed.WithSuffix((suffix + " " + nameParsed.Suffix).Trim());

                composedContactName = nameParsed;
            }
        }

        /// <summary>
        /// Updates the FILE_AS detail field after the full name or the company has changed,
        /// as long as the current alias is empty or still equals the previous full name or company.
        /// </summary>
        private void updateAlias()
        {
            if ((UnsupportedFields & UnsupportedFields.Alias) != 0)
                return;

            // The branches run in order. First, an alias equal to the previous full name is
            // refreshed. Next, an empty alias is filled from the composed name. Then an alias
            // equal to the previous company is refreshed. Last, an alias that is still empty,
            // because the composed name was empty, is filled from the company. An alias the user
            // typed that matches neither old value is left alone.
            string alias = getDetailsStringValue("FILE_AS");
            if (oldtbFullName == alias)
            {
                // contact full name was changed and alias was set to value of full name before change 
                // update alias by current value of full name 
                setDetailsValue("FILE_AS", composeAliasName());
                return;
            }

            // contact full name was changed and alias does not reflect full name
            string newAlias;
            if (string.IsNullOrEmpty(alias.Trim()))
            {
                // alias is empty, so set it
                newAlias = composeAliasName();
                if (!string.IsNullOrEmpty(newAlias))
                {
                    setDetailsValue("FILE_AS", newAlias);
                    return;
                }
            }

            if (oldtbCompany == alias)
            {
                // previous value of company is used as alias
                // i.e. only company field was changed, not full name
                setDetailsValue("FILE_AS", text_Overview_Company.Text.Trim());
                return;
            }

            // company field was changed and alias does not reflect company                               
            if (string.IsNullOrEmpty(alias.Trim()))
            {
                // alias is empty, so set it
                newAlias = text_Overview_Company.Text.Trim();
                if (!string.IsNullOrEmpty(newAlias))
                    setDetailsValue("FILE_AS", newAlias);
            }
        }

        /// <summary>
        /// Combines the parsed name parts with the current company text. updateAlias uses it both
        /// to refresh an alias that tracked the full name and to fill an empty one.
        /// </summary>
        private string composeAliasName()
        {
            return CommonOperations.ComposeAlias(composedContactName, text_Overview_Company.Text);
        }

        /// <summary>
        /// Text made only of whitespace counts as empty, so a name of spaces alone still triggers
        /// the prompt about missing identifying data.
        /// </summary>
        private bool hasCaption()
        {
            if (!string.IsNullOrEmpty(text_Overview_FullName.EmbeddedControl.Text.Trim()))
                return true;

            if (!string.IsNullOrEmpty(text_Overview_Company.Text.Trim()))
                return true;


            return false;
        }

        /// <summary>
        /// Reads the field values from the address block's child controls by their string Tag.
        /// Controls with another tag or no tag are ignored, and when two controls share a tag the
        /// later one wins. COUNTY text goes into the state argument, and the block's own Tag
        /// becomes the purpose, or an empty string when it is missing.
        /// </summary>
        private ContactAddress CreateAddress(Control parentControl)
        {
            string street = "";
            string city = "";
            string postCode = "";
            string state = "";
            string country = "";
            string location = "";
            string formatted_address = "";

            foreach (Control control in parentControl.Controls)
            {
                switch (control.Tag as string)
                {
                    case ("STREET"):
                        street = control.Text;
                        break;
                    case ("CITY"):
                        city = control.Text;
                        break;
                    case ("ZIP"):
                        postCode = control.Text;
                        break;
                    case ("COUNTY"):
                        state = control.Text;
                        break;
                    case ("COUNTRY"):
                        country = control.Text;
                        break;
                    case ("GPS"):
                        location = control.Text;
                        break;
                    case ("MAILING_NAME"):
                        formatted_address = control.Text;
                        break;
                }
            }

            if (string.IsNullOrEmpty(street) && string.IsNullOrEmpty(city) &&
                string.IsNullOrEmpty(state) && string.IsNullOrEmpty(country) &&
                string.IsNullOrEmpty(postCode) && string.IsNullOrEmpty(location) &&
                string.IsNullOrEmpty(formatted_address)
               )
                return null;

            return new ContactAddress(formatted_address, street, city, state, country, postCode, parentControl.Tag as string ?? string.Empty,
                string.Empty, location);
        }

        private ContactEmail CreateEmail(EmailControls emailControls)
        {
            string purpose = string.Empty;

            string displayAsValue = emailControls.DisplayAsTextBox.Text;
            string emailAddressValue = emailControls.EmailTextBox.Text;
            // The purpose comes from the label's Tag when that Tag is a string, and stays empty
            // otherwise.
            if (emailControls.PurposeLabel.Tag is string)
                purpose = emailControls.PurposeLabel.Tag as string ?? string.Empty;

            try
            {
                var mailAddress = MailAddress.Create(displayAsValue, emailAddressValue);

                // An address equal to MailAddress.Invalid, or one with an empty user part, is
                // rejected. The FormatException thrown here is caught just below and re-thrown
                // with the same message and itself as the inner exception, so callers see one
                // message for both parser errors and these checks.
                if (mailAddress.Address == MailAddress.Invalid.Address || mailAddress.UserSpan.Length == 0)
                    throw new FormatException(string.Format(MailClient.Resources.UI.Forms.ValueIsNotAValidEmail, emailAddressValue));
                return new ContactEmail(mailAddress, purpose, string.Empty);
            }
            catch (FormatException fex)
            {
                throw new FormatException(string.Format(MailClient.Resources.UI.Forms.ValueIsNotAValidEmail, emailAddressValue), fex);
            }
        }

        /// <summary>
        /// Adds a two-row email block, with the address and remove button on the first row and the
        /// display-as row below it, hidden until used. The block goes after the last email block,
        /// is registered in emailEditControls and is returned as the wrapper panel.
        /// </summary>
        private ControlWithRemoveButton AddEmail(string purpose, string email, string displayAs)
        {
            var purposeLabel = createPurposeLabel();
            purposeLabel.Tag = purpose;

            var displayAsLabel = createLabel();

            var emailTextBox = new ControlContactPlainTextBox();
            emailTextBox.Text = email;
            emailTextBox.ShowContactName = false;
            emailTextBox.ShowRecipientsHistory = false;
            emailTextBox.ShowSentSuggestions = false;
            emailTextBox.ImageList = MultiResImageResources.Mail;
            emailTextBox.ImageListTint = textBoxImageListTint;

            var displayAsTextBox = createTextBox();
            displayAsTextBox.Text = displayAs;
            displayAsTextBox.Tag = "EMAIL";
            var defaultMargin = CommonUIConstants.DefaultControlMargin;
            displayAsLabel.Margin = displayAsTextBox.Margin = new Padding(defaultMargin.Left, 0, defaultMargin.Right, defaultMargin.Bottom);
            // With no display name, a context menu item on the address box reveals the hidden
            // display-as row and focuses it. The Opening handler enables the item only while the
            // display-as box is empty at the moment the menu opens.
            if (string.IsNullOrEmpty(displayAs))
            {
                var contextMenuStrip = emailTextBox.ContextMenuStrip.EnsureNotNull();
                displayAsTextBox.MenuItemAddDisplayAs = new ToolStripMenuItem(MailClient.Resources.UI.Forms.EnterDisplayAsForEmail, null, (_, _) =>
                {
                    displayAsTextBox.Visible = displayAsLabel.Visible = true;
                    displayAsTextBox.Focus();
                });
                contextMenuStrip.Items.Add(displayAsTextBox.MenuItemAddDisplayAs);
                contextMenuStrip.Opening += (_, _) =>
                    // Disable adding DisplayAs when there is any text entered in the textbox
                    displayAsTextBox.MenuItemAddDisplayAs!.Enabled = string.IsNullOrEmpty(displayAsTextBox.Text);
            }
            displayAsTextBox.Visible = displayAsLabel.Visible = !string.IsNullOrEmpty(displayAs);

            // Only controls created after the form has loaded are scaled here.
            if (loaded)
            {
                CommonUIUtils.ScaleNewlyCreatedControl(emailTextBox);
                CommonUIUtils.ScaleNewlyCreatedControl(displayAsTextBox);
            }

            ControlWithRemoveButton wrapperPanel = new ControlWithRemoveButton(emailTextBox);
            emailTextBox.BorderStyle = BorderStyle.None;
            wrapperPanel.Dock = DockStyle.Fill;
            wrapperPanel.Tag = "EMAIL";

            var lastPurposeLabel = emailEditControls.LastOrDefault()?.PurposeLabel;

            // Each email takes two rows, so the new block starts two rows below the last email
            // label. A last label at row 4 puts the new block at rows 6 and 7. With no emails yet,
            // it goes just before the final row.
            int row = lastPurposeLabel != null
                ? tableLayoutPanel_Overview_Left.GetPositionFromControl(lastPurposeLabel).Row + 2
                // if emailEditControls is empty, it means there is no "Email" row, so we have to insert one before "Phone" row
                : tableLayoutPanel_Overview_Left.RowCount - 1;

            // Layout stays suspended while the row count, the row styles and the shifted controls
            // change. moveToNewRow gets a shift of 2 here and -2 on removal, which keeps the two
            // operations symmetric.
            tableLayoutPanel_Overview_Left.SuspendLayout();
            tableLayoutPanel_Overview_Left.RowCount += 2;
            tableLayoutPanel_Overview_Left.RowStyles.Insert(row, new RowStyle());
            tableLayoutPanel_Overview_Left.RowStyles.Insert(row + 1, new RowStyle());
            moveToNewRow(tableLayoutPanel_Overview_Left, row, 2);

            tableLayoutPanel_Overview_Left.Controls.Add(purposeLabel, 0, row);
            tableLayoutPanel_Overview_Left.Controls.Add(wrapperPanel, 1, row);
            tableLayoutPanel_Overview_Left.Controls.Add(displayAsLabel, 0, row + 1);
            tableLayoutPanel_Overview_Left.Controls.Add(displayAsTextBox, 1, row + 1);

            MethodInvoker updateRemovableControls = UpdateRemovableControls;

            var emailControls = new EmailControls(purposeLabel, emailTextBox, displayAsLabel, displayAsTextBox);
            SetTextForEmailControls(emailControls);
            assignEvents
            (
                tableLayoutPanel_Overview_Left,
                purposeLabel,
                null,
                () => EmailPurposes,
                p => CommonOperations.GetEmailTypeNameFromPurpose(p),
                null,
                null
            );

            // Removal disposes the four controls and deletes the two row styles at the captured
            // row. The second RemoveAt(row) hits the style that slid into that index after the
            // first removal.
            wrapperPanel.ButtonClicked += (sender, args) =>
            {
                minimumSizeFixed = false;

                purposeLabel.Dispose();
                wrapperPanel.Dispose();
                displayAsLabel.Dispose();
                displayAsTextBox.Dispose();

                tableLayoutPanel_Overview_Left.RowCount -= 2;
                tableLayoutPanel_Overview_Left.RowStyles.RemoveAt(row);
                tableLayoutPanel_Overview_Left.RowStyles.RemoveAt(row);
                moveToNewRow(tableLayoutPanel_Overview_Left, row, -2);

                updateRemovableControls();
            };

            emailTextBox.TextChanged += (sender, args) =>
            {
                // By operator precedence this reads as (length 1 and contains "@") or length 0. So
                // the labels and placeholder are refreshed only when the box becomes empty or
                // holds just "@".
                if (emailTextBox.Text.Length == 1 && emailTextBox.Text.Contains('@') || emailTextBox.Text.Length == 0)
                {
                    SetTextForEmailControls(emailControls);
                }
            };

            displayAsTextBox.TextChanged += (sender, args) =>
            {
                // Clearing the display-as text restores its placeholder and label text.
                if (displayAsTextBox.Text.Length == 0)
                    SetTextForEmailControls(emailControls);
            };

            emailEditControls.Add(emailControls);

            updateRemovableControls();
            tableLayoutPanel_Overview_Left.ResumeLayout();
            setTheme(wrapperPanel);
            setMarginsForGeneralContactDetails();
            updateTabOrder(tableLayoutPanel_Overview_Left);

            return wrapperPanel;
        }

        /// <summary>
        /// The purpose label and the address placeholder are set only when the purpose tag is a
        /// non-empty string. The display-as placeholder and label are set on every call.
        /// </summary>
        private void SetTextForEmailControls(EmailControls emailControls)
        {
            if (!string.IsNullOrEmpty(emailControls.PurposeLabel.Tag as string))
            {
                emailControls.PurposeLabel.Text = CommonOperations.GetEmailTypeNameFromPurpose((string)emailControls.PurposeLabel.Tag);
                setPlaceholder(emailControls.EmailTextBox, emailControls.PurposeLabel.Text);
            }

            emailControls.DisplayAsTextBox.PlaceholderText = Resources.UI.Forms.EnterDisplayAsForEmail;
            emailControls.DisplayAsLabel.Text = Resources.UI.Forms.DisplayAs;
        }

        /// <summary>
        /// Each IM, web page and phone entry takes one row, so the next one goes one row below the
        /// last label of its kind, or before the final row when none exists yet. IMs pass IMType as
        /// the purpose, Uin as the text and the ContactIM itself as the last argument. The save
        /// loop expects that ContactIM as the edit control's Tag.
        /// </summary>
        private ControlWithRemoveButton addIM(ContactIM dataItem)
        {
            var lastIMlabel = imEditControls.LastOrDefault()?.Label;
            int row = lastIMlabel != null
                ? tableLayoutPanel_Overview_Left.GetPositionFromControl(lastIMlabel).Row + 1
                : tableLayoutPanel_Overview_Left.RowCount - 1;

            return addEditControl(row, imEditControls, "IM", dataItem.IMType.ToString(), dataItem.Uin, null, null,
                MultiResImageResources.Chat, dataItem);
        }

        /// <summary>
        /// Web pages show their purpose through GetURLTypeNameFromPurpose and pass no purpose list
        /// and no data item.
        /// </summary>
        private ControlWithRemoveButton AddWebPage(string purpose, string url)
        {
            var lastWebPageLabel = webpageEditControls.LastOrDefault()?.Label;
            int row = lastWebPageLabel != null
                ? tableLayoutPanel_Overview_Left.GetPositionFromControl(lastWebPageLabel).Row + 1
                : tableLayoutPanel_Overview_Left.RowCount - 1;

            return addEditControl(row, webpageEditControls, "WEBPAGE", purpose, url, null,
                val => CommonOperations.GetURLTypeNameFromPurpose(val), MultiResImageResources.TimeZone, null);
        }

        /// <summary>
        /// The purpose choices are gathered on demand from the string Tags of
        /// toolStripMenuItem_Phone's drop-down items, and items without a string Tag are skipped.
        /// </summary>
        private ControlWithRemoveButton addPhone(string purpose, string phone)
        {
            var lastPhonelabel = phoneEditControls.LastOrDefault()?.Label;
            int row = lastPhonelabel != null
                ? tableLayoutPanel_Overview_Left.GetPositionFromControl(lastPhonelabel).Row + 1
                : tableLayoutPanel_Overview_Left.RowCount - 1;

            return addEditControl(row, phoneEditControls, "PHONE", purpose, phone, delegate()
            {
                List<string> result = new List<string>();
                foreach (ToolStripItem item in toolStripMenuItem_Phone.DropDownItems)
                {
                    if (item.Tag is string tag)
                        result.Add(tag);
                }

                return result;
            }, CommonOperations.GetPhoneTypeNameFromPurpose, MultiResImageResources.PhoneOutline, null);
        }
    }
}
