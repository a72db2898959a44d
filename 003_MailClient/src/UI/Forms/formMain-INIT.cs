/*
 * Sets up the main window once, in its constructor, with every change wrapped between
 * SuspendLayout and ResumeLayout. InitializeComponent runs first because every later step reads
 * controls it creates. The constructor then wires the search box and the category helper, pairs
 * toolbar buttons with menu items for each item kind, and builds two lookup tables: one from item
 * types to sidebar boxes and one from view kinds to view control types. A touch caption button is
 * added when touch input is supported. Outside the designer, it subscribes to account and settings
 * changes, initializes the tool strip loaders, assigns images, hooks the move and copy folder
 * histories, and hides entries for features the branding does not include.
 */
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Forms;
using MailClient.Common.UI.ImageList;
using MailClient.IM;
using MailClient.Import;
using MailClient.Mail;
using MailClient.Protocols;
using MailClient.Security;
using MailClient.Settings;
using MailClient.Storage;
using MailClient.Storage.Data;
using MailClient.Storage.Application;
using MailClient.UI.Categories;
using MailClient.UI.Controls;
using MailClient.UI.Controls.ControlSidebar;
using MailClient.UI.Controls.MainViewControls;
using MailClient.UI.Shortcuts;
using MailClient.Widget;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using ImageList = MailClient.Common.UI.ImageList.ImageList;


namespace MailClient.UI.Forms
{
    public partial class formMain : BorderlessBaseFormWithToolbar, IToolStripEditable
    {
        /// <summary>
        /// Fixed layout limits for the panels, sidebar, header and search bar. They are readonly
        /// and set only by these initializers, so they cannot change after construction.
        /// </summary>
        private readonly int minPanelWidth = 280;
        private readonly int defaultSidebarMaxWidth = 230;
        private readonly int defaultHeaderHeight = 40;
        private readonly int maxSearchBarWidth = 400;
        /// <summary>
        /// Created by the field initializer, one instance per form, before the constructor body
        /// runs.
        /// </summary>
        private readonly ViewModifiers viewModifiers = new();
        /// <summary>
        /// Each ToolStripPair links a toolbar button to the menu item for the same action. The
        /// constructor fills one list per item kind, and a control may sit in more than one list:
        /// the forward-as-attachment button and menu item are in both the mail list and the note
        /// list.
        /// </summary>
        private readonly List<ToolStripPair> mailToolStripPairs = new();
        private readonly List<ToolStripPair> contactToolStripPairs = new();
        private readonly List<ToolStripPair> noteToolStripPairs = new();

        /// <summary>
        /// DefaultValue only tells the designer and property grid which value counts as the
        /// default, so that value is not serialized. The actual starting value comes from the
        /// initializer, so the two must be kept equal.
        /// </summary>
        [DefaultValue(true)]
        public bool LeftSidebarVisible { get; set; } = true;
        /// <summary>
        /// Same pattern as LeftSidebarVisible: the attribute and the initializer both say true.
        /// </summary>
        [DefaultValue(true)]
        public bool RightSidebarVisible { get; set; } = true;
        private string currentToolStripConfiguration = string.Empty;
        /// <summary>
        /// A dedicated private, readonly object used for lock statements, so the lock identity
        /// cannot change and code outside this class cannot lock on the same object.
        /// </summary>
        private readonly object injectCustomerEmailsLock = new object();

        /// <summary>
        /// Takes no arguments; everything it uses comes from designer-created fields and static
        /// classes such as Program, BrandingUtils and the resource classes.
        /// </summary>
        public formMain()
        {
            // Must stay paired with the ResumeLayout at the end of the constructor, so the
            // designer code and every property change below cause a single layout pass. Any new
            // setup code belongs between the two calls.
            this.SuspendLayout();

            /////////////////////////////////////////////////////////////////////////////////
            this.InitializeComponent();
            /////////////////////////////////////////////////////////////////////////////////

            this.animator = new RotationAnimator(this.components, 1500);
            // Attached once per form. The handler supplies the view provider that the search box
            // requests through this event, and ShowHistoryOnFocus makes the box show its search
            // history when it gains focus.
            controlSearchHeader.MainSearchTextBox.ViewProviderNeeded += controlSearchHeader_ViewProviderNeeded;
            controlSearchHeader.MainSearchTextBox.ShowHistoryOnFocus = true;
            this.categoriesMenuPart = new MarkButtonCategoriesHelper(this.stripButton_Mark);
            // The helper wraps the Mark button and reports category edits through this event. The
            // subscription must follow the helper's creation because the event belongs to the new
            // instance.
            this.categoriesMenuPart.CategoryChanged += this.stripButton_Category_CategoriesChanged;

            /////////////////////////////////////////////////////////////////////////////////
            this.mailToolStripPairs.Add(new(this.stripButton_ReplyAll, this.menuItem_Reply_ReplyAll));
            // Mail pairs are added one per action, button first and menu item second. The plain
            // Reply button gets no pair here; only ReplyAll does.
            this.mailToolStripPairs.Add(new(this.stripButton_Forward, this.menuItem_Forward_Forward));
            this.mailToolStripPairs.Add(new(this.stripButton_ForwardAsAttachment, this.menuItem_Forward_ForwardAsAttachment));
            this.mailToolStripPairs.Add(new(this.stripButton_ForwardAsOriginal, this.menuItem_Forward_ForwardAsOriginal));
            this.mailToolStripPairs.Add(new(this.stripButton_Resend, this.menuItem_Forward_Resend));
            this.mailToolStripPairs.Add(new(this.stripButton_FollowUp, this.menuItem_Mark_FollowUp));
            this.mailToolStripPairs.Add(new(this.stripButton_MarkAsRead, this.menuItem_Mark_MarkAsRead));
            this.mailToolStripPairs.Add(new(this.stripButton_MarkAsUnread, this.menuItem_Mark_MarkAsUnread));
            this.mailToolStripPairs.Add(new(this.stripButton_Archive, this.menuItem_Mark_MoveToArchive));
            this.mailToolStripPairs.Add(new(this.stripButton_MoveToJunk, this.menuItem_Mark_MoveToJunk));
            this.mailToolStripPairs.Add(new(this.stripButton_MoveToInbox, this.menuItem_Mark_MoveToInbox));
            
            /////////////////////////////////////////////////////////////////////////////////
            this.contactToolStripPairs.Add(new(this.stripButton_PhoneList, this.menuItem_List_Phone));
            // Contact pairs cover the four list views (phone list, by company, by location and
            // custom), each button matched with its List menu entry.
            this.contactToolStripPairs.Add(new(this.stripButton_ByCompany, this.menuItem_List_ByCompany));
            this.contactToolStripPairs.Add(new(this.stripButton_ByLocation, this.menuItem_List_ByLocation));
            this.contactToolStripPairs.Add(new(this.stripButton_CustomView, this.menuItem_List_Custom));
            
            /////////////////////////////////////////////////////////////////////////////////
            this.noteToolStripPairs.Add(new(this.stripButton_ForwardAsAttachment, this.menuItem_Forward_ForwardAsAttachment));
            
            /////////////////////////////////////////////////////////////////////////////////
            this.displayTypeToSidebarInfo = new Dictionary<DisplayItemType, SidebarBoxInfo>()
            {
                { DisplayItemType.Mail, this.leftSpine1.MailsInfo },
                { DisplayItemType.Event, this.leftSpine1.EventsInfo },
                { DisplayItemType.Task, this.leftSpine1.TasksInfo },
                { DisplayItemType.Contact, this.leftSpine1.ContactsInfo },
                { DisplayItemType.IndexedAttachment, this.leftSpine1.IndexedAttachmentsInfo },
                { DisplayItemType.Note, this.leftSpine1.NotesInfo },
                { DisplayItemType.Widget, this.leftSpine1.WidgetsInfo },
                { DisplayItemType.Chat, this.leftSpine1.ChatInfo },
            };

            // Maps each view kind to the control type that shows it and to an instance, if one
            // exists. Only NoItems starts with an instance, the designer's labelNoItems, whose
            // runtime type is taken with GetType. Every other entry holds null, so this
            // constructor creates no view control.
            this.displayItemViewToControl = new Dictionary<DisplayItemView, Tuple<Type, Control>>()
            {
                { DisplayItemView.NoItems, new(this.labelNoItems.GetType(), this.labelNoItems) },
                { DisplayItemView.Widget, new(typeof(ControlMainViewWidget), null) },
                { DisplayItemView.Mail, new(typeof(ControlMainViewMail), null) },
                { DisplayItemView.Event, new (typeof(ControlMainViewEvent), null) },
                { DisplayItemView.Task, new (typeof(ControlMainViewTask), null) },
                { DisplayItemView.Contact, new (typeof(ControlMainViewContact), null) },
                { DisplayItemView.Note, new(typeof(ControlMainViewNote), null) },
                { DisplayItemView.IndexedAttachment, new(typeof(ControlMainViewIndexedAttachment), null) },
                { DisplayItemView.Chat, new(typeof(ControlMainViewChat), null) },
            };

            /////////////////////////////////////////////////////////////////////////////////
            if (CommonTouchManager.TouchInputSupport)
            {
                // The stored setting is copied into the touch manager before the button is built,
                // so the button's Checked state, read back from the manager a few lines below,
                // matches the saved choice.
                CommonTouchManager.TouchInputEnabled = Program.Settings.TouchInputEnabled;
                // A caption-bar button identified by the tag "touchInput", using the touch image
                // set and a localized tooltip.
                var touchButton = new BorderlessForm.CaptionButtonInfo()
                {
                    Tag = "touchInput",
                    ImageList = MultiResImageResources.FormTouch,
                    ToolTipCaption = Resources.UI.Forms.TouchInput,
                    Checked = CommonTouchManager.TouchInputEnabled,
                };
                // The lambda ignores the sender and event arguments and simply calls
                // switchTouchInput.
                touchButton.Click += (sender, e) => { switchTouchInput(); };
                // Added to the form's extra caption buttons. This runs only when touch input is
                // supported, so on other machines the button does not exist.
                this.AdditionalButtons.Add(touchButton);
            }

            /////////////////////////////////////////////////////////////////////////////////
            if (UIUtils.DesignMode == false)
            {
                /////////////////////////////////////////////////////////////////////////////
                ShortcutManager.ChangeShortcutsForForm(this);

                // Nothing in this block runs in the designer. The window and title bar icons come
                // from the branding, and the caption is the product name from the application
                // metadata.
                this.Icon = BrandingUtils.ApplicationIcon;
                this.TitlebarIcon = BrandingUtils.ApplicationTitlebarIcon;
                this.Text = Application.ProductName;
                this.AllowIconInvert = false;
                this.stripButton_Snooze.DropDown!.Tag = false; // to show initializing not done (in formMain_ControlPanel_ToolStripConfiguration_Change)

                /////////////////////////////////////////////////////////////////////////////
                // prompt for search:
                controlSearchHeader.SearchPlaceholderText = Resources.UI.Controls_base.SearchWithHelp;

                /////////////////////////////////////////////////////////////////////////////
                Program.AccountManager.Accounts.CollectionChanged += Accounts_CollectionChanged;

                /////////////////////////////////////////////////////////////////////////////
                Program.Settings.ValueStored += Settings_ValueStored;

                /////////////////////////////////////////////////////////////////////////////
                this.toolStripItemsLoader_Contact.GettingDefaultConfig += ToolStripItemsLoader_GettingDefaultConfig;
                // The contact, note and task loaders share one handler for GettingDefaultConfig.
                // The mail, event, attachments and chat loaders get no such handler here.
                this.toolStripItemsLoader_Note.GettingDefaultConfig += ToolStripItemsLoader_GettingDefaultConfig;
                this.toolStripItemsLoader_Task.GettingDefaultConfig += ToolStripItemsLoader_GettingDefaultConfig;

                /////////////////////////////////////////////////////////////////////////////
                this.toolStripItemsLoader_Mail.Init();
                // Together with the mail loader on the previous line, all seven loaders are
                // initialized only after the handlers above are attached. If Init raises
                // GettingDefaultConfig, the shared handler therefore already receives it.
                this.toolStripItemsLoader_Contact.Init();
                this.toolStripItemsLoader_Event.Init();
                this.toolStripItemsLoader_Task.Init();
                this.toolStripItemsLoader_Note.Init();
                this.toolStripItemsLoader_Attachments.Init();
                this.toolStripItemsLoader_Chat.Init();

                ///////////////////////////////////////////////////////////////////////////////
                this.stripButton_EditNote.Text = Resources.UI.Controls_base.EditNote;

                /////////////////////////////////////////////////////////////////////////////
                // tool strip item image
                this.stripButton_Reply.ImageList = MultiResImageResources.Reply;
                // Toolbar images are assigned as ImageList sets from MultiResImageResources.
                // Several buttons share one set, such as the trash image for both delete buttons
                // and the save image for Save and SaveAs.
                this.stripButton_Forward.ImageList = MultiResImageResources.Forward;
                this.stripButton_ForwardAsAttachment.ImageList = MultiResImageResources.ForwardAsAttachment;
                this.stripButton_ForwardAsOriginal.ImageList          = MultiResImageResources.ForwardAsOriginal;
                this.stripButton_Delete.ImageList                     = MultiResImageResources.Trash;
                this.stripButton_DeleteChatMessage.ImageList          = MultiResImageResources.Trash;
                this.stripButton_Tag.ImageList                        = MultiResImageResources.TagOutline;
                this.stripButton_FollowUp.ImageList                   = MultiResImageResources.FlagOutline;
                this.stripButton_Print.ImageList                      = MultiResImageResources.Print;
                this.stripButton_MoveToFolder.ImageList               = MultiResImageResources.MoveToFolder;
                this.stripButton_MoveToInbox.ImageList                = MultiResImageResources.MoveToInbox;
                this.stripButton_MoveToJunk.ImageList                 = MultiResImageResources.Junk;
                this.stripButton_ActionButton.ImageList               = MultiResImageResources.New;
                this.stripButton_Refresh.ImageList                    = MultiResImageResources.Refresh;
                // The Operations button starts with the ErrorRed set, while the Operations menu
                // items further down use Refresh.
                this.stripButton_Operations.ImageList                 = MultiResImageResources.ErrorRed;
                this.stripButton_Save.ImageList                       = MultiResImageResources.Save;
                this.stripButton_Forward.ImageList                    = MultiResImageResources.Forward;
                this.stripButton_MarkAsRead.ImageList                 = MultiResImageResources.Read;
                this.stripButton_MarkAsUnread.ImageList               = MultiResImageResources.Unread;
                this.stripButton_Archive.ImageList                    = MultiResImageResources.Archive;
                this.stripButton_Day.ImageList                        = MultiResImageResources.Day;
                this.stripButton_MoveToFolder.ImageList               = MultiResImageResources.MoveToFolder;
                this.stripButton_SaveAs.ImageList                     = MultiResImageResources.Save;
                this.stripButton_Edit.ImageList                       = MultiResImageResources.Edit;
                this.stripButton_EditNote.ImageList                   = MultiResImageResources.Note;
                this.stripButton_ReplyAll.ImageList                   = MultiResImageResources.ReplyAll;
                this.stripButton_CreateTaskFromMessage.ImageList      = MultiResImageResources.CreateTask;
                this.stripButton_CreateEventFromMessage.ImageList     = MultiResImageResources.CreateEvent;
                // Snooze and WatchForReply here match the images given to their Actions menu
                // counterparts further down.
                this.stripButton_Snooze.ImageList                     = MultiResImageResources.Snooze;
                this.stripButton_WatchForReply.ImageList              = MultiResImageResources.WatchOutline;
                this.stripButton_AttachmentsForward.ImageList         = MultiResImageResources.Forward;
                this.stripButton_ForwardAsAttachment.ImageList        = MultiResImageResources.ForwardAsAttachment;
                this.stripButton_TaskDetail.ImageList                 = MultiResImageResources.Details;
                this.stripButton_Resend.ImageList                     = MultiResImageResources.Resend;
                this.stripButton_ForwardAsOriginal.ImageList          = MultiResImageResources.ForwardAsOriginal;
                this.stripButton_TaskList.ImageList                   = MultiResImageResources.List;
                this.stripButton_Mark.ImageList                       = MultiResImageResources.Mark;
                this.stripButton_WorkWeek.ImageList                   = MultiResImageResources.WorkWeek;
                this.stripButton_Week.ImageList                       = MultiResImageResources.Week;
                this.stripButton_UpcomingDays.ImageList               = MultiResImageResources.UpcomingEvent;
                this.stripButton_Month.ImageList                      = MultiResImageResources.Month;
                this.stripButton_Agenda.ImageList                     = MultiResImageResources.Agenda;
                this.stripButton_HidePast.ImageList                   = MultiResImageResources.HidePast;
                this.stripButton_MarkAsCompleted.ImageList            = MultiResImageResources.Tick;
                // The four contact list buttons use the same image sets as their paired List menu
                // items set further down, so a button and its menu entry look alike.
                this.stripButton_PhoneList.ImageList                  = MultiResImageResources.PhoneOutline;
                this.stripButton_ByCompany.ImageList                  = MultiResImageResources.Company;
                this.stripButton_ByLocation.ImageList                 = MultiResImageResources.Location;
                this.stripButton_CustomView.ImageList                 = MultiResImageResources.CustomView;
                this.stripButton_BusinessCards.ImageList              = MultiResImageResources.BusinessCard;
                this.stripButton_CopyToFolder.ImageList               = MultiResImageResources.CopyToFolder;
                this.stripButton_AttachmentsList.ImageList            = MultiResImageResources.List2;
                this.stripButton_AttachmentsCards.ImageList           = MultiResImageResources.Cards;
                this.stripButton_OpenParentItem.ImageList             = MultiResImageResources.OpenFile;
                this.stripButton_AttachmentsForward.ImageList         = MultiResImageResources.Forward;
                this.stripButton_People.ImageList                     = MultiResImageResources.UserOutline;
                this.stripButton_QuickActions.ImageList               = MultiResImageResources.QuickAction;

                // Items of the New menu, one image per kind of item that can be created.
                this.menuItem_New_Mail.ImageList                      = MultiResImageResources.Mail;
                this.menuItem_New_Event.ImageList                     = MultiResImageResources.Day;
                this.menuItem_New_Task.ImageList                      = MultiResImageResources.Task;
                this.menuItem_New_Contact.ImageList                   = MultiResImageResources.UserOutline;
                this.menuItem_New_DistributionList.ImageList          = MultiResImageResources.DistributionList;
                this.menuItem_New_Note.ImageList                      = MultiResImageResources.Note;
                this.menuItem_New_OnlineMeeting.ImageList             = MultiResImageResources.OnlineMeeting;
                this.menuItem_New_ChatMessage.ImageList               = MultiResImageResources.Chat;
                this.menuItem_New_ChatChannel.ImageList               = MultiResImageResources.Threads;

                // The Actions menu task and meeting entries reuse the create-task and create-event
                // images of the matching toolbar buttons.
                this.menuItem_Actions_Task.ImageList = MultiResImageResources.CreateTask;
                this.menuItem_Actions_Meeting.ImageList = MultiResImageResources.CreateEvent;

                // The export and import entries of the File menu.
                this.menuItem_File_Export.ImageList = MultiResImageResources.Export;
                this.menuItem_File_Import.ImageList = MultiResImageResources.Import;

                // Same sets as the paired list buttons above, which keeps each contact pair
                // consistent.
                this.menuItem_List_Phone.ImageList = MultiResImageResources.PhoneOutline;
                this.menuItem_List_ByCompany.ImageList = MultiResImageResources.Company;
                this.menuItem_List_ByLocation.ImageList = MultiResImageResources.Location;
                this.menuItem_List_Custom.ImageList = MultiResImageResources.CustomView;

                // Chat toolbar buttons. Invite member, add contacts and contact pairing all share
                // the NewContact image, and show profile reuses the business card image.
                this.stripButton_Offline.ImageList                    = MultiResImageResources.Offline;
                this.stripButton_ChatThreadReply.ImageList            = MultiResImageResources.Threads;
                this.stripButton_ChatAddReaction.ImageList            = MultiResImageResources.Smile;
                this.stripButton_ChatShareMessage.ImageList           = MultiResImageResources.Share;
                this.stripButton_ChatSaveMessage.ImageList            = MultiResImageResources.Save;
                this.stripButton_ChatRemindMeMessage.ImageList        = MultiResImageResources.Reminder;
                this.stripButton_ChatInviteMemberMessage.ImageList    = MultiResImageResources.NewContact;
                this.stripButton_ChatAddContacts.ImageList            = MultiResImageResources.NewContact;
                this.stripButton_ChatFileTransfers.ImageList          = MultiResImageResources.FileTransfer;
                this.stripButton_ChatContactPairing.ImageList         = MultiResImageResources.NewContact;
                this.stripButton_ChatAuthorizationRequests.ImageList  = MultiResImageResources.AuthorizationRequests;
                this.stripButton_ChatShowProfile.ImageList            = MultiResImageResources.BusinessCard;
                // The status button starts with the image for OnlineStatus.Unknown. Each status
                // menu item below gets the image of its own status from the same manager.
                this.stripButton_ChatChangeStatus.ImageList           = OnlineStatusManager.GetOnlineStatusImageList(OnlineStatus.Unknown);

                this.menuItem_ChatStatus_Online.ImageList             = OnlineStatusManager.GetOnlineStatusImageList(OnlineStatus.Online);
                this.menuItem_ChatStatus_FreeForChat.ImageList        = OnlineStatusManager.GetOnlineStatusImageList(OnlineStatus.FreeForChat);
                this.menuItem_ChatStatus_Away.ImageList               = OnlineStatusManager.GetOnlineStatusImageList(OnlineStatus.Away);
                this.menuItem_ChatStatus_NotAvailable.ImageList       = OnlineStatusManager.GetOnlineStatusImageList(OnlineStatus.NotAvailable);
                // Overrides this item's caption with the NotAvailable text from the IM resources.
                this.menuItem_ChatStatus_NotAvailable.Text            = Resources.IM.IM_base.NotAvailable;
                this.menuItem_ChatStatus_DoNotDisturb.ImageList       = OnlineStatusManager.GetOnlineStatusImageList(OnlineStatus.DoNotDisturb);
                this.menuItem_ChatStatus_Offline.ImageList            = OnlineStatusManager.GetOnlineStatusImageList(OnlineStatus.Offline);

                // Status-text items use rendered emoji images. When GetEmojiImageList returns
                // null, the ?? operator supplies a new empty ImageList, so none of these
                // properties is set to null.
                this.menuItem_ChatStatus_ChangeStatusText_InMeeting.ImageList = EmojiRenderer.Instance.GetEmojiImageList("🗓️") ?? new ImageList();
                this.menuItem_ChatStatus_ChangeStatusText_Commuting.ImageList = EmojiRenderer.Instance.GetEmojiImageList("🚌") ?? new ImageList();
                this.menuItem_ChatStatus_ChangeStatusText_Sick.ImageList = EmojiRenderer.Instance.GetEmojiImageList("🤒") ?? new ImageList();
                this.menuItem_ChatStatus_ChangeStatusText_Vacationing.ImageList = EmojiRenderer.Instance.GetEmojiImageList("🌴") ?? new ImageList();
                this.menuItem_ChatStatus_ChangeStatusText_WorkingRemotely.ImageList = EmojiRenderer.Instance.GetEmojiImageList("🏡") ?? new ImageList();
                                                                                      
                // Top-level menu items reuse the sets of the matching toolbar buttons, for example
                // Print and TagOutline.
                this.menuItem_Print.ImageList                         = MultiResImageResources.Print;
                this.menuItem_Tags.ImageList                          = MultiResImageResources.TagOutline;
                this.menuItem_Reminders.ImageList                     = MultiResImageResources.Reminder;
                this.menuItem_Settings.ImageList                      = MultiResImageResources.Customize;

                // File menu entries; SaveAs shares the Save image with the SaveAs toolbar button.
                this.menuItem_File_SaveAs.ImageList                   = MultiResImageResources.Save;
                this.menuItem_File_Open.ImageList                     = MultiResImageResources.Open;
                this.menuItem_File_Print.ImageList                    = MultiResImageResources.Print;

                // Actions menu folder, tag and delete entries, with the same images as the
                // toolbar's folder, tag and delete buttons.
                this.menuItem_Actions_MoveToFolder.ImageList          = MultiResImageResources.MoveToFolder;
                this.menuItem_Actions_CopyToFolder.ImageList          = MultiResImageResources.CopyToFolder;
                this.menuItem_Actions_Tag.ImageList                   = MultiResImageResources.TagOutline;
                this.menuItem_Actions_Delete.ImageList                = MultiResImageResources.Trash;

                // Actions menu reply and forward entries. Forward and Forward1 share the Forward
                // image.
                this.menuItem_Actions_Reply.ImageList                 = MultiResImageResources.Reply;
                this.menuItem_Actions_ReplyAll.ImageList              = MultiResImageResources.ReplyAll;
                this.menuItem_Actions_Forward.ImageList               = MultiResImageResources.Forward;
                this.menuItem_Actions_Resend.ImageList                = MultiResImageResources.Resend;
                this.menuItem_Actions_Forward1.ImageList              = MultiResImageResources.Forward;
                this.menuItem_Actions_ForwardAsAttachment.ImageList   = MultiResImageResources.ForwardAsAttachment;
                this.menuItem_Actions_ForwardAsOriginal.ImageList     = MultiResImageResources.ForwardAsOriginal;

                // Actions menu mark and move entries, matching the images of the corresponding
                // mail toolbar buttons.
                this.menuItem_Actions_FollowUp.ImageList              = MultiResImageResources.FlagOutline;
                this.menuItem_Actions_MoveToInbox.ImageList           = MultiResImageResources.MoveToInbox;
                this.menuItem_Actions_MoveToJunk.ImageList            = MultiResImageResources.Junk;
                this.menuItem_Actions_MoveToArchive.ImageList         = MultiResImageResources.Archive;
                this.menuItem_Actions_MarkAsRead.ImageList            = MultiResImageResources.Read;
                this.menuItem_Actions_MarkAsUnread.ImageList          = MultiResImageResources.Unread;

                // Tools menu tag and reminder entries, sharing images with the top-level Tags and
                // Reminders items.
                this.menuItem_Tools_Tags.ImageList                    = MultiResImageResources.TagOutline;
                this.menuItem_Tools_Reminders.ImageList               = MultiResImageResources.Reminder;

                this.menuItem_Actions_Snooze.ImageList                = MultiResImageResources.Snooze;
                this.menuItem_Actions_WatchForReply.ImageList         = MultiResImageResources.WatchOutline;

                this.menuItem_Actions_EditNote.ImageList              = MultiResImageResources.Note;

                // The QR export entry, which may be hidden further down when QR export is
                // unavailable.
                this.menuItem_Tools_QRExport.ImageList                = MultiResImageResources.QrcodeTransparent;

                // Help menu entries, plus the operations and quick action entries.
                this.menuItem_Help_PrivacyPolicy.ImageList            = MultiResImageResources.PrivacyPolicy;
                this.menuItem_Help_TermsOfUse.ImageList               = MultiResImageResources.TermsOfUse;
                this.menuItem_Help_About.ImageList                    = MultiResImageResources.About;
                this.menuItem_Operations.ImageList                    = MultiResImageResources.Refresh;
                this.menuItem_QuickActions.ImageList                  = MultiResImageResources.QuickAction;
                this.menuItem_Tools_QuickActions.ImageList            = MultiResImageResources.QuickAction;

                // Account, data account, profile, backup, theme, contact and operations entries.
                this.menuItem_Accounts.ImageList                      = MultiResImageResources.AccountPolicies;
                this.menuItem_DataAccounts.ImageList                  = MultiResImageResources.Datafiles;
                this.menuItem_Profiles.ImageList                      = MultiResImageResources.DistributionList;
                this.menuItem_Backup.ImageList                        = MultiResImageResources.Backup;
                this.menuItem_Tools_ThemeEditor.ImageList             = MultiResImageResources.Themes;
                this.menuItem_Tools_Contacts.ImageList                = MultiResImageResources.UserOutline;
                this.menuItem_Tools_Operations.ImageList              = MultiResImageResources.Refresh;

                // Items of the Forward drop-down. Together with the Mark and Reply items, they are
                // the menu halves of the mail pairs built at the top of the constructor.
                this.menuItem_Forward_Forward.ImageList               = MultiResImageResources.Forward;
                this.menuItem_Forward_ForwardAsAttachment.ImageList   = MultiResImageResources.ForwardAsAttachment;
                this.menuItem_Forward_ForwardAsOriginal.ImageList     = MultiResImageResources.ForwardAsOriginal;
                this.menuItem_Forward_Resend.ImageList                = MultiResImageResources.Resend;

                // The rules entry in Tools and the top-level rules entry share one image.
                this.menuItem_Tools_Rules.ImageList = MultiResImageResources.Rules;
                this.menuItem_Rules.ImageList = MultiResImageResources.Rules;

                // The AI reply entry appears in four menus (Reply, ReplyAll and their Actions
                // counterparts), and each copy gets the same image.
                this.menuItem_Reply_ReplyWithAI.ImageList             = MultiResImageResources.AIReply;
                this.menuItem_ReplyAll_ReplyWithAI.ImageList          = MultiResImageResources.AIReply;
                this.menuItem_Actions_Reply_ReplyWithAI.ImageList     = MultiResImageResources.AIReply;
                this.menuItem_Actions_ReplyAll_ReplyWithAI.ImageList  = MultiResImageResources.AIReply;

                // The quick text entry follows the same four-menu pattern as the AI reply entry
                // above.
                this.menuItem_Reply_ReplyWithQuickText.ImageList            = MultiResImageResources.Quicktext;
                this.menuItem_ReplyAll_ReplyWithQuickText.ImageList         = MultiResImageResources.Quicktext;
                this.menuItem_Actions_Reply_ReplyWithQuickText.ImageList    = MultiResImageResources.Quicktext;
                this.menuItem_Actions_ReplyAll_ReplyWithQuickText.ImageList = MultiResImageResources.Quicktext;

                // Layout and conversation choices in the View menu. InMessageDetailOnly reuses the
                // detail-right layout image.
                this.menuItem_View_Layout_MessagesOff.ImageList              = MultiResImageResources.LayoutNoDetail;
                this.menuItem_View_Layout_MessagesOnRight.ImageList          = MultiResImageResources.LayoutDetailRight;
                this.menuItem_View_Layout_MessagesOnBottom.ImageList         = MultiResImageResources.LayoutBottom;
                this.menuItem_View_Conversations_Disable.ImageList           = MultiResImageResources.ConversationsDisabled;
                this.menuItem_View_Conversations_ShowInAllViews.ImageList    = MultiResImageResources.ConversationsEverywhere;
                this.menuItem_View_Conversations_InMessageDetailOnly.ImageList = MultiResImageResources.LayoutDetailRight;

                // Standard edit commands for the Edit menu.
                this.menuItem_Edit_Cut.ImageList                             = MultiResImageResources.Cut;
                this.menuItem_Edit_Copy.ImageList                            = MultiResImageResources.Copy;
                this.menuItem_Edit_Paste.ImageList                           = MultiResImageResources.Paste;
                this.menuItem_Edit_Undo.ImageList                            = MultiResImageResources.Undo;
                this.menuItem_Edit_Redo.ImageList                            = MultiResImageResources.Redo;
                
                // Refreshes the active profile shown in the menu each time the Profiles drop-down
                // opens, so it reflects changes made since it was last shown.
                this.menuItem_Profiles.DropDownOpening += (_, _) => this.UpdateActiveProfileInMenu();

                /////////////////////////////////////////////////////////////////////////////
                Program.MoveToFolderHistory.SetupStripButtonEvents(this.stripButton_MoveToFolder, () => GetFolderType(this.activatedItemType), f =>
                    this.activeViewControl?.PerformCommand(FormMainCommand.MoveToFolder, f));

                // The folder-type lambda reads activatedItemType when it is called, not now, so it
                // follows whichever item type is active at click time. The command lambda uses ?.
                // so the command is skipped when no view control is active.
                Program.CopyToFolderHistory.SetupStripButtonEvents(this.stripButton_CopyToFolder, () => GetFolderType(this.activatedItemType), f =>
                    this.activeViewControl?.PerformCommand(FormMainCommand.CopyToFolder, f));

                // The menu items register with the same history objects as the toolbar buttons, so
                // both paths go through one shared history per operation.
                Program.MoveToFolderHistory.SetupMenuItemEvents(this.menuItem_Actions_MoveToFolder, () => GetFolderType(this.activatedItemType), f =>
                this.activeViewControl?.PerformCommand(FormMainCommand.MoveToFolder, f));

                // Same wiring as the move entry, using the copy history and the CopyToFolder
                // command.
                Program.CopyToFolderHistory.SetupMenuItemEvents(this.menuItem_Actions_CopyToFolder, () => GetFolderType(this.activatedItemType), f =>
                    this.activeViewControl?.PerformCommand(FormMainCommand.CopyToFolder, f));

                // When QR export is unavailable, the chained assignment sets Available to false on
                // both the QR menu item and menuItem_Tools_Splitter5, so neither takes space in
                // the menu.
                if (FormQRExport.QRExportAvailable == false)
                {
                    this.menuItem_Tools_Splitter5.Available
                        = this.menuItem_Tools_QRExport.Available
                        = false;
                }

                /////////////////////////////////////////////////////////////////////////////
                if (!BrandingUtils.Features.HasFlag(ApplicationFeatures.QuickActions))
                {
                    // Without the QuickActions feature, the button is tagged with the string
                    // "hidden=true", moved to the Hidden position and given an empty GroupKey. The
                    // three quick action menu items get the same tag.
                    this.stripButton_QuickActions.Tag = "hidden=true";
                    this.stripButton_QuickActions.Position = ToolStripItemPosition.Hidden;
                    this.stripButton_QuickActions.GroupKey = string.Empty;
                    this.menuItem_QuickActions.Tag = "hidden=true";
                    this.menuItem_Tools_QuickActions.Tag = "hidden=true";
                    this.menuItem_Actions_QuickAction.Tag = "hidden=true";
                }

                /////////////////////////////////////////////////////////////////////////////
                if (!BrandingUtils.Features.HasFlag(ApplicationFeatures.DataAccounts))
                {
                    // The data account menu items only receive the "hidden=true" tag, with no
                    // Position or GroupKey change.
                    this.menuItem_DataAccounts.Tag = "hidden=true";
                    this.menuItem_Tools_DataAccounts.Tag = "hidden=true";
                }

                /////////////////////////////////////////////////////////////////////////////
                if (!BrandingUtils.Features.HasFlag(ApplicationFeatures.Chat))
                {
                    // The chat entries in the New menu are hidden by setting Visible to false, not
                    // through the tag marker used above.
                    this.menuItem_New_ChatMessage.Visible = false;
                    this.menuItem_New_ChatChannel.Visible = false;
                }

                /////////////////////////////////////////////////////////////////////////////
                this.HideTitle = OperatingSystem.IsMacOS();
                
            }

            /////////////////////////////////////////////////////////////////////////////////
            this.ResumeLayout();
        }
    }
}
