/*
 * Runs the window for creating or editing a contact distribution list: a name, category and
 * privacy flag, a sortable member grid, HTML notes and attachments. Static
 * ShowDistributionListForm overloads choose a folder or reuse an already open window, then call a
 * private constructor that fills the grid and controls. Every edit sets the shared anythingChanged
 * flag, which closing checks before asking whether to save. Saving first reads the notes editor's
 * HTML through two nested asynchronous callbacks and then writes either the existing contact or a
 * newly composed one into the chosen folder. Folder and account callbacks watch for outside edits
 * or deletion of the list and its members, and the form detaches them when it closes.
 */
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Categories;
using MailClient.Collections;
using static MailClient.Common.UI.Forms.DPIScalableForm;
using MailClient.Contact;
using MailClient.Dictionaries;
using MailClient.HtmlConversion;
using MailClient.Mail;
using MailClient.Printing.Contact;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Query.TextConversion;
using MailClient.UI.DataObjects;
using MailClient.UI.Shortcuts;
using MailClient.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Message = System.Windows.Forms.Message;
using System.Runtime.InteropServices;
using MailClient.RestoreState;
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.UI.Contacts;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.UI.Controls;
using MailClient.UI.Controls.ToolStripButtons;
using MailClient.UI.Controls.ToolStripMenuItems;
using Microsoft.Extensions.DependencyInjection;
using MailClient.Abstractions;
using MailClient.UI.Controls.TextBox;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Forms
{
    /// <summary>
    /// Used to create a DistributionList to be provided to DistributionListForm.
    /// </summary>
    [AppContextForm]
    public class FormDistributionList : BorderlessBaseFormWithToolbar
    {
        /// <summary>
        /// Currently opened distribution list forms.
        /// </summary>
        private static List<KeyValuePair<ContactItem, FormDistributionList>> openedForms;

        // 2 required parameters
        private ContactItem contact;
        /// <summary>
        /// Folder the list belongs to or is saved into; the constructors set it, and saving a new
        /// list into a different destination replaces it with that destination.
        /// </summary>
        private Folder folder;

        /// <summary>
        /// True while callbackHelper holds refresh handlers on every account's contact items, so
        /// attaching twice is skipped and detaching only runs once.
        /// </summary>
        private bool allEnabledCallback;
        /// <summary>
        /// Owns the per-account subscriptions to contact refreshes; disposing it runs the removal
        /// lambda for each account.
        /// </summary>
        private AccountRepositoryHelper callbackHelper;
        /// <summary>
        /// Folder whose contact items currently have Folder_RemoveItems and Folder_RefreshItems
        /// attached; null means nothing is attached.
        /// </summary>
        private Folder callbackFolder;
        /// <summary>
        /// Dirty flag set by every edit handler and cleared after a successful save; FormClosing
        /// reads it to decide whether to prompt.
        /// </summary>
        private bool anythingChanged;
        /// <summary>
        /// Set when the edited list is removed from its folder; CheckItemValidity then warns and
        /// closes the form.
        /// </summary>
        private bool itemDeleted;
        /// <summary>
        /// Set when the edited list is changed outside this form; CheckItemValidity then warns and
        /// closes without saving.
        /// </summary>
        private bool itemModified;
        /// <summary>
        /// Supplies member avatars to the grid's Avatar column; stays null when
        /// Program.AvatarManager is null, and the grid then draws no avatars.
        /// </summary>
        private UIAvatarImageCache avatarCache;
        /// <summary>
        /// Grid data source; its order is the displayed order, because resort rebuilds it sorted
        /// instead of letting the grid sort.
        /// </summary>
        private readonly BindableList<DistributionMember> members = new BindableList<DistributionMember>();
        /// <summary>
        /// Column name used both when creating the name column and in CellNeedText to recognise
        /// which cells get the unnamed-contact fallback.
        /// </summary>
        private string DisplayNameColumnName = "DisplayName";
        /// <summary>
        /// Title captured right after InitializeComponent, so the member count can be appended to
        /// it and removed again without stacking.
        /// </summary>
        private string originalWindowTitle;

        private System.ComponentModel.IContainer components;
        private Common.UI.Controls.RightAlignedLabel label_ListName;
        private Common.UI.Controls.ControlTextBox.ControlTextBox text_Members_Name;
        private Common.UI.Controls.ControlDataGrid.ControlDataGrid controlDataGridMembers;
        private controlMessageEditor textNotes;
        private ToolStripItemsLoader toolStripItemsLoader_HtmlEditor;
        private ControlCheckBox check_Members_Private;
        private ComboBoxCategory combo_Members_Category;
        private Common.UI.Controls.RightAlignedLabel label_Category;
        private RealPosition realPosition1;
        private Common.UI.Controls.TableLayoutPanelEx tableLayoutPanel_Main;
        private Common.UI.Controls.ControlToolStrip.ControlToolStripButton toolStripButton_BrowseFiles;
        private Common.UI.Controls.RightAlignedLabel label_Attachments;
        private ControlAttachmentsNonMail controlAttachments;
        private Common.UI.Controls.ControlToolStrip.ControlToolStripButton toolStripButton_AddEmail;
        private Common.UI.Controls.ToolStripMenuItemEx menuItem_AddEmail_FromAddressBook;
        private Common.UI.Controls.ToolStripMenuItemEx menuItem_AddEmail_FromAddressBook_NewContactEmail;
        private Common.UI.Controls.RightAlignedLabel label_Notes;
        private Common.UI.Controls.RightAlignedLabel label_List;
        private ControlToolStripButtonContactFolders stripButtonContactFolders_Folder;
        private Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_File;
        private Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_File_Save;
        private Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_File_SaveAs;
        private ToolStripSeparator toolStripSeparator1;
        private Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_File_Print;
        private ToolStripSeparator toolStripSeparator2;
        private Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_File_Close;
        private Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Contact;
        private ToolStripSelectCategory menuItem_Menu_Contact_Tag;
        private ToolStripSeparator toolStripSeparator3;
        private Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Contact_ForwardAsAttachment;
        private ToolStripSeparator toolStripSeparator4;
        private Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Contact_CopyToFolder;
        private Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Contact_MoveToFolder;
        private ToolStripSeparator toolStripSeparator5;
        private Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Contact_ShowAsVCard;
        private ToolStripSeparator toolStripSeparator6;
        private Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Contact_Delete;
        private Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Tools;
        private Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Tools_SpellCheckLanguage;
        private Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Tools_UseAutomaticSpellCheck;
        private Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Tools_CheckSpelling;
        private ToolStripSeparator separator_Menu_Tools_Translate;
        private Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Tools_Translate;
        private Common.UI.Controls.ControlToolStrip.ControlToolStrip controlToolStrip_Caption;
        private ControlToolStripButtonMenu toolStripButton_Menu;
        private Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Contact_SendEmailToAllMembers;
        private Common.UI.Controls.RightAlignedLabel label_Members;
        private ControlContactTextBox textBox_AddMember;
        private Common.UI.Controls.ControlToolStrip.ControlToolStripButton toolStripButton_RemoveMember;

        /// <summary>
        /// Gets whether the current folder supports HTML formatting or not.
        /// </summary>
        bool SupportsHtml { get => AccountSupportsHtml(stripButtonContactFolders_Folder.SelectedFolder?.Account); }

        /// <summary>
        /// Returns whether a given account supports HTML formatting or not.
        /// </summary>
        private static bool AccountSupportsHtml(IAccount account) => BaseAccountUtils.AccountSupportsHtml(account, Program.AccountManager, ItemType.Contact);

        /// <summary>
        /// Fields the selected folder's account cannot store; None when no folder is selected or
        /// its account is not an IContactAccount, so every feature stays enabled then.
        /// </summary>
        private UnsupportedFields UnsupportedFields => (stripButtonContactFolders_Folder.SelectedFolder?.Account as IContactAccount)?.UnsupportedContactFields ?? UnsupportedFields.None;

        /// <summary>
        /// Shared setup for both public-facing constructors: builds the three grid columns, binds
        /// the members list, hooks avatar refreshes and all-account contact refreshes.
        /// </summary>
        private FormDistributionList()
        {
            // Must run first, since every control used below, and the window Text read on the next
            // line, is created and filled here.
            InitializeComponent();

            originalWindowTitle = Text;

            // Keeps the title's member count in step with every add, remove, clear or re-add that
            // resort performs.
            members.CollectionChanged += Members_CollectionChanged;

            stripButton_ActionButton.ImageList = MultiResImageResources.Save;
            toolStripButton_BrowseFiles.ImageList = MultiResImageResources.Attachment;
            toolStripButton_AddEmail.ImageList = MultiResImageResources.New;
            toolStripButton_RemoveMember.ImageList = MultiResImageResources.Trash;

            // BeginUpdate and EndUpdate bracket the column additions so the grid lays out once
            // after all three exist.
            controlDataGridMembers.BeginUpdate();

            // The Avatar column has no binding and a fixed 30-pixel width; its content is painted
            // by controlDataGridMembers_DrawCell, and setColumnImages finds it by the name
            // "Avatar".
            var avatarColumn = new Common.UI.Controls.ControlDataGrid.DataGridColumn("Avatar", Resources.UI_base.Avatar, 30)
            {
                UseFixedWidth = true, DisplayMode = Common.UI.Controls.ControlDataGrid.DataGridColumn.DisplayModeType.DrawCell,
                ContentHorizontalAlign = HorizontalAlignment.Center, ContentVerticalAlign = Common.UI.Controls.ControlDataGrid.VerticalAlignment.Center,
                HorizontalAlign = HorizontalAlignment.Center
            };
            controlDataGridMembers.Columns.Add(avatarColumn);
            // The name column uses custom binding, so the text shown comes from
            // controlDataGridMembers_CellNeedText rather than straight from the DisplayName
            // property.
            Common.UI.Controls.ControlDataGrid.DataGridColumn colDisplayName = new Common.UI.Controls.ControlDataGrid.DataGridColumn(DisplayNameColumnName, Resources.UI.Controls_base.Name, 100);
            colDisplayName.Binding = "DisplayName";
            colDisplayName.CellSpacing = new Padding(8, 1, 8, 1);
            colDisplayName.UseCustomBinding = true;
            controlDataGridMembers.Columns.Add(colDisplayName);

            // Email is a plain bound column drawn in grey; CellNeedForegroundColor adjusts that
            // grey when it lacks contrast with the row background.
            Common.UI.Controls.ControlDataGrid.DataGridColumn colEmail = new Common.UI.Controls.ControlDataGrid.DataGridColumn("Email", Resources.UI.Controls_base.Email, 100);
            colEmail.Binding = "Email";
            colEmail.CellSpacing = new Padding(8, 1, 8, 1);
            colEmail.ForeColor = Color.FromArgb(100, 100, 100);
            controlDataGridMembers.Columns.Add(colEmail);

            controlDataGridMembers.EndUpdate();

            // Binding happens after the columns exist so each column's Binding resolves against
            // DistributionMember properties.
            controlDataGridMembers.SetDataSource(members);
            // The name column starts as sort column; resort reads SortColumn.Binding, so it must
            // never be null when members are added.
            controlDataGridMembers.SortColumn = colDisplayName;

            // Skipped in the designer, where Program.AccountManager is not available to subscribe
            // to.
            if (!UIUtils.DesignMode)
            {
                this.AttachAllEnabledCallbacks();
            }

            // Clears any flag raised by the setup above; the calling constructors reset it again
            // after their own setup.
            anythingChanged = false;

            // The loader restores the user's saved toolbar layout for the notes editor, so its
            // ToolStrip must be pointed at that toolbar before Load.
            toolStripItemsLoader_HtmlEditor.ToolStrip = textNotes.Toolbar;
            toolStripItemsLoader_HtmlEditor.Load();

            menuItem_Menu_File_Print.ImageList = MultiResImageResources.Print;
            menuItem_Menu_File_Save.ImageList = MultiResImageResources.Save;
            menuItem_Menu_Contact_MoveToFolder.ImageList = MultiResImageResources.MoveToFolder;
            menuItem_Menu_Contact_CopyToFolder.ImageList = MultiResImageResources.CopyToFolder;
            menuItem_Menu_Contact_Tag.ImageList = MultiResImageResources.TagOutline;
            menuItem_Menu_Contact_Delete.ImageList = MultiResImageResources.Trash;
            menuItem_Menu_Tools_SpellCheckLanguage.ImageList = MultiResImageResources.SpellcheckLanguage;
            menuItem_Menu_Tools_CheckSpelling.ImageList = MultiResImageResources.Spellcheck;

            // Without an avatar manager no cache is made; DrawCell then returns without drawing
            // avatars.
            if (Program.AvatarManager != null)
            {
                avatarCache = new UIAvatarImageCache(Program.AvatarManager);

                avatarCache.AvatarUpdated += avatarCache_AvatarUpdated;
            }
        }

        /// <summary>
        /// Shows the member count in the title. With an original title "List" and three members the
        /// title becomes "List (3)"; removing all members restores plain "List".
        /// </summary>
        private void Members_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs<DistributionMember> e)
        {
            if (members.Count == 0)
            {
                Text = originalWindowTitle;
            }
            else
            {
                Text = $"{originalWindowTitle} ({members.Count})";
            }
        }

        /// <summary>
        /// Used to create a DistributionList, and can be used to modify an existing list.
        /// </summary>
        /// <param name="folder">The Folder in which to add the new Distribution List</param>
        /// <param name="contacts">Contacts to add as DL members.</param>
        private FormDistributionList(Folder folder, IEnumerable<ContactItem> contacts)
            : this()
        {
            // Store
            this.folder = folder;
            // Setting the folder button may raise FolderChanged, which configures HTML features
            // and the category source for this folder.
            this.stripButtonContactFolders_Folder.SelectedFolder = this.folder;

            // Adds only contacts with a primary email and expands nested distribution lists into
            // their members; each addition sets anythingChanged.
            addMembers(contacts);

            // The members added above are the starting state of a new list, not edits, so the
            // dirty flag is cleared after them.
            this.anythingChanged = false;
        }

        /// <summary>
        /// Used only when modifying a Distribution List.
        /// </summary>
        /// <param name="contact">The selected Distribution List (Contact of ContactType.DistributionList)</param>
        private FormDistributionList(ContactItem contact)
            : this()
        {
            // Store
            this.contact = contact;
            // Non-physical folders (such as an all-contacts view) cannot hold the list directly,
            // so a physical substitute is used; otherwise the default contact folder is used.
            this.folder = contact.Folder.IsPhysical ? contact.Folder.GetSubstituteFolder(FolderType.Contact) : UIUtils.GetDefaultFolderContact();
            // Subscribes to the list's own folder before loading the rest, so a deletion or
            // outside edit during editing is detected.
            AttachFolderCallbacks();
            // Existing members are loaded without setting anythingChanged; this is the only path
            // that fills the grid without marking the form dirty.
            InsertDLMembers(contact);

            // Set selected folder
            stripButtonContactFolders_Folder.SelectedFolder = this.folder;

            // Make the form display the content of the list
            text_Members_Name.Text = contact.Name.DisplayName;

            // Checked only when the privacy class is neither Undefined nor Public and the custom
            // class is not the empty string.
            check_Members_Private.Checked = contact.PrivacyClass.Class != StandardContactClass.Undefined &&
                                         contact.PrivacyClass.Class != StandardContactClass.Public &&
                                         !string.Empty.Equals(contact.PrivacyClass.CustomClass);
            // Loads the category choices from the contact itself, with its current categories
            // selected.
            combo_Members_Category.SetItemAsSource(contact, ItemType.Contact);

            // Loading the attachments may raise ItemsChanged, which sets anythingChanged and
            // updates the attachments label layout.
            controlAttachments.LoadAttachments(contact);

            // The text, checkbox, category and attachment loads above can fire change handlers, so
            // the flag is reset to mean only user edits from here on.
            this.anythingChanged = false;
        }

        /// <summary>
        /// Shows the form to create a DistributionList.
        /// </summary>
        /// <param name="folder">Folder that will be preselected in the distribution list form.</param>
        public static void ShowDistributionListForm(Folder folder)
        {
            // Opens a new list with no initial members by passing an empty collection to the other
            // overload.
            ShowDistributionListForm(folder, new List<ContactItem>());
        }

        /// <summary>
        /// Shows the form to create a DistributionList.
        /// </summary>
        /// <param name="folder">Folder that will be preselected in the distribution list form.</param>
        /// <param name="contacts">Contacts to add as DL members.</param>
        public static void ShowDistributionListForm(Folder folder, IEnumerable<ContactItem> contacts)
        {
            // Get substitute folder if the folder is in All contacts.
            if (folder != null)
            {
                // A folder inside an all-contacts view is swapped for the physical contact folder
                // it stands for.
                folder = folder.GetSubstituteFolder(FolderType.Contact);
            }

            // A category view has no folder of its own, so the list goes into the account's
            // Contacts special folder and the category is preselected.
            if (folder.AssociatedCategoryName != null)
            {   //For category view we need the real folder and one selected category.
                FormDistributionList form = new FormDistributionList(folder.Account.GetSpecialFolder(SpecialFolderType.Contacts), contacts);
                // SetSource preselects only the view's category; saving later also adds
                // AssociatedCategoryName to the list's categories.
                form.combo_Members_Category.SetSource(new string[] { folder.AssociatedCategoryName }, ItemType.Contact);
                form.Show();
            }
            else if (!folder.IsPhysical)
            {
                // A non-physical folder that has no category cannot store items, so only an error
                // message is shown and no form opens.
                MessageBox.Show(Resources.UI.Forms.YouCantAddContactToAllContactsFolder, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if ((folder.Type & FolderType.Contact) == FolderType.None)
            {
                // A folder without the Contact type flag falls back to the account's
                // ContactSpecial folder, keeping the original when the account has none.
                folder = folder.Account.GetSpecialFolder(SpecialFolderType.ContactSpecial) ?? folder;

                // Tested again because the fallback may still not be a contact folder, in which
                // case the user is asked to pick a contact list instead.
                if ((folder.Type & FolderType.Contact) == FolderType.None)
                {
                    MessageBox.Show(Resources.UI.Forms.PleaseSelectAContactList, Resources.UI.Forms.CannotCreateNewContact, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    FormDistributionList form = new FormDistributionList(folder, contacts);
                    form.Show();
                }
            }
            else
            {
                // A physical contact folder is used exactly as given.
                FormDistributionList form = new FormDistributionList(folder, contacts);
                form.Show();
            }
        }

        /// <summary>
        /// Shows the form to modify a DistributionList.
        /// </summary>
        /// <param name="contact">The selected Distribution List (Contact of ContactType.DistributionList)</param>
        /// <param name="focusNotes">Focuses the notes editor directly, when form opened.</param>
        public static void ShowDistributionListForm(ContactItem contact, bool focusNotes = false)
        {
            // If a form for the same contact is already open, just show that form instead
            bool openForm = false;
            // The registry is created on the first edit request, so there is nothing to search at
            // that point.
            if (openedForms == null)
            {
                openedForms = new List<KeyValuePair<ContactItem, FormDistributionList>>();
            }
            else
            {
                // Searching by contact equality makes a second request for the same list bring the
                // existing window forward instead of opening a duplicate editor.
                foreach (KeyValuePair<ContactItem, FormDistributionList> pair in openedForms)
                {
                    if ((pair.Key).Equals(contact))
                    {
                        openForm = true;
                        // The existing window is restored and activated; the focusNotes argument
                        // is not applied to it.
                        CommonUIUtils.Restore(pair.Value);
                        break;
                    }
                }
            }
            if (!openForm)
            {
                // The contact constructor loads members, name, privacy, categories and attachments
                // and attaches folder callbacks.
                FormDistributionList form = new FormDistributionList(contact);

                // We also need to keep track of the opened forms
                openedForms.Add(new KeyValuePair<ContactItem, FormDistributionList>(contact, form));
                // The static handler removes this entry when the window closes, so the same list
                // can be opened again later.
                form.FormClosed += form_FormClosed;

                // Finally, open the form
                CommonUIUtils.Restore(form);

                //Focus to notes directly, if everything's loaded
                if (focusNotes)
                {
                    // Focus is deferred until the notes browser has loaded, since focusing it
                    // earlier would have no loaded document to receive it.
                    form.textNotes.WebBrowser.LoadEnd += (a, b) =>
                    {
                        form.textNotes.WebBrowser.Focus();
                    };
                }
            }
        }

        /// <summary>
        /// Runs after construction with the folder already known, so HTML support and unsupported
        /// fields reflect the selected folder.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Set columns' images
            setColumnImages();

            // Hides or lays out the attachment row according to attachment support and whether any
            // attachments exist.
            SetAttachmentsLabel();

            menuItem_Menu_Contact_Tag.ParentItemType = ItemType.Contact;

            // The formatting toolbar is shown only when the folder's account can store HTML notes.
            textNotes.ToolbarVisible = SupportsHtml;
            textNotes.WebBrowser.ChangeColorsWhenDark = true;
            // The notes document is loaded only once the browser exists; textNotes_BrowserCreated
            // does that loading.
            textNotes.WebBrowser.BrowserCreated += textNotes_BrowserCreated;

            // Spell checking starts from the general settings; the Tools menu can toggle it for
            // this editor afterwards.
            var spellCheckerHandler = new SpellCheckerHandler(SpellCheckerSettings.GeneralSettings, this);
            textNotes.SpellCheckerHandler = spellCheckerHandler;
            textNotes.SpellCheckerActive = spellCheckerHandler.SpellCheckerSettings.UseSpellChecker;
            textNotes.PasteNeeded += TextNotes_PasteNeeded;
            // The translate item and its separator are shown only when the branding enables
            // translation support.
            separator_Menu_Tools_Translate.Visible = menuItem_Menu_Tools_Translate.Visible = BrandingUtils.Features.HasFlag(ApplicationFeatures.TranslationsSupport);

            if (!UIUtils.DesignMode)
            {
                label_Attachments.AlignLabelRight();
                label_List.AlignLabelRight();
            }
        }

        /// <summary>
        /// Handles the form's own shortcuts before child controls see the key: N opens another new
        /// list, S saves without closing, a category's shortcut toggles that category, and the rest
        /// go to global shortcuts and the menu.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            var keyEvent = new KeyEventArgs(keyData);
            // The N and S shortcuts only match when the modifier test IsDisjointModifier passes.
            if (keyEvent.KeyCode == Keys.N && keyEvent.Modifiers.IsDisjointModifier())
            {
                // When this form has no folder, the default contact folder is requested
                // (GetDefaultFolderContactCreate); if that is null the key is still consumed but
                // nothing opens.
                var contactFolder = folder ?? UIUtils.GetDefaultFolderContactCreate();
                if (contactFolder != null)
                {
                    ShowDistributionListForm(contactFolder);
                }

                return true;
            }
            else if (keyEvent.KeyCode == Keys.S && keyEvent.Modifiers.IsDisjointModifier())
            {
                // Saves with an empty success action, so the form stays open after a save by
                // shortcut.
                SaveDataToContact(a => { });
                return true;
            }
            else if (Program.CategoryManager.GetCategory(keyEvent.KeyData) is CategoryItem category && category.ParentTypes.HasFlag(ItemType.Contact))
            {
                combo_Members_Category.ToggleCategory(category);
                return true;
            }

            // Global shortcuts are passed on but do not end the processing; a menu item with the
            // same shortcut can still be clicked below.
            UIUtils.HandleGlobalShortcuts(keyEvent);

            // Searches File, Contact and Tools (and their submenus, as far as the shortcut manager
            // searches) for an item carrying this shortcut and clicks the first one found.
            foreach (ToolStripMenuItem item in toolStripButton_Menu.DropDownItems)
            {
                if (ShortcutManager.FindAndClickOnMenuItemWithShortcut(item, keyData))
                {
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Escape closes through the normal path, so unsaved changes still prompt in FormClosing.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            KeyEventArgs key = new KeyEventArgs(keyData);

            if (key.KeyCode == Keys.Escape)
            {
                // Clicked escape, close
                this.Close();
                return true;
            }
            else if (key.KeyCode == Keys.Enter)
            {
                // Clicked Enter, save changes
                this.stripButton_Save_Click(this, EventArgs.Empty);
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Lays out the attachment label: hidden with its control when attachments are unsupported,
        /// otherwise top-aligned with the first attachment row or filling its cell when there are
        /// none.
        /// </summary>
        private void SetAttachmentsLabel()
        {
            if (UnsupportedFields.HasFlag(UnsupportedFields.Attachments))
            {
                label_Attachments.Visible = 
                    controlAttachments.Visible =
                    toolStripButton_BrowseFiles.Visible = false;
            }
            else
            {
                label_Attachments.Visible =
                    toolStripButton_BrowseFiles.Visible = true;

                // The base border is scaled to the current DPI so margins match at any display
                // scaling.
                int defaultBorder = this.Scale(3);

                controlAttachments.Visible = controlAttachments.HasItems;
                if (controlAttachments.HasItems)
                {
                    label_Attachments.Dock = DockStyle.Top;
                    // Centres the label on the first attachment row. With RowHeight 24, label
                    // height 16 and control top margin 2, the top margin is round((24 - 16) / 2) +
                    // 2 = 6.
                    label_Attachments.Margin = new Padding(
                        left: defaultBorder,
                        top: (int)Math.Round((controlAttachments.RowHeight - label_Attachments.Height) / 2.0F) + controlAttachments.Margin.Top,
                        right: defaultBorder,
                        bottom: defaultBorder);
                }
                else
                {
                    // With no attachments the label fills its cell with an even margin, because
                    // there is no row to line up with.
                    label_Attachments.Margin = new Padding(defaultBorder);
                    label_Attachments.Dock = DockStyle.Fill;
                }
            }
        }

        /// <summary>
        /// Unsupported fields are applied after showing so the final folder's restrictions are in
        /// effect.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            CheckUnsupportedFields();
        }

        /// <summary>
        /// Unhooks and disposes the avatar cache in every disposal path, so a late avatar update
        /// cannot invalidate a disposed grid.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (avatarCache != null)
            {
                avatarCache.AvatarUpdated -= avatarCache_AvatarUpdated;
            }

            avatarCache?.Dispose();
            avatarCache = null;

            if (disposing && (components != null))
            {
                // The members subscription is removed only in the managed disposal path, together
                // with the designer components.
                members.CollectionChanged -= Members_CollectionChanged;
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Column icons are bitmaps of a fixed pixel size, so they are rebuilt at the new scale
        /// when the DPI changes.
        /// </summary>
        protected override void OnDpiChanged(DpiChangedEventArgs e)
        {
            base.OnDpiChanged(e);

            // Update column icons
            this.setColumnImages();
        }

        /// <summary>
        /// Attaches to the AllItems records of the associated folder.
        /// </summary>
        private void AttachFolderCallbacks()
        {
            // The contact might not be created yet, in which case this method should not do anything
            // When the contact is later created, the method will have to be called again
            if (callbackFolder == null && contact != null && contact.DataObject.Oid != 0)
            {
                // The condition re-reads contact.Folder after each attach, so attaching repeats
                // until the handlers sit on the contact's current folder.
                while (!contact.Folder.Equals(callbackFolder))
                {
                    DetachFolderCallbacks();
                    callbackFolder = contact.Folder;
                    callbackFolder.ContactItems.RemoveItems += Folder_RemoveItems;
                    callbackFolder.ContactItems.RefreshItems += Folder_RefreshItems;
                    // Activating the item records is what makes the folder raise RemoveItems and
                    // RefreshItems to these handlers.
                    callbackFolder.ContactItems.Activate();
                }

                // The list may already be gone by the time callbacks are attached; this catches
                // that case, which no RemoveItems event would report.
                if (contact.IsGhost)
                {
                    // Oops, already deleted ...
                    itemDeleted = true;
                    // When not yet visible the flag just stays set; it is not checked again from
                    // here.
                    if (Visible)
                    {
                        this.CheckItemValidity();
                    }
                }
            }
        }

        /// <summary>
        /// Detaches from the AllItems records of the associated folder.
        /// </summary>
        private void DetachFolderCallbacks()
        {
            // Deactivates before unsubscribing, and clears the field so AttachFolderCallbacks can
            // run again.
            if (callbackFolder != null)
            {
                callbackFolder.ContactItems.Deactivate();
                callbackFolder.ContactItems.RemoveItems -= Folder_RemoveItems;
                callbackFolder.ContactItems.RefreshItems -= Folder_RefreshItems;
                callbackFolder = null;
            }
        }

        /// <summary>
        /// Attaches to the AllItems records of all enabled Contact-containing folders in all accounts.
        /// </summary>
        private void AttachAllEnabledCallbacks()
        {
            // The helper calls the first lambda for each account's all-items folder, and the
            // second one when that account's subscription ends.
            if (!allEnabledCallback)
            {
                callbackHelper = new AccountRepositoryHelper(Program.AccountManager, (account, allItems) =>
                {
                    // Only all-items folders that contain contacts are watched, since only
                    // contacts can be list members.
                    if ((allItems.Type & FolderType.Contact) != FolderType.None)
                    {
                        allItems.ContactItems.RefreshItems += ContactItems_RefreshItems;
                        allItems.ContactItems.Activate();
                    }
                }, (account, allItems) =>
                {
                    if ((allItems.Type & FolderType.Contact) != FolderType.None)
                    {
                        allItems.ContactItems.Deactivate();
                        allItems.ContactItems.RefreshItems -= ContactItems_RefreshItems;
                    }
                });
                allEnabledCallback = true;
            }
        }

        /// <summary>
        /// Detaches from all AllItems records.
        /// </summary>
        private void DetachAllEnabledCallbacks()
        {
            // Disposing the helper runs the removal lambda per account, deactivating and unhooking
            // ContactItems_RefreshItems.
            if (allEnabledCallback)
            {
                callbackHelper?.Dispose();
                callbackHelper = null;
                allEnabledCallback = false;
            }
        }

        /// <summary>
        /// Save data into the contact.
        /// </summary>
        /// <param name="onSuccess">Action to run in case of the contact saving succeeds.</param>
        private void SaveDataToContact(Action<IContact> onSuccess)
        {
            // Checks run in order: name, then folder, then ghost folder, then distribution-list
            // support; any refusal returns before the editor HTML is read, so onSuccess never
            // runs.
            if (string.IsNullOrEmpty(this.text_Members_Name.Text))
            {
                // Missing a name. Get confirmation from user whether to save without name
                if (MessageBox.Show(
                    Resources.UI.Forms.NoDistributionListName,
                    Resources.UI.Forms.NoIdentifyingDataEntered,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning) == DialogResult.No)
                {
                    // Don't save
                    return;
                }
            }

            // A missing folder falls back to the default contact folder; if that is also null the
            // save is dropped without a message.
            if (stripButtonContactFolders_Folder.SelectedFolder == null)
            {
                stripButtonContactFolders_Folder.SelectedFolder = UIUtils.GetDefaultFolderContact();

                // If the default folder for contacts fails, then return.
                if (stripButtonContactFolders_Folder.SelectedFolder == null)
                {
                    return;
                }
            }

            if (stripButtonContactFolders_Folder.SelectedFolder.IsGhost)
            {   // No longer exists ...
                MessageBox.Show(this, Resources.UI_base.CannotSaveItemIntoSpecifiedFolder, Resources.UI.Forms.FolderHasBeenDeleted, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // After reporting the deleted folder, the selection goes back to the form's own
                // folder if it is physical, or else to a default folder, and the save stops.
                stripButtonContactFolders_Folder.SelectedFolder = (folder != null && folder.IsPhysical) ? folder : UIUtils.GetDefaultFolderCalendar();
                return;
            }

            // Some accounts cannot store distribution lists at all; the save is refused with a
            // warning.
            if (UnsupportedFields.HasFlag(UnsupportedFields.DistributionLists))
            {
                MessageBox.Show(this, Resources.Storage.Application_base.FolderDoesNotSupportDistributionLists, Resources.UI.Forms.UnsupportedFeature, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Reads the editor in two asynchronous steps, plain inner HTML first and then the
            // cleaned full document, and only the inner callback saves, so onSuccess runs after
            // both reads finish.
            this.textNotes.WebBrowser.GetInnerHtml(delegate(string innerHtmlText)
            {
                this.textNotes.WebBrowser.GetCleanedDocumentHtml(delegate(string innerDocumentHtml)
                {
                    SaveDataToContactWithDescription(innerHtmlText, innerDocumentHtml, onSuccess, true, ref contact);
                }, HtmlEditorControl.HtmlEditorBrowser.HtmlCleanType.SignatureDescriptionFlavor);
            });
        }

        /// <summary>
        /// Save data into the temporary contact.
        /// </summary>
        /// <param name="onSuccess">Action to run in case of the contact saving succeeds.</param>
        private void SaveDataToTempContact(Action<IContact> onSuccess)
        {
            // Same two-step read as SaveDataToContact but with no validation, building a throwaway
            // contact for Save As, Print, vCard view and forwarding.
            this.textNotes.WebBrowser.GetInnerHtml(delegate (string innerHtmlText)
            {
                this.textNotes.WebBrowser.GetCleanedDocumentHtml(delegate (string innerDocumentHtml)
                {
                    // A null local makes SaveDataToContactWithDescription build a fresh contact;
                    // with saveToFolder false it is not added to a folder and this.contact is left
                    // as it was.
                    ContactItem? insertedContact = null;
                    SaveDataToContactWithDescription(innerHtmlText, innerDocumentHtml, onSuccess, false, ref insertedContact);
                }, HtmlEditorControl.HtmlEditorBrowser.HtmlCleanType.SignatureDescriptionFlavor);
            });
        }

        /// <summary>
        /// Given a pre-retrieved HTML string from the notes HTML editor, save the editor's content to the current contact item.
        /// Alternatively, if there is no contact item set, create a new contact item with the given contents.
        /// </summary>
        /// <param name="innerHtmlText">Editor content without HTML formatting</param>
        /// <param name="innerDocumentHtml">Editor content in full HTML</param>
        /// <param name="onSuccess">Action to perform when save is successful</param>
        /// <param name="contact">The given contact item. In case of success, set to the object that was either selected or created. In case of failure, this parameter is not changed.</param>
        private void SaveDataToContactWithDescription(string innerHtmlText, string innerDocumentHtml, Action<IContact> onSuccess, bool saveToFolder, ref ContactItem? contact)
        {
            // OperationException is shown and keeps the form dirty; other exceptions propagate
            // after the finally block runs.
            try
            {
                // If turning the inner HTML into plain text changes nothing, the notes have no
                // formatting and are stored as that text; otherwise the cleaned full document HTML
                // is stored.
                var comment = HtmlConversion.HtmlConversion.MakePlainTextFromHtml(innerHtmlText, false) == innerHtmlText ?
                    innerHtmlText :
                    innerDocumentHtml;

                // Folder callbacks are detached before writing, so the save does not reach this
                // form as an outside edit.
                DetachFolderCallbacks();           
                Folder destInnerFolder = stripButtonContactFolders_Folder.SelectedFolder;
                string? associatedCategoryName = destInnerFolder.AssociatedCategoryName;

                // A category view is not a real folder, so the save goes to the account's Contacts
                // special folder and the view's category is added to the list below.
                if (associatedCategoryName is not null)
                {
                    destInnerFolder = destInnerFolder.Account.GetSpecialFolder(SpecialFolderType.Contacts);
                }

                if (contact != null)
                {
                    // BeginUpdate and EndUpdate group all the property changes below, including
                    // members and attachments, into one update of the stored contact.
                    contact.BeginUpdate();

                    // Only the display-name position is replaced with the typed name; prefix,
                    // given names, suffix, nickname, initials and salutation keep their stored
                    // values.
                    contact.Name = new ContactName(
                        contact.Name.Prefix,
                        contact.Name.FirstName,
                        contact.Name.MiddleName,
                        contact.Name.LastName,
                        contact.Name.Suffix,
                        text_Members_Name.Text,
                        contact.Name.NickName,
                        contact.Name.Initials,
                        contact.Name.Salutation);
                    contact.FileAs = text_Members_Name.Text;
                    contact.Comment = comment;

                    // Writes the grid's members into the contact; the form's folder is passed
                    // along with them.
                    CommonOperations.SaveMembersToDistributionList(contact, members, folder);

                    // The checkbox maps to exactly two classes, so saving always replaces any
                    // other class the list had with Private or Public.
                    if (check_Members_Private.Checked)
                    {
                        contact.PrivacyClass = new ContactClass(StandardContactClass.Private);
                    }
                    else
                    {
                        contact.PrivacyClass = new ContactClass(StandardContactClass.Public);
                    }

                    // Categories are rebuilt from the combo's selection, skipping null entries,
                    // and the category view's name is appended after them.
                    contact.CategoryNames.Clear();
                    foreach (string categoryName in combo_Members_Category.AllSelectedItems.Where(i => i != null).Cast<string>())
                    {
                        contact.CategoryNames.Add(categoryName);
                    }

                    if (associatedCategoryName is not null)
                    {
                        contact.CategoryNames.Add(associatedCategoryName);
                    }

                    // A failure while saving attachments only warns; the rest of the update is
                    // still committed by EndUpdate.
                    try
                    {
                        controlAttachments.SaveAttachments(contact);
                    }
                    catch
                    {
                        MessageBox.Show(this, Resources.UI.Forms.OneOrMoreAttachmentContact, Resources.UI.Forms.AttachmentOpeningFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }                   

                    contact.EndUpdate();

                    if (saveToFolder)
                    {
                        // A list already in a physical folder is moved when a different
                        // destination was chosen; one in a non-physical folder is added to the
                        // selected folder.
                        if (contact.Folder.IsPhysical)
                        {
                            if (folder != destInnerFolder)
                            {
                                if (destInnerFolder is not null)
                                {
                                    folder.ContactItems.Move(contact, destInnerFolder);
                                }
                            }
                        }
                        else
                        {
                            stripButtonContactFolders_Folder.SelectedFolder?.ContactItems.Add(contact);
                        }
                    }

                    // The update path clears the flag here; the shared line after the if/else
                    // clears it for both paths.
                    anythingChanged = false;
                }
                else
                {
                    // Build contact with all info except for members, which will be added after
                    // We build a composer and use the usual constructor because otherwise Caption would be wrong because of Folder not being set correctly
                    ContactName? name;
                    // A new list is built through a composer so the contact's folder and caption
                    // come out right; the name is parsed, and if parsing fails the whole text goes
                    // into the display-name position.
                    ContactComposer composer = new ContactComposer
                        (
                            type: ContactType.DistributionList,
                            itemGender: Gender.Unknown,
                            itemBirthday: DateTime.MinValue,
                            itemName: ContactName.TryParse(text_Members_Name.Text, out name) ? name : new ContactName(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, text_Members_Name.Text, string.Empty, string.Empty, string.Empty),
                            itemFileAs: text_Members_Name.Text,
                            itemJobTitle: string.Empty,
                            itemDepartment: string.Empty,
                            itemCompany: string.Empty,
                            itemEmails: null,
                            itemHomepages: null,
                            itemTelephones: null,
                            itemAddresses: null,
                            itemIMs: null,
                            itemComment: comment,
                            itemClassType: string.Empty,
                            itemQuestion: string.Empty,
                            itemReply: string.Empty,
                            itemCategories: null,
                            itemAttachments: null,
                            itemTags: null,
                            itemPhotoBlob: null,
                            itemRingtone: string.Empty,
                            itemPrefix: string.Empty,
                            itemFirstName: string.Empty,
                            itemMiddleName: string.Empty,
                            itemLastName: string.Empty,
                            itemSuffix: string.Empty,
                            itemNickName: string.Empty,
                            itemInitials: string.Empty,
                            itemSalutation: string.Empty,
                            itemDateCreated: DateTime.MinValue,
                            itemTitle: string.Empty,
                            itemProfession: string.Empty,
                            itemDateRelatedRecordsChanged: DateTime.MinValue,
                            itemDateInMotionChanged: DateTime.MinValue,
                            itemTextImportant: string.Empty,
                            itemTextBusiness: string.Empty,
                            itemTextPersonal: string.Empty,
                            itemTextHome: string.Empty,
                            itemTextShopping: string.Empty,
                            itemTextLater: string.Empty,
                            itemTextEmp: string.Empty,
                            itemPrivacyClass: ContactClass.None
                    );

                    // Add members
                    CommonOperations.SaveMembersToDistributionList(composer, members, folder);

                    ContactItem newContact = new ContactItem(composer);

                    if (check_Members_Private.Checked)
                    {
                        newContact.PrivacyClass = new ContactClass(StandardContactClass.Private);
                    }
                    else
                    {
                        newContact.PrivacyClass = new ContactClass(StandardContactClass.Public);
                    }

                    foreach (string categoryName in combo_Members_Category.AllSelectedItems.Where(i => i != null).Cast<string>())
                    {
                        newContact.CategoryNames.Add(categoryName);
                    }

                    // Unlike the update path, the view's category is added only if the combo did
                    // not already select it, so a new list never gets it twice.
                    if (associatedCategoryName is not null && !newContact.CategoryNames.Contains(associatedCategoryName))
                    {
                        newContact.CategoryNames.Add(associatedCategoryName);
                    }

                    try
                    {
                        controlAttachments.SaveAttachments(newContact);
                    }
                    catch
                    {
                        MessageBox.Show(this, Resources.UI.Forms.OneOrMoreAttachmentContact, Resources.UI.Forms.AttachmentOpeningFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    // The ref parameter is updated only once the item is fully built, so a failure
                    // earlier leaves the caller's contact unchanged.
                    contact = newContact;

                    if (saveToFolder)
                    {
                        // Choosing another destination also makes it the form's folder, so later
                        // saves and member contacts use it.
                        if (folder != destInnerFolder && destInnerFolder is not null)
                        {
                            folder = destInnerFolder;
                        }

                        // Adding stores the new list; for a form editing this.contact, the ref
                        // assignment above has already made the form track it.
                        folder.ContactItems.Add(newContact);
                    }
                }

                anythingChanged = false;
            }
            catch (OperationException ex)
            {
                // A storage error leaves the data on screen and keeps the form dirty, so closing
                // will ask to save again.
                MessageBox.Show(ex.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Make sure that the form knows it needs saving
                anythingChanged = true;
                return;
            }
            finally
            {
                // The flag is still true only when the save failed, so callbacks are reattached in
                // that case; after a successful save the flag is false and this call is skipped.
                if (anythingChanged)
                {
                    // Attach callbacks in case of error or whenever the item is being either updated or created
                    AttachFolderCallbacks();
                }
            }

            // Runs only after a successful save, with the saved or newly built contact; the catch
            // path returns before reaching it.
            onSuccess(contact);
        }

        /// <summary>
        /// Handles items being removed from the folder.
        /// </summary>
        private void Folder_RemoveItems(object sender, ItemEventArgs<ContactItem> e)
        {
            // Storage events can arrive on another thread, so the check runs on the UI thread.
            this.SafeBeginInvoke(delegate
            {
                // See if the deleted items contain the contact for this form
                if (e.Items.Contains(contact))
                {
                    itemDeleted = true;
                    if (Visible)
                    {
                        this.CheckItemValidity();
                    }
                }
            });
        }

        /// <summary>
        /// Handles items of the folder being updated.
        /// </summary>
        private void Folder_RefreshItems(object sender, ItemPropertyChangedEventArgs<ContactItem> e)
        {
            // Not every refresh is interesting
            if (!BaseCommonOperations.IsRelevantContactChange(e.PropertyNames))
            {
                return;
            }

            // A change that touches only categoryNames is ignored; any other relevant change
            // closes the form.
            if (e.PropertyNames.Count == 1 && e.PropertyNames.Contains("categoryNames"))
            {
                // Do not refresh for category edits
                return;
            }

            this.SafeBeginInvoke(delegate
            {
                // See if the updated items contain the contact for this form
                if (e.Items.Contains(contact))
                {
                    // The edited list changed elsewhere; CheckItemValidity closes the form so the
                    // outside change is not overwritten.
                    itemModified = true;
                    if (Visible)
                    {
                        this.CheckItemValidity();
                    }
                }
            });
        }

        /// <summary>
        /// Sets column images.
        /// </summary>
        private void setColumnImages()
        {
            // Icons are 16 by 16 logical pixels scaled to the form's DPI; only the Avatar column
            // gets an image.
            Size imageSize = this.Scale(new Size(16, 16));

            foreach (Common.UI.Controls.ControlDataGrid.DataGridColumn col in controlDataGridMembers.Columns)
            {
                if (col.Name == "Avatar")
                {
                    Image image = MultiResImageResources.UserOutline.GetSuitableImageForSizeRecolored(null, imageSize, Color.Black, Color.FromArgb(199, 199, 199));
                    col.Image = image;
                }
            }
        }

        /// <summary>
        /// Checks whether the form is still valid for editing.
        /// </summary>
        private void CheckItemValidity()
        {
            // Deletion is checked before modification, so a list that was both edited and deleted
            // reports deletion.
            if (itemDeleted)
            {
                MessageBox.Show(this, Resources.UI.Forms.ThisDistributionListHasBeenDeleted, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Clearing the dirty flag first stops FormClosing from offering to save a list
                // that no longer matches storage.
                anythingChanged = false;
                Close();
                return;
            }

            if (itemModified)
            {
                MessageBox.Show(this, Resources.UI.Forms.ThisDistributionListHasBeenUpdated, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                anythingChanged = false;
                Close();
                return;
            }
        }

        /// <summary>
        /// Removes the selected emails addresses from the list.
        /// </summary>
        private void RemoveSelected()
        {
            // Indices are sorted and removed from the highest down, so each removal leaves the
            // lower ones valid. For selection 3 and 1, index 3 goes first and then index 1; in the
            // other order the second removal would hit the wrong row.
            List<int> selectedIndices = new List<int>(controlDataGridMembers.SelectedIndices);
            selectedIndices.Sort();

            for (int i = selectedIndices.Count - 1; i >= 0; i--)
            {
                members.RemoveAt(selectedIndices[i]);
            }
        }


        /// <summary>
        /// Inserts members from inside of the original DL into the DataGrid. This method should only be executed when displaying an existing DL.
        /// </summary>
        /// <param name="contact">The DL, which the form is about to display</param>
        private void InsertDLMembers(ContactItem contact)
        {
            this.controlDataGridMembers.BeginUpdate();
            // Members without a usable email (null, empty or whitespace) are dropped, and those
            // already in the grid are skipped.
            List<DistributionMember> membersToImport = CommonOperations.GetDistributionMembers(contact).Where(m => !string.IsNullOrWhiteSpace(m.Email)).ToList();

            foreach (DistributionMember dm in membersToImport)
            {
                if (!this.members.Contains(dm))
                {
                    this.members.Add(dm);
                }
            }

            // New entries were appended at the end, so the grid is resorted to the current sort
            // column and direction.
            this.resort();

            this.controlDataGridMembers.EndUpdate();
        }

        /// <summary>
        /// Inserts one member into the DataGrid. This method should only be executed when displaying a NEW DL.
        /// </summary>
        /// <param name="mailAddress">The e-mail address of the contact, which will be inserted</param>
        private void InsertMemberByEmail(string mailAddress)
        {
            // The lookup results are copied into a new list before looping, and only the first
            // result that is a plain contact is used; if there is none, no member is added.
            foreach (ContactItem contact in new List<ContactItem>(Program.AccountManager.FindContactByEmail(mailAddress)))
            {
                if (contact.Type == ContactType.Contact)
                {
                    // The member keeps the typed address, which may differ from that contact's
                    // primary email.
                    DistributionMember member = new DistributionMember(contact, mailAddress);
                    if (!members.Contains(member))
                    {
                        anythingChanged = true;
                        this.members.Add(member);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Inserts one member into the DataGrid. This method should only be executed when displaying a NEW DL.
        /// </summary>
        /// <param name="contact">The contact, which will be inserted</param>
        private void InsertContactMember(ContactItem contact)
        {
            addMembers(
                new List<ContactItem>()
                {
                    contact
                }
                );
        }

        /// <summary>
        /// Adds plain contacts with a primary email and expands distribution lists into their
        /// members; contacts without a primary email and other types are skipped.
        /// </summary>
        private void addMembers(IEnumerable<ContactItem> contacts)
        {
            this.controlDataGridMembers.BeginUpdate();
            foreach (ContactItem contact in contacts)
            {
                // A plain contact without a primary email cannot receive list mail, so it is not
                // added.
                if ((contact.Type == ContactType.Contact) && contact.PrimaryEmail != null)
                {
                    DistributionMember member = new DistributionMember(contact);
                    if (!members.Contains(member))
                    {
                        anythingChanged = true;
                        this.members.Add(member);
                    }
                }
                else if (contact.Type == ContactType.DistributionList)
                {
                    this.InsertDLMembers(contact);
                    // Set even when the nested list added no new members.
                    anythingChanged = true;
                }
            }
            this.controlDataGridMembers.EndUpdate();
        }

        /// <summary>
        /// Event fires when the notes text box has been initialized
        /// </summary>
        private void textNotes_BrowserCreated(object sender, EventArgs e)
        {
            // The flag picks the CSS mode for LoadDocument: ReplacePrepend when true,
            // PrependToHead when false. It is true for a new list and when the stored comment has
            // no markup.
            bool htmlToPlainConversionIsLossy = false;

            string notesText = string.Empty;

            if (this.contact != null)
            {
                // Links in the stored comment are turned into HTML links before display.
                notesText = BaseTextHelpers.DetectAndReplaceLinks(contact.Comment);

                if (Program.Settings.ReplaceEmoticonsOnRead)
                {
                    notesText = Program.EmoticonManager.ReplaceEmoticonsInHtmlFragment(notesText, this.GetScaleFactor());
                }

                // Check whether the html we are about to display can be adequartely displayed with plain text, and if it can,
                // then the text should be either clean of HTML or just a plain Lorem Ipsum, meaning the conversion works both ways,
                // as TrimEnd is the only thing that should be done
                if (HtmlConversion.HtmlConversion.HtmlUnescape(notesText) == HtmlConversion.HtmlConversion.MakePlainTextFromHtml(notesText, false))
                {
                    htmlToPlainConversionIsLossy = true;
                }
            }
            else
            {
                htmlToPlainConversionIsLossy = true;
            }
            
            // The last argument is passed as true for every load, whether the list is new or
            // existing.
            this.textNotes.LoadDocument(notesText, htmlToPlainConversionIsLossy ? controlMessageEditor.CssAppendType.ReplacePrepend : controlMessageEditor.CssAppendType.PrependToHead, true);
            // Register Modified handler
            this.textNotes.WebBrowser.Modified += text_Details_Notes_Modified;
        }

        /// <summary>
        /// Event fires when editor is wanting to paste some content.
        /// </summary>
        private void TextNotes_PasteNeeded(object sender, HtmlEditorControl.PasteNeededEventArgs e)
        {
            // Clipboard content that the attachment control accepts, such as files, becomes
            // attachments and is kept out of the editor.
            try
            {
                IDataObject clipboardData = BaseDataObject.GetClipboardDataObject();
                if (controlAttachments.PasteFromDataObject(clipboardData))
                {
                    e.Mode = HtmlEditorControl.PasteMode.DenyPasteIntoIframe;
                }
            }
            catch (ExternalException)
            {
                MessageBox.Show(Resources.UI.Forms.PasteOperationFailed, Resources.UI.Forms.PasteFailed, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Creates a new ContactItem with the given parameters
        /// </summary>
        /// <param name="member">The DistributionMember to create a new contact for.</param>
        /// <param name="displayName">Overrides the DisplayName from <paramref name="member"/></param>
        /// <param name="email">Overrides the eMail from <paramref name="member"/></param>
        /// <returns>The newly created contact.</returns>
        private static ContactItem CreateContact(DistributionMember member, string? displayName = null, string? email = null)
        {
            // Create the new contact
            ContactComposer composer = new ContactComposer(
                type: ContactType.Contact,
                itemGender: Gender.Unknown,
                itemBirthday: DateTime.MinValue,
                itemName: new ContactName(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, displayName ?? member.DisplayName, string.Empty, string.Empty, string.Empty),
                itemFileAs: member.DisplayName,
                itemJobTitle: string.Empty,
                itemDepartment: string.Empty,
                itemCompany: string.Empty,
                itemEmails: null,
                itemHomepages: null,
                itemTelephones: null,
                itemAddresses: null,
                itemIMs: null,
                itemComment: string.Empty,
                itemClassType: string.Empty,
                itemQuestion: string.Empty,
                itemReply: string.Empty,
                itemCategories: null,
                itemAttachments: null,
                itemTags: null,
                itemPhotoBlob: null,
                itemRingtone: string.Empty,
                itemPrefix: string.Empty,
                itemFirstName: string.Empty,
                itemMiddleName: string.Empty,
                itemLastName: string.Empty,
                itemSuffix: string.Empty,
                itemNickName: string.Empty,
                itemInitials: string.Empty,
                itemSalutation: string.Empty,
                itemDateCreated: DateTime.MinValue,
                itemTitle: string.Empty,
                itemProfession: string.Empty,
                itemDateRelatedRecordsChanged: DateTime.MinValue,
                itemDateInMotionChanged: DateTime.MinValue,
                itemTextImportant: string.Empty,
                itemTextBusiness: string.Empty,
                itemTextPersonal: string.Empty,
                itemTextHome: string.Empty,
                itemTextShopping: string.Empty,
                itemTextLater: string.Empty,
                itemTextEmp: string.Empty,
                itemPrivacyClass: ContactClass.None
            );
            // The contact gets exactly one email, labelled "EMAIL_1", from the override or else
            // the member's address.
            composer.Emails.Add(new ContactEmail(MailAddress.Create(email ?? member.Email), "EMAIL_1", string.Empty, 1));

            ContactItem newContact = new ContactItem(composer);
            return newContact;
        }

        /// <summary>
        /// Avatars load in the background, so the grid is repainted on its own thread when one
        /// arrives.
        /// </summary>
        private void avatarCache_AvatarUpdated(object? sender, EventArgs e)
        {
            controlDataGridMembers.SafeBeginInvoke(() => controlDataGridMembers.Invalidate());
        }

        /// <summary>
        /// Handles records being updated in the contacts event which refreshing.
        /// </summary>
        private void ContactItems_RefreshItems(object? sender, ItemPropertyChangedEventArgs<ContactItem> e)
        {
            // When watched contacts change, every member pointing at one of them takes its current
            // caption and primary email, or an empty email when none is left.
            this.SafeBeginInvoke(delegate
            {
                foreach (ContactItem item in e.Items)
                {
                    foreach (DistributionMember listMember in this.members)
                    {
                        if (item.Equals(listMember.Contact))
                        {
                            listMember.DisplayName = item.Caption;
                            if (item.PrimaryEmail != null)
                            {
                                listMember.Email = item.PrimaryEmail.Email.Address;
                            }
                            else
                            {
                                listMember.Email = "";
                            }

                            // Refreshing members marks the list dirty, because the stored list
                            // still holds the old names and addresses.
                            anythingChanged = true;
                        }
                    }
                }
                // A changed name or email can move a member in the sort order, so the grid is
                // resorted and repainted.
                this.resort();

                controlDataGridMembers.Invalidate();
            });
        }

        /// <summary>
        /// Track when a form is closed to allow a new form for the same contact to be opened later
        /// </summary>
        private static void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The entry is matched by window rather than contact; breaking right after the removal
            // avoids continuing a foreach over a modified list, which would throw.
            if (openedForms != null)
            {
                foreach (KeyValuePair<ContactItem, FormDistributionList> pair in openedForms)
                {
                    if (pair.Value == sender)
                    {
                        openedForms.Remove(pair);
                        break;
                    }
                }
            }
        }
        #region Events

        /// <summary>
        /// Stored plain contacts open in the contact editor; members without a stored contact open
        /// the external-member dialog. Members whose contact is not a plain contact do nothing.
        /// </summary>
        private void controlDataGridMembers_CellDoubleClicked(object sender, Common.UI.Controls.ControlDataGrid.DataGridCellClickedEventArgs e)
        {
            DistributionMember member = e.BoundObject as DistributionMember;
            if (member != null)
            {
                if (member.Contact != null)
                {
                    if (member.Contact.Type == ContactType.Contact)
                    {   //If the member is an actual contact in the database, then launch the form for that contact
                        formContact.ShowContactForm(member.Contact, null, formContact.UIContactPage.General);
                    }
                }
                else
                {   //Otherwise, we show the form for editing external contacts
                    using (FormNewDistributionMember form = new FormNewDistributionMember(member.DisplayName, member.Email))
                    {
                        DialogResult result = form.ShowDialog(this);
                        if (result == DialogResult.OK)
                        {
                            // Creates and stores a contact from the edited values first, so the
                            // member is linked to it only after the add succeeds.
                            if (form.AddToContacts)
                            {   //Create contact and save it to the database
                                ContactItem contact = CreateContact(member, form.DisplayName, form.Email);
                                try
                                {
                                    // New contacts go into the form's folder, not necessarily the
                                    // folder selected on the toolbar.
                                    folder.ContactItems.Add(contact);
                                }
                                catch (OperationException ex)
                                {
                                    MessageBox.Show(this, ex.Message, Resources.UI_base.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    // On failure the edits from the dialog are discarded, leaving
                                    // the member as it was.
                                    return;
                                }
                                member.Contact = contact;
                            }

                            member.DisplayName = form.DisplayName;
                            member.Email = form.Email;
                            controlDataGridMembers.Invalidate();

                            // Invalidate repaints the new values but does not resort, so the
                            // edited member keeps its position until the next resort.
                            anythingChanged = true;
                        }
                    }
                }
            }
        }

        private void controlDataGridMembers_SortChanged(object sender, Common.UI.Controls.ControlDataGrid.DataGridSortChangedEventArgs e)
        {
            // The grid does not reorder the data itself; resort rebuilds the members list in the
            // new order.
            this.resort();
        }

        private void controlDataGridMembers_DrawCell(object sender, Common.UI.Controls.ControlDataGrid.DrawDataGridCellEventArgs e)
        {
            if (e.Column.Name == "Avatar")
            {
                DistributionMember member = e.BoundObject as DistributionMember;
                if (member != null)
                {
                    // The avatar is a square 4 pixels smaller than the cell's shorter side; a 30
                    // by 24 cell gives 20, placed (30 - 20) / 2 = 5 pixels from the cell's left
                    // and (24 - 20) / 2 = 2 pixels below the row's top.
                    int size = Math.Min(e.Bounds.Height, e.Bounds.Width) - 4;

                    if (avatarCache == null)
                    {
                        return;
                    }

                    // An invalid address leaves address null, and the cache is then asked using
                    // only the contact.
                    MailAddress? address = null;
                    if (!string.IsNullOrWhiteSpace(member.Email))
                    {
                        MailAddress.TryCreate(member.Email, out address);
                    }

                    var avatar = avatarCache.GetAvatar(member.Contact, address, new Size(size, size));

                    Rectangle iconLocation = new Rectangle(
                        x: e.ClientBounds.X + (e.ClientBounds.Width - size) / 2,
                        y: e.RowBounds.Y + (e.RowBounds.Height - size) / 2,
                        size,
                        size);

                    // The cell background is filled first because Handled stops the grid's own
                    // drawing of this cell.
                    e.Graphics.FillRectangle(e.BackBrush, e.ClientBounds);
                    AvatarPaintUtils.DrawAvatar(e.Graphics, avatar, iconLocation);
                    e.Handled = true;
                }
            }
        }

        private void controlDataGridMembers_CellNeedForegroundColor(object sender, Common.UI.Controls.ControlDataGrid.DataGridCellNeedColorEventArgs e)
        {
            if (e.Column?.Name == "Email")
            {
                // When the grey email text falls below a YIQ contrast of 70 against the row, it is
                // lightened on dark rows and darkened on light rows.
                if (e.Color.GetYiqContrast(e.BackgroundColor) < 70)
                {
                    if (e.BackgroundColor.IsDarkColor())
                    {
                        e.Color = ColorMixer.ChangeLightnessNonLinear(e.Color, 0.5f);
                    }
                    else
                    {
                        e.Color = ColorMixer.ChangeLightnessNonLinear(e.Color, -0.5f);
                    }
                }
            }
        }

        private void controlDataGridMembers_CellNeedText(object sender, Common.UI.Controls.ControlDataGrid.DataGridCellNeedValueEventArgs e)
        {
            if (e.Column != null && e.Column.Name == DisplayNameColumnName)
            {
                DistributionMember distributionMember = e.BoundObject as DistributionMember;
                if (distributionMember != null)
                {
                    // Members with a blank display name show the standard unnamed-contact caption
                    // instead of an empty cell.
                    e.Value = string.IsNullOrWhiteSpace(distributionMember.DisplayName) ? ContactComposer.UnnamedContactCaption : distributionMember.DisplayName;
                }
            }
        }

        /// <summary>
        /// Sorts a copy of the members by the grid's sort column, then replaces the list contents
        /// with it; any column other than name or email keeps the current order.
        /// </summary>
        private void resort()
        {
            List<DistributionMember> unsortedMembers = new List<DistributionMember>(members);

            if (controlDataGridMembers.SortColumn.Binding == "DisplayName")
            {
                if (controlDataGridMembers.SortOrder == SortOrder.Ascending)
                {
                    // string.Compare treats null as less than any string, so members with no name
                    // sort first in ascending order.
                    unsortedMembers.Sort((a, b) => string.Compare(a.DisplayName, b.DisplayName));
                }
                else
                {
                    unsortedMembers.Sort((a, b) => string.Compare(b.DisplayName, a.DisplayName));
                }
            }
            else if (controlDataGridMembers.SortColumn.Binding == "Email")
            {
                if (controlDataGridMembers.SortOrder == SortOrder.Ascending)
                {
                    unsortedMembers.Sort((a, b) => string.Compare(a.Email, b.Email));
                }
                else
                {
                    unsortedMembers.Sort((a, b) => string.Compare(b.Email, a.Email));
                }
            }

            this.controlDataGridMembers.BeginUpdate();
            // Clearing and re-adding raises collection changes, so Members_CollectionChanged
            // recomputes the title with the same count.
            this.members.Clear();
            this.members.AddRange(unsortedMembers);
            this.controlDataGridMembers.EndUpdate();
            // The source is set again after the rebuild so the grid shows the new order.
            this.controlDataGridMembers.SetDataSource(this.members);
        }

        private void toolStripButton_AddEmail_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The address-book picker returns text blocks, either resolved contacts or typed
            // addresses.
            if (e.ClickedItem == this.menuItem_AddEmail_FromAddressBook)
            {
                using (formSelectContact form = new formSelectContact(formSelectContact.SelectContactType.ChooseEmail, true))
                {
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        foreach (var block in form.textUsers.TextBlocks)
                        {
                            if (block is Controls.TextBox.ContactTextBlock contactBlock)
                            {
                                InsertContactMember(contactBlock.Contact);
                            }
                            else
                            {
                                string address = block.Text.Trim(' ', '<', '>');
                                InsertMemberByEmail(address);
                            }
                        }
                        // Resorted once after all picked entries instead of after each one.
                        resort();
                    }
                }
            }
            else if (e.ClickedItem == this.menuItem_AddEmail_FromAddressBook_NewContactEmail)
            {
                using (FormNewDistributionMember form = new FormNewDistributionMember())
                {
                    DialogResult result = form.ShowDialog(this);
                    if (result == DialogResult.OK)
                    {
                        DistributionMember member = new DistributionMember(form.DisplayName, form.Email);

                        // Check for duplicate
                        if (members.Contains(member))
                        {
                            return;
                        }

                        if (form.AddToContacts)
                        {   //Create contact and save it to the database
                            ContactItem contact = CreateContact(member);
                            try
                            {
                                // Stored in the form's folder; on failure the member is not added
                                // at all.
                                folder.ContactItems.Add(contact);
                            }
                            catch (OperationException ex)
                            {
                                MessageBox.Show(this, ex.Message, Resources.UI_base.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            member.Contact = contact;
                        }

                        members.Add(member);
                        resort();

                        anythingChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// The button is enabled only while rows are selected, yet the flag is set on any click.
        /// </summary>
        private void toolStripButton_RemoveMember_Click(object sender, EventArgs e)
        {
            this.RemoveSelected();

            anythingChanged = true;
        }

        /// <summary>
        /// Closes only after the asynchronous save succeeds; a refused or failed save leaves the
        /// form open.
        /// </summary>
        private void stripButton_Save_Click(object sender, EventArgs e)
        {
            SaveDataToContact(a =>
            {
                Close();
            });
        }

        /// <summary>
        /// Both callback sets are released after closing so storage events no longer reach this
        /// window.
        /// </summary>
        private void FormDistributionList_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.DetachAllEnabledCallbacks();
            this.DetachFolderCallbacks();
        }

        /// <summary>
        /// Checking if the data have been saved before closing the window.
        /// </summary>
        private void FormDistributionList_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Prompts only when something changed; an unchanged form closes at once.
            if (anythingChanged)
            {
                DialogResult result;
                // The following line is checking if the form was closed because Windows is shutting down.
                if (this.CloseReason == CloseReason.WindowsShutDown)
                {
                    // During a Windows shutdown the answer is taken as Yes without asking.
                    result = DialogResult.Yes;
                }
                else
                {
                    // Ask the user if he wants to save before closing
                    result = MessageBox.Show(this, Resources.UI.Forms.DoYouWantToSaveChanges, Resources.UI.Forms.SaveChanges, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                }
                if (result == DialogResult.Cancel)
                {   //Cancel
                    e.Cancel = true;
                }
                else if (result == DialogResult.Yes)
                {   //Yes, save the changes
                    // The save reads the editor asynchronously, so closing is cancelled now and
                    // Close runs again after a successful save; the flag is false by then, so no
                    // second prompt appears. A No answer closes without saving.
                    e.Cancel = true; // Do not close now, it should be closed later in asynchronous process
                    SaveDataToContact(a => Close());
                }
            }
        }

        /// <summary>
        /// The name and the other fields below all feed the same dirty flag.
        /// </summary>
        private void text_Members_Name_TextChanged(object sender, Common.UI.Controls.ControlTextBox.TextChangedEventArgs e)
        {
            anythingChanged = true;
        }

        private void text_Details_Notes_Modified(object sender, EventArgs e)
        {
            anythingChanged = true;
        }

        private void check_Members_Private_CheckedChanged(object sender, EventArgs e)
        {
            anythingChanged = true;
        }

        private void combo_Members_Category_SelectedIndexChanged(object sender, EventArgs e)
        {
            anythingChanged = true;
        }

        /// <summary>
        /// Shows the attachment list only when it has items and re-lays out the label to match.
        /// </summary>
        private void controlAttachments_AttachmentsChanged(object sender, EventArgs e)
        {
            controlAttachments.Visible = controlAttachments.HasItems;
            anythingChanged = true;

            SetAttachmentsLabel();
        }
        #endregion

        /// <summary>
        /// The name box gets focus when the form loads, as the first field to fill.
        /// </summary>
        private void FormDistributionList_Load(object sender, EventArgs e)
        {
            this.ActiveControl = this.text_Members_Name;
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            // Dragging files is refused when the selected folder cannot store attachments.
            if (UnsupportedFields.HasFlag(UnsupportedFields.Attachments))
            {
                drgevent.Effect = DragDropEffects.None;
            }
            else if (drgevent.Data.GetDataPresent("FileDrop"))
            {
                drgevent.Effect = DragDropEffects.Copy;
            }

            base.OnDragEnter(drgevent);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            // Only dropped file paths in a folder that supports attachments are added; the effect
            // is reset after adding.
            if (drgevent.Data.GetDataPresent("FileDrop") && !UnsupportedFields.HasFlag(UnsupportedFields.Attachments) && drgevent.Data.GetData("FileDrop") is string[] fileNames)
            {
                controlAttachments.AddAttachments(fileNames);
                drgevent.Effect = DragDropEffects.None;
            }

            base.OnDragDrop(drgevent);
        }

        private void controlDataGridMembers_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes the selected members unless an earlier handler already handled the
            // key.
            if (!e.Handled && e.KeyCode.Compat() == Keys.Delete)
            {
                this.RemoveSelected();

                anythingChanged = true;
                e.Handled = true;
            }
        }

        private void FormDistributionList_KeyDown(object sender, KeyEventArgs e)
        {
            // Category shortcuts also work when the key reaches KeyDown instead of ProcessCmdKey.
            if (Program.CategoryManager.GetCategory(e.KeyData) is CategoryItem category && category.ParentTypes.HasFlag(ItemType.Contact))
            {
                combo_Members_Category.ToggleCategory(category);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Runs when the destination folder changes: adapts the HTML editor, the save button, the
        /// field visibility and the category choices to the new account.
        /// </summary>
        private void stripButtonContactFolders_Folder_FolderChanged(object sender, EventArgs e)
        {
            IAccountWithFolder? account = stripButtonContactFolders_Folder.SelectedFolder?.Account;

            
            // All HTML editing features follow one flag, so a plain-text account gets neither
            // formatting shortcuts, image insertion, context-menu editing, image emoticons nor the
            // toolbar.
            textNotes.WebBrowser.ShortcutsFormattingEnabled =
                textNotes.AllowImageInsertion =
                textNotes.ShowEditItemsInContextMenu =
                textNotes.UseImageEmoticons =
                textNotes.ToolbarVisible = SupportsHtml;

            // Changing the destination counts as an edit even when no field changed.
            anythingChanged = true;

            bool supportsDistributionLists = !UnsupportedFields.HasFlag(UnsupportedFields.DistributionLists);
            // Saving is disabled, and a warning shown, whenever the new folder cannot hold
            // distribution lists.
            stripButton_ActionButton.Enabled = supportsDistributionLists;
            if (!supportsDistributionLists)
            {
                MessageBox.Show(this, Resources.Storage.Application_base.FolderDoesNotSupportDistributionLists, Resources.UI.Forms.UnsupportedFeature, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            CheckUnsupportedFields();

            // A new list always reloads categories from the new account; an existing list reloads
            // only when the account differs from the one it is stored in. Current selections are
            // kept in both cases.
            if (contact == null)
            {
                combo_Members_Category.SetAccountAsSource(account, combo_Members_Category.AllSelectedItemsNotNull, ItemType.Contact);
            }
            else if (contact != null && account != null && contact.Folder.Account != account)
            {
                combo_Members_Category.SetAccountAsSource(account, combo_Members_Category.AllSelectedItemsNotNull, ItemType.Contact);
            }

            // The tag menu is limited to the selected account's categories, or gets null when no
            // folder is selected.
            menuItem_Menu_Contact_Tag.Accounts = account is not null ? new HashSet<IAccount> { account } : null;
        }

        private void controlDataGridMembers_DragDrop(object sender, DragEventArgs e)
        {
            // Only contact drag data is accepted; each dropped contact goes through the same
            // filtering as the other add paths.
            if (ContactDataObject.IsContactDataObject(e.Data, false))
            {
                foreach (IContact contact in ContactDataObject.GetContacts(e.Data))
                {
                    if (contact is ContactItem contactItem)
                    {
                        InsertContactMember(contactItem);
                    }
                }
            }
        }

        private void controlDataGridMembers_DragEnter(object sender, DragEventArgs e)
        {
            if (ContactDataObject.IsContactDataObject(e.Data, false))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void controlDataGridMembers_SelectedIndicesChanged(object sender, EventArgs e)
        {
            toolStripButton_RemoveMember.Enabled = controlDataGridMembers.SelectedItemsCount > 0;
        }

        private void toolStripButton_BrowseFiles_Click(object sender, EventArgs e)
        {
            controlAttachments.ShowAddDialog();
        }

        private void TextBox_AddMember_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Enter adds every contact or address typed in the box and clears it; if nothing
            // resolved, the key is left for normal handling.
            if (e.KeyCode is Keys.Enter)
            {
                List<ContactWithAddress> contactEntered = textBox_AddMember.GetContactsWithAddresses().ToList();

                if (contactEntered.Any())
                {
                    foreach (ContactWithAddress contact in contactEntered)
                    {
                        insertMemberFromContactOrAddress(contact.Contact, contact.Address);
                    }

                    textBox_AddMember.Text = string.Empty;
                    // Marking Enter as an input key keeps it from reaching ProcessDialogKey, which
                    // would otherwise save and close.
                    e.IsInputKey = true;
                }
            }
        }

        private void textBox_AddMember_SuggestionChosen(object sender, SuggestionChosenEventArgs e)
        {
            // The box is cleared first because the chosen suggestion is added as a grid member.
            textBox_AddMember.Text = string.Empty;

            if (e.Suggestion is ControlContactPlainTextBox.ContactSuggestion suggestion)
            {
                // A suggestion value may be a contact with an address, a bare contact or a bare
                // address; each form is unpacked into contact and address.
                ContactItem? contact = (suggestion.Value as ContactWithAddress)?.Contact ?? suggestion.Value as ContactItem;

                MailAddress? addr = (suggestion.Value as ContactWithAddress)?.Address ?? (suggestion.Value as MailAddress);

                insertMemberFromContactOrAddress(contact, addr);
            }
        }

        /// <summary>
        /// With a plain contact the given address is used, else the contact's default; distribution
        /// lists are expanded; with only an address a member without a stored contact is created.
        /// </summary>
        private void insertMemberFromContactOrAddress(ContactItem? contact, MailAddress? addr)
        {
            if (contact != null)
            {
                if (contact.Type == ContactType.Contact)
                {
                    DistributionMember memberEntered = addr is not null ? new DistributionMember(contact, addr.Address) : new DistributionMember(contact);

                    if (!members.Contains(memberEntered))
                    {
                        anythingChanged = true;
                        this.members.Add(memberEntered);
                    }
                }
                else if (contact.Type == ContactType.DistributionList)
                {
                    this.InsertDLMembers(contact);
                    anythingChanged = true;
                }
            }
            else if (addr != null)
            {
                DistributionMember member = new DistributionMember(addr.Name, addr.Address);

                if (!members.Contains(member))
                {
                    anythingChanged = true;
                    this.members.Add(member);
                }
            }
        }

        /// <summary>
        /// New mails are sent from the mail account bound to the form's folder's account; without a
        /// folder null is passed.
        /// </summary>
        private MailAccount? GetMailAccount()
        {
            if (folder != null)
            {
                return folder.Account.GetBindingAccount<MailAccount>();
            }

            return null;
        }

        private void textNotes_ToolBarChanged(object? sender, EventArgs e)
        {
            // Saving keeps the customised notes toolbar layout for the next editor that loads it.
            toolStripItemsLoader_HtmlEditor.Save();
        }

        private void textNotes_ToolBarCustomizeNeeded(object? sender, EventArgs e)
        {
            // Edits the same loader that is saved on ToolBarChanged, so changes persist.
            using (FormEditToolStripItems editWindow = new FormEditToolStripItems(new[] { toolStripItemsLoader_HtmlEditor }))
            {
                editWindow.ShowDialog(this);
            }
        }

        private void menuItem_Menu_File_Save_Click(object sender, EventArgs e)
        {
            SaveDataToContact(a =>
            {
                // Not closing form
            });
        }

        private void menuItem_Menu_File_SaveAs_Click(object sender, EventArgs e)
        {
            // Save As, Print, vCard view and forwarding work on an unsaved copy built from the
            // current fields, so they include unsaved edits.
            SaveDataToTempContact(item => CommonOperations.SaveAs(this, item));
        }

        private void menuItem_Menu_File_Print_Click(object sender, EventArgs e)
        {
            SaveDataToTempContact(item => ContactPrinter.Print(this, item, new ContactCardView(), true));
        }

        private void menuItem_Menu_File_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void menuItem_Menu_Contact_CopyToFolder_Click(object sender, EventArgs e)
        {
            // Copy, move and delete act only on a stored list in a physical folder; the Menu
            // drop-down disables them otherwise.
            if (contact != null && contact.Folder != null && contact.Folder.IsPhysical)
            {
                CommonOperations.MoveOrCopyToFolder(this, new List<ContactItem>() { contact }, null, false, null);
            }
        }

        private void menuItem_Menu_Contact_MoveToFolder_Click(object sender, EventArgs e)
        {
            if (contact != null && contact.Folder != null && contact.Folder.IsPhysical)
            {
                CommonOperations.MoveOrCopyToFolder(this, new List<ContactItem>() { contact }, null, true, folder);
            }
        }

        private void menuItem_Menu_Contact_ShowAsVCard_Click(object sender, EventArgs e)
        {
            SaveDataToTempContact(item => formSource.CreateVCardView(item).Show());
        }

        private void menuItem_Menu_Contact_SendEmailToAllMembers_Click(object sender, EventArgs e)
        {
            formSendMail mailForm = formSendMail.CreateNew(string.Empty, GetMailAccount());

            // Members with a stored contact are added as contacts; the rest are added by their
            // email address.
            foreach (DistributionMember member in this.members)
            {
                if (member.Contact != null)
                {
                    mailForm.AddContactAsRecipient(member.Contact);
                }
                else
                {
                    mailForm.AddMailAddressAsRecipient(MailAddress.Create(member.Email));
                }
            }

            mailForm.Show();
        }

        private void menuItem_Menu_Contact_ForwardAsAttachment_Click(object sender, EventArgs e)
        {
            SaveDataToTempContact(item =>
            {
                string fileNameBase = PathUtils.CreateValidFilename(item.Caption);
                // If the name made from the caption is blank after trimming, the default contact
                // file name is used; the file is written to a new temporary subfolder with a .vcf
                // extension.
                if (string.IsNullOrEmpty(fileNameBase.Trim()))
                {
                    fileNameBase = Resources.UI.Contact.ContactFileName;
                }

                string attachmentPath = Path.Combine(TemporaryFilesManager.CreateTemporarySubfolder(), fileNameBase) + ".vcf";

                // Export the contact as vCard
                VcfExport vcfExport = new VcfExport(new[] { item }, attachmentPath);
                // Export runs in a modal progress window, so the vCard file exists before the mail
                // form attaches it.
                using (formProgress progress = new formProgress(Resources.UI.Schedule_base.SavingICalendarItem, vcfExport.ImportDataWorker, true))
                {
                    progress.ShowDialog();
                }

                // Now that we have vCard, create the mail with it
                var mailForm = formSendMail.CreateNew(string.Empty, GetMailAccount());
                mailForm.AddAttachmentsSafe(attachmentPath);

                mailForm.Show();
            });
        }

        private void menuItem_Menu_Contact_Delete_Click(object sender, EventArgs e)
        {
            if (contact != null && contact.Folder != null && contact.Folder.IsPhysical)
            {
                // Deleting triggers Folder_RemoveItems, which warns and closes the form through
                // CheckItemValidity.
                contact.Folder.ContactItems.Remove(contact);
            }
        }

        private void menuItem_Menu_Tools_UseAutomaticSpellCheck_Click(object sender, EventArgs e)
        {
            textNotes.SpellCheckerActive = !textNotes.SpellCheckerActive;
        }

        private void menuItem_Menu_Tools_CheckSpelling_Click(object sender, EventArgs e)
        {
            textNotes.ShowSpellCheckForm();
        }

        private void menuItem_Menu_Tools_Translate_Click(object sender, EventArgs e)
        {
            UIUtils.ShowTranslateDialog(textNotes.WebBrowser);
        }

        /// <summary>
        /// Tag menu choices replace the combo's visible selection and mark the form dirty.
        /// </summary>
        private void MenuItem_Menu_Contact_Tag_CategoriesChanged(object? sender, EventArgs e)
        {
            combo_Members_Category.VisibleSelectedItems = menuItem_Menu_Contact_Tag.SelectedCategoryNames;

            anythingChanged = true;
        }

        /// <summary>
        /// The menus are rebuilt each time they open, so they show the current categories,
        /// spell-check languages and whether the list is stored.
        /// </summary>
        private void toolStripButton_Menu_DropDownOpening(object sender, CancelEventArgs e)
        {
            this.menuItem_Menu_Contact_Tag.RefreshSubmenu();
            this.menuItem_Menu_Contact_Tag.SelectedCategoryNames = combo_Members_Category.AllSelectedItems.Where(i => i != null).Cast<string>().ToList();

            menuItem_Menu_Tools_SpellCheckLanguage.DropDownItems.Clear();
            if (textNotes.SpellCheckerHandler != null)
            {
                textNotes.SpellCheckerHandler.CreateContextMenu(menuItem_Menu_Tools_SpellCheckLanguage.DropDownItems);
            }

            menuItem_Menu_Tools_UseAutomaticSpellCheck.Checked = textNotes.SpellCheckerActive;
            // Copy, move and delete are enabled only for a stored list in a physical folder,
            // matching the checks in their handlers.
            menuItem_Menu_Contact_CopyToFolder.Enabled = menuItem_Menu_Contact_MoveToFolder.Enabled = menuItem_Menu_Contact_Delete.Enabled = contact != null && contact != null && contact.Folder != null && contact.Folder.IsPhysical;
        }

        /// <summary>
        /// Hides the category row and the attachment row for fields the account cannot store, and
        /// turns off image insertion when photos are unsupported.
        /// </summary>
        private void CheckUnsupportedFields()
        {
            SetAttachmentsLabel();

            label_Category.Visible =
                combo_Members_Category.Visible =
                !UnsupportedFields.HasFlag(UnsupportedFields.Category);

            // Sets the attachment list visible whenever attachments are supported, even when it
            // has no items.
            controlAttachments.Visible =
                label_Attachments.Visible =
                toolStripButton_BrowseFiles.Visible = 
                !UnsupportedFields.HasFlag(UnsupportedFields.Attachments);

            // Image insertion is only switched off here; this method never switches it back on.
            if (textNotes.AllowImageInsertion && UnsupportedFields.HasFlag(UnsupportedFields.Photo))
            {
                textNotes.AllowImageInsertion = false;
            }
        }

        /// <summary>
        /// Creates and lays out every control, fills the menus and wires all event handlers used
        /// above; the constructor must call it before touching any control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDistributionList));
            this.check_Members_Private = new ControlCheckBox();
            this.combo_Members_Category = new ComboBoxCategory();
            this.label_Category = new Common.UI.Controls.RightAlignedLabel();
            this.tableLayoutPanel_Main = new Common.UI.Controls.TableLayoutPanelEx();
            this.label_ListName = new Common.UI.Controls.RightAlignedLabel();
            this.text_Members_Name = new Common.UI.Controls.ControlTextBox.ControlTextBox();
            this.label_Members = new Common.UI.Controls.RightAlignedLabel();
            this.textBox_AddMember = new ControlContactTextBox();
            this.label_List = new Common.UI.Controls.RightAlignedLabel();
            this.controlDataGridMembers = new Common.UI.Controls.ControlDataGrid.ControlDataGrid();
            this.label_Notes = new Common.UI.Controls.RightAlignedLabel();
            this.textNotes = new controlMessageEditor();
            this.label_Attachments = new Common.UI.Controls.RightAlignedLabel();
            this.controlAttachments = new ControlAttachmentsNonMail();
            this.toolStripButton_BrowseFiles = new Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
            this.toolStripItemsLoader_HtmlEditor = new ToolStripItemsLoader(this.components);
            this.toolStripButton_AddEmail = new Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
            this.menuItem_AddEmail_FromAddressBook = new Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_AddEmail_FromAddressBook_NewContactEmail = new Common.UI.Controls.ToolStripMenuItemEx();
            this.realPosition1 = new RealPosition(this.components);
            this.stripButtonContactFolders_Folder = new ControlToolStripButtonContactFolders();
            this.menuItem_Menu_File = new Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_File_Save = new Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_File_SaveAs = new Common.UI.Controls.ToolStripMenuItemEx();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.menuItem_Menu_File_Print = new Common.UI.Controls.ToolStripMenuItemEx();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.menuItem_Menu_File_Close = new Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_Contact = new Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_Contact_Tag = new ToolStripSelectCategory();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.menuItem_Menu_Contact_SendEmailToAllMembers = new Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_Contact_ForwardAsAttachment = new Common.UI.Controls.ToolStripMenuItemEx();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.menuItem_Menu_Contact_CopyToFolder = new Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_Contact_MoveToFolder = new Common.UI.Controls.ToolStripMenuItemEx();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.menuItem_Menu_Contact_ShowAsVCard = new Common.UI.Controls.ToolStripMenuItemEx();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.menuItem_Menu_Contact_Delete = new Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_Tools = new Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_Tools_SpellCheckLanguage = new Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_Tools_UseAutomaticSpellCheck = new Common.UI.Controls.ToolStripMenuItemEx();
            this.menuItem_Menu_Tools_CheckSpelling = new Common.UI.Controls.ToolStripMenuItemEx();
            this.separator_Menu_Tools_Translate = new ToolStripSeparator();
            this.menuItem_Menu_Tools_Translate = new Common.UI.Controls.ToolStripMenuItemEx();
            this.controlToolStrip_Caption = new Common.UI.Controls.ControlToolStrip.ControlToolStrip();
            this.toolStripButton_Menu = new ControlToolStripButtonMenu();
            this.toolStripButton_RemoveMember = new Common.UI.Controls.ControlToolStrip.ControlToolStripButton();
            this.toolStrip_Center.SuspendLayout();
            this.panel_Content.SuspendLayout();
            this.toolStrip_Left.SuspendLayout();
            this.tableLayoutPanel_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.realPosition1).BeginInit();
            this.controlToolStrip_Caption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            // 
            // stripButton_ActionButton
            // 
            resources.ApplyResources(this.stripButton_ActionButton, "stripButton_ActionButton");
            this.stripButton_ActionButton.Click += this.stripButton_Save_Click;
            // 
            // toolStrip_Center
            // 
            this.toolStrip_Center.Controls.Add(this.toolStripButton_AddEmail);
            this.toolStrip_Center.Controls.Add(this.toolStripButton_RemoveMember);
            this.toolStrip_Center.Items.Add(this.toolStripButton_AddEmail);
            this.toolStrip_Center.Items.Add(this.toolStripButton_RemoveMember);
            resources.ApplyResources(this.toolStrip_Center, "toolStrip_Center");
            // 
            // panel_Content
            // 
            this.panel_Content.Controls.Add(this.tableLayoutPanel_Main);
            resources.ApplyResources(this.panel_Content, "panel_Content");
            // 
            // toolStrip_Left
            // 
            this.toolStrip_Left.Controls.Add(this.stripButtonContactFolders_Folder);
            this.toolStrip_Left.Items.Add(this.stripButtonContactFolders_Folder);
            resources.ApplyResources(this.toolStrip_Left, "toolStrip_Left");
            this.toolStrip_Left.Controls.SetChildIndex(this.stripButtonContactFolders_Folder, 0);
            this.toolStrip_Left.Controls.SetChildIndex(this.stripButton_ActionButton, 0);
            // 
            // check_Members_Private
            // 
            resources.ApplyResources(this.check_Members_Private, "check_Members_Private");
            this.check_Members_Private.Name = "check_Members_Private";
            this.check_Members_Private.CheckedChanged += this.check_Members_Private_CheckedChanged;
            // 
            // combo_Members_Category
            // 
            resources.ApplyResources(this.combo_Members_Category, "combo_Members_Category");
            this.combo_Members_Category.Name = "combo_Members_Category";
            this.combo_Members_Category.SearchMode = false;
            this.combo_Members_Category.SelectedIndexChanged += this.combo_Members_Category_SelectedIndexChanged;
            // 
            // label_Category
            // 
            resources.ApplyResources(this.label_Category, "label_Category");
            this.label_Category.Name = "label_Category";
            // 
            // tableLayoutPanel_Main
            // 
            resources.ApplyResources(this.tableLayoutPanel_Main, "tableLayoutPanel_Main");
            this.tableLayoutPanel_Main.Controls.Add(this.label_ListName, 0, 0);
            this.tableLayoutPanel_Main.Controls.Add(this.text_Members_Name, 1, 0);
            this.tableLayoutPanel_Main.Controls.Add(this.label_Category, 0, 1);
            this.tableLayoutPanel_Main.Controls.Add(this.combo_Members_Category, 1, 1);
            this.tableLayoutPanel_Main.Controls.Add(this.check_Members_Private, 2, 1);
            this.tableLayoutPanel_Main.Controls.Add(this.label_Members, 0, 2);
            this.tableLayoutPanel_Main.Controls.Add(this.textBox_AddMember, 1, 2);
            this.tableLayoutPanel_Main.Controls.Add(this.label_List, 0, 3);
            this.tableLayoutPanel_Main.Controls.Add(this.controlDataGridMembers, 1, 3);
            this.tableLayoutPanel_Main.Controls.Add(this.label_Notes, 0, 4);
            this.tableLayoutPanel_Main.Controls.Add(this.textNotes, 1, 4);
            this.tableLayoutPanel_Main.Controls.Add(this.label_Attachments, 0, 5);
            this.tableLayoutPanel_Main.Controls.Add(this.controlAttachments, 1, 5);
            this.tableLayoutPanel_Main.Controls.Add(this.toolStripButton_BrowseFiles, 1, 6);
            this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
            // 
            // label_ListName
            // 
            resources.ApplyResources(this.label_ListName, "label_ListName");
            this.label_ListName.Name = "label_ListName";
            // 
            // text_Members_Name
            // 
            this.tableLayoutPanel_Main.SetColumnSpan(this.text_Members_Name, 2);
            resources.ApplyResources(this.text_Members_Name, "text_Members_Name");
            this.text_Members_Name.Name = "text_Members_Name";
            this.text_Members_Name.TextChanged += this.text_Members_Name_TextChanged;
            // 
            // label_Members
            // 
            resources.ApplyResources(this.label_Members, "label_Members");
            this.label_Members.Name = "label_Members";
            // 
            // textBox_AddMember
            // 
            this.tableLayoutPanel_Main.SetColumnSpan(this.textBox_AddMember, 2);
            resources.ApplyResources(this.textBox_AddMember, "textBox_AddMember");
            this.textBox_AddMember.Name = "textBox_AddMember";
            this.textBox_AddMember.SelectableTextBlockStyle = Common.UI.Controls.ControlTextBox.TextBlockStyle.Bubble;
            this.textBox_AddMember.SuggestionChosen += this.textBox_AddMember_SuggestionChosen;
            this.textBox_AddMember.PreviewKeyDown += this.TextBox_AddMember_PreviewKeyDown;
            // 
            // label_List
            // 
            resources.ApplyResources(this.label_List, "label_List");
            this.label_List.Name = "label_List";
            // 
            // controlDataGridMembers
            // 
            this.controlDataGridMembers.AllowDrop = true;
            this.controlDataGridMembers.AutomaticallyResizeColumnsToFit = true;
            this.controlDataGridMembers.BorderStyle = BorderStyle.Fixed3D;
            this.tableLayoutPanel_Main.SetColumnSpan(this.controlDataGridMembers, 2);
            this.controlDataGridMembers.ContentTooltipMode = Common.UI.Controls.ControlDataGrid.ControlDataGrid.ToolTipMode.WhenTruncated;
            resources.ApplyResources(this.controlDataGridMembers, "controlDataGridMembers");
            this.controlDataGridMembers.FullRowSelect = true;
            this.controlDataGridMembers.GridStyle = Common.UI.Controls.ControlDataGrid.ControlDataGrid.GridStyleFormat.Horizontal;
            this.controlDataGridMembers.MultiSelect = true;
            this.controlDataGridMembers.Name = "controlDataGridMembers";
            this.controlDataGridMembers.UseSorting = true;
            this.controlDataGridMembers.DrawCell += this.controlDataGridMembers_DrawCell;
            this.controlDataGridMembers.SelectedIndicesChanged += this.controlDataGridMembers_SelectedIndicesChanged;
            this.controlDataGridMembers.SortChanged += this.controlDataGridMembers_SortChanged;
            this.controlDataGridMembers.CellDoubleClicked += this.controlDataGridMembers_CellDoubleClicked;
            this.controlDataGridMembers.CellNeedForegroundColor += this.controlDataGridMembers_CellNeedForegroundColor;
            this.controlDataGridMembers.DragDrop += this.controlDataGridMembers_DragDrop;
            this.controlDataGridMembers.DragEnter += this.controlDataGridMembers_DragEnter;
            this.controlDataGridMembers.KeyDown += this.controlDataGridMembers_KeyDown;
            this.controlDataGridMembers.CellNeedText += this.controlDataGridMembers_CellNeedText;
            // 
            // label_Notes
            // 
            resources.ApplyResources(this.label_Notes, "label_Notes");
            this.label_Notes.Name = "label_Notes";
            // 
            // textNotes
            // 
            this.textNotes.BorderStyle = BorderStyle.FixedSingle;
            this.tableLayoutPanel_Main.SetColumnSpan(this.textNotes, 2);
            resources.ApplyResources(this.textNotes, "textNotes");
            this.textNotes.Name = "textNotes";
            this.textNotes.ShowInsertVariable = false;
            this.textNotes.ToolbarVisible = false;
            this.textNotes.UseImageEmoticons = false;
            this.textNotes.TextBoxMode = true;
            this.textNotes.ToolBarCustomizeNeeded += this.textNotes_ToolBarCustomizeNeeded;
            this.textNotes.ToolBarChanged += this.textNotes_ToolBarChanged;
            // 
            // label_Attachments
            // 
            resources.ApplyResources(this.label_Attachments, "label_Attachments");
            this.label_Attachments.Name = "label_Attachments";
            this.tableLayoutPanel_Main.SetRowSpan(this.label_Attachments, 2);
            // 
            // controlAttachments
            // 
            this.controlAttachments.AllowDrop = true;
            this.tableLayoutPanel_Main.SetColumnSpan(this.controlAttachments, 2);
            resources.ApplyResources(this.controlAttachments, "controlAttachments");
            this.controlAttachments.Name = "controlAttachments";
            this.controlAttachments.ItemsChanged += this.controlAttachments_AttachmentsChanged;
            // 
            // toolStripButton_BrowseFiles
            // 
            resources.ApplyResources(this.toolStripButton_BrowseFiles, "toolStripButton_BrowseFiles");
            this.toolStripButton_BrowseFiles.Name = "toolStripButton_BrowseFiles";
            this.toolStripButton_BrowseFiles.Click += this.toolStripButton_BrowseFiles_Click;
            // 
            // toolStripItemsLoader_HtmlEditor
            // 
            this.toolStripItemsLoader_HtmlEditor.HiddenItemPosition = Common.UI.Controls.ControlToolStrip.ToolStripItemPosition.Right;
            this.toolStripItemsLoader_HtmlEditor.IgnoredGroups = "customize;addMention";
            this.toolStripItemsLoader_HtmlEditor.SettingsKey = "toolStripItems_HtmlEditor";
            // 
            // toolStripButton_AddEmail
            // 
            this.toolStripButton_AddEmail.DropDownArrowVisible = false;
            this.toolStripButton_AddEmail.DropDownItems.AddRange(new ToolStripItem[] {
                this.menuItem_AddEmail_FromAddressBook,
                this.menuItem_AddEmail_FromAddressBook_NewContactEmail});
            resources.ApplyResources(this.toolStripButton_AddEmail, "toolStripButton_AddEmail");
            this.toolStripButton_AddEmail.Name = "toolStripButton_AddEmail";
            this.toolStripButton_AddEmail.DropDownItemClicked += this.toolStripButton_AddEmail_DropDownItemClicked;
            // 
            // menuItem_AddEmail_FromAddressBook
            // 
            this.menuItem_AddEmail_FromAddressBook.Name = "menuItem_AddEmail_FromAddressBook";
            resources.ApplyResources(this.menuItem_AddEmail_FromAddressBook, "menuItem_AddEmail_FromAddressBook");
            // 
            // menuItem_AddEmail_FromAddressBook_NewContactEmail
            // 
            this.menuItem_AddEmail_FromAddressBook_NewContactEmail.Name = "menuItem_AddEmail_FromAddressBook_NewContactEmail";
            resources.ApplyResources(this.menuItem_AddEmail_FromAddressBook_NewContactEmail, "menuItem_AddEmail_FromAddressBook_NewContactEmail");
            // 
            // realPosition1
            // 
            this.realPosition1.Parent = this;
            // 
            // stripButtonContactFolders_Folder
            // 
            this.stripButtonContactFolders_Folder.AllowImageInvert = false;
            resources.ApplyResources(this.stripButtonContactFolders_Folder, "stripButtonContactFolders_Folder");
            this.stripButtonContactFolders_Folder.Name = "stripButtonContactFolders_Folder";
            this.stripButtonContactFolders_Folder.NoFolderImage = null;
            this.stripButtonContactFolders_Folder.SelectedFolder = null;
            this.stripButtonContactFolders_Folder.FolderChanged += this.stripButtonContactFolders_Folder_FolderChanged;
            // 
            // menuItem_Menu_File
            // 
            this.menuItem_Menu_File.DropDownItems.AddRange(new ToolStripItem[] {
                this.menuItem_Menu_File_Save,
                this.menuItem_Menu_File_SaveAs,
                this.toolStripSeparator1,
                this.menuItem_Menu_File_Print,
                this.toolStripSeparator2,
                this.menuItem_Menu_File_Close});
            this.menuItem_Menu_File.Name = "menuItem_Menu_File";
            resources.ApplyResources(this.menuItem_Menu_File, "menuItem_Menu_File");
            // 
            // menuItem_Menu_File_Save
            // 
            this.menuItem_Menu_File_Save.Name = "menuItem_Menu_File_Save";
            resources.ApplyResources(this.menuItem_Menu_File_Save, "menuItem_Menu_File_Save");
            this.menuItem_Menu_File_Save.Click += this.menuItem_Menu_File_Save_Click;
            // 
            // menuItem_Menu_File_SaveAs
            // 
            this.menuItem_Menu_File_SaveAs.Name = "menuItem_Menu_File_SaveAs";
            resources.ApplyResources(this.menuItem_Menu_File_SaveAs, "menuItem_Menu_File_SaveAs");
            this.menuItem_Menu_File_SaveAs.Click += this.menuItem_Menu_File_SaveAs_Click;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuItem_Menu_File_Print
            // 
            this.menuItem_Menu_File_Print.Name = "menuItem_Menu_File_Print";
            resources.ApplyResources(this.menuItem_Menu_File_Print, "menuItem_Menu_File_Print");
            this.menuItem_Menu_File_Print.Click += this.menuItem_Menu_File_Print_Click;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // menuItem_Menu_File_Close
            // 
            this.menuItem_Menu_File_Close.Name = "menuItem_Menu_File_Close";
            resources.ApplyResources(this.menuItem_Menu_File_Close, "menuItem_Menu_File_Close");
            this.menuItem_Menu_File_Close.Click += this.menuItem_Menu_File_Close_Click;
            // 
            // menuItem_Menu_Contact
            // 
            this.menuItem_Menu_Contact.DropDownItems.AddRange(new ToolStripItem[] {
                this.menuItem_Menu_Contact_Tag,
                this.toolStripSeparator3,
                this.menuItem_Menu_Contact_SendEmailToAllMembers,
                this.menuItem_Menu_Contact_ForwardAsAttachment,
                this.toolStripSeparator4,
                this.menuItem_Menu_Contact_CopyToFolder,
                this.menuItem_Menu_Contact_MoveToFolder,
                this.toolStripSeparator5,
                this.menuItem_Menu_Contact_ShowAsVCard,
                this.toolStripSeparator6,
                this.menuItem_Menu_Contact_Delete});
            this.menuItem_Menu_Contact.Name = "menuItem_Menu_Contact";
            resources.ApplyResources(this.menuItem_Menu_Contact, "menuItem_Menu_Contact");
            // 
            // menuItem_Menu_Contact_Tag
            // 
            this.menuItem_Menu_Contact_Tag.Name = "menuItem_Menu_Contact_Tag";
            this.menuItem_Menu_Contact_Tag.ParentItemType = ItemType.None;
            this.menuItem_Menu_Contact_Tag.ShowCategoryTreeOnFirstUse = true;
            resources.ApplyResources(this.menuItem_Menu_Contact_Tag, "menuItem_Menu_Contact_Tag");
            this.menuItem_Menu_Contact_Tag.CategoryNamesChanged += this.MenuItem_Menu_Contact_Tag_CategoriesChanged;
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // menuItem_Menu_Contact_SendEmailToAllMembers
            // 
            this.menuItem_Menu_Contact_SendEmailToAllMembers.Name = "menuItem_Menu_Contact_SendEmailToAllMembers";
            resources.ApplyResources(this.menuItem_Menu_Contact_SendEmailToAllMembers, "menuItem_Menu_Contact_SendEmailToAllMembers");
            this.menuItem_Menu_Contact_SendEmailToAllMembers.Click += this.menuItem_Menu_Contact_SendEmailToAllMembers_Click;
            // 
            // menuItem_Menu_Contact_ForwardAsAttachment
            // 
            this.menuItem_Menu_Contact_ForwardAsAttachment.Name = "menuItem_Menu_Contact_ForwardAsAttachment";
            resources.ApplyResources(this.menuItem_Menu_Contact_ForwardAsAttachment, "menuItem_Menu_Contact_ForwardAsAttachment");
            this.menuItem_Menu_Contact_ForwardAsAttachment.Click += this.menuItem_Menu_Contact_ForwardAsAttachment_Click;
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // menuItem_Menu_Contact_CopyToFolder
            // 
            this.menuItem_Menu_Contact_CopyToFolder.Name = "menuItem_Menu_Contact_CopyToFolder";
            resources.ApplyResources(this.menuItem_Menu_Contact_CopyToFolder, "menuItem_Menu_Contact_CopyToFolder");
            this.menuItem_Menu_Contact_CopyToFolder.Click += this.menuItem_Menu_Contact_CopyToFolder_Click;
            // 
            // menuItem_Menu_Contact_MoveToFolder
            // 
            this.menuItem_Menu_Contact_MoveToFolder.Name = "menuItem_Menu_Contact_MoveToFolder";
            resources.ApplyResources(this.menuItem_Menu_Contact_MoveToFolder, "menuItem_Menu_Contact_MoveToFolder");
            this.menuItem_Menu_Contact_MoveToFolder.Click += this.menuItem_Menu_Contact_MoveToFolder_Click;
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // menuItem_Menu_Contact_ShowAsVCard
            // 
            this.menuItem_Menu_Contact_ShowAsVCard.Name = "menuItem_Menu_Contact_ShowAsVCard";
            resources.ApplyResources(this.menuItem_Menu_Contact_ShowAsVCard, "menuItem_Menu_Contact_ShowAsVCard");
            this.menuItem_Menu_Contact_ShowAsVCard.Click += this.menuItem_Menu_Contact_ShowAsVCard_Click;
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // menuItem_Menu_Contact_Delete
            // 
            this.menuItem_Menu_Contact_Delete.Name = "menuItem_Menu_Contact_Delete";
            resources.ApplyResources(this.menuItem_Menu_Contact_Delete, "menuItem_Menu_Contact_Delete");
            this.menuItem_Menu_Contact_Delete.Click += this.menuItem_Menu_Contact_Delete_Click;
            // 
            // menuItem_Menu_Tools
            // 
            this.menuItem_Menu_Tools.DropDownItems.AddRange(new ToolStripItem[] {
                this.menuItem_Menu_Tools_SpellCheckLanguage,
                this.menuItem_Menu_Tools_UseAutomaticSpellCheck,
                this.menuItem_Menu_Tools_CheckSpelling,
                this.separator_Menu_Tools_Translate,
                this.menuItem_Menu_Tools_Translate});
            this.menuItem_Menu_Tools.Name = "menuItem_Menu_Tools";
            resources.ApplyResources(this.menuItem_Menu_Tools, "menuItem_Menu_Tools");
            // 
            // menuItem_Menu_Tools_SpellCheckLanguage
            // 
            this.menuItem_Menu_Tools_SpellCheckLanguage.Name = "menuItem_Menu_Tools_SpellCheckLanguage";
            resources.ApplyResources(this.menuItem_Menu_Tools_SpellCheckLanguage, "menuItem_Menu_Tools_SpellCheckLanguage");
            // 
            // menuItem_Menu_Tools_UseAutomaticSpellCheck
            // 
            this.menuItem_Menu_Tools_UseAutomaticSpellCheck.Name = "menuItem_Menu_Tools_UseAutomaticSpellCheck";
            resources.ApplyResources(this.menuItem_Menu_Tools_UseAutomaticSpellCheck, "menuItem_Menu_Tools_UseAutomaticSpellCheck");
            this.menuItem_Menu_Tools_UseAutomaticSpellCheck.Click += this.menuItem_Menu_Tools_UseAutomaticSpellCheck_Click;
            // 
            // menuItem_Menu_Tools_CheckSpelling
            // 
            this.menuItem_Menu_Tools_CheckSpelling.Name = "menuItem_Menu_Tools_CheckSpelling";
            resources.ApplyResources(this.menuItem_Menu_Tools_CheckSpelling, "menuItem_Menu_Tools_CheckSpelling");
            this.menuItem_Menu_Tools_CheckSpelling.Click += this.menuItem_Menu_Tools_CheckSpelling_Click;
            // 
            // separator_Menu_Tools_Translate
            // 
            this.separator_Menu_Tools_Translate.Name = "separator_Menu_Tools_Translate";
            resources.ApplyResources(this.separator_Menu_Tools_Translate, "separator_Menu_Tools_Translate");
            // 
            // menuItem_Menu_Tools_Translate
            // 
            this.menuItem_Menu_Tools_Translate.Name = "menuItem_Menu_Tools_Translate";
            resources.ApplyResources(this.menuItem_Menu_Tools_Translate, "menuItem_Menu_Tools_Translate");
            this.menuItem_Menu_Tools_Translate.Click += this.menuItem_Menu_Tools_Translate_Click;
            // 
            // controlToolStrip_Caption
            // 
            resources.ApplyResources(this.controlToolStrip_Caption, "controlToolStrip_Caption");
            this.controlToolStrip_Caption.Controls.Add(this.toolStripButton_Menu);
            this.controlToolStrip_Caption.Items.Add(this.toolStripButton_Menu);
            this.controlToolStrip_Caption.Name = "controlToolStrip_Caption";
            this.controlToolStrip_Caption.MoreButtonKind = Common.UI.Controls.ControlToolStrip.MoreButtonVisibility.Never;
            // 
            // toolStripButton_Menu
            // 
            this.toolStripButton_Menu.DropDownArrowVisible = false;
            this.toolStripButton_Menu.DropDownItems.AddRange(new ToolStripItem[] {
                this.menuItem_Menu_File,
                this.menuItem_Menu_Contact,
                this.menuItem_Menu_Tools});
            resources.ApplyResources(this.toolStripButton_Menu, "toolStripButton_Menu");
            this.toolStripButton_Menu.Name = "toolStripButton_Menu";
            this.toolStripButton_Menu.Style = Common.UI.Controls.ControlToolStrip.ButtonDisplayStyle.Image;
            this.toolStripButton_Menu.DropDownOpening += this.toolStripButton_Menu_DropDownOpening;
            // 
            // toolStripButton_RemoveMember
            // 
            resources.ApplyResources(this.toolStripButton_RemoveMember, "toolStripButton_RemoveMember");
            this.toolStripButton_RemoveMember.Name = "toolStripButton_RemoveMember";
            this.toolStripButton_RemoveMember.Click += this.toolStripButton_RemoveMember_Click;
            // 
            // FormDistributionList
            // 
            this.AcceptButton = this.stripButton_ActionButton;
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.CaptionToolStrip = this.controlToolStrip_Caption;
            this.ShowIcon = false;
            this.Controls.Add(this.controlToolStrip_Caption);
            this.IconLight = (Icon)resources.GetObject("$this.IconLight");
            this.KeyPreview = true;
            this.Name = "FormDistributionList";
            this.realPosition1.SetRestoreLocation(this, true);
            this.FormClosing += this.FormDistributionList_FormClosing;
            this.FormClosed += this.FormDistributionList_FormClosed;
            this.Load += this.FormDistributionList_Load;
            this.KeyDown += this.FormDistributionList_KeyDown;
            this.Controls.SetChildIndex(this.panel_Content, 0);
            this.Controls.SetChildIndex(this.controlToolStrip_Caption, 0);
            this.toolStrip_Center.ResumeLayout(false);
            this.toolStrip_Center.PerformLayout();
            this.panel_Content.ResumeLayout(false);
            this.panel_Content.PerformLayout();
            this.toolStrip_Left.ResumeLayout(false);
            this.toolStrip_Left.PerformLayout();
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.tableLayoutPanel_Main.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.realPosition1).EndInit();
            this.controlToolStrip_Caption.ResumeLayout(false);
            this.controlToolStrip_Caption.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
