/*
 * Routes the main window to chat channels, messages and threads, picks the view and folder shown
 * at startup, and sets up menus, handlers, sidebars and the first-run window geometry. Startup
 * runs SetStartupLayoutFromSettings into GoOnStartup, which turns a StartupSection, or a stored
 * folder path, into an ActivateFolders call followed by a folder selection in the matching
 * left-spine folder control. InitializeGui1 creates the per-type folder-select and view-event
 * handlers and sets menu visibility from branding features and settings, and InitializeGui2 sets
 * splitter limits, sidebar sizes and visibility. SetInitialLayout writes default bounds into
 * settings only when none are stored yet. The chat helpers act only when activeViewControl is a
 * ControlMainViewChat and otherwise do nothing beyond the folder and spine changes.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.SplitterEx;
using MailClient.Contact;
using MailClient.Filters;
using MailClient.HtmlOperations;
using MailClient.Import;
using MailClient.IM;
using MailClient.Interop;
using MailClient.Licensing;
using MailClient.Licensing.Restrictions;
using MailClient.Security;
using MailClient.Settings;
using MailClient.Settings.Client;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Schedule.Data;
using MailClient.Storage.Mail.Data;
using MailClient.UI.Controls;
using MailClient.UI.Controls.ControlSidebar;
using MailClient.UI.Controls.MainViewControls;
using MailClient.UI.Controls.MainViewControls.Calendar;
using MailClient.UI.Controls.RightSpine;
using MailClient.Utils;
using MailClient.Widget;
using MailClient.UI.Forms;
using MailClient.UI.Schedule;
using MailClient.Protocols.Jabber;
using MailClient.Protocols.Slack;
using MailClient.Protocols.Teams;
using MailClient.Protocols.ZaltaVex;
using MailClient.Protocols.RocketChat;
using MailClient.UI.Shortcuts;
using MailClient.Attachments;
using MacBridge;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using MailClient.Protocols.AI;
using MailClient.Accounts;
using MailClient.Protocols.CalDav;
using Font = System.Drawing.Font;
using IContact = MailClient.Contact.IContact;
using Timer = System.Windows.Forms.Timer;
using ContactItem = MailClient.Storage.Application.Contact.ContactItem;
using Action = System.Action;
using MailClient.Mail;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Task;
using Label = System.Windows.Forms.Label;
using ControlToolStrip = MailClient.Common.UI.Controls.ControlToolStrip;

namespace MailClient.UI.Forms
{
    public partial class formMain : BorderlessBaseFormWithToolbar, IToolStripEditable
    {
        #region Chat

        /// <summary>
        /// Switches to chat folders and selects the channel in the left spine's chat folder tree;
        /// the chat view is told to select it too only when the active view is a
        /// ControlMainViewChat.
        /// </summary>
        public void ShowChat(IContact channel)
        {
            ActivateFolders(DisplayItemType.Chat, false);

            leftSpine1.ControlChatFolders.SelectContact(channel);

            (activeViewControl as ControlMainViewChat)?.SelectChannel(channel);
        }

        /// <summary>
        /// The chat view always receives the original channel, but the tree selection can differ:
        /// for a ContactItem whose primary IM is of type Interwave, the tree selects the contact in
        /// the account's first contacts home set whose unique id equals the IM's SpecificUin.
        /// </summary>
        public void ShowMessage(IContact channel, string messageId)
        {
            ActivateFolders(DisplayItemType.Chat, false);
            ContactIM im = channel.PrimaryIM;

            if (im != null && im.ContactType == IMContactType.Interwave && channel is ContactItem contact)
            {
                // First() throws if the account has no contacts home set, and the ! operator does
                // no check, so when no item matches SpecificUin a null is passed to SelectContact.
                ContactItem homeSetContact = contact.Folder.Account.GetHomeSet(FolderType.Contacts).First().ContactItems.FindItemByUniqueId(im.SpecificUin)!;
                leftSpine1.ControlChatFolders.SelectContact(homeSetContact);
            }
            else
            {
                leftSpine1.ControlChatFolders.SelectContact(channel);
            }

            (activeViewControl as ControlMainViewChat)?.ShowMessage(channel, messageId);
        }

        /// <summary>
        /// Asks the right spine for a thread sidebar box and loads the thread into it; if the
        /// returned box is not a ControlSidebarBoxThread nothing is loaded, yet the spine is still
        /// expanded and redrawn.
        /// </summary>
        public void ShowThread(IIMAccount account, IContact contact, string thread, bool includeSearchResults)
        {
            (rightSpine.TryShowSidebarBox(typeof(ControlSidebarBoxThread)) as ControlSidebarBoxThread)?.
                ShowThread(new ControlSidebarBoxThread.ChatThreadProperties(account, contact, thread, includeSearchResults), false);
            // The spine is expanded first, then laid out and invalidated.
            rightSpine.Expand(true);
            rightSpine.PerformLayout();
            rightSpine.Invalidate();
        }

        /// <summary>
        /// Returns null when the active view is not a chat view or when its selected channel is not
        /// a ContactItem.
        /// </summary>
        public ContactItem GetSelectedChannel() => (activeViewControl as ControlMainViewChat)?.SelectedChannel as ContactItem;

        /// <summary>
        /// Without a thread, only the main chat view's selected channel is checked; with a thread,
        /// only the expanded right-spine thread box is checked and the channel argument is ignored.
        /// </summary>
        public bool IsChatOpen(IContact channel, string thread = null)
        {
            if (string.IsNullOrEmpty(thread))
            {
                // Channels are matched by GetHashCode rather than by reference or Equals, so two
                // objects with equal hash codes count as the same channel; a null selected channel
                // gives a null int, which never equals the hash, so the result is false.
                if (activeViewControl is ControlMainViewChat activeChatControl && activeChatControl.SelectedChannel?.GetHashCode() == channel.GetHashCode())
                    return true;
            }
            else
            {
                // Thread ids are compared with string ==, which is ordinal; a box with no
                // ChatControl gives null and so false.
                if (rightSpine.ExpandedBox is ControlSidebarBoxThread expandedThread && expandedThread.ChatControl?.Thread == thread)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Refreshes the status toolbar button from the account selected in the chat view; nothing
        /// changes when no chat view is active or no account is selected.
        /// </summary>
        public void UpdateChatAccountStatus()
        {
            if (activeViewControl is ControlMainViewChat controlChat)
            {
                IIMAccount account = controlChat.SelectedAccount;
                if (account != null)
                {
                    OnlineStatus status = account.Status.Status;

                    stripButton_ChatChangeStatus.ImageList = OnlineStatusManager.GetOnlineStatusImageList(status);
                    // The raw status value goes into Tag alongside its image list and localized
                    // text, so the button carries the status it shows.
                    stripButton_ChatChangeStatus.Tag = status;
                    stripButton_ChatChangeStatus.Text = OnlineStatusLocalizer.Instance.GetLocalizedOnlineStatus(status);
                }
            }
        }
        #endregion

        #region Start

        /// <summary>
        /// A one-shot ShowAllInboxesAfterStartup flag overrides the configured startup section with
        /// the global inbox.
        /// </summary>
        private void SetStartupLayoutFromSettings(out FeatureRestriction.RestrictedFeature restrictionApplied)
        {
            restrictionApplied = FeatureRestriction.RestrictedFeature.None;
            var goOnStartup = CommonSettings.GoOnStartup;

            if (Program.Settings.ShowAllInboxesAfterStartup)
            {
                // The flag is cleared before navigating, so it applies to one start only and stays
                // cleared even if GoOnStartup throws.
                Program.Settings.ShowAllInboxesAfterStartup = false;
                goOnStartup = CommonSettings.StartupSection.GlobalInbox;
            }

            GoOnStartup(goOnStartup, out restrictionApplied);
        }

        /// <summary>
        /// restrictionApplied names a feature the licence blocked, in which case the mail view is
        /// shown instead; it stays None in every other case. Named sections are handled directly,
        /// and any other value falls to the default branch, which resolves a stored folder path.
        /// </summary>
        private void GoOnStartup(CommonSettings.StartupSection goOnStartup,
                out FeatureRestriction.RestrictedFeature restrictionApplied)
        {
            restrictionApplied = FeatureRestriction.RestrictedFeature.None;

            switch (goOnStartup)
            {
                case CommonSettings.StartupSection.Inbox:
                    ActivateFolders(DisplayItemType.Mail, false);
                    leftSpine1.ControlMailFolders.SelectedFolder = null;
                    leftSpine1.ControlMailFolders.SelectInbox();
                    break;

                case CommonSettings.StartupSection.GlobalInbox:
                    ActivateFolders(DisplayItemType.Mail, false);
                    leftSpine1.ControlMailFolders.SelectGlobalInbox();
                    break;

                case CommonSettings.StartupSection.GlobalUnread:
                    ActivateFolders(DisplayItemType.Mail, false);
                    leftSpine1.ControlMailFolders.SelectGlobalUnread();
                    break;

                case CommonSettings.StartupSection.Calendar:
                    ActivateFolders(DisplayItemType.Event, true);
                    break;

                case CommonSettings.StartupSection.Tasks:
                    ActivateFolders(DisplayItemType.Task, true);
                    break;

                case CommonSettings.StartupSection.Contacts:
                    ActivateFolders(DisplayItemType.Contact, true);
                    break;

                case CommonSettings.StartupSection.Notes:

                    // When Notes are restricted by the licence, the mail view is opened and the
                    // restriction is reported to the caller through the out parameter.
                    if (Program.LicensingManager.IsFeatureRestricted(this, FeatureRestriction.RestrictedFeature.Notes, false))
                    {
                        ActivateFolders(DisplayItemType.Mail, true);
                        restrictionApplied = FeatureRestriction.RestrictedFeature.Notes;
                    }
                    else
                        ActivateFolders(DisplayItemType.Note, true);

                    break;

                case CommonSettings.StartupSection.Attachments:

                    // Same fallback as Notes: a restricted attachment view opens mail and reports
                    // AttachmentView.
                    if (Program.LicensingManager.IsFeatureRestricted(this, FeatureRestriction.RestrictedFeature.AttachmentView, false))
                    {
                        ActivateFolders(DisplayItemType.Mail, true);
                        restrictionApplied = FeatureRestriction.RestrictedFeature.AttachmentView;
                    }
                    else
                        ActivateFolders(DisplayItemType.IndexedAttachment, true);

                    break;

                case CommonSettings.StartupSection.Chat:
                    ActivateFolders(DisplayItemType.Chat, true);
                    break;

                // Widgets use ActivateView rather than ActivateFolders, after the mail-info box in
                // the left spine is expanded or activated.
                case CommonSettings.StartupSection.Widgets:
                    expandLeftSidebarBox(leftSpine1.MailsInfo);
                    ActivateView(DisplayItemView.Widget, true);
                    break;

                case CommonSettings.StartupSection.Inboxes:
                    ActivateFolders(DisplayItemType.Mail, false);
                    leftSpine1.ControlMailFolders.SelectFirstInboxInInboxes();
                    break;

                default:
                    // Reached by LastFolder, Favorites and any section not listed above; the
                    // default local account's inbox path is the fallback handed to the settings
                    // lookup, or null when that account has no inbox.
                    Folder defaultFolder = Program.AccountManager.DefaultLocalAccount.GetSpecialFolder(SpecialFolderType.Inbox);
                    // LastFolder reads the last selected folder path; every other section reaching
                    // this point reads the configured startup folder path.
                    string folderPath = goOnStartup == CommonSettings.StartupSection.LastFolder
                        ? Program.Settings.GetLastSelectedFolder(defaultFolder?.Path)
                        : Program.Settings.GetStartupFolder(defaultFolder?.Path);

                    Folder newFolder = null;
                    // Two literal path values select the global unread and global flagged special
                    // folders directly and end the method.
                    if (folderPath == "GlobalUnread")
                    {
                        ActivateFolders(DisplayItemType.Mail, false);
                        leftSpine1.ControlMailFolders.SelectFolderOrDefault(leftSpine1.ControlMailFolders.GetSpecialFolder(SpecialFolderType.GlobalUnread));
                        return;
                    }
                    if (folderPath == "GlobalFlagged")
                    {
                        ActivateFolders(DisplayItemType.Mail, false);
                        leftSpine1.ControlMailFolders.SelectFolderOrDefault(leftSpine1.ControlMailFolders.GetSpecialFolder(SpecialFolderType.GlobalFlagged));
                        return;
                    }

                    if (folderPath != null)
                    {
                        // Paths of the form "SpecialFolderType.<Name>" name a global folder by
                        // enum member; for example "SpecialFolderType.Inbox" parses the suffix
                        // "Inbox" and looks that value up in GlobalFolders.
                        const string spftPrefix = "SpecialFolderType.";

                        if (folderPath.StartsWith(spftPrefix))
                        {
                            // An unknown member name makes Enum.Parse throw; that and any
                            // exception from the GlobalFolders lookup are swallowed, newFolder
                            // stays null, and the account-manager lookup below takes over.
                            try
                            {
                                SpecialFolderType spfType =
                                    (SpecialFolderType)Enum.Parse(typeof(SpecialFolderType), folderPath.Substring(spftPrefix.Length));

                                newFolder = Program.AccountManager.GlobalFolders[spfType];
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // Any other path is tried as a virtual path in the mail folder tree
                            // first, then in the indexed-attachments tree.
                            newFolder = leftSpine1.ControlMailFolders.GetFolderFromVirtualPath(folderPath);

                            if (newFolder == null)
                            {
                                newFolder = leftSpine1.ControlIndexedAttachmentsFolders.GetFolderFromVirtualPath(folderPath);
                            }
                        }
                    }

                    if (newFolder == null)
                    {
                        // Last resort: the path is looked up as a real folder path, else the
                        // default inbox is used; newFolder can still be null when there is no
                        // default local inbox.
                        newFolder = Program.AccountManager.GetFolder(folderPath) ?? defaultFolder;
                    }

                    // Mail is the type used when no folder was found.
                    FolderType folderType = FolderType.Mail;

                    if (newFolder != null)
                    {
                        // An OutOfOffice folder takes its effective type from the first capability
                        // flag on its account, checked in the order Mail, Calendar, Contacts,
                        // Note; for example, an account with Calendar and Contacts flags maps to
                        // Events, and one with none of these stays Mail.
                        if (newFolder.Type == FolderType.OutOfOffice)
                        {
                            if ((newFolder.Account.AccountType & AccountType.Mail) != 0)
                                folderType = FolderType.Mail;

                            else if ((newFolder.Account.AccountType & AccountType.Calendar) != 0)
                                folderType = FolderType.Events;

                            else if ((newFolder.Account.AccountType & AccountType.Contacts) != 0)
                                folderType = FolderType.Contacts;

                            else if ((newFolder.Account.AccountType & AccountType.Note) != 0)
                                folderType = FolderType.Notes;
                        }
                        else
                            folderType = newFolder.Type;
                    }

                    // Types are tested as bit flags in a fixed order (Mail, Chat, Contacts,
                    // Events, Tasks, Notes, IndexedAttachment), so a type with several flags goes
                    // to the first match. A null folder also lands here and is passed to
                    // SelectFolderOrDefault; the second argument is true only for the Favorites
                    // section.
                    if (newFolder == null || (folderType & FolderType.Mail) != 0)
                    {
                        ActivateFolders(DisplayItemType.Mail, false);
                        leftSpine1.ControlMailFolders.SelectFolderOrDefault(newFolder, goOnStartup == CommonSettings.StartupSection.Favorites);
                        return;
                    }

                    if ((folderType & FolderType.Chat) != 0)
                    {
                        // Chat activates the view without selecting newFolder in any tree.
                        ActivateFolders(DisplayItemType.Chat, true);
                        return;
                    }

                    if ((folderType & FolderType.Contacts) != 0)
                    {
                        ActivateFolders(DisplayItemType.Contact, false);
                        leftSpine1.ControlContactFolders.SelectFolderOrDefault(newFolder);
                        return;
                    }

                    if ((folderType & FolderType.Events) != 0)
                    {
                        ActivateFolders(DisplayItemType.Event, false);
                        leftSpine1.ControlEventFolders.SelectFolderOrDefault(newFolder);
                        return;
                    }

                    if ((folderType & FolderType.Tasks) != 0)
                    {
                        ActivateFolders(DisplayItemType.Task, false);
                        leftSpine1.ControlTaskFolders.SelectFolderOrDefault(newFolder);
                        return;
                    }

                    if ((folderType & FolderType.Notes) != 0)
                    {
                        ActivateFolders(DisplayItemType.Note, false);
                        leftSpine1.ControlNoteFolders.SelectFolderOrDefault(newFolder);
                        return;
                    }

                    if ((folderType & FolderType.IndexedAttachment) != 0)
                    {
                        ActivateFolders(DisplayItemType.IndexedAttachment, false);
                        leftSpine1.ControlIndexedAttachmentsFolders.SelectFolderOrDefault(newFolder);
                        return;
                    }

                    // Reached when none of the tested flags is set in folderType; the mail view is
                    // used.
                    ActivateFolders(DisplayItemType.Mail, false);

                    // An OutOfOffice folder of a mail account selects the inbox instead of the
                    // folder itself.
                    if (newFolder.Type == FolderType.OutOfOffice &&
                        newFolder.Account != null &&
                        (newFolder.Account.AccountType & AccountType.Mail) != 0)
                    {
                        leftSpine1.ControlMailFolders.SelectInbox();
                        return;
                    }

                    leftSpine1.ControlMailFolders.SelectFolderOrDefault(newFolder);
                    break;
            }
        }
        #endregion

        #region Init

        /// <summary>
        /// Builds the code-driven parts of the main window: toolbar alignment, a shortcut, the
        /// per-type handler objects, menu visibility from branding and settings, event filters and
        /// event subscriptions. Returns at once in design mode, so none of this runs in the
        /// designer.
        /// </summary>
        private void InitializeGui1()
        {
            if (UIUtils.DesignMode)
                return;

            // Alignment setting 0 means left; any other value means right.
            toolStrip_Center.ItemsAlignment = (CommonSettings.ToolbarAlignment_Main == 0 ?
                                                ControlToolStrip.ToolStripAlignment.Left : ControlToolStrip.ToolStripAlignment.Right);

            var followUpKeys = ShortcutManager.GetCustomShortcut(GetType(), "FollowUp");
            // A custom shortcut of (Keys)(-1) is treated as no shortcut and mapped to Keys.None.
            menuItem_Actions_FollowUp.ShortcutKeys = followUpKeys == (Keys)(-1) ? Keys.None : followUpKeys;

            mailFolderSelectHandler = new MailFolderSelectHandler(this);
            eventFolderSelectHandler = new EventFolderSelectHandler(this);
            taskFolderSelectHandler = new TaskFolderSelectHandler(this);
            contactFolderSelectHandler = new ContactFolderSelectHandler(this);
            noteFolderSelectHandler = new NoteFolderSelectHandler(this);
            indexedAttachmentFolderSelectHandler = new IndexedAttachmentFolderSelectHandler(this);
            chatFolderSelectHandler = new ChatFolderSelectHandler(this);

            // The array holds the same seven folder-select handler instances as the individual
            // fields, in the order mail, event, task, contact, note, indexed attachment, chat.
            folderSelectHandlers = new FolderSelectHandler[]
            {
                mailFolderSelectHandler,
                eventFolderSelectHandler,
                taskFolderSelectHandler,
                contactFolderSelectHandler,
                noteFolderSelectHandler,
                indexedAttachmentFolderSelectHandler,
                chatFolderSelectHandler
            };

            // GUI helper
            mailViewEventHandler = new MailViewEventHandler(this);
            eventViewEventHandler = new EventViewEventHandler(this);
            taskViewEventHandler = new TaskViewEventHandler(this);
            contactViewEventHandler = new ContactViewEventHandler(this);
            noteViewEventHandler = new NoteViewEventHandler(this);
            attachmentViewEventHandler = new AttachmentViewEventHandler(this);

            // hasExtendedMenus is reused below for the invite-friend feature, and
            // hasTermsOfUseOrPrivacyPolicy is assigned again from the terms-of-use feature further
            // down.
            bool hasExtendedMenus, hasTermsOfUseOrPrivacyPolicy;

            hasTermsOfUseOrPrivacyPolicy = hasExtendedMenus = BrandingUtils.Features.HasFlag(ApplicationFeatures.EmExtendedDocumentation);

            menuItem_Help_Faq.Visible =
            menuItem_Help_Blog.Visible =
            menuItem_Help_VideoTutorials.Visible = hasExtendedMenus;

            menuItem_Help_OpenForum.Visible = BrandingUtils.Features.HasFlag(ApplicationFeatures.EmOpenForum);

            //-------------------------------------------------------------

            hasExtendedMenus = (BrandingUtils.Features & ApplicationFeatures.ShowInviteFriendMenuItem) != 0;
            // Separator and item share one visibility value, so the separator is hidden whenever
            // the item is.
            menuItem_Help_ShareWithFriendsSeparator.Visible =
            menuItem_Help_ShareWithFriends.Visible = hasExtendedMenus;

            //-------------------------------------------------------------


            var hasCheckForUpdatesMenuItem = BrandingUtils.Features.HasFlag(ApplicationFeatures.ShowCheckForUpdateMenuItem);

            //-------------------------------------------------------------

            menuSeparator1.Visible =
            menuItem_CheckForUpdates.Visible = hasCheckForUpdatesMenuItem;

            if (!hasCheckForUpdatesMenuItem)
            {
                // When the update item is hidden, its Tag is also set to the string "hidden=true"
                // besides Visible being false.
                menuItem_CheckForUpdates.Tag = "hidden=true";
            }

            //-------------------------------------------------------------

            menuItem_Help_TermsOfUseSeparator.Visible = 
            menuItem_Help_PrivacyPolicy.Visible =
            menuItem_Help_TermsOfUse.Visible =
                hasTermsOfUseOrPrivacyPolicy = BrandingUtils.Features.HasFlag(ApplicationFeatures.EmTermsOfUsePrivacyPolicy);

            // The reply-with-AI items stay available only when both the AI branding feature and
            // the EnableArtificialIntelligence setting are on; if either is off, all four are
            // removed through Available.
            if (!(BrandingUtils.Features.HasFlag(ApplicationFeatures.AI) && Program.Settings.EnableArtificialIntelligence))
            {
                menuItem_Reply_ReplyWithAI.Available = false;
                menuItem_ReplyAll_ReplyWithAI.Available = false;
                menuItem_Actions_Reply_ReplyWithAI.Available = false;
                menuItem_Actions_ReplyAll_ReplyWithAI.Available = false;
            }

            //-------------------------------------------------------------

            menuItem_File_WorkOffline.Checked = !Program.AccountManager.UserOnline;
            // The offline toolbar button is visible only while the user is offline, matching the
            // checked Work Offline menu item.
            stripButton_Offline.Visibility = Program.AccountManager.UserOnline ? ControlToolStrip.ToolStripItemVisibility.Collapsed : ControlToolStrip.ToolStripItemVisibility.Visible;

            viewModifiers.UseServerSearch = Program.Settings.SearchUseServerSearch;
            SetDatagridsStyles();
            SetTreeViewStylesForExpandedBox(true);
            // LoadSettings applies the conversation mode and the recent-message flag on the mail
            // folder control.
            LoadSettings();

            if (Program.Settings.HidePastEvents)
                stripButton_HidePast.Checked = true;
            // The checked state comes from local settings, but whether the user may change it is
            // decided by ServerSettings; the same split applies to the declined-events item below.
            stripButton_HidePast.Enabled = ServerSettings.Instance.IsSettingAllowedToEdit("HidePastEvents");

            if (Program.Settings.ShowDeclinedEvents)
                menuItem_View_ShowDeclined.Checked = true;
            menuItem_View_ShowDeclined.Enabled = ServerSettings.Instance.IsSettingAllowedToEdit("ShowDeclinedEvents");
            // Filtering on the event and task handlers is refreshed after both options are
            // applied; the handlers have to exist by now, which is why this follows their creation
            // above.
            eventFolderSelectHandler.RefreshFiltering();
            taskFolderSelectHandler.RefreshFiltering();

            AssignControlEvents(panelMain);

            if ((BrandingUtils.Features & ApplicationFeatures.LicenseMenuItem) == 0)
                menuItem_Help_License.Visible = false;

            if ((BrandingUtils.Features & ApplicationFeatures.HideHelpAndContent) != 0)
            {
                menuItem_Help_GetSupport.Visible = false;
                menuItem_Help_Content.Visible = false;
            }

            #region Server settings

            // Server-settings imports are handled by ServerSettings_Imported, which queues
            // ApplySettings through SafeBeginInvoke.
            ServerSettings.Instance.ServerSettingsImported += ServerSettings_Imported;

            #endregion Server settings

            #region Schedule

            // The count-changed handler is attached right after the invitations object is created,
            // before any invitation box can read InvitationsCount.
            invitations = new MailClient.UI.Schedule.Invitations();
            invitations.InvitationCountChanged += new EventHandler<InvitationEventArgs>(invitations_InvitationCountChanged);

            #endregion Schedule

            // Both spines get the same header height, scaled for this form's DPI by
            // GetCommonHeaderHeight.
            leftSpine1.HeaderHeight = rightSpine.HeaderHeight = GetCommonHeaderHeight();

            // Creating distribution lists is hidden when the licence source is a
            // RalroVanLicenseSource.
            if (Program.LicensingManager.Source is RalroVanLicenseSource)
            {
                menuItem_New_DistributionList.Visible = false;
            }
        }

        /// <summary>
        /// Sets splitter limits from the spine widths, sizes and shows the right sidebar from
        /// settings, shows or hides the left sidebar, and collapses every center toolbar item.
        /// </summary>
        private void InitializeGui2()
        {
            splitterLeft.MinSize = leftSpine1.MinimizedWidth;
            splitterLeft.MinExtra = minPanelWidth;
            // The right minimum is the spine's minimized width less half the splitter size; for
            // example, 40 and 6 give 40 - 3 = 37.
            splitterRight.MinSize = rightSpine.MinimizedWidth - splitterRight.SplitterSize / 2;
            splitterRight.MinExtra = minPanelWidth;

            splitterLeft.SplitterMoving += splitterLeft_SplitterMoving;
            splitterRight.SplitterMoving += splitterRight_SplitterMoving;

            // The stored width is scaled from 96 DPI to the device DPI, multiplying before the
            // integer division; for example, 300 at 144 DPI gives 300 * 144 / 96 = 450.
            int sidebarWidth = Program.Settings.GetSidebarWidth(defaultSidebarMaxWidth) * CommonUIUtils.GetDeviceDpi(this) / 96;
            rightSpine.MaximizedWidth = sidebarWidth;

            bool sidebarEnabled = Program.Settings.SidebarStateOptions != SidebarState.Hidden;
            bool minimizeSidebar = Program.Settings.SidebarStateOptions == SidebarState.Minimize;
            bool sidebarVisible = sidebarEnabled && RightSidebarVisible;
            // notFeatureOnlyMode is false only when GoOnStartup equals 8, in which case the right
            // spine and its splitter stay hidden even if the sidebar is enabled.
            bool notFeatureOnlyMode = Program.Settings.GoOnStartup != 8;
            if (sidebarVisible)
            {
                // The sidebar starts minimized when settings ask for it or
                // RightSidebarForceMinimized is set, and expanded otherwise.
                if (minimizeSidebar || RightSidebarForceMinimized)
                {
                    rightSpine.Minimize();
                }
                else
                {
                    rightSpine.Expand(true);
                }

                rightSpine.Visible = splitterRight.Visible = notFeatureOnlyMode;
                // The width follows the Minimized state set just above: the minimized width, or
                // the DPI-scaled sidebar width.
                rightSpine.Width = rightSpine.Minimized ? rightSpine.MinimizedWidth : sidebarWidth;
            }
            else
            {
                rightSpine.Visible = splitterRight.Visible = false;
            }

            // The left sidebar state is updated only when the sidebar is to be shown.
            if (LeftSidebarVisible)
                UpdateLeftSidebarState();
            leftSpine1.Visible = splitterLeft.Visible = LeftSidebarVisible;

            // Layout is suspended while every center toolbar item is collapsed, so the strip is
            // laid out once on ResumeLayout instead of once per item.
            toolStrip_Center.SuspendLayout();

            foreach (var button in toolStrip_Center.Items)
            {
                button.Visibility = ControlToolStrip.ToolStripItemVisibility.Collapsed;
            }

            toolStrip_Center.ResumeLayout();
        }

        #endregion Init

        private void LoadSettings()
        {
            SetUseConversations(CommonSettings.ConversationsMode);

            leftSpine1.ControlMailFolders.ShowRecent = Program.Settings.MarkMessagesRecent;
        }

        /// <summary>
        /// A non-empty globally overridden font string from resources takes precedence; otherwise
        /// the default UI font is used.
        /// </summary>
        private void SetUIFont()
        {
            var overridenFont = MailClient.Resources.UI_base.GloballyOverriddenUIFont;
            
            if (!string.IsNullOrEmpty(overridenFont))
            {
                FontManager.UIFont = FontCache.CreateFontFromString(overridenFont, null, null);
                return;
            }
            
            FontManager.UIFont = FontManager.DefaultUIFont;            
        }

        private void SidebarBoxFileSync_Clicked(object sender, EventArgs e)
        {
            // The click starts file sync only if it is installed; otherwise it does nothing.
            if (ZaltaVexIntegration.IsFileSyncInstalled)
                ZaltaVexIntegration.StartFileSync(this);
        }

        private void SidebarBoxTeamChat_Clicked(object sender, EventArgs e)
        {
            // The click starts team chat only if it is installed; otherwise it does nothing.
            if (ZaltaVexIntegration.IsTeamChatInstalled)
                ZaltaVexIntegration.StartTeamChat(this);
        }

        /// <summary>
        /// Writes first-run window geometry into settings, and returns without changes once a
        /// BoundsWidth key exists under this form's settings path, so a stored layout is never
        /// overwritten.
        /// </summary>
        private void SetInitialLayout()
        {
            string basePath = realPosition1.SettingsPath + @"\" + Name;

            if (Program.Settings.TryGetDynamicKeyIntValue(basePath + ".BoundsWidth", out _))
            {
                return;
            }

            int screenWidth = Screen.PrimaryScreen!.WorkingArea.Width;
            int screenHeight = Screen.PrimaryScreen.WorkingArea.Height;

            // The size is 85% of the working area but at least the smaller of the screen size and
            // 1280 (720 for height); for example, a 1920-wide area gives max(1280, 1632) = 1632,
            // and a 1024-wide area gives 1024.
            int width = (int)Math.Max(Math.Min(screenWidth, 1280), screenWidth * 0.85);
            int height = (int)Math.Max(Math.Min(screenHeight, 720), screenHeight * 0.85);

            // When the width is 1280 or less, WindowStateNative is stored as 3 and the bounds take
            // the full working area.
            if (width <= 1280)
            {
                Program.Settings.SetDynamicKeyIntValue(basePath + @".WindowStateNative", 3);
                width = screenWidth;
                height = screenHeight;
            }
            else
            {
                // Wider windows are narrowed to 16:9 when they are wider than that; for example, a
                // 3440x1440 area gives 2924x1224 (ratio about 2.39), so the width becomes 16 *
                // 1224 / 9 = 2176.
                double ratio = ((double)width) / height;

                if (ratio > 16.0 / 9.0)
                {
                    width = (int)(16 * (height / 9.0));
                }
                else if (ratio < 9.0 / 16.0)
                {
                    height = (int)(16 * (width / 9.0));
                }
            }

            Program.Settings.SetDynamicKeyIntValue(basePath + ".BoundsWidth", width);
            Program.Settings.SetDynamicKeyIntValue(basePath + ".BoundsHeight", height);


            // The working area is read again for centering; for example, a 1920-wide area with a
            // 1632-wide window gives left = 144.
            screenWidth = Screen.PrimaryScreen!.WorkingArea.Width;
            int screenHeigth = Screen.PrimaryScreen.WorkingArea.Height;

            int left = (screenWidth - width) / 2;
            int top = (screenHeigth - height) / 2;

            Program.Settings.SetDynamicKeyIntValue(basePath + ".Left", left);
            Program.Settings.SetDynamicKeyIntValue(basePath + ".Top", top);

            Program.Settings.SetDynamicKeyIntValue(basePath + ".Right", left + width);
            Program.Settings.SetDynamicKeyIntValue(basePath + ".Bottom", top + height);

            // The maximize position is the working area's origin, which is non-zero when a taskbar
            // sits on the left or top edge.
            Program.Settings.SetDynamicKeyIntValue(basePath + ".MaximizeLeft", Screen.PrimaryScreen.WorkingArea.X);
            Program.Settings.SetDynamicKeyIntValue(basePath + ".MaximizeTop", Screen.PrimaryScreen.WorkingArea.Y);

            // Left spine width scales as 400 per 2509 of window width, clamped between 190 and
            // defaultSidebarMaxWidth; for example, width 1632 gives 400 * 1632 / 2509 = 260.
            int leftSpineWidth = Math.Max(190, Math.Min(defaultSidebarMaxWidth, 400 * width / 2509));
            // Mail splitter position scales as 740 per 2509, clamped to 320..465; for example,
            // width 1632 gives 481, which is clamped to 465.
            int mailSplitterPosition = Math.Max(320, Math.Min(465, 740 * width / 2509));

            Program.Settings.SetLeftSpineWidth(leftSpineWidth);

            // The splitter position is written only when none is stored, with -1 as the not-set
            // marker, whereas the left spine width above is always written.
            int s = Program.Settings.GetMailSplitterPosition(-1);

            if (s == -1)
                Program.Settings.SetMailSplitterPosition(mailSplitterPosition);
        }

        private void expandLeftSidebarBox(SidebarBoxInfo info)
        {
            // Expandable boxes are expanded in the left spine; others are only activated.
            if (info.Expandable)
                leftSpine1.Expand(info);

            else
                leftSpine1.Activate(info);
        }

        private void rightSpine_BoxCreated(object sender, EventArgs e)
        {
            // Only invitation boxes are wired: they get the invitations folder and the current
            // count, and the InviteOpened handler is detached when the box is disposed, so the
            // subscription does not outlive the box.
            if (sender is ControlSidebarBoxInvitations invitationsBox)
            {
                invitationsBox.InvitationsFolder = invitations.InvitationsFolder;
                invitationsBox.InviteOpened += invitationsBox_InviteOpened;
                invitationsBox.Disposed += (_, _) => invitationsBox.InviteOpened -= invitationsBox_InviteOpened;
                invitationsBox.InvitationCount = invitations.InvitationsCount;
            }
        }

        private void invitationsBox_InviteOpened(object sender, ItemEventArgs<EventItem> e)
        {
            // Only the first invitation is acted on: the loop breaks after selecting it, and
            // returns early if the event view did not become active.
            foreach (EventItem invitation in e.Items)
            {
                ActivateFolders(DisplayItemType.Event, false);
                // The folder is selected before the event, so the calendar view is showing the
                // invitation's folder when SelectEvent runs.
                leftSpine1.ControlEventFolders.SelectedFolder = invitation.Folder;

                if (!(activeViewControl is ControlMainViewEvent calendarControl))
                    return;

                calendarControl.SelectEvent(invitation);
                break;
            }
        }

        private void ServerSettings_Imported()
        {
            // SuppressFlow keeps the caller's ExecutionContext, such as AsyncLocal values, from
            // flowing into the queued ApplySettings call.
            using (ExecutionContext.SuppressFlow())
                this.SafeBeginInvoke(() => ApplySettings());
        }

        private static void switchTouchInput()
        {
            // Toggles touch input, saves the new state and marks the touch notification as shown.
            CommonTouchManager.TouchInputEnabled = !CommonTouchManager.TouchInputEnabled;
            Program.Settings.TouchInputEnabled = CommonTouchManager.TouchInputEnabled;
            Program.Settings.TouchNotificationShown = true;
        }

        /// <summary>
        /// The default header height is scaled for this form through ScaleUtils.
        /// </summary>
        internal int GetCommonHeaderHeight() =>
            ScaleUtils.Scale(this, defaultHeaderHeight);

        public ControlToolStrip.ControlToolStrip ToolStrip => toolStrip_Center;
    }
}
