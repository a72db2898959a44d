/*
 * Backs the contact editor form: menu clicks that add detail fields, attachment and avatar
 * handling, column sizing of the overview panels, folder event subscriptions, loading a stored
 * contact into the controls, and saving through the notes browser. The details menus offer a field
 * only while it is not disabled and has no edit control yet, and a click creates that edit
 * control. loadDataFromContact fills every control from a ContactItem and leaves at least one
 * email, web page and phone row. AttachFolderCallbacks wires the contact's folder events to this
 * form, and CheckItemValidity closes the form once itemDeleted or itemModified is set. Both save
 * paths read the notes HTML through two nested browser callbacks before
 * SaveDataToContactWithDescription runs.
 */
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlDataGrid.Columns.ModelTypes;
using MailClient.Contact;
using MailClient.Interop;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.UI.Controls;
using MailClient.UI.Controls.TextBox;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace MailClient.UI.Forms;

public partial class formContact : BorderlessBaseFormWithToolbar
{
	private void contextMenu_BusinessDetails_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		string key = e.ClickedItem?.Tag as string;
		// The new business field starts as an empty string in the right-hand column and takes
		// focus at once.
		addDetailsEditControl(key, e.ClickedItem!.Text, string.Empty, LeftRightAlignment.Right).Focus();
	}

	private void contextMenu_PersonalDetails_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		Control control;
		string key = e.ClickedItem?.Tag as string;
		// The value's type picks the addDetailsEditControl overload: a null DateTime? gives an
		// empty date field, Gender starts at Female, a null LanguageList gives an empty language
		// field, and any other item gets a plain text field.
		if (e.ClickedItem == menuItem_AddPersonalDetails_Birthday || e.ClickedItem == menuItem_AddPersonalDetails_Anniversary)
		{
			control = addDetailsEditControl(key, e.ClickedItem.Text, (DateTime?)null, LeftRightAlignment.Left);
		}
		else if (e.ClickedItem == menuItem_AddPersonalDetails_Gender)
		{
			control = addDetailsEditControl(key, e.ClickedItem.Text, Gender.Female, LeftRightAlignment.Left);
		}
		else if (e.ClickedItem == menuItem_AddPersonalDetails_Languages)
		{
			control = addDetailsEditControl(key, e.ClickedItem.Text, (LanguageList)null, LeftRightAlignment.Left);
		}
		else
		{
			control = addDetailsEditControl(key, e.ClickedItem!.Text, string.Empty, LeftRightAlignment.Left);
		}
		control.Focus();
	}

	private void contextMenu_BusinessDetails_Opening(object sender, CancelEventArgs e)
	{
		// Every item in this menu must be a ToolStripMenuItem with a string or null Tag, or the
		// cast throws. An item is disabled when its key is in disabledDetailsFields or already has
		// an entry in detailsEditControls, so the menu adds each field at most once.
		foreach (ToolStripMenuItem item in contextMenu_BusinessDetails.Items)
		{
			string key = (string)item.Tag;
			item.Enabled = !disabledDetailsFields.Contains(key) && !detailsEditControls.ContainsKey(key);
		}
	}

	private void contextMenu_PersonalDetails_Opening(object sender, CancelEventArgs e)
	{
		// Same rule as the business menu, applied to the personal details menu.
		foreach (ToolStripMenuItem item in contextMenu_PersonalDetails.Items)
		{
			string key = (string)item.Tag;
			item.Enabled = !disabledDetailsFields.Contains(key) && !detailsEditControls.ContainsKey(key);
		}
	}

	private void controlAttachments_AttachmentsChanged(object sender, EventArgs e)
	{
		// The attachment list is hidden when empty, and any change marks the form as having
		// unsaved edits.
		controlAttachments.Visible = controlAttachments.HasItems;
		Changed = true;
		setAttachmentsLabel();
	}

	private void setAttachmentsLabel()
	{
		// The label stays visible while there are attachments or the browse button is shown.
		label_Overview_Attachments.Visible = controlAttachments.HasItems || toolStripButton_BrowseFiles.Visible;
		// With no HTML support and no attachments, the label moves to the browse button's row.
		// Otherwise it sits beside the attachment list.
		if (!SupportsHtml && !controlAttachments.HasItems)
		{
			tableLayout_Details.SetRow(label_Overview_Attachments, tableLayout_Details.GetRow(toolStripButton_BrowseFiles));
		}
		else
		{
			tableLayout_Details.SetRow(label_Overview_Attachments, tableLayout_Details.GetRow(controlAttachments));
		}
		int margin = this.Scale(CommonUIConstants.DefaultControlMargin.Left);
		if (controlAttachments.HasItems)
		{
			label_Overview_Attachments.Dock = DockStyle.Top;
			// The top margin centres the label on the first attachment row. For example, RowHeight
			// 24 and label height 16 give Round(8/2) = 4, plus the list's own top margin.
			label_Overview_Attachments.Margin = new Padding(margin, (int)Math.Round((float)(controlAttachments.RowHeight - label_Overview_Attachments.Height) / 2f) + controlAttachments.Margin.Top, margin, margin);
		}
		else
		{
			label_Overview_Attachments.Margin = new Padding(margin);
			label_Overview_Attachments.Dock = DockStyle.Fill;
		}
	}

	private void tableLayoutPanel_Overview_BasicInfo_Layout(object sender, LayoutEventArgs e)
	{
		// Column 2 is as wide as the avatar's height plus its horizontal margins, for example 64 +
		// 3 + 3 = 70, and the avatar is then made square.
		tableLayoutPanel_Overview_BasicInfo.ColumnStyles[2].Width = controlAvatar.Height + controlAvatar.Margin.Horizontal;
		controlAvatar.Width = controlAvatar.Height;
	}

	private void tableLayoutPanel_Overview_General_Layout(object sender, LayoutEventArgs e)
	{
		List<TableLayoutPanel> list = new List<TableLayoutPanel>
		{
			tableLayoutPanel_Overview_BasicInfo,
			tableLayoutPanel_Overview_Left
		};
		// Takes the widest preferred width, margins included, of controls that sit only in column
		// 0 of either panel. The result is capped at a scaled 150 and applied to both panels so
		// their label columns line up. The proposed size of int.MaxValue leaves preferred sizes
		// unconstrained.
		int width = 0;
		Size proposedSize = new Size(int.MaxValue, int.MaxValue);
		foreach (TableLayoutPanel item in list)
		{
			foreach (Control control in item.Controls)
			{
				if (item.GetColumn(control) == 0 && item.GetColumnSpan(control) == 1)
				{
					width = Math.Max(width, control.GetPreferredSize(proposedSize).Width + control.Margin.Horizontal);
				}
			}
		}
		width = Math.Min(width, this.Scale(150));
		foreach (TableLayoutPanel panel in list)
		{
			panel.ColumnStyles[0].Width = width;
		}
	}

	private void controlAvatar_AvatarChanged(object sender, EventArgs e)
	{
		Changed = true;
	}

	private void changePictureToolStripMenuItem_Click(object sender, EventArgs e)
	{
		controlAvatar.LoadAvatar();
	}

	private void removePictureToolStripMenuItem_Click(object sender, EventArgs e)
	{
		controlAvatar.Image = null;
		Changed = true;
	}

	private void copyToolStripMenuItem_Click(object sender, EventArgs e)
	{
		// Clipboard.SetImage throws ExternalException when the clipboard cannot be opened, and the
		// copy is then dropped without a message.
		try
		{
			if (controlAvatar.Image != null)
			{
				Clipboard.SetImage(controlAvatar.Image);
			}
		}
		catch (ExternalException)
		{
		}
	}

	private void contextMenu_Addresses_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		// Every address part starts empty except the seventh constructor argument, which takes the
		// clicked item's Tag, or an empty string when there is none.
		Control addressControl = addAddress(new ContactAddress("", "", "", "", "", "", e.ClickedItem?.Tag as string ?? string.Empty, "", ""));
		// Starting from the control itself with nested false selects its next direct tab-stop
		// child, wrapping around, so focus lands inside the new address.
		addressControl.SelectNextControl(addressControl, forward: true, tabStopOnly: true, nested: false, wrap: true);
	}

	private void AttachFolderCallbacks()
	{
		// Nothing is wired when a folder is already attached, when there is no contact, or when
		// the contact's Oid is 0.
		if (callbackFolder != null || contact == null || contact.DataObject.Oid == 0)
		{
			return;
		}
		// Past the early return, callbackFolder is null, so the first pass always runs. Each pass
		// drops the previous subscription before subscribing to and activating contact.Folder.
		while (!contact.Folder.Equals(callbackFolder))
		{
			DetachFolderCallbacks();
			callbackFolder = contact.Folder;
			callbackFolder.ContactItems.RemoveItems += Folder_RemoveItems;
			callbackFolder.ContactItems.RefreshItems += Folder_RefreshItems;
			callbackFolder.ContactItems.Activate(false);
		}
		// A ghost contact counts as deleted, and the user is told and the form closed only if the
		// form is already visible.
		if (contact.IsGhost)
		{
			itemDeleted = true;
			if (base.Visible)
			{
				CheckItemValidity();
			}
		}
	}

	private void DetachFolderCallbacks()
	{
		if (callbackFolder != null)
		{
			// Deactivate mirrors the Activate call in AttachFolderCallbacks. Clearing
			// callbackFolder lets a later AttachFolderCallbacks run again.
			callbackFolder.ContactItems.Deactivate(false);
			callbackFolder.ContactItems.RemoveItems -= Folder_RemoveItems;
			callbackFolder.ContactItems.RefreshItems -= Folder_RefreshItems;
			callbackFolder = null;
		}
	}

	private void loadDataFromContact(ContactItem contact)
	{
		if (contact == null)
		{
			return;
		}
		// Only the five name parts come from the contact. Display name, nickname, initials and
		// salutation are kept from the current composedContactName.
		composedContactName = new ContactName(contact.Name.Prefix, contact.Name.FirstName, contact.Name.MiddleName, contact.Name.LastName, contact.Name.Suffix, composedContactName.DisplayName, composedContactName.NickName, composedContactName.Initials, composedContactName.Salutation);
		// Values that are empty or whitespace only are stored as an empty string.
		setDetailsValue("FILE_AS", contact.FileAs.IsNullOrEmptyOrWhitespace() ? string.Empty : contact.FileAs);
		setDetailsValue("NICKNAME", contact.Name.NickName.IsNullOrEmptyOrWhitespace() ? string.Empty : contact.Name.NickName);
		setDetailsValue("DEPARTMENT", contact.Department.IsNullOrEmptyOrWhitespace() ? string.Empty : contact.Department);
		setDetailsValue("OFFICE", contact.Office.IsNullOrEmptyOrWhitespace() ? string.Empty : contact.Office);
		text_Overview_FullName.EmbeddedControl.Text = contact.Name.DisplayName;
		setDetailsValueWithCheck("SALUTATION", contact.Name.Salutation);
		controlAvatar.Image = AvatarHelper.FromData(contact.Avatar);
		text_Overview_JobTitle.Text = contact.Title;
		text_Overview_Company.Text = contact.Organization;
		setDetailsValueWithCheck("ASSISTANT_NAME", contact.AssistantsName);
		setDetailsValue("ASSISTANT_PHONE", contact.AssistantsPhone ?? string.Empty);
		setDetailsValueWithCheck("MANAGER_NAME", contact.ManagersName);
		setDetailsValueWithCheck("MANAGER_PHONE", contact.ManagersPhone);
		setDetailsValueWithCheck("REFERRED_BY", contact.ReferredBy);
		setDetailsValueWithCheck("SPOUSE", contact.Spouse);
		setDetailsValueWithCheck("CHILDREN", contact.Children);
		setDetailsValueWithCheck("HOBBIES", contact.Hobbies);
		setDetailsValueWithCheck("PROFESSION", contact.Profession);
		setDetailsValueWithCheck("BANK_ACCOUNT", contact.BankAccount);
		// When the contact has no emails, one empty EMAIL row is added so there is always a field
		// to type into. The web page (URL) and phone (CELL) lists follow the same rule below.
		if (contact.Emails.Any())
		{
			foreach (ContactEmail email in contact.Emails)
			{
				AddEmail(email.Purpose, email.Email.Address, email.Email.Name);
			}
		}
		else
		{
			AddEmail("EMAIL", string.Empty, string.Empty);
		}
		if (contact.HomePageURLs.Any())
		{
			foreach (ContactHomepage homepage in contact.HomePageURLs)
			{
				AddWebPage(homepage.Purpose, homepage.Url);
			}
		}
		else
		{
			AddWebPage("URL", string.Empty);
		}
		// Every URI in each of these three lists goes to one single key, FBURL, CALURI or
		// CALREQURI.
		foreach (ContactHomepage freeBusyUri in contact.FreeBusyURIs)
		{
			setDetailsValueWithCheck("FBURL", freeBusyUri.Url);
		}
		foreach (ContactHomepage calendarUri in contact.CalendarURIs)
		{
			setDetailsValueWithCheck("CALURI", calendarUri.Url);
		}
		foreach (ContactHomepage calendarRequestUri in contact.CalendarRequestURIs)
		{
			setDetailsValueWithCheck("CALREQURI", calendarRequestUri.Url);
		}
		foreach (ContactIM instantMessenger in contact.InstantMessengers)
		{
			addIM(instantMessenger);
		}
		if (contact.Telephones.Any())
		{
			foreach (ContactTelephone telephone in contact.Telephones)
			{
				addPhone(telephone.Purpose, telephone.Telephone);
			}
		}
		else
		{
			addPhone("CELL", string.Empty);
		}
		ContactAddress[] addresses = contact.Addresses;
		foreach (ContactAddress address in addresses)
		{
			addAddress(address);
		}
		// Private is checked only when the class is neither Internet nor Normal and the custom
		// class is not the empty string.
		check_Details_Private.Checked = contact.PrivacyClass.Class != StandardContactClass.Internet && contact.PrivacyClass.Class != StandardContactClass.Normal && !string.Empty.Equals(contact.PrivacyClass.CustomClass);
		// Names that CultureInfo rejects with an ArgumentException are kept as a UILanguage built
		// from the raw name. Entries are appended to the languageList field, which is not cleared
		// here.
		foreach (string name in contact.LanguageList)
		{
			UILanguage language;
			try
			{
				language = new UILanguage(CultureInfo.GetCultureInfo(name));
			}
			catch (ArgumentException)
			{
				language = new UILanguage(name);
			}
			languageList.Add(language);
		}
		if (languageList.Count > 0)
		{
			setDetailsValueWithCheck("LANGUAGES", languageList);
		}
		setDetailsValueWithCheck("GENDER", contact.Gender);
		// DateTime.MinValue means the date is unset. Set dates are clamped into
		// minBirthdayValue..maxBirthdayValue, and an unset birthday still gets an empty field.
		if (contact.Birthday != DateTime.MinValue)
		{
			DateTime dateTime = ((contact.Birthday < minBirthdayValue) ? minBirthdayValue : contact.Birthday);
			dateTime = ((dateTime > maxBirthdayValue) ? maxBirthdayValue : dateTime);
			setDetailsValue("BIRTHDAY", dateTime);
		}
		else
		{
			setDetailsValue("BIRTHDAY", (DateTime?)null);
		}
		if (contact.Anniversary != DateTime.MinValue)
		{
			// The anniversary uses the birthday bounds, and its field is created only when a date
			// is set.
			DateTime dateTime2 = ((contact.Anniversary < minBirthdayValue) ? minBirthdayValue : contact.Anniversary);
			dateTime2 = ((dateTime2 > maxBirthdayValue) ? maxBirthdayValue : dateTime2);
			setDetailsValueWithCheck("ANNIVERSARY", dateTime2);
		}
		controlAttachments.LoadAttachments(contact);
		certificates = new UICertificatePriorityCollection(contact.Keys);
		controlDataGrid_Security_Certificates.SetDataSource(certificates);
		// Contacts in the global address book cannot be moved, so the move command is hidden.
		if (contact is ContactItem contactItem && contactItem.Folder.Flags.HasFlag(FolderFlags.IsGlobalAddressBook))
		{
			menuItem_Menu_Contact_MoveToFolder.Visible = false;
		}
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		// Unsupported fields are checked only after the form is on screen.
		CheckUnsupportedFields();
	}

	private void text_Details_Notes_BrowserCreated(object sender, EventArgs e)
	{
		string htmlFragment = string.Empty;
		if (contact != null)
		{
			// Links in the stored comment become HTML links, and emoticons are replaced at the
			// form's current scale factor when the setting asks for it.
			htmlFragment = BaseTextHelpers.DetectAndReplaceLinks(contact.Comment);
			if (Program.Settings.ReplaceEmoticonsOnRead)
			{
				htmlFragment = Program.EmoticonManager.ReplaceEmoticonsInHtmlFragment(htmlFragment, this.GetScaleFactor());
			}
		}
		// A fragment that already has a style block gets no extra CSS. Otherwise the current CSS
		// is appended. The Modified handler is attached only after the document is loaded.
		text_Details_Notes.LoadDocument(htmlFragment, htmlFragment.Contains("<style>", StringComparison.OrdinalIgnoreCase) ? controlMessageEditor.CssAppendType.None : controlMessageEditor.CssAppendType.PreferCurrent, true);
		text_Details_Notes.WebBrowser.Modified += text_Details_Notes_Modified;
	}

	private void CheckItemValidity()
	{
		// Deletion is checked before modification. Changed is cleared before Close so closing
		// finds no pending edits.
		if (itemDeleted)
		{
			MailClient.Common.UI.MessageBox.Show(this, Resources.UI.Forms.ThisContactHasBeenDeleted, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			Changed = false;
			Close();
		}
		else if (itemModified)
		{
			MailClient.Common.UI.MessageBox.Show(this, Resources.UI.Forms.ThisContactHasBeenUpdated, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			Changed = false;
			Close();
		}
	}

	private void SaveDataToContact(Action<IContact> onSuccess)
	{
		// An unchanged contact in a physical folder is passed to onSuccess right away.
		if (!Changed && contact != null && contact.Folder.IsPhysical)
		{
			onSuccess(contact);
		}
		// Both the inner HTML and the cleaned document HTML are read before saving. The contact
		// field is passed by ref, so the save can replace it.
		text_Details_Notes.WebBrowser.GetInnerHtml(delegate(string innerHtmlText)
		{
			text_Details_Notes.WebBrowser.GetCleanedDocumentHtml(delegate(string innerDocumentHtml)
			{
				SaveDataToContactWithDescription(innerHtmlText, innerDocumentHtml, onSuccess, saveToFolder: true, ref contact);
			});
		});
	}

	private void SaveDataToTempContact(Action<IContact> onSuccess)
	{
		text_Details_Notes.WebBrowser.GetInnerHtml(delegate(string innerHtmlText)
		{
			text_Details_Notes.WebBrowser.GetCleanedDocumentHtml(delegate(string innerDocumentHtml)
			{
				// The temporary contact starts as null and is not saved to a folder, so the form's
				// own contact field stays as it was.
				ContactItem tempContact = null;
				SaveDataToContactWithDescription(innerHtmlText, innerDocumentHtml, onSuccess, saveToFolder: false, ref tempContact);
			});
		});
	}
}
