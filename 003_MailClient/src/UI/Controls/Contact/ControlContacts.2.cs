/*
 * Decides the drag-and-drop effect for the contacts grid and carries the grid's user actions:
 * open, save, delete, print, move or copy, and send. It also handles the context menus and the
 * filter menu. Most actions pick their targets in one way. If the focused row is selected, or the
 * call did not come from a context menu, they use SelectedItems, after the group-header selection
 * check in the grid. Otherwise they act only on CurrentItem. Each filter menu item is a toggle:
 * clicking a checked item dismisses the filter, and clicking an unchecked one clears the other
 * checks, checks itself and applies a new Filter built from a storage query.
 */
using BaseCommonOperations = MailClient.UI.Contacts.BaseCommonOperations;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Contact;
using MailClient.Mail;
using MailClient.Printing.Contact;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Filter;
using MailClient.Storage.Query;
using MailClient.UI.Categories;
using MailClient.UI.Contacts;
using MailClient.UI.Controls.ToolStripMenuItems;
using MailClient.UI.DataObjects;
using MailClient.UI.Forms;

using CommonOperations = MailClient.UI.Contacts.CommonOperations;
namespace MailClient.UI.Controls.Contact
{
	public partial class ControlContacts : ControlContactsNonGenericParent, ICategoryGroupEditable, IControlWithPopup
	{
		/// <summary>
		/// Starts from the effect the base class computes, then overrides it. A mail drag gives
		/// Move only when exactly one mail is over a contact row. A contact drag gives Move for IM
		/// contacts and Link for a regroup by a supported sort column. Any contact drag not marked
		/// processed falls back to Move over a contact row, and to None elsewhere.
		/// </summary>
		protected override void UpdateDragDropEffect(DragEventArgs e)
		{
			base.UpdateDragDropEffect(e);

			if (MailDataObject.IsMailDataObject(e.Data, false))
			{
				// Converts the screen coordinates in the event to grid client coordinates so that
				// GetItem can find the row under the cursor.
				ContactItem contactItem = this.DataGrid.GetItem(this.DataGrid.PointToClient(new Point(e.X, e.Y))) as ContactItem;
				List<IMail> mails = new List<IMail>();
				// Stops after two mails because only "exactly one" matters. Dragging five mails
				// stops at a count of 2, so the effect becomes None.
				foreach (IMail mail in MailDataObject.GetMails(e.Data))
				{
					mails.Add(mail);
					if (mails.Count > 1)
						break;
				}
				if (contactItem != null && mails.Count == 1)
				{
					e.Effect = DragDropEffects.Move;
					return;
				}

				// we didnt match the criteria for the drop effect #2576
				e.Effect = DragDropEffects.None;
				return;
			}
			else if (ContactDataObject.IsContactDataObject(e.Data, false))
			{
				bool allFromSameFolder = true;

				ContactItem sampleContact = null;
				// The first contact becomes the sample. The loop breaks at the first contact whose
				// Folder is not FolderNew. An empty drag leaves the sample null and
				// allFromSameFolder true.
				foreach (ContactItem contact in ContactDataObject.GetContacts(e.Data))
				{
					if (sampleContact == null)
						sampleContact = contact;

					if (contact.Folder != FolderNew)
					{
						allFromSameFolder = false;
						break;
					}
				}

				bool processed = false;
				// Only the first dragged contact is tested for being an IM contact, and the result
				// decides the effect for the whole drag.
				if (sampleContact != null && BaseCommonOperations.IsIMContact(sampleContact))
				{
					processed = true;
					e.Effect = DragDropEffects.Move;
				}
				else if (allFromSameFolder && ((e.KeyState & 8) == 0) && this.DataGrid.UseGroups) //8 is crtl
				{
					// A negative SortColumnIndex means no sort column, so there is no field to
					// group by.
					if (this.DataGrid.SortColumnIndex >= 0)
					{
						// Link is offered only when the grid is sorted by one of these named
						// columns. Column names are compared as exact strings.
						if (this.DataGrid.SortColumn.Name == "Prefix" || this.DataGrid.SortColumn.Name == "Given Name" || this.DataGrid.SortColumn.Name == "Surname" || this.DataGrid.SortColumn.Name == "Suffix" ||
							this.DataGrid.SortColumn.Name == "Job Title" || this.DataGrid.SortColumn.Name == "Profession" || this.DataGrid.SortColumn.Name == "Office" || this.DataGrid.SortColumn.Name == "Gender" ||
							this.DataGrid.SortColumn.Name == "Company" || this.DataGrid.SortColumn.Name == "Category")
						{
							processed = true;
							e.Effect = DragDropEffects.Link;
						}
						else
						{
							// we didnt match the criteria for the drop effect #2576
							e.Effect = DragDropEffects.None;
						}
					}
					else
					{
						// we didnt match the criteria for the drop effect #2576
						e.Effect = DragDropEffects.None;
					}
				}

				if (processed == false)
				{
					// Reached by every contact drag not marked processed, including the
					// non-matching sort-column cases above. The row under the cursor alone decides
					// between Move and None.
					ContactItem contactItem = this.DataGrid.GetItem(this.DataGrid.PointToClient(new Point(e.X, e.Y))) as ContactItem;
					if (contactItem == null)
						e.Effect = DragDropEffects.None;
					else
						e.Effect = DragDropEffects.Move;
				}
			}
		}

		/// <summary>
		/// In IM accounts, when contact's contact list is moved, ContactsManager calls this method to update contact avatar.
		/// </summary>
		/// <param name="contact">Contact to be updated.</param>
		public void UpdateContactAvatar(ContactItem contact)
		{
			(behaviourHandler as ContactItemBehaviour)?.UpdateContactAvatar(contact);
		}

		/// <summary>
		/// When something subscribes to ContactDoubleClicked, the event is raised once for each
		/// selected contact and nothing is opened here. With no subscriber, the selection opens
		/// through Open.
		/// </summary>
		private void HandleBehaviourOnOpen()
		{
			if (ContactDoubleClicked != null)
			{
				foreach (ContactItem contact in SelectedItems)
				{
					ContactDoubleClicked(this, new ContactDoubleClickedEventArgs(contact));
				}
			}
			else
			{
				this.Open(false);
			}
		}

		public void Open(bool fromContextMenu)
		{
			// A call from the context menu opens ActiveItems, otherwise SelectedItems. The last
			// argument passes the parent form only on macOS when that form is modal, and null in
			// every other case.
			UIUtils.OpenMultipleItems(this.ParentForm, new List<ContactItem>(fromContextMenu ? this.ActiveItems : this.SelectedItems), null, this.ParentForm != null && OperatingSystem.IsMacOS() && this.ParentForm.Modal ? this.ParentForm : null);
		}

		public void SaveAs(bool fromContextMenu)
		{
			if (this.IsFocusedItemSelected || !fromContextMenu)
			{
				// When selected group headers pull their rows into the selection and the user
				// declines that change, the save is abandoned.
				if (DataGrid.SelectRowsOfSelectedGroupHeaders() && !UIUtils.AllowSelectionChangesBySelectedGroupHeaders(this.ParentForm))
					return;

				// A non-null second element means at least two items are selected, found without
				// counting the whole sequence. Several items go to the multi-item SaveAs overload.
				if (this.SelectedItems.ElementAtOrDefault(1) != null)
				{
					CommonOperations.SaveAs(this, this.SelectedItems);
				}
				else if (this.CurrentItem != null)
				{
					CommonOperations.SaveAs(this, this.CurrentItem);
				}
				else
					foreach (ContactItem contact in this.SelectedItems)
					{
						// Reached only when CurrentItem is null. It saves the first selected
						// contact, if any, and then stops.
						CommonOperations.SaveAs(this, contact);
						break;
					}
			}
			else
			{
				// A right-click on an unselected row saves only that row's contact and ignores the
				// selection.
				if (this.CurrentItem != null)
				{
					CommonOperations.SaveAs(this, this.CurrentItem);
				}
			}
		}

		#region Context Menu

		private void menuItem_Context_Open_Click(object sender, EventArgs e)
		{
			this.Open(true);
		}

		private void menuItem_Context_SaveAs_Click(object sender, EventArgs e)
		{
			this.SaveAs(true);
		}

		private void menuItem_NoData_NewContact_Click(object sender, EventArgs e)
		{
			// Without a FolderNew there is no folder to create the contact in, so nothing opens.
			if (FolderNew != null)
				formContact.ShowContactForm(FolderNew);
		}

		private void menuItem_NoData_NewDistributionList_Click(object sender, EventArgs e)
		{
			if (FolderNew != null)
				FormDistributionList.ShowDistributionListForm(FolderNew);
		}

		private void menuItem_Context_MoveToFolder_Click(object sender, EventArgs e)
		{
			MoveToFolder(null, true);
		}

		private void menuItem_Context_CopyToFolder_Click(object sender, EventArgs e)
		{
			CopyToFolder(null, true);
		}

		private void menuItem_Context_Delete_Click(object sender, EventArgs e)
		{
			// Deletes to the non-permanent target. The third argument, UIUtils.IsFusePressed,
			// decides whether the confirmation is skipped.
			Delete(false, true, UIUtils.IsFusePressed);
		}

		/// <summary>
		/// Passes through to FolderColumns. With no FolderColumns, the getter returns null and the
		/// setter discards the value.
		/// </summary>
		protected override ContactItem FolderColumnsLastItem
		{
			get => FolderColumns != null ? FolderColumns.LastActiveContact : null;
			set
			{
				if (FolderColumns != null)
					FolderColumns.LastActiveContact = value;
			}
		}

		protected override bool FolderColumnsEnsureVisible
		{
			// With no FolderColumns this reads false, and writes are ignored.
			get => FolderColumns != null && FolderColumns.LastContactEnsureVisible;
			set
			{
				if (FolderColumns != null)
					FolderColumns.LastContactEnsureVisible = value;
			}
		}

		#endregion

		#region Actions

		/// <summary>
		/// Without a current Folder nothing is deleted. Contacts are chosen by the same
		/// selection-or-current rule as the other actions.
		/// </summary>
		public override void Delete(bool permanently, bool fromContextMenu, bool noConfirmation = false)
		{
			if (Folder == null)
				return;

			List<ContactItem> selectedContacts;
			if (this.IsFocusedItemSelected || !fromContextMenu)
			{
				if (DataGrid.SelectRowsOfSelectedGroupHeaders() && !UIUtils.AllowSelectionChangesBySelectedGroupHeaders(this.ParentForm))
					return;

				selectedContacts = new List<ContactItem>(this.SelectedItems);
			}
			else
			{
				selectedContacts = new List<ContactItem>();
				if (this.CurrentItem != null)
					selectedContacts.Add(this.CurrentItem);
			}

			Delete(selectedContacts, permanently, noConfirmation);
		}

		private void Delete(IEnumerable<ContactItem> selectedContacts, bool permanently, bool noConfirmation)
		{
			// An empty list returns before any confirmation dialog or undo entry is created.
			if (selectedContacts.Count() == 0)
				return;

			try
			{
				// The animation runs only when UIUtils reports ItemsDeleted. Its second argument
				// is true for a non-permanent delete.
				if (UIUtils.DeleteItemsWithUndo(selectedContacts, permanently, noConfirmation, this.ParentForm) == UIUtils.DeleteItemsResult.ItemsDeleted)
					RunAnimation(Resources.UI.Controls_base.ContactDeleted, !permanently); //#91108
			}
			catch (Exception ex) when ((ex is System.Reflection.TargetInvocationException ? ex.InnerException : ex) is OperationException threadSafeEx)
			{
				MailClient.Common.UI.MessageBox.Show(threadSafeEx.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			// Resets the cursor after a delete or after a handled OperationException. It does not
			// run when an exception propagates.
			Cursor.Current = Cursors.Arrow;
		}

		#endregion

		#region Print

		public void Print(bool fromContextMenu, bool printPreview)
		{
			List<IContact> items;

			// Collects the contacts to print by the selection-or-current rule. A context-menu
			// print on an unselected row prints just CurrentItem.
			if (this.IsFocusedItemSelected || !fromContextMenu)
			{
				items = new List<IContact>(this.SelectedItems);
			}
			else
			{
				items = new List<IContact>();
				if (CurrentItem != null)
					items.Add(CurrentItem);
			}

			Print(items, printPreview);
		}

		private void Print(List<IContact> items, bool printPreview)
		{
			// Each call prints with a new ContactCardView. printPreview selects preview instead of
			// direct printing.
			ContactPrinter.PrintMultiple(this, items, new ContactCardView(), printPreview);
		}

		public void PrintAll(bool printPreview)
		{
			// Prints every row in the grid's data source. A null data source yields an empty list.
			List<IContact> items = new List<IContact>(DataGrid.DataSource?.Cast<IContact>() ?? Array.Empty<ContactItem>());
			Print(items, printPreview);
		}

		public bool CanPrint
		{
			// True as soon as one item is selected. The lambda accepts every element, so this is
			// equivalent to Any().
			get => SelectedItems.Any(x => true);
		}

		public bool CanPrintAll
		{
			// True only when a data source exists and holds at least one row.
			get => DataGrid.DataSource != null && DataGrid.DataSource.Count > 0;
		}

		#endregion

		#region Move&Copy

		public void MoveToFolder(Folder targetFolder, bool fromContextMenu)
		{
			// Both Move and Copy share MoveOrCopyToFolder and differ only in the move flag.
			MoveOrCopyToFolder(targetFolder, true, fromContextMenu);
		}

		public void CopyToFolder(Folder targetFolder, bool fromContextMenu)
		{
			MoveOrCopyToFolder(targetFolder, false, fromContextMenu);
		}

		private void MoveOrCopyToFolder(Folder targetFolder, bool move, bool fromContextMenu)
		{
			List<ContactItem> selectedContacts;
			if (this.IsFocusedItemSelected || !fromContextMenu)
			{
				if (DataGrid.SelectRowsOfSelectedGroupHeaders() && !UIUtils.AllowSelectionChangesBySelectedGroupHeaders(this.ParentForm))
					return;

				selectedContacts = new List<ContactItem>(this.SelectedItems);
			}
			else
			{
				selectedContacts = new List<ContactItem>();
				if (CurrentItem != null)
					selectedContacts.Add(CurrentItem);
			}

			if (selectedContacts.Count == 0)
				return;

			// The target folder is passed through unchanged; the menu handlers pass null.
			// FolderNew is also passed along.
			CommonOperations.MoveOrCopyToFolder(this, selectedContacts, targetFolder, move, this.FolderNew);
		}
		#endregion

		#region Context

		private void menuItem_Context_Print_Click(object sender, EventArgs e)
		{
			// Both print handlers in this region open a print preview. This one covers every row,
			// and the next covers only the chosen contacts.
			PrintAll(true);
		}

		private void menuItem_Context_PrintSelected_Click(object sender, EventArgs e)
		{
			Print(true, true);
		}


		private void menuItem_Context_Properties_Click(object sender, EventArgs e)
		{
			if (this.CurrentItem != null)
			{
				// The properties dialog is modal and owned by this control. The using block
				// disposes it when it closes.
				using (FormItemProperties form = new FormItemProperties(this.CurrentItem))
				{
					form.ShowDialog(this);
				}
			}
		}

		private void menuItem_Context_ShowAsVCard_Click(object sender, EventArgs e)
		{
			if (this.CurrentItem != null)
				formSource.CreateVCardView(this.CurrentItem).Show();
		}

		private void menuItem_Context_CommunicationHistory_Click(object sender, EventArgs e)
		{
			if (this.CurrentItem != null)
			{
				// The history windows are shown modeless and are not disposed here.
				formCommunicationHistory form = new formCommunicationHistory(this.CurrentItem);
				form.Show();
			}
		}
		
		private void menuItem_Context_AttachmentHistory_Click(object sender, EventArgs e)
		{
			if (this.CurrentItem != null)
			{
				formAttachmentHistory form = new formAttachmentHistory(this.CurrentItem);
				form.Show();
			}
		}

		private void menuStripContext_Opening(object sender, CancelEventArgs e)
		{
			// The menu is rebuilt on every opening. Handlers are detached from the old per-address
			// subitems before the collection is cleared.
			this.menuItem_Context_Tag.RefreshState();
			this.menuItem_GroupHeader_Tag.RefreshState();
			foreach (ToolStripMenuItem tsmi in menuItem_Context_SendMail.DropDownItems)
				tsmi.Click -= menuItem_Context_SendMail_Subitem_Click;
			this.menuItem_Context_SendMail.DropDownItems.Clear();

			if (FocusedContact != null)
			{
				this.menuItem_Context_SendMail.Visible = true;
				this.menuItem_Context_SendEventInvitation.Visible = true;

				// Both send items start disabled. They are enabled as soon as any active item has
				// a mail address.
				this.menuItem_Context_SendMail.Enabled = false;
				this.menuItem_Context_SendEventInvitation.Enabled = false;
				foreach (ContactItem contact in this.ActiveItems)
				{
					if (BaseCommonOperations.HasMailAddress(contact))
					{
						this.menuItem_Context_SendMail.Enabled = true;
						this.menuItem_Context_SendEventInvitation.Enabled = true;
						break;
					}
				}

				// Per-address subitems appear only when the focused contact has two or more emails
				// and exactly one item is active. One contact with three addresses gives three
				// subitems, and the preferred one is drawn in bold.
				if (FocusedContact.Emails.Count >= 2 && this.ActiveItems.Count() == 1)
				{
					//Add subitems for individual mails
					foreach (ContactEmail email in this.FocusedContact.Emails)
					{
						// Address text passes through EscapeAmpersand, because an ampersand in
						// menu text marks a mnemonic. The Tag keeps the ContactEmail for the
						// subitem click handler.
						ToolStripMenuItem tsmi = new ToolStripMenuItem(email.Email.Address.EscapeAmpersand(), null, menuItem_Context_SendMail_Subitem_Click);
						if (email.Preference == EmailPreference.Preferred)
							tsmi.Font = FontCache.CreateFont(menuItem_Context_SendMail.Font, FontStyle.Bold);
						tsmi.Tag = email;

						this.menuItem_Context_SendMail.DropDownItems.Add(tsmi);
					}
				}
			}
			else
			{
				this.menuItem_Context_SendMail.Visible = false;
				this.menuItem_Context_SendEventInvitation.Visible = false;
			}


			// Creating a distribution list needs a FolderNew to hold it.
			this.menuItem_Context_CreateDistributionList.Visible = this.FolderNew != null;

			//#177693
			HashSet<IContactAccount> accountsInSelectedItems = new HashSet<IContactAccount>();
			// These flags control whether the tag submenu and the move and delete items appear.
			bool contactCountIsOver1000 = false;
			bool isInSpammedOrDeletedFolder = false;
			ContactItem currentContact = CurrentItem;

			// With no current item, or with the focused row selected, the whole selection is
			// scanned. Otherwise only the current contact's account is considered.
			if (currentContact == null || IsFocusedItemSelected)
			{
				int cnt = 0;
				foreach (ContactItem con in SelectedItems)
				{
					cnt++;
					IContactAccount acc = con.Folder.Account as IContactAccount;
					if (acc != null && !accountsInSelectedItems.Contains(acc))
					{
						accountsInSelectedItems.Add(acc);
					}

					if (con.Folder.Flags.HasFlag(FolderFlags.Spammed) || con.Folder.Flags.HasFlag(FolderFlags.Deleted))
					{
						isInSpammedOrDeletedFolder = true;
					}

					// The scan stops at the 1000th contact and sets the flag. A selection of
					// exactly 1000 hides the tag items, and later contacts are not checked for
					// account or folder flags.
					if (cnt == 1000)
					{
						contactCountIsOver1000 = true;
						break;
					}
				}
			}
			else
			{
				IContactAccount acc = currentContact.Folder.Account as IContactAccount;
				if (acc != null && !accountsInSelectedItems.Contains(acc))
				{
					accountsInSelectedItems.Add(acc);
				}
			}

			// The tag strip is hidden when the limit was reached, when any scanned account lists
			// CategoryList as an unsupported field, or when a contact lies in a spam or deleted
			// folder.
			bool stripVisibility =
				!contactCountIsOver1000
				&& !accountsInSelectedItems.Any(a => a.UnsupportedContactFields.HasFlag(UnsupportedFields.CategoryList))
				&& !isInSpammedOrDeletedFolder;

			menuItem_Context_Separator2.Visible = stripVisibility;
			menuItem_Context_Tag.Visible = stripVisibility;

			// Move and Delete are hidden together whenever any scanned contact is in a spam or
			// deleted folder.
			menuItem_Context_MoveToFolder.Visible
				= menuItem_Context_Delete.Visible
				= !isInSpammedOrDeletedFolder;
			//#177693 - end
		}

		private void menuItem_Context_SendMail_Click(object sender, EventArgs e)
		{
			// Passes no specific address. Choosing the address is left to
			// CommonOperations.SendEmail.
			CommonOperations.SendEmail(this.ActiveItems, this.FocusedContact, null);
		}


		private void menuItem_Context_SendMail_Subitem_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
			// A sender that is not a ToolStripMenuItem, or a Tag that is not a ContactEmail,
			// results in null, the same call as the parent item makes.
			CommonOperations.SendEmail(this.ActiveItems, this.FocusedContact, tsmi?.Tag as ContactEmail);
		}

		#endregion

		#region Selection

		protected override void OnEnter(EventArgs e)
		{
			base.OnGotFocus(e);

			// Entering the control re-raises SelectedContactChanged only when a contact has focus.
			if (FocusedContact != null)
				SelectedContactChanged?.Invoke(this, EventArgs.Empty);
		}

		#endregion

		#region Group header context

		private void menuItem_GroupHeader_CollapseAll_Click(object sender, EventArgs e)
		{
			this.DataGrid.CollapseAll();
		}

		private void menuItem_GroupHeader_ExpandAll_Click(object sender, EventArgs e)
		{
			this.DataGrid.ExpandAll();
		}

		private void menuItem_Context_Export_ExportToCSV_Click(object sender, EventArgs e)
		{
			ExportWithGUI(ControlDataGrid.ExportFormat.CSV, true);
		}

		private void menuItem_Context_Export_ExportToHTML_Click(object sender, EventArgs e)
		{
			ExportWithGUI(ControlDataGrid.ExportFormat.HTML, true);
		}

		private void toolStripGroupMenuItemExportToCSV_Click(object sender, EventArgs e)
		{
			ExportWithGUI(ControlDataGrid.ExportFormat.CSV, true);
		}

		private void toolStripGroupMenuItemExportToHTML_Click(object sender, EventArgs e)
		{
			ExportWithGUI(ControlDataGrid.ExportFormat.HTML, true);
		}

		private void menuItem_Context_SendContact_Click(object sender, EventArgs e)
		{
			List<ContactItem> contacts = new List<ContactItem>();

			// Reads the grid's own selection state rather than SelectedItems. A focused row that
			// is not a ContactItem leaves the list empty, and the empty list is still passed on.
			if (this.DataGrid.IsFocusedItemSelected)
			{
				foreach (object contact in this.DataGrid.SelectedItems)
				{
					contacts.Add((ContactItem)contact);
				}
			}
			else
			{
				if (this.DataGrid.FocusedItem is ContactItem)
					contacts.Add((ContactItem)this.DataGrid.FocusedItem);
			}

			CommonOperations.SendContacts(contacts);
		}

		private void menuStripNoDataLocationContext_Opening(object sender, CancelEventArgs e)
		{
			// Both "new" items stay disabled when there is no FolderNew to create items in.
			menuItem_NoData_NewContact.Enabled = this.FolderNew != null;
			menuItem_NoData_NewDistributionList.Enabled = this.FolderNew != null;
		}

		private void menuItem_GroupHeader_SendMail_Click(object sender, EventArgs e)
		{
			CommonOperations.SendEmail(this.ActiveItems, this.FocusedContact, null);
		}

		private void menuItem_GroupHeader_CreateDistributionList_Click(object sender, EventArgs e)
		{
			FormDistributionList.ShowDistributionListForm(this.FolderNew, this.ActiveItems);
		}

		private void menuItem_Context_CreateDistributionList_Click(object sender, EventArgs e)
		{
			FormDistributionList.ShowDistributionListForm(this.FolderNew, this.ActiveItems);
		}

		private void menuItem_Context_SendEventInvitation_Click(object sender, EventArgs e)
		{
			// The calendar folder comes from GetSpecialFolder on the chosen account. It needs at
			// least one active item, because First() is called on ActiveItems.
			formEvent.ShowEventForm(
				// first try the mail account then use the default account (so it has a calendar folder to be saved into)
				((BindingAccountBase)(AccountUtils.GetMailAccount(this.ActiveItems.First()) ?? Program.AccountManager.DefaultLocalAccount)).GetSpecialFolder(SpecialFolderType.Calendar, false), 
				ActiveItems);
		}

		#endregion

		#region Filtering

		private void menuStripFilterContext_Opening(object sender, CancelEventArgs e)
		{
			// Passes the shared opening logic a factory that creates a contact view for a given
			// folder and a second argument, ct.
			OnMenuStripFilterContext_Opening(this.menuStripFilterContext, this.menuItem_Filter_Tag, (folder, ct) => folder.CreateContactView(this, ct));
		}

		private void menuItem_Filter_WithAttachments_Click(object sender, EventArgs e)
		{
			// The toggle pattern: clicking a checked item dismisses the filter. Otherwise
			// ResetFilterContextChecked clears the other checks before this item is checked, so
			// only one filter item shows as active. The filter's display text is taken from the
			// clicked menu item.
			if (this.menuItem_Filter_WithAttachments.Checked)
			{
				DismissFilter();
			}
			else
			{
				ResetFilterContextChecked();
				this.menuItem_Filter_WithAttachments.Checked = true;

				// Matches items whose flags include HasAttachment.
				ItemFlagsQuery query = new ItemFlagsQuery(ItemFlags.HasAttachment);
				ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
			}
		}

		private void menuItem_Filter_EmailAddress_Click(object sender, EventArgs e)
		{
			if (this.menuItem_Filter_EmailAddress.Checked)
			{
				DismissFilter();
			}
			else
			{
				ResetFilterContextChecked();
				this.menuItem_Filter_EmailAddress.Checked = true;

				// Uses a storage query that selects contacts with an email address.
				MailClient.Storage.Contact.Query.WithEmailAddressQuery query = new MailClient.Storage.Contact.Query.WithEmailAddressQuery();
				ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
			}
		}

		private void menuItem_Filter_TelephoneNumber_Click(object sender, EventArgs e)
		{
			if (menuItem_Filter_TelephoneNumber.Checked)
			{
				DismissFilter();
			}
			else
			{
				ResetFilterContextChecked();
				this.menuItem_Filter_TelephoneNumber.Checked = true;

				// Uses a storage query that selects contacts with a phone number.
				MailClient.Storage.Contact.Query.WithPhoneNumberQuery query = new MailClient.Storage.Contact.Query.WithPhoneNumberQuery();
				ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
			}
		}

		private void menuItem_Filter_PostAddress_Click(object sender, EventArgs e)
		{
			if (this.menuItem_Filter_PostAddress.Checked)
			{
				DismissFilter();
			}
			else
			{
				ResetFilterContextChecked();
				this.menuItem_Filter_PostAddress.Checked = true;

				// Uses a storage query that selects contacts with a postal address.
				MailClient.Storage.Contact.Query.WithAddressQuery query = new MailClient.Storage.Contact.Query.WithAddressQuery();
				ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
			}
		}

		private void menuItem_Filter_Contacts_Click(object sender, EventArgs e)
		{
			if (this.menuItem_Filter_Contacts.Checked)
			{
				DismissFilter();
			}
			else
			{
				ResetFilterContextChecked();
				this.menuItem_Filter_Contacts.Checked = true;

				// Filters by ContactType.Contact. The next handler uses ContactType.Group for
				// distribution lists.
				MailClient.Storage.Contact.Query.ContactTypeQuery query = new MailClient.Storage.Contact.Query.ContactTypeQuery(MailClient.Contact.ContactType.Contact);
				ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
			}
		}

		private void menuItem_Filter_DistributionLists_Click(object sender, EventArgs e)
		{
			if (this.menuItem_Filter_DistributionLists.Checked)
			{
				DismissFilter();
			}
			else
			{
				ResetFilterContextChecked();
				this.menuItem_Filter_DistributionLists.Checked = true;

				MailClient.Storage.Contact.Query.ContactTypeQuery query = new MailClient.Storage.Contact.Query.ContactTypeQuery(MailClient.Contact.ContactType.Group);
				ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
			}
		}
		private void menuItem_Filter_Tag_CategoriesChanged(object sender, EventArgs e)
		{
			// Changes to the chosen categories go through the shared base handler.
			OnMenuItem_Filter_Tag_CategoriesChanged(menuItem_Filter_Tag, e);
		}

		private void menuItem_Filter_Tag_Click(object sender, EventArgs e)
		{
			// Only a click on an already checked tag item does anything here. It closes the filter
			// menu and dismisses the filter. Unchecked clicks leave the work to the
			// categories-changed handler.
			if (this.menuItem_Filter_Tag.Checked)
			{
				this.menuStripFilterContext?.Close();
				DismissFilter();
			}
		}

		protected override void OnFolderChanged(ViewProviderEventArgs args)
		{
			// The tag filter's account list is updated before the base class handles the folder
			// change. Providers without accounts leave the previous list in place.
			if (args.ViewProvider is IViewProviderWithAccounts providerWithAccounts)
			{
				this.menuItem_Filter_Tag.Accounts = providerWithAccounts.Accounts;
			}

			base.OnFolderChanged(args);
		}
		#endregion

		#region Sorting

		protected override SortOrder GetDefaultSortOrder(string columnName)
		{
			// The Attachment column sorts descending by default. Every other column uses the base
			// default.
			if (columnName == "Attachment")
			{
				return SortOrder.Descending;
			}

			return base.GetDefaultSortOrder(columnName);
		}
		#endregion
		#region IDisposable Support

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer components only on an explicit Dispose, not from a finalizer,
			// and then lets the base class release its own resources.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
