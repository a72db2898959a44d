/*
 * Opens and tracks contact editor windows. The public static ShowContactForm overloads and
 * ShowContactFromMailAddress are the entry points. For a new contact, the folder-only overload
 * checks the chosen folder, or swaps in the account's special contact folder, before creating a
 * form. For an existing contact, the other overload reuses any form already open for an equal
 * contact, using a static list that each form's FormClosed handler trims. The private constructors
 * all chain to a parameterless one that wires icons, process-wide event subscriptions and
 * drag-drop forwarding. They then set the folder and clear the change flags last. Several
 * properties read the capabilities of the account behind the folder chosen in the folder picker.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.UI.Contacts;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlPanelSwitcher;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Contact;
using MailClient.Protocols;
using MailClient.Resources;
using MailClient.Resources.UI;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using static MailClient.UI.Controls.ControlHtmlEditor;
using MailClient.UI.Controls.ToolStripButtons;
using MailClient.Utils;
using MailClient.Storage.Synchronization;
using MailClient.Storage.Contact;
using MailClient.UI.Controls.ToolStripMenuItems;
using MailClient.Mail;
using MailClient.Accounts;
using MailClient.Protocols.CalDav;
using MailClient.Storage.Data;
using MailClient.Protocols.ZaltaVex;
using Licensing;
using MailClient.Common.UI.Controls.ControlButtons;
using Xilium.CefGlue.WindowsForms;
using Xilium.CefGlue;

namespace MailClient.UI.Forms
{
    [AppContextForm]
    public partial class formContact : BorderlessBaseFormWithToolbar
    {
        //FIELDS
        private readonly System.Drawing.Color textBoxImageListTint = System.Drawing.Color.FromArgb(0x99, 0x99, 0x99);
        /// <summary>
        /// Edit-state flags for the form; both folder-taking constructors reset fullNameChanged and
        /// companyChanged to false once setup is done, so a freshly opened form starts clean.
        /// </summary>
        private bool anythingChanged;
        private bool fullNameChanged;
        private bool companyChanged;
        /// <summary>
        /// Set only by the existing-contact constructor; a form opened through the folder-only
        /// constructor keeps this null.
        /// </summary>
        private ContactItem contact;
        /// <summary>
        /// Target folder for the contact; for an existing contact opened with a null folder
        /// argument it falls back to UIUtils.GetDefaultFolderContact().
        /// </summary>
        private Folder folder;
        /// <summary>
        /// Per-row editor collections grouped by kind; they are readonly, so the lists are never
        /// replaced, only their contents change.
        /// </summary>
        private readonly List<EmailControls> emailEditControls = new List<EmailControls>();
        private readonly List<TextControlPair> phoneEditControls = new List<TextControlPair>();
        private readonly List<TextControlPair> imEditControls = new List<TextControlPair>();
        private readonly List<TextControlPair> webpageEditControls = new List<TextControlPair>();
        private readonly List<TableLayoutPanel> addressControls = new List<TableLayoutPanel>();
        /// <summary>
        /// Detail editors keyed by a string field key, with disabledDetailsFields holding keys of
        /// fields that are switched off.
        /// </summary>
        private readonly Dictionary<string, EditControlPair> detailsEditControls = new Dictionary<string, EditControlPair>();
        private readonly HashSet<string> disabledDetailsFields = new HashSet<string>();
        private int oldGeneralTableLayoutHeight;
        private int oldDetailsTableLayoutHeight;
        private bool changingSize;
        private Size lastFormSize = new Size();
        private MailClient.Collections.BindableList<UICountryName> countriesList;
        private bool changingDetailsControls;
        private ContactName composedContactName = new ContactName();
        private bool changingOverviewControls;
        private UICertificatePriorityCollection certificates;
        /// <summary>
        /// Nullable folder reference, separate from the folder field above.
        /// </summary>
        private Folder? callbackFolder;
        private bool itemDeleted;
        /// <summary>
        /// Birthday bounds are taken from the WinForms DateTimePicker limits, so any accepted date
        /// can be shown by a picker control.
        /// </summary>
        private readonly DateTime minBirthdayValue = DateTimePicker.MinimumDateTime;
        private readonly DateTime maxBirthdayValue = DateTimePicker.MaximumDateTime;
        private bool itemModified;
        private bool loaded;
        LanguageList languageList = new LanguageList();
        bool removingUnsupportedFields;
        /// <summary>
        /// Previous text of the full-name and company boxes, both starting empty.
        /// </summary>
        private string oldtbFullName = string.Empty;
        private string oldtbCompany = string.Empty;

        /// <summary>
        /// Container for designer components; the fields after it are the form's child controls and
        /// menu items, named by tab or menu and role.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_PhonePurpose_Work;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_PhonePurpose_Fax;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_PhonePurpose_Car;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_PhonePurpose_Company;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_PhonePurpose_Home;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_PhonePurpose_FaxHome;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_PhonePurpose_Mobile;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_PhonePurpose_Other;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_PhonePurpose_OtherFax;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_PhonePurpose_Pager;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_PhonePurpose_ISDN;
        private MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid controlDataGrid_Security_Certificates;
        private MailClient.Common.UI.Controls.FlowLayoutPanelEx flowLayout_Security_CertificatesActions;
        private MailClient.Common.UI.Controls.ControlButton button_Security_CertificatesImport;
        private MailClient.Common.UI.Controls.ControlButton button_Security_CertificatesRemove;
        private MailClient.UI.Controls.TextBox.ControlContactCompanyTextBox text_Overview_Company;
        private MailClient.Common.UI.Controls.RightAlignedLabel label_Overview_Company;
        private MailClient.Common.UI.Controls.ControlButton button_Security_ViewCertificate;
        private MailClient.Common.UI.Controls.RightAlignedLabel label_Overview_Category;
        private MailClient.UI.Controls.ComboBoxCategory combo_Overview_Category;
        private MailClient.Common.UI.Controls.ControlPanelSwitcher.ControlPanelToolStripTabSwitcher controlPanelTabSwitcher1;
        private MailClient.Common.UI.Controls.ControlPanelSwitcher.SwitchPanel tabOverview;
        private MailClient.Common.UI.Controls.ControlPanelSwitcher.SwitchPanel tabDetails;
        private MailClient.Common.UI.Controls.ControlPanelSwitcher.SwitchPanel tabCertificate;
        private MailClient.Common.UI.Controls.RightAlignedLabel label_Details_Notes;
        private MailClient.UI.Controls.controlMessageEditor text_Details_Notes;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddEmail_Email;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddEmail_Work;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddEmail_Home;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddAddress_Work;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddAddress_Home;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddAddress_Other;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddPersonalDetails_Salutation;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddPersonalDetails_Nickname;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddPersonalDetails_Spouse;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddPersonalDetails_Children;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddPersonalDetails_Birthday;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddPersonalDetails_Anniversary;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddPersonalDetails_Hobbies;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddPersonalDetails_Gender;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddPersonalDetails_Languages;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddBusinessDetails_Department;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddBusinessDetails_Office;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddBusinessDetails_Profession;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddBusinessDetails_ManagersName;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddBusinessDetails_ManagersPhone;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddBusinessDetails_AssistantsName;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddBusinessDetails_AssistantsPhone;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddBusinessDetails_ReferredBy;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddBusinessDetails_BankAccount;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddBusinessDetails_FreebusyURL;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddBusinessDetails_CalendarURI;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddBusinessDetails_CalendarRequestURI;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_AddPersonalDetails_FileAs;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayout_Security_Certificates;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanel_Overview_General;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanel_Overview_BasicInfo;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayout_Details;
        private MailClient.Common.UI.Controls.ControlButtons.ControlCheckBox check_Details_Private;
        private MailClient.Common.UI.Controls.ContextMenuStripEx contextMenu_Avatar;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Avatar_ChangePicture;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Avatar_RemovePicture;
        private System.Windows.Forms.ToolStripSeparator menuItem_Avatar_Separator1;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Avatar_Copy;
        private MailClient.Common.UI.Controls.ContextMenuStripEx contextMenu_Purpose;
        private MailClient.RestoreState.RealPosition realPosition1;
        private MailClient.Common.UI.Controls.ControlPanelSwitcher.SwitchPanel tabAddresses;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripUnderlinedButton stripButton_Overview;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripUnderlinedButton stripButton_Details;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripUnderlinedButton stripButton_Addresses;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripUnderlinedButton stripButton_Certificate;
        private MailClient.Common.UI.Controls.SemiboldLabel label_General;
        private MailClient.Common.UI.Controls.SemiboldLabel label_PersonalDetails;
        private MailClient.Common.UI.Controls.SemiboldLabel label_BusinessDetails;
        private MailClient.Common.UI.Controls.SemiboldLabel label_WorkDetails;
        private MailClient.Common.UI.Controls.SemiboldLabel label_ContactInformation;
        private MailClient.Common.UI.Controls.LinkLabelEx linkLabel_AddContactInformation;
        private MailClient.UI.Controls.ControlChooseAvatar controlAvatar;
        private MailClient.Common.UI.Controls.RightAlignedLabel label_Overview_Attachments;
        private MailClient.UI.Controls.ControlAttachmentsNonMail controlAttachments;
        private MailClient.Common.UI.Controls.ControlButton toolStripButton_BrowseFiles;
        private MailClient.Common.UI.Controls.LinkLabelEx linkLabel_PersonalDetails;
        private MailClient.Common.UI.Controls.LinkLabelEx linkLabel_BusinessDetails;
        private MailClient.Common.UI.Controls.ContextMenuStripEx contextMenu_PersonalDetails;
        private MailClient.Common.UI.Controls.ContextMenuStripEx contextMenu_BusinessDetails;
        private MailClient.Common.UI.Controls.ContextMenuStripEx contextMenu_ContactInformation;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx toolStripMenuItem_Email;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx toolStripMenuItem_Phone;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx toolStripMenuItem_IM;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx toolStripMenuItem_Webpage;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanel_Overview_Left;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanel_Overview_Right;
        private MailClient.UI.Controls.TextBox.ControlContactJobTitleTextBox text_Overview_JobTitle;
        private MailClient.Common.UI.Controls.RightAlignedLabel label_Overview_JobTitle;
        private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayout_Addresses;
        private ToolStripItemsLoader toolStripItemsLoader_HtmlEditor;
        private MailClient.Common.UI.Controls.LinkLabelEx linkLabel_AddAddress;
        private MailClient.Common.UI.Controls.RightAlignedLabel label_Overview_Name;
        private MailClient.UI.Controls.ControlWithTextButton text_Overview_FullName;
        private MailClient.Common.UI.Controls.ContextMenuStripEx contextMenu_Addresses;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Work;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Home;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Other;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton stripButton_Attachment;
        /// <summary>
        /// Folder picker whose SelectedFolder drives SupportsHtml, UnsupportedFields and
        /// MaximumAllowedFields below, so changing the selection changes which account capabilities
        /// apply.
        /// </summary>
        private MailClient.UI.Controls.ToolStripButtons.ControlToolStripButtonContactFolders stripButtonContactFolders_Folder;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_File;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_File_Save;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_File_SaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_File_Print;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_File_Close;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Contact;
        private MailClient.UI.Controls.ToolStripMenuItems.ToolStripSelectCategory menuItem_Menu_Contact_Tag;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Contact_ForwardAsAttachment;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Contact_CopyToFolder;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Contact_MoveToFolder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Contact_ShowAsVCard;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Contact_Delete;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Tools;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Tools_SpellCheckLanguage;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Tools_UseAutomaticSpellCheck;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Tools_CheckSpelling;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Tools_NextMisspelled;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Tools_MarkAllMisspelled;
        private System.Windows.Forms.ToolStripSeparator separator_Menu_Tools_Translate;
        private MailClient.Common.UI.Controls.ToolStripMenuItemEx menuItem_Menu_Tools_Translate;
        private MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStrip controlToolStrip_Caption;
        private MailClient.UI.Controls.ToolStripButtons.ControlToolStripButtonMenu toolStripButton_Menu;

        /// <summary>
        /// Asks BaseAccountUtils whether the selected folder's account supports HTML contact
        /// content; with no selected folder, a null account is passed through.
        /// </summary>
        private bool SupportsHtml { get { return AccountSupportsHtml(stripButtonContactFolders_Folder.SelectedFolder?.Account); } }
        private static bool AccountSupportsHtml(IAccount account) { return BaseAccountUtils.AccountSupportsHtml(account, Program.AccountManager, ItemType.Contact); }
        /// <summary>
        /// Yields UnsupportedFields.None, meaning no field is treated as unsupported, when no
        /// folder is selected, the account is not an IContactAccount, or it reports no value.
        /// </summary>
        private UnsupportedFields UnsupportedFields { get { return (stripButtonContactFolders_Folder.SelectedFolder?.Account as IContactAccount)?.UnsupportedContactFields ?? UnsupportedFields.None; } }

        /// <summary>
        /// Returns the per-type limits map from the account's MaximumAllowedFields, or null when
        /// there is no contact account, the map is null, or the map lacks the requested type key; a
        /// type absent from the map therefore means no limit dictionary.
        /// </summary>
        private Dictionary<string, int>? MaximumAllowedFields(string type) { return (stripButtonContactFolders_Folder.SelectedFolder?.Account as IContactAccount) is IContactAccount account ? (account.MaximumAllowedFields?.ContainsKey(type) ?? false ? account.MaximumAllowedFields[type] : null) : null; }
        /// <summary>
        /// True unless the account flags MailingAndGps as unsupported; with UnsupportedFields.None
        /// this is true.
        /// </summary>
        private bool SupportMailingAndGPSFields { get { return !UnsupportedFields.HasFlag(UnsupportedFields.MailingAndGps); } }


        #region Constructors

        //
        // Control() constructor
        //
        private formContact()
        {
            // Must run first, because every following line touches controls that
            // InitializeComponent creates.
            InitializeComponent();
            stripButton_ActionButton.ImageList = MultiResImageResources.Save;
            // Chained assignment gives the caption attachment button and the browse-files button
            // the same image list.
            stripButton_Attachment.ImageList = toolStripButton_BrowseFiles.ImageList = MultiResImageResources.Attachment;
            stripButton_Overview.ImageList = MultiResImageResources.UserOutline;
            stripButton_Addresses.ImageList = MultiResImageResources.Location;
            stripButton_Certificate.ImageList = MultiResImageResources.Sign;
            stripButton_Details.ImageList = MultiResImageResources.Details;

            //We can't use a native control because this toolstrip is inside a tablelayoutpanel which doesn't work with native controls
            stripButton_Attachment.CanUseNativeControl = false;
			
            // Skipped in the designer so the design surface does not subscribe to singletons or
            // touch Program state.
            if (!UIUtils.DesignMode)
            {
                // The IM manager and culture changer now hold delegates referencing this form, so
                // the form stays reachable from them while these handlers remain attached.
                IM.IMManager.Instance.IMStatusChanged += IMManager_IMStatusChanged;
                CultureChanger.Instance.CultureChanged += CultureChanger_CultureChanged;

                // Both history menus call the same MoveOrCopyToFolder; the boolean argument picks
                // move (true) or copy (false) for the chosen folder.
                Program.MoveToFolderHistory.SetupMenuItemEvents(menuItem_Menu_Contact_MoveToFolder, FolderType.Contact, f => MoveOrCopyToFolder(f, true));
                Program.CopyToFolderHistory.SetupMenuItemEvents(menuItem_Menu_Contact_CopyToFolder, FolderType.Contact, f => MoveOrCopyToFolder(f, false));
            }

            //Create a hook to the InnerControl of composed controls instead of subscribing to properties advancedEdit and AdvancedEditControl which are only accesible after initialization
            ((ControlTextBox)(object)text_Overview_FullName.EmbeddedControl).TextChanged += text_Overview_FullName_TextChanged;

            //Allow image pasting from clipboard/drag and drop
            text_Details_Notes.WebBrowser.InsertImagesAsBase64Encoded = true;

            // Windows 11 is borked and doesn't accept drag and drops inside the web browser...
            text_Details_Notes.WebBrowser.DragEnter += (sender, e) =>
            {
                // Forwards the web browser's drag events to the form's own OnDragEnter and
                // OnDragDrop, so dropping onto the notes editor goes through the form's drag-drop
                // handling.
                OnDragEnter(e);
            };
            text_Details_Notes.WebBrowser.DragDrop += (sender, e) =>
            {
                OnDragDrop(e);
            };

            // Menu icons are assigned in code after InitializeComponent, matching the caption
            // buttons above.
            menuItem_Menu_File_Print.ImageList = MultiResImageResources.Print;
            menuItem_Menu_File_Save.ImageList = MultiResImageResources.Save;
            menuItem_Menu_Contact_MoveToFolder.ImageList = MultiResImageResources.MoveToFolder;
            menuItem_Menu_Contact_CopyToFolder.ImageList = MultiResImageResources.CopyToFolder;
            menuItem_Menu_Contact_Tag.ImageList = MultiResImageResources.TagOutline;
            menuItem_Menu_Contact_Delete.ImageList = MultiResImageResources.Trash;
            menuItem_Menu_Tools_SpellCheckLanguage.ImageList = MultiResImageResources.SpellcheckLanguage;
            menuItem_Menu_Tools_CheckSpelling.ImageList = MultiResImageResources.Spellcheck;
    }

        /// <summary>
        /// Creates a new empty contact form.
        /// </summary>
        /// <param name="folder">Parent folder.</param>
        private formContact(Folder folder) : this()
        {
            // New-contact form: contact stays null and the folder picker is preset to the given
            // folder.
            this.folder = folder;
            this.stripButtonContactFolders_Folder.SelectedFolder = folder;
            // Change flags are cleared after the picker is assigned, so the form opens unmodified
            // whatever that assignment triggers.
            Changed = false;
            fullNameChanged = false;
            companyChanged = false;
        }

        /// <summary>
		/// Creates a new contact form and displays specified contact item.
		/// </summary>
		/// <param name="contact">Contact item to display.</param>
		/// <param name="folder">Contact folder of the contact item.</param>
        private formContact(ContactItem contact, Folder folder) : this()
        {
            // For folders flagged SubContacts, a prefetch of all data for this contact is started
            // as a long operation. Any exception from the prefetch is swallowed and the delegate
            // returns true either way, so a failed prefetch does not stop the form from opening.
            if (contact.Folder.Flags.HasFlag(FolderFlags.SubContacts))
            { // Start loadingData of contactFolders immediately, so when it will be needed, they will be already prefetched
                Program.LongOperationService.AwaitTaskAsLongOperation<bool>(MailClient.Resources.UI_base.Loading, async delegate (CancellationToken ct)
                {
                    // This sometimes throwns 'There is no subcontact manager'
                    // Have to await the prefetch anyway, because we need all of the links loaded as well

                    try { await contact.Folder.ContactItems.PrefetchAsync(new[] { contact }, PrefetchType.All, SynchronizationPriority.Immediate, ct).ConfigureAwait(false); } catch { }
                    // The result is a fixed true; callers cannot tell a failed prefetch from a
                    // successful one.
                    return true;
                });
            }

            // With a null folder argument the stored folder falls back to the default contact
            // folder. The action button is then disabled and the folder picker hidden, so the user
            // cannot pick a target folder for the contact.
            this.contact = contact;
            this.folder = folder ?? UIUtils.GetDefaultFolderContact();
            if (folder == null)
            {
                ActionButton.Enabled = false;
                stripButtonContactFolders_Folder.Visibility = ToolStripItemVisibility.Hidden;
            }
            else
                stripButtonContactFolders_Folder.SelectedFolder = folder;
            // Called only after the folder field and picker are set.
            AttachFolderCallbacks();

            fullNameChanged = false;
            companyChanged = false;

            // Binds the category combo to the contact item so its categories show and edit through
            // the item.
            combo_Overview_Category.SetItemAsSource(contact, ItemType.Contact);
            // Cleared last so that loading the category source does not leave the form marked as
            // changed.
            Changed = false;
        }

        #endregion


        #region Contact form events

        /// <summary>
        /// Persists the width only in the Normal window state, so a maximized or minimized width
        /// never overwrites the saved setting.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if(WindowState == FormWindowState.Normal)
                Program.Settings.FormContactWidth = Width;
        }

        //
        // Occurs when user requested to create new contact item using the form creation method.
        //
        public static void ShowContactForm(Folder folder)
        {
            // Checks run in this order: associated category first, then physical folder, then
            // contact folder type. A folder with an associated category name therefore opens a
            // form in the account's Contact special folder with that category preselected, before
            // IsPhysical is even checked.
            folder = AccountUtils.GetSubstituteFolder(folder, FolderType.Contact);

            // Create a new form.
            if(folder.AssociatedCategoryName != null)
            {
                // The form targets the account's Contact special folder rather than the passed
                // folder; only the category name is carried over.
                var formContact = new formContact(folder.Account.GetSpecialFolder(SpecialFolderType.Contact, false));
                formContact.combo_Overview_Category.SetSource(new string[] { folder.AssociatedCategoryName }, ItemType.Contact);
                formContact.Show();
                return;
            }

            // Non-physical folders without an associated category are rejected with an error box
            // and no form.
            if(!folder.IsPhysical)
            {
                MailClient.Common.UI.MessageBox.Show(MailClient.Resources.UI.Forms.YouCantAddContactToAllContactsFolder, MailClient.Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else if(!folder.Type.HasFlag(FolderType.Contact))
            {
                // For a physical folder that is not a contact folder, the account's ContactAlt
                // special folder is tried, falling back to the same folder when none exists. In
                // that fallback the type check below fails again and the user is asked to pick a
                // contact list.
                folder = folder.Account.GetSpecialFolder(SpecialFolderType.ContactAlt, false) ?? folder;
                if(!folder.Type.HasFlag(FolderType.Contact))
                {
                    MailClient.Common.UI.MessageBox.Show(MailClient.Resources.UI.Forms.PleaseSelectAContactList, MailClient.Resources.UI.Forms.CannotCreateNewContact, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Reached only when the substitute folder is a contact folder.
                var formContactInvalidFolder = new formContact(folder);
                formContactInvalidFolder.Show();
                return;
            }

            // Physical contact folder: the form opens directly on it.
            var formContactValid = new formContact(folder);
            formContactValid.Show();
        }


        /// <summary>
        /// Process-wide registry of open contact forms, created lazily on the first call of the
        /// ContactItem overload. Entries are added when a form is created and removed by
        /// form_FormClosed; lookup uses ContactItem.Equals.
        /// </summary>
        private static List<KeyValuePair<ContactItem, formContact>> openedContactForms;
        //
        // Occurs when user requested to display contact item details.
        //
        public static formContact ShowContactForm(ContactItem contact, Folder? folder = null, UIContactPage focusedPage = UIContactPage.General)
        {
            // If an open form already holds an equal contact, it is restored and returned, and
            // focusedPage is ignored on this path.
            if (openedContactForms != null)
            {
                foreach (var openForm in openedContactForms)
                    if (openForm.Key.Equals(contact))
                    {
                        openForm.Value.Restore();
                        return openForm.Value;
                    }
            }
            else
                openedContactForms = [];

            // Create a new form.
            folder ??= contact.Folder.IsPhysical ? AccountUtils.GetSubstituteFolder(contact.Folder, FolderType.Contact) : UIUtils.GetDefaultFolderContact();
            // When folder was null it was resolved above: a physical contact folder gives its
            // substitute contact folder, any other gives the default contact folder.
            var form = new formContact(contact, folder);

            // Registered before showing, so a second request for the same contact finds this form
            // at once.
            openedContactForms.Add(new(contact, form));
            form.FormClosed += form_FormClosed;
            // Restore brings the new form up; tab activation follows it.
            form.Restore();

            // General needs no action. Details also focuses the notes browser on LoadEnd; that
            // handler stays attached, so every later load of the browser focuses it again.
            if (focusedPage == UIContactPage.Details)
            {
                form.controlPanelTabSwitcher1.ActivatePanel(form.tabDetails);
                form.text_Details_Notes.WebBrowser.LoadEnd += (a, b) =>
                {
                    form.text_Details_Notes.WebBrowser.Focus();
                };
            }
            else if (focusedPage == UIContactPage.Addresses)
                form.controlPanelTabSwitcher1.ActivatePanel(form.tabAddresses);
            else if (focusedPage == UIContactPage.Security)
                form.controlPanelTabSwitcher1.ActivatePanel(form.tabCertificate);


            // The returned form is the new one here, or the existing one from the early return
            // above.
            return form;
        }

        /// <summary>
        /// Builds an unsaved ContactItem from a mail address and opens it like an existing contact.
        /// Name and FileAs are set only when the display name parses. FileAs is composed from the
        /// parsed name with an empty second argument.
        /// </summary>
        public static formContact ShowContactFromMailAddress(MailAddress address, Folder folder = null)
        {
            //Create contact item based on MailAddress info. To populate page shortly after showing the page/form, before the app looks into upstream.
            var contact = new ContactItem();
            if (ContactName.TryParse(address.Name, out var name))
            {
                contact.Name = name;
                contact.FileAs = CommonOperations.ComposeAlias(name, string.Empty);
            }
            // The avatar is looked up by address and converted to stored data immediately, using
            // whatever image the avatar manager returns at this moment.
            contact.Avatar = AvatarHelper.ToData(Program.AvatarManager.TryFindAvatarMaybeAsync(address.Address).Image);

            // Only a parseable address is added, under the key EMAIL_1; an address that fails
            // MailAddress.TryCreate yields a contact with no email.
            if (MailAddress.TryCreate(address.Address, out var mailAddress))
                contact.Emails.Add(new ContactEmail(mailAddress, "EMAIL_1"));

            // Open the contact item.
            return ShowContactForm(contact, folder, UIContactPage.General);
        }

        /// <summary>
        /// Removes the registry entry whose form raised the event. The break is required: removing
        /// from a List during foreach would make the next iteration throw
        /// InvalidOperationException.
        /// </summary>
        private static void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            foreach (var openForm in openedContactForms)
                if (openForm.Value == sender)
                {
                    openedContactForms.Remove(openForm);
                    break;
                }
        }

        // File attachments can't/shouldn't be removed, because MIDAS webmail interface will be handling only one attachment format.
        private void Text_General_Notes_ToolBarEditContextMenuOpening(object sender, MailClient.UI.Controls.ControlHtmlEditor.ToolBarEditContextMenuOpeningEventArgs e)
        {
            // The remove action is disabled only for the attachment strip button; every other
            // toolbar item keeps it enabled.
            e.RemoveButtonEnabled = e.ToolStripItem != this.stripButton_Attachment;
        }
        #endregion
    }
}
