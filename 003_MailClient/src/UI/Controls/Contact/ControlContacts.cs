/*
 * A Windows Forms grid control lists contacts and distribution lists and supplies their context,
 * group-header and filter menus. The chosen view type picks the grid's default column
 * configuration, and the add-item row is shown only when it is enabled and a suitable folder is
 * set. At runtime the constructor installs a ContactItemBehaviour, which also receives
 * collection-change notifications, and routes the move-to and copy-to folder menus into
 * MoveToFolder and CopyToFolder. The drag-drop handler does different things depending on what is
 * dropped and where. Dropping one mail on a contact can pair the sender's address with that
 * contact, and dropping messaging contacts can pair them with a contact. Dropping contacts on a
 * grouped grid within the same folder copies the grouped field from the target contact. Other
 * contact drops on a contact either add the dropped contacts to a distribution list or merge them
 * into the target.
 */
using MailClient.Collections;
using MailClient.Common;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Contact;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.UI.Categories;
using MailClient.UI.Contacts;
using MailClient.UI.Controls.ToolStripMenuItems;
using MailClient.UI.DataObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Controls.Contact
{
	public partial class ControlContacts : ControlContactsNonGenericParent, ICategoryGroupEditable, IControlWithPopup
	{
		/// <summary>
		/// Backing field for ViewType; outside design mode the constructor sets it to PhoneList
		/// directly, so the setter's column reset and multiline reset do not run during
		/// construction.
		/// </summary>
		private ControlContacts.ContactViewType viewType;
		private bool allowContactsMultiSelect;
		private bool showAddItemRow;
		private IContainer components;
		private ContextMenuStripEx menuStripNoDataLocationContext;
		private ToolStripMenuItemEx menuItem_NoData_NewContact;
		private ContextMenuStripEx menuStripContext;
		private ToolStripMenuItemEx menuItem_Context_Open;
		private ToolStripMenuItemEx menuItem_Context_SaveAs;
		private ToolStripMenuItemEx menuItem_Context_Print;
		private ToolStripSeparator menuItem_Context_Separator1;
		private ToolStripMenuItemEx menuItem_Context_MoveToFolder;
		private ToolStripMenuItemEx menuItem_Context_CopyToFolder;
		private ToolStripMenuItemEx menuItem_Context_Delete;
		private ToolStripSeparator menuItem_Context_Separator4;
		private ToolStripMenuItemEx menuItem_Context_Properties;
		private ToolStripMenuItemEx menuItem_Context_ShowAsVCard;
		private ToolStripMenuItemEx menuItem_Context_CommunicationHistory;
		private ToolStripMenuItemEx menuItem_Context_AttachmentHistory;
		private ToolStripSeparator menuItem_Context_Separator5;
		private ToolStripMenuItemEx menuItem_NoData_NewDistributionList;
		private ToolStripCategorize menuItem_Context_Tag;
		private ToolStripMenuItemEx menuItem_Context_PrintSelected;
		private ContextMenuStripEx menuStripContextGroupHeader;
		private ToolStripMenuItemEx menuItem_GroupHeader_SaveAs;
		private ToolStripMenuItemEx menuItem_GroupHeader_PrintSelected;
		private ToolStripSeparator menuItem_GroupHeader_Separator2;
		private ToolStripMenuItemEx menuItem_GroupHeader_MoveToFolder;
		private ToolStripMenuItemEx menuItem_GroupHeader_Copy;
		private ToolStripMenuItemEx menuItem_GroupHeader_Delete;
		private ToolStripSeparator menuItem_GroupHeader_Separator5;
		private ToolStripCategorize menuItem_GroupHeader_Tag;
		private ToolStripMenuItemEx menuItem_GroupHeader_CollapseAll;
		private ToolStripMenuItemEx menuItem_GroupHeader_ExpandAll;
		private ToolStripSeparator menuItem_GroupHeader_Separator1;
		private ToolStripMenuItemEx menuItem_Context_Export;
		private ToolStripMenuItemEx menuItem_Context_Export_ExportToCSV;
		private ToolStripMenuItemEx menuItem_Context_Export_ExportToHTML;
		private ToolStripSeparator menuItem_Context_Separator8;
		private ToolStripSeparator menuItem_GroupHeader_Separator6;
		private ToolStripMenuItemEx menuItem_GroupHeader_ExportList;
		private ToolStripMenuItemEx menuItem_GroupHeader_ExportList_ExportToCSV;
		private ToolStripMenuItemEx menuItem_GroupHeader_ExportList_ExportToHTML;
		private ToolStripMenuItemEx menuItem_Context_SendContact;
		private ToolStripMenuItemEx menuItem_Context_SendMail;
		private ToolStripSeparator menuItem_GroupHeader_Separator4;
		private ToolStripMenuItemEx menuItem_GroupHeader_SendMail;
		private ToolStripMenuItemEx menuItem_GroupHeader_CreateDistributionList;
		private ToolStripMenuItemEx menuItem_Context_CreateDistributionList;
		private ToolStripSeparator menuItem_Context_Separator2;
		private ToolStripSeparator menuItem_Context_Separator3;
		private ToolStripSeparator menuItem_Context_Separator6;
		private ToolStripSeparator menuItem_Context_Separator7;
		private ToolStripSeparator menuItem_GroupHeader_Separator3;
		/// <summary>
		/// Popup that both RunAnimation overloads pass their calls to.
		/// </summary>
		private ControlAnimatedPopUp contactSavedPopup;
		private ToolStripMenuItemEx menuItem_Context_SendEventInvitation;
		internal ContextMenuStripEx menuStripFilterContext;
		private ToolStripMenuItemEx menuItem_Filter_FilterBy;
		private ToolStripSeparator menuItem_Filter_Separator1;
		internal ToolStripMenuItemEx menuItem_Filter_WithAttachments;
		internal ToolStripMenuItemEx menuItem_Filter_EmailAddress;
		internal ToolStripMenuItemEx menuItem_Filter_TelephoneNumber;
		internal ToolStripMenuItemEx menuItem_Filter_PostAddress;
		private ToolStripSelectCategory menuItem_Filter_Tag;
		internal ToolStripSeparator menuItem_Filter_Separator2;
		private ToolStripMenuItemEx menuItem_Filter_Contacts;
		private ToolStripMenuItemEx menuItem_Filter_DistributionLists;
		private ToolStripSeparator menuItem_Filter_Separator3;

		public bool? ShouldSelectRow { get; set; }

		public event EventHandler<ContactDoubleClickedEventArgs> ContactDoubleClicked;

		public event EventHandler SelectedContactChanged;

		public ControlContacts.ContactViewType ViewType
		{
			get
			{
				return this.viewType;
			}
			set
			{
				// Assigning the current value again does nothing, so the column configuration and
				// multiline layout are rebuilt only on a real change.
				if (this.viewType != value)
				{
					this.viewType = value;
					// In design mode the column defaults are left alone, but the multiline layout
					// is still reset.
					if (!UIUtils.DesignMode)
					{
						base.ColumnDefaultConfigPair = ControlContacts.getColumnDefaultConfigPair(this.ViewType);
					}
					base.ResetMultiline();
				}
			}
		}

		/// <summary>
		/// Maps each view type to its column default configuration, for example ByCompany gives
		/// ContactsByCompany; any value outside the six handled cases throws
		/// NotImplementedException. Both the ViewType setter and BeforeCreateView use this mapping.
		/// </summary>
		private static ColumnDefaultConfigPair getColumnDefaultConfigPair(ControlContacts.ContactViewType viewType)
		{
			ColumnDefaultConfigPair result;
			switch (viewType)
			{
				case ControlContacts.ContactViewType.People:
					result = ColumnDefaultConfigPair.ContactsPeople;
					break;
				case ControlContacts.ContactViewType.ByCompany:
					result = ColumnDefaultConfigPair.ContactsByCompany;
					break;
				case ControlContacts.ContactViewType.ByLocation:
					result = ColumnDefaultConfigPair.ContactsByLocation;
					break;
				case ControlContacts.ContactViewType.Custom:
					result = ColumnDefaultConfigPair.ContactsCustom;
					break;
				case ControlContacts.ContactViewType.PhoneList:
					result = ColumnDefaultConfigPair.ContactsPhoneList;
					break;
				case ControlContacts.ContactViewType.AddressBook:
					result = ColumnDefaultConfigPair.ContactsAddressBook;
					break;
				default:
					throw new NotImplementedException();
			}
			return result;
		}

		/// <summary>
		/// The getter always returns the same constant, which the DefaultValue attribute repeats.
		/// </summary>
		[DefaultValue("UseGroupsInContactsView")]
		public string UseGroupsSettingsName
		{
			get
			{
				return "UseGroupsInContactsView";
			}
		}

		/// <summary>
		/// The getter returns the stored field, not the grid's current MultiSelect, so a change
		/// made directly on the grid is not seen here.
		/// </summary>
		public bool AllowContactsMultiSelect
		{
			get
			{
				return this.allowContactsMultiSelect;
			}
			set
			{
				this.allowContactsMultiSelect = value;
				base.DataGrid.MultiSelect = value;
			}
		}

		[DefaultValue(false)]
		public bool ShowAddItemRow
		{
			get
			{
				return this.showAddItemRow;
			}
			set
			{
				this.showAddItemRow = value;
				// Here the row needs only a non-null folder, while the FolderNew setter also
				// requires IsPhysicalOrCategory, so the visible state depends on which property
				// was assigned last.
				base.DataGrid.ShowAddItemRow = (this.showAddItemRow && this.FolderNew != null);
			}
		}

		public override MailClient.Storage.Application.Folder FolderNew
		{
			get
			{
				return base.FolderNew;
			}
			set
			{
				base.FolderNew = value;
				// Recomputed on every folder change; for example, with showAddItemRow true and a
				// null folder the row is hidden, and it reappears only once a physical or category
				// folder is assigned.
				base.DataGrid.ShowAddItemRow = (this.showAddItemRow && this.FolderNew != null && this.FolderNew.IsPhysicalOrCategory);
			}
		}

		public void ShowContactProperties()
		{
			this.Open(false);
		}

		/// <summary>
		/// Raises SelectedContactChanged with this control as sender; when no handler is attached,
		/// nothing happens.
		/// </summary>
		public virtual void OnSelectedContactChanged(EventArgs e)
		{
			if (this.SelectedContactChanged != null)
			{
				this.SelectedContactChanged(this, e);
			}
		}

		/// <summary>
		/// Null when no item is focused or when the focused item is not a ContactItem.
		/// </summary>
		public ContactItem FocusedContact
		{
			get
			{
				return base.DataGrid.FocusedItem as ContactItem;
			}
		}

		public ControlContactDetail BoundContactDetail { get; set; }

		public ControlContacts()
		{
			this.InitializeComponent();
			base.Editable = true;
			base.NoItemsText = MailClient.Resources.UI.Controls_base.NoContactsToShow;
			base.DataGrid.AddNewItemText = MailClient.Resources.UI.Controls_base.AddNewContact;
			base.DataGrid.ScrollDownWithNewItems = false;
			// In multiline mode the add-item row binds to the Name.DisplayName property path.
			base.DataGrid.AddItemRowSaveBindingInMultilineMode = "Name.DisplayName";
			base.DataGrid.ShowSelectFilterHeaderRowInSingleLineView = true;
			// Runtime-only setup. The default view and its column pair are written to fields
			// rather than through ViewType, the contact behaviour handler is installed, and both
			// tag menus are tied to this control for contact categories. Each move and copy menu
			// passes the chosen folder to MoveToFolder or CopyToFolder with true.
			if (!UIUtils.DesignMode)
			{
				this.viewType = ControlContacts.ContactViewType.PhoneList;
				this.columnDefaultConfigPair = ColumnDefaultConfigPair.ContactsPhoneList;
				base.BehaviourHandler = new ControlContacts.ContactItemBehaviour(this);
				this.menuItem_Context_Tag.SetCategoryGroup(this, ItemType.Contact, true);
				this.menuItem_GroupHeader_Tag.SetCategoryGroup(this, ItemType.Contact, true);
				Program.MoveToFolderHistory.SetupMenuItemEvents(this.menuItem_Context_MoveToFolder, FolderType.ContactRoot, delegate(MailClient.Storage.Application.Folder f)
				{
					this.MoveToFolder(f, true);
				});
				Program.MoveToFolderHistory.SetupMenuItemEvents(this.menuItem_GroupHeader_MoveToFolder, FolderType.ContactRoot, delegate(MailClient.Storage.Application.Folder f)
				{
					this.MoveToFolder(f, true);
				});
				Program.CopyToFolderHistory.SetupMenuItemEvents(this.menuItem_Context_CopyToFolder, FolderType.ContactRoot, delegate(MailClient.Storage.Application.Folder f)
				{
					this.CopyToFolder(f, true);
				});
				Program.CopyToFolderHistory.SetupMenuItemEvents(this.menuItem_GroupHeader_Copy, FolderType.ContactRoot, delegate(MailClient.Storage.Application.Folder f)
				{
					this.CopyToFolder(f, true);
				});
			}
			// Menu icons are assigned in both design mode and runtime.
			this.menuItem_Context_Print.ImageList = MultiResImageResources.Print;
			this.menuItem_Context_MoveToFolder.ImageList = MultiResImageResources.MoveToFolder;
			this.menuItem_Context_CopyToFolder.ImageList = MultiResImageResources.CopyToFolder;
			this.menuItem_Context_Tag.ImageList = MultiResImageResources.TagOutline;
			this.menuItem_Context_Delete.ImageList = MultiResImageResources.Trash;
			this.menuItem_Context_SaveAs.ImageList = MultiResImageResources.Save;
			this.menuItem_Context_Open.ImageList = MultiResImageResources.Open;
			this.menuItem_Filter_WithAttachments.ImageList = MultiResImageResources.Attachment;
			this.menuItem_Filter_TelephoneNumber.ImageList = MultiResImageResources.PhoneOutline;
			this.menuItem_Filter_Contacts.ImageList = MultiResImageResources.UserOutline;
			this.menuItem_Filter_DistributionLists.ImageList = MultiResImageResources.DistributionList;
			this.menuItem_Filter_Tag.ImageList = MultiResImageResources.TagOutline;
			this.menuItem_Filter_EmailAddress.ImageList = MultiResImageResources.Mail;
			this.menuItem_Filter_PostAddress.ImageList = MultiResImageResources.Location;
			this.menuItem_Context_CommunicationHistory.ImageList = MultiResImageResources.CommunicationHistory;
			this.menuItem_Context_AttachmentHistory.ImageList = MultiResImageResources.AttachmentHistory;
		}

		public void RunAnimation(string text, bool undo = false)
		{
			this.contactSavedPopup.RunAnimation(text, undo);
		}

		public void RunAnimation(ControlAnimatedPopUp.AnimationSetup setup)
		{
			this.contactSavedPopup.RunAnimation(setup);
		}

		/// <summary>
		/// Localized texts are read again before the base handler runs, so they follow the new
		/// culture.
		/// </summary>
		protected override void Application_CultureChanged(object sender, EventArgs e)
		{
			base.NoItemsText = MailClient.Resources.UI.Controls_base.NoContactsToShow;
			base.DataGrid.AddNewItemText = MailClient.Resources.UI.Controls_base.AddNewContact;
			base.Application_CultureChanged(sender, e);
		}

		protected override void BeforeCreateView()
		{
			base.BeforeCreateView();
			// Refreshed after the base call so the view being created uses the column defaults of
			// the current ViewType.
			this.columnDefaultConfigPair = ControlContacts.getColumnDefaultConfigPair(this.ViewType);
		}

		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs<ContactItem> e)
		{
			// The base handles the change first; the behaviour handler is notified only when it is
			// a ContactItemBehaviour, and the null-conditional call skips it otherwise, for
			// example in design mode where none is installed.
			base.OnCollectionChanged(e);
			(this.behaviourHandler as ControlContacts.ContactItemBehaviour)?.HandleCollectionChanged(e);
		}

		/// <summary>
		/// Handles drops in a fixed order: mail data first, then contact data. For contacts it
		/// tries, in order, messaging-contact pairing, grouped-field reassignment, and finally
		/// adding to a distribution list or merging. OperationException, whether thrown directly or
		/// wrapped, is shown to the user instead of propagating.
		/// </summary>
		private void ControlContacts_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				// Mail drops act only when exactly one mail lands on a contact and the user
				// confirms; any mail drop returns here, whatever the answer.
				if (MailDataObject.IsMailDataObject(e.Data, false))
				{
					ContactItem contactUnderCursor = base.DataGrid.GetItem(base.DataGrid.PointToClient(new Point(e.X, e.Y))) as ContactItem;
					List<MailClient.Mail.IMail> mails = new List<MailClient.Mail.IMail>(MailDataObject.GetMails(e.Data));
					if (contactUnderCursor != null && mails.Count == 1 && MessageBox.Show(string.Format(MailClient.Resources.UI.Controls_base.DoYouWantToPairMailAddress, mails[0].Envelope.From.Address, contactUnderCursor.Caption), MailClient.Resources.UI.Controls_base.PairEmailWithContact, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						// The sender is added only if no existing email on the contact matches it
						// by EqualAddress, so confirming twice does not create a duplicate entry.
						bool emailExists = false;
						foreach (ContactEmail contactEmail in contactUnderCursor.Emails)
						{
							if (contactEmail.Email.EqualAddress(mails[0].Envelope.From))
							{
								emailExists = true;
								break;
							}
						}
						if (!emailExists)
						{
							contactUnderCursor.Emails.Add(new ContactEmail(mails[0].Envelope.From, "Email", ""));
						}
					}
					return;
				}
				// Data that is neither mail nor contacts is ignored.
				if (!ContactDataObject.IsContactDataObject(e.Data))
				{
					return;
				}
				// A single pass collects the dropped contacts and records the first one, whether
				// all came from the current folder, and whether any is a messaging contact.
				List<ContactItem> droppedContacts = new List<ContactItem>();
				bool allFromCurrentFolder = true;
				object firstContact = null;
				bool containsIMContact = false;
				foreach (ContactItem droppedContact in ContactDataObject.GetContacts(e.Data))
				{
					droppedContacts.Add(droppedContact);
					if (firstContact == null)
					{
						firstContact = droppedContact;
					}
					if (droppedContact.Folder != this.FolderNew)
					{
						allFromCurrentFolder = false;
					}
					if (MailClient.UI.Contacts.BaseCommonOperations.IsIMContact(droppedContact))
					{
						containsIMContact = true;
					}
				}
				// An empty contact drop does nothing.
				if (firstContact == null)
				{
					return;
				}
				ContactItem targetContact = (ContactItem)base.DataGrid.GetItem(base.DataGrid.PointToClient(new Point(e.X, e.Y)), true);
				// Messaging contacts can be dropped only onto a contact; dropping them elsewhere
				// shows a warning and cancels the effect.
				if (containsIMContact && targetContact == null)
				{
					MessageBox.Show(MailClient.Resources.UI.Controls_base.IMContactCantBeMoved, MailClient.Resources.UI.Controls_base.UnableToMoveIMContact, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					e.Effect = DragDropEffects.None;
					return;
				}
				// Set when the grouped-field reassignment below changed the dropped contacts,
				// which then skips the merge step.
				bool handled = false;
				// The first contact decides this branch. Pairing happens only when exactly one
				// contact is dropped on a target, and only that contact's first messenger entry is
				// offered. It is added unless the target already has one with the same
				// SpecificUin.
				if (MailClient.UI.Contacts.BaseCommonOperations.IsIMContact((ContactItem)firstContact))
				{
					if (targetContact != null && droppedContacts.Count == 1)
					{
						bool alreadyPaired = false;
						ContactIM contactIM = null;
						foreach (ContactIM messenger in droppedContacts[0].InstantMessengers)
						{
							contactIM = messenger;
							break;
						}
						if (contactIM != null && MessageBox.Show(string.Format(MailClient.Resources.UI.Controls_base.DoYouWantToPairMessagingContact, contactIM.DisplayName, targetContact.Caption), MailClient.Resources.UI.Controls_base.PairContacts, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							foreach (ContactIM messenger in targetContact.InstantMessengers)
							{
								if (messenger.SpecificUin == contactIM.SpecificUin)
								{
									alreadyPaired = true;
									break;
								}
							}
							if (!alreadyPaired)
							{
								targetContact.InstantMessengers.Add(contactIM);
							}
						}
					}
					// The effect is cleared in every messaging-contact case, so the merge step
					// below never runs for them.
					e.Effect = DragDropEffects.None;
				}
				else if (allFromCurrentFolder && (e.KeyState & 8) == 0 && base.DataGrid.UseGroups && targetContact != null)
				{
					// Reached only when every dropped contact is from this folder, Ctrl (key state
					// bit 8) is not held, the grid is grouped and a target exists. The sort column
					// name chooses which field is copied from the target; for example, dropping
					// onto a contact grouped under "Company" gives every dropped contact the
					// target's Organization. Column names not listed leave handled false.
					if (base.DataGrid.SortColumn.Name == "Company")
					{
						handled = true;
						foreach (IContact contact in ContactDataObject.GetContacts(e.Data))
						{
							((ContactItem)contact).Organization = targetContact.Organization;
						}
					}
					else if (base.DataGrid.SortColumn.Name == "Prefix")
					{
						handled = true;
						foreach (ContactItem contact in ContactDataObject.GetContacts(e.Data))
						{
							// The name branches rebuild the whole ContactName, replacing one part
							// with the target's and keeping the other eight.
							contact.Name = new ContactName(targetContact.Name.Prefix, contact.Name.FirstName, contact.Name.MiddleName, contact.Name.LastName, contact.Name.Suffix, contact.Name.DisplayName, contact.Name.NickName, contact.Name.Initials, contact.Name.Salutation);
						}
					}
					else if (base.DataGrid.SortColumn.Name == "Given Name")
					{
						handled = true;
						foreach (ContactItem contact in ContactDataObject.GetContacts(e.Data))
						{
							contact.Name = new ContactName(contact.Name.Prefix, targetContact.Name.FirstName, contact.Name.MiddleName, contact.Name.LastName, contact.Name.Suffix, contact.Name.DisplayName, contact.Name.NickName, contact.Name.Initials, contact.Name.Salutation);
						}
					}
					else if (base.DataGrid.SortColumn.Name == "Surname")
					{
						handled = true;
						foreach (ContactItem contact in ContactDataObject.GetContacts(e.Data))
						{
							contact.Name = new ContactName(contact.Name.Prefix, contact.Name.FirstName, contact.Name.MiddleName, targetContact.Name.LastName, contact.Name.Suffix, contact.Name.DisplayName, contact.Name.NickName, contact.Name.Initials, contact.Name.Salutation);
						}
					}
					else if (base.DataGrid.SortColumn.Name == "Suffix")
					{
						handled = true;
						foreach (ContactItem contact in ContactDataObject.GetContacts(e.Data))
						{
							contact.Name = new ContactName(contact.Name.Prefix, contact.Name.FirstName, contact.Name.MiddleName, contact.Name.LastName, targetContact.Name.Suffix, contact.Name.DisplayName, contact.Name.NickName, contact.Name.Initials, contact.Name.Salutation);
						}
					}
					else if (base.DataGrid.SortColumn.Name == "Job Title")
					{
						handled = true;
						foreach (IContact contact in ContactDataObject.GetContacts(e.Data))
						{
							((ContactItem)contact).Title = targetContact.Title;
						}
					}
					else if (base.DataGrid.SortColumn.Name == "Profession")
					{
						handled = true;
						foreach (IContact contact in ContactDataObject.GetContacts(e.Data))
						{
							((ContactItem)contact).Profession = targetContact.Profession;
						}
					}
					else if (base.DataGrid.SortColumn.Name == "Office")
					{
						handled = true;
						foreach (IContact contact in ContactDataObject.GetContacts(e.Data))
						{
							((ContactItem)contact).Office = targetContact.Office;
						}
					}
					else if (base.DataGrid.SortColumn.Name == "Gender")
					{
						handled = true;
						foreach (IContact contact in ContactDataObject.GetContacts(e.Data))
						{
							((ContactItem)contact).Gender = targetContact.Gender;
						}
					}
					else if (base.DataGrid.SortColumn.Name == "Category")
					{
						// Contacts that are ICategorizableItem are collected and set in one
						// SetCategories call; any others have their category list cleared and
						// refilled with the target's names.
						handled = true;
						List<ICategorizableItem> categorizableItems = new List<ICategorizableItem>();
						foreach (IContact contact in ContactDataObject.GetContacts(e.Data))
						{
							ContactItem contactItem = contact as ContactItem;
							if (contactItem is ICategorizableItem)
							{
								categorizableItems.Add(contactItem);
							}
							else
							{
								contact.CategoryNames.Clear();
								targetContact.CategoryNames.ForEach(delegate(string category)
								{
									contact.CategoryNames.Add(category);
								});
							}
						}
						if (categorizableItems.Count > 0)
						{
							MailClient.UI.Categories.CommonOperations.SetCategories(categorizableItems, targetContact.CategoryNames);
						}
					}
				}
				// Adding or merging needs an effect still not None, no grouped reassignment, a
				// current folder, no messaging contacts and a target contact.
				if (e.Effect != DragDropEffects.None && !handled && this.FolderNew != null && !containsIMContact && targetContact != null)
				{
					string singleMessage;
					// Chooses the single-drop prompt. One distribution list onto a distribution
					// list asks to add the list, other drops onto a distribution list ask to add
					// the contact, one distribution list onto a contact asks to merge the list,
					// and anything else asks to merge the contact.
					if (targetContact.Type == ContactType.DistributionList)
					{
						if (droppedContacts.Count == 1 && droppedContacts[0].Type == ContactType.DistributionList)
						{
							singleMessage = MailClient.Resources.UI.Controls_base.DoYouWantToAddDistributionListToDistributionList;
						}
						else
						{
							singleMessage = MailClient.Resources.UI.Controls_base.DoYouWantToAddContactToDistributionList;
						}
					}
					else if (droppedContacts.Count == 1 && droppedContacts[0].Type == ContactType.DistributionList)
					{
						singleMessage = MailClient.Resources.UI.Controls_base.DoYouWantToMergeDistributionList;
					}
					else
					{
						singleMessage = MailClient.Resources.UI.Controls_base.DoYouWantToMergeContact;
					}
					string multipleMessage = (targetContact.Type == ContactType.DistributionList) ? MailClient.Resources.UI.Controls_base.DoYouWantToAddSelectedContactsToDistributionList : MailClient.Resources.UI.Controls_base.DoYouWantToMergeSelectedContacts;
					// Dropping a contact onto itself, or a selection that includes the target,
					// returns without a prompt, as does declining the prompt.
					if (droppedContacts.Count == 1)
					{
						if (targetContact.Equals(droppedContacts[0]) || MessageBox.Show(string.Format(singleMessage, droppedContacts[0].Caption, targetContact.Caption), MailClient.Resources.UI.Controls_base.MergeContacts, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
						{
							return;
						}
					}
					else if (droppedContacts.Contains(targetContact) || MessageBox.Show(string.Format(multipleMessage, targetContact.Caption), MailClient.Resources.UI.Controls_base.MergeContacts, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					{
						return;
					}
					if (targetContact.Type == ContactType.DistributionList)
					{
						// Starts from the target's existing members. Members of dropped lists and
						// dropped plain contacts are appended unless Contains finds them already
						// present, and the result is saved into the target's folder.
						List<DistributionMember> membersToAdd = MailClient.UI.Contacts.CommonOperations.GetDistributionMembers(targetContact, -1).ToList<DistributionMember>();
						foreach (ContactItem contact in droppedContacts)
						{
							if (contact.Type == ContactType.DistributionList)
							{
								membersToAdd.AddRange(from m in MailClient.UI.Contacts.CommonOperations.GetDistributionMembers(contact, -1)
													  where !membersToAdd.Contains(m)
													  select m);
							}
							else
							{
								DistributionMember distributionMember = new DistributionMember(contact);
								if (!membersToAdd.Contains(distributionMember))
								{
									membersToAdd.Add(distributionMember);
								}
							}
						}
						MailClient.UI.Contacts.CommonOperations.SaveMembersToDistributionList(targetContact, membersToAdd, targetContact.Folder);
					}
					else
					{
						// The target goes first in the list given to CreateMergedContact. The
						// merged item is added to the target's folder, or to the current folder if
						// the target has none, and the original target is then removed from its
						// folder.
						droppedContacts.Insert(0, targetContact);
						ContactComposer mergedContact = MailClient.UI.Contacts.BaseCommonOperations.CreateMergedContact(targetContact, droppedContacts);
						(targetContact.Folder ?? this.FolderNew).ContactItems.Add(new ContactItem(mergedContact));
						if (targetContact.Folder != null)
						{
							targetContact.Folder.ContactItems.Remove(targetContact);
						}
						// Cleared so the drag source does not also treat the drop as a move or
						// copy.
						e.Effect = DragDropEffects.None;
					}
				}
			}
			catch (TargetInvocationException ex)
			{
				// An OperationException wrapped in TargetInvocationException is unwrapped and
				// shown; any other inner exception is rethrown with its original stack.
				OperationException operationException = ex.InnerException as OperationException;
				if (operationException == null)
				{
					throw;
				}
				MessageBox.Show(operationException.Message, MailClient.NullabilityExtensions.EnsureNotNull<string>(Application.ProductName), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			catch (OperationException ex)
			{
				// An OperationException thrown directly is shown the same way, with the product
				// name as the caption.
				MessageBox.Show(ex.Message, MailClient.NullabilityExtensions.EnsureNotNull<string>(Application.ProductName), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
	}
}
