/*
 * Routes the main window's menu commands for mail actions, moving, body format, snooze, chat, help
 * and tools. Most click handlers forward a FormMainCommand, sometimes with an argument, to
 * activeViewControl. The ?. call makes each of these a no-op when no view is active.
 * DropDownOpening handlers rebuild a submenu's visibility, check marks, texts and Tags just before
 * it is shown. They draw on the current selection, activatedItemType, the license source and
 * account capabilities. After the Actions menu closes, its DropDownClosed handler sets the
 * affected items back to enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using AppKit;
using Licensing.Zaltavex;
using MacBridge;
using MailClient.Accounts;
using MailClient.Accounts.AutoDiscover;
using MailClient.Accounts.Mail;
using MailClient.Accounts.Rules;
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.IM;
using MailClient.Import;
using MailClient.Licensing;
using MailClient.Mail;
using MailClient.Protocols;
using MailClient.QuickActions;
using MailClient.Resources;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.UI.Categories;
using MailClient.UI.Commands;
using MailClient.UI.Controls;
using MailClient.UI.Controls.ControlMessageDetail;
using MailClient.UI.Controls.MainViewControls;
using MailClient.UI.Themes;
using MailClient.Utils;
using Microsoft.Win32;

namespace MailClient.UI.Forms
{
   using Common = MailClient.Reminders.Common;
   using MessageBox = MailClient.Common.UI.MessageBox;

   public partial class formMain : BorderlessBaseFormWithToolbar, IToolStripEditable
    {
        #region Mail

        #region Actions

        /// <summary>
        /// Like most handlers here, the null-conditional call means the click does nothing when
        /// activeViewControl is null.
        /// </summary>
        private void menuItem_Actions_ForwardAsOriginal_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.ForwardOriginal);
        }

        private void menuItem_Actions_Resend_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.Resend);
        }

        private void menuItem_Actions_ReplyAll_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.ReplyAll);
        }

        private void menuItem_Actions_FollowUp_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.FollowUp);
        }

        private void menuItem_Actions_MarkAsRead_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.MarkAsRead);
        }

        private void menuItem_Actions_MarkAsUnread_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.MarkAsUnread);
        }

        private void menuItem_Actions_MarkAllAsRead_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.MarkAllAsRead);
        }

        /// <summary>
        /// Only the mail view supports toggling, and the command is sent once, so the first message
        /// of SelectedMessagesLimited picks the direction. If that message is unread, MarkAsRead is
        /// sent. Otherwise MarkAsUnread is sent, including when nothing is selected, because
        /// FirstOrDefault then gives null and the null-conditional comparison is false.
        /// </summary>
        private void menuItem_Actions_ToggleRead_Click(object sender, EventArgs e)
        {
            if (!(activeViewControl is ControlMainViewMail controlMail))
                return;

            MailItem firstSelectedMessage = controlMail.SelectedMessagesLimited.FirstOrDefault();

            if (firstSelectedMessage?.IsUnread == true)
            {
                activeViewControl?.PerformCommand(FormMainCommand.MarkAsRead);
            }
            else
            {
                activeViewControl?.PerformCommand(FormMainCommand.MarkAsUnread);
            }
        }

        /// <summary>
        /// Recomputes the Actions submenu each time it opens. getFlaggedState supplies the
        /// follow-up check. noneSelected counts as true whenever the active view does not implement
        /// IItemsViewControl. The branch on activatedItemType decides which items get adjusted.
        /// </summary>
        private void menuItem_Actions_DropDownOpening(object sender, EventArgs e)
        {
            getFlaggedState(out bool isAnyItemFlagged, out bool isFlaggedItemCompleted);

            bool noneSelected = activeViewControl is IItemsViewControl itemsViewControl ? !itemsViewControl.IsAnyItemSelected() : true;

            // Only these three item types get a follow-up check state below. For Chat and any
            // other type, the follow-up item keeps its previous check state.
            bool actionAvailable = activatedItemType == DisplayItemType.Mail ||
                                   activatedItemType == DisplayItemType.Event ||
                                   activatedItemType == DisplayItemType.Task;

            if (activatedItemType == DisplayItemType.Mail)
            {
                // Downloading needs the account manager to be online and something selected. The
                // item is hidden altogether when mail bodies are not persisted.
                menuItem_Actions_DownloadSelected.Enabled = Program.AccountManager.UserOnline && !noneSelected;
                menuItem_Actions_DownloadSelected.Visible = !CommonSettings.DoNotPersistMailBodies;

                bool oneMailSelected = false;
                // Count() on a null-propagated sequence gives null when the view is not a
                // ControlMainViewMail, and null > 0 is false. So oneMailSelected becomes true
                // whenever at least one message is selected.
                if ((activeViewControl as ControlMainViewMail)?.SelectedMessages.Count() > 0)
                {
                    oneMailSelected = true;

                    //set the rule with the most recently received selected message
                    MailItem msg = ((ControlMainViewMail)activeViewControl).SelectedMessages.OrderByDescending(m => m.ReceivedDate).First();
                    // The rule item gets the chosen message, its mail account and this form's
                    // parent form. Given messages received at 09:00 and 14:00, the 14:00 one is
                    // used.
                    menuItem_Actions_Rule.Mail = msg;
                    menuItem_Actions_Rule.Account = msg.GetMailAccount();
                    menuItem_Actions_Rule.ParentForm = FindForm();

                    // Categories are set up only when the chosen message's folder is writable. For
                    // a read-only folder, the Tag item keeps the state it already had.
                    if (!msg.Folder.IsReadOnly)
                    {
                        menuItem_Actions_Tag.SetCategoryGroup(activeViewControl as ICategoryGroupEditable, CurrentItemType());
                        menuItem_Actions_Tag.RefreshState();
                    }
                }

                // Both flags follow the selection here, so the rule item shows only when at least
                // one mail is selected.
                menuItem_Actions_Rule.Visible = !noneSelected && oneMailSelected;
            }
            else if (activatedItemType == DisplayItemType.Chat)
            {
                menuItem_Actions_Delete.Visible = false;
            }
            else // Events and Tasks
            {
                // For events and tasks, copying needs a selection. The Tag item's state is
                // refreshed only if SetCategoryGroup left it enabled.
                menuItem_Actions_CopyToFolder.Enabled = !noneSelected;

                menuItem_Actions_Tag.SetCategoryGroup(activeViewControl as ICategoryGroupEditable, CurrentItemType());
                if (menuItem_Actions_Tag.Enabled)
                {
                    menuItem_Actions_Tag.RefreshState();
                }
            }

            if (actionAvailable)
            {
                // Indeterminate marks a flagged item whose follow-up is completed, Checked marks
                // an open flag, and Unchecked means nothing is flagged.
                if (isAnyItemFlagged)
                {
                    menuItem_Actions_FollowUp.CheckState = isFlaggedItemCompleted ? System.Windows.Forms.CheckState.Indeterminate : System.Windows.Forms.CheckState.Checked;
                }
                else
                {
                    menuItem_Actions_FollowUp.CheckState = System.Windows.Forms.CheckState.Unchecked;
                }
            }
        }

        /// <summary>
        /// Runs after the Actions submenu closes and sets its items back to enabled, so an item
        /// disabled while the menu was open does not stay disabled. The mail-specific items are
        /// reset only while activatedItemView is Mail, which is checked separately from
        /// activatedItemType used when opening.
        /// </summary>
        private void menuItem_Actions_DropDownClosed(object sender, EventArgs e)
        {
            if (activatedItemView == DisplayItemView.Mail)
            {
                menuItem_Actions_DownloadSelected.Enabled = true;

                menuItem_Actions_Reply.Enabled = menuItem_Actions_ReplyAll.Enabled = menuItem_Actions_Forward.Enabled = menuItem_Actions_MarkAsRead.Enabled = menuItem_Actions_MarkAsUnread.Enabled = menuItem_Actions_Meeting.Enabled = menuItem_Actions_Task.Enabled = true;
            }

            menuItem_Actions_FollowUp.Enabled = true;

            menuItem_Actions_Delete.Enabled = menuItem_Actions_MoveToFolder.Enabled = menuItem_Actions_CopyToFolder.Enabled = true;
        }

        private void menuItem_Actions_NewDistributionList_Click(object sender, EventArgs e)
        {
            UIUtils.ShowNewDistributionList(this);
        }

        private void menuItem_Actions_Meeting_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.CreateEventFromMessage);
        }

        private void menuItem_Actions_Task_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.CreateTaskFromMessage);
        }

        private void menuItem_Actions_DownloadSelected_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.DownloadSelected);
        }

        #endregion

        #region Move

        /// <summary>
        /// The split button's main part sends MoveToJunk with no argument. The drop-down items
        /// below pass a MoveToSpamType that chooses between a plain move and a move that also
        /// blacklists a domain or an email address.
        /// </summary>
        private void moveToSpam_ButtonClick(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.MoveToJunk);
        }

        private void moveToSpam_Move_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.MoveToJunk, (MoveToSpamCommand.MoveToSpamType.Move));
        }

        private void menuItem_Actions_MoveToJunk_MoveAndBlacklistDomain_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.MoveToJunk, (MoveToSpamCommand.MoveToSpamType.MoveAndBlacklistDomain));
        }

        private void menuItem_Actions_MoveToJunk_MoveAndBlacklistEmail_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.MoveToJunk, (MoveToSpamCommand.MoveToSpamType.MoveAndBlacklistEmail));
        }

        /// <summary>
        /// These mirror the junk commands. There is no argument here, while the items below pass a
        /// MoveToInboxType to move only or to also remove a blacklisted domain or address.
        /// </summary>
        private void menuItem_Actions_MoveToInbox_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.MoveToInbox);
        }

        private void moveToInbox_Move_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.MoveToInbox, MoveOutFromSpamCommand.MoveToInboxType.Move);
        }

        private void menuItem_Actions_MoveToInbox_MoveAndRemoveBlacklistedDomain_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.MoveToInbox, MoveOutFromSpamCommand.MoveToInboxType.MoveAndRemoveBlacklistedDomain);
        }

        private void menuItem_Actions_MoveToInbox_MoveAndRemoveBlacklistedEmail_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.MoveToInbox, MoveOutFromSpamCommand.MoveToInboxType.MoveAndRemoveBlacklistedEmail);
        }

        private void menuItem_Actions_MoveToArchive_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.MoveToArchive);
        }

        #endregion

        #region Format

        /// <summary>
        /// Shows the message detail's preferred body format as check marks on HTML and plain text.
        /// For any other format both are unchecked. Outside the mail view, the checks are left as
        /// they were.
        /// </summary>
        private void menuItem_Actions_Format_DropDownOpening(object sender, EventArgs e)
        {
            if (activeViewControl is ControlMainViewMail controlMail)
            {
                ControlMessageDetail.MessageFormatType preferredBodyFormat = controlMail.MessageDetail.GetPreferredMessageFormat();

                menuItem_Actions_Format_Html.Checked = (preferredBodyFormat == ControlMessageDetail.MessageFormatType.HTML);
                menuItem_Actions_Format_PlainText.Checked = (preferredBodyFormat == ControlMessageDetail.MessageFormatType.PlainText);
            }
        }

        /// <summary>
        /// The chosen format travels to the view as the command argument.
        /// </summary>
        private void menuItem_Format_HTML_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.SetFormat, ControlMessageDetail.MessageFormatType.HTML);
        }

        private void menuItem_Format_PlainText_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.SetFormat, ControlMessageDetail.MessageFormatType.PlainText);
        }

        #endregion

        #region Snooze

        /// <summary>
        /// Rebuilds the snooze items on every open, so their times follow the current clock. Each
        /// item's text is the optional prefix, the option's name and its computed time in
        /// parentheses. Each item's Tag holds that same DateTime.
        /// </summary>
        private void menuItem_Actions_Snooze_DropDownOpening(object sender, EventArgs e)
        {
            string snoozeUntilToolbarPrefixForSnoozedItems = "";
            // The snooze drop-down's Tag is read as a bool. When it is true, every item text
            // starts with the snoozed-items prefix plus a space; otherwise the prefix stays empty.
            if ((bool)stripButton_Snooze.DropDown.EnsureNotNull().Tag.EnsureNotNull())
            {
                snoozeUntilToolbarPrefixForSnoozedItems = $"{Resources.UI.Forms.SnoozeUntilToolbarPrefixForSnoozedItems} ";
            }

            DateTime? snoozeTimeToday = Common.GetSnoozeTimeFromOption(Common.SnoozeOptions.LaterToday);
            // GetSnoozeTimeFromOption may return null for later today, later this week and this
            // weekend. The matching item is then hidden instead of being given a time.
            if (snoozeTimeToday == null)
            {
                menuItem_Actions_Snooze_LaterToday.Visible = false;
            }
            else
            {
                menuItem_Actions_Snooze_LaterToday.Visible = true;
                menuItem_Actions_Snooze_LaterToday.Text = $"{snoozeUntilToolbarPrefixForSnoozedItems}{Common.GetSnoozeText(Common.SnoozeOptions.LaterToday)} ({snoozeTimeToday.Value.ToDayAndTimeFormatString()})";
                menuItem_Actions_Snooze_LaterToday.Tag = snoozeTimeToday.Value;
            }
            // Tomorrow and next week are always shown. If the option returns null,
            // GetValueOrDefault turns it into DateTime's default value instead of hiding the item.
            DateTime snoozeTimeTomorrow = Common.GetSnoozeTimeFromOption(Common.SnoozeOptions.Tomorrow).GetValueOrDefault();
            menuItem_Actions_Snooze_Tomorrow.Text = $"{snoozeUntilToolbarPrefixForSnoozedItems}{Common.GetSnoozeText(Common.SnoozeOptions.Tomorrow)} ({snoozeTimeTomorrow.ToDayAndTimeFormatString()})";
            menuItem_Actions_Snooze_Tomorrow.Tag = snoozeTimeTomorrow;
            DateTime? snoozeTimeThisWeek = Common.GetSnoozeTimeFromOption(Common.SnoozeOptions.LaterThisWeek);
            if (snoozeTimeThisWeek == null)
            {
                menuItem_Actions_Snooze_LaterThisWeek.Visible = false;
            }
            else
            {
                menuItem_Actions_Snooze_LaterThisWeek.Visible = true;
                menuItem_Actions_Snooze_LaterThisWeek.Text = $"{snoozeUntilToolbarPrefixForSnoozedItems}{Common.GetSnoozeText(Common.SnoozeOptions.LaterThisWeek)} ({snoozeTimeThisWeek.Value.ToDayAndTimeFormatString()})";
                menuItem_Actions_Snooze_LaterThisWeek.Tag = snoozeTimeThisWeek.Value;
            }
            DateTime? snoozeTimeThisWeekend = Common.GetSnoozeTimeFromOption(Common.SnoozeOptions.ThisWeekend);
            if (snoozeTimeThisWeekend == null)
            {
                menuItem_Actions_Snooze_ThisWeekend.Visible = false;
            }
            else
            {
                menuItem_Actions_Snooze_ThisWeekend.Visible = true;
                menuItem_Actions_Snooze_ThisWeekend.Text = $"{snoozeUntilToolbarPrefixForSnoozedItems}{Common.GetSnoozeText(Common.SnoozeOptions.ThisWeekend)} ({snoozeTimeThisWeekend.Value.ToDayAndTimeFormatString()})";
                menuItem_Actions_Snooze_ThisWeekend.Tag = snoozeTimeThisWeekend.Value;
            }
            DateTime snoozeTimeNextWeek = Common.GetSnoozeTimeFromOption(Common.SnoozeOptions.NextWeek).GetValueOrDefault();
            menuItem_Actions_Snooze_NextWeek.Text = $"{snoozeUntilToolbarPrefixForSnoozedItems}{Common.GetSnoozeText(Common.SnoozeOptions.NextWeek)} ({snoozeTimeNextWeek.ToDayAndTimeFormatString()})";
            menuItem_Actions_Snooze_NextWeek.Tag = snoozeTimeNextWeek;

            // The pick item has no computed time, only the prefix and its own label.
            menuItem_Actions_Snooze_PickDateAndTime.Text = snoozeUntilToolbarPrefixForSnoozedItems + Resources.UI.Reminders.SnoozeButtonPickDateAndTime;

            // The separator and Unsnooze appear only when the view implements
            // IItemsViewControlWithSnooze and reports that a selected item was ever snoozed. Views
            // without that interface fall through to false via ??.
            if ((activeViewControl as IItemsViewControlWithSnooze)?.SelectedItemsEverSnoozed() ?? false)
            {
                menuItem_Actions_Snooze_Separator2.Visible = true;
                menuItem_Actions_Snooze_Unsnooze.Visible = true;
            }
            else
            {
                menuItem_Actions_Snooze_Separator2.Visible = false;
                menuItem_Actions_Snooze_Unsnooze.Visible = false;
            }
        }

        #endregion

        #region Chat

        private void menuItem_Actions_ChatAddContactToRoster_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.AddChatContact);
        }

        /// <summary>
        /// Flips the check mark first, then copies the new state into IMManager, so the menu and
        /// the manager hold the same value.
        /// </summary>
        private void menuItem_Actions_ChatShowOnlineUsersOnly_Click(object sender, EventArgs e)
        {
            menuItem_Actions_ChatShowOnlineUsersOnly.Checked = !menuItem_Actions_ChatShowOnlineUsersOnly.Checked;
            IMManager.Instance.ChatShowOnlineUsersOnly = menuItem_Actions_ChatShowOnlineUsersOnly.Checked;
        }

        private void menuItem_Actions_ChatAuthorizationRequests_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.ChatAuthorizationRequests);
        }

        private void menuItem_Actions_ChatFileTransfers_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.ChatFileTransfers);
        }

        private void menuItem_Actions_ChatContactPairingAssistant_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.ChatContactPairing);
        }

        #endregion

        #endregion

        #region Help

        /// <summary>
        /// Refreshes the Help texts and chooses between the buy and support items from the license
        /// source every time the menu opens.
        /// </summary>
        private void menuItem_Help_DropDownOpening(object sender, EventArgs e)
        {
            this.menuItem_Help_OpenLogDirectory.Text = UI_base.MenuHelpOpenLogDirectory;
            // The ten-second duration here must match the one passed in
            // menuItem_Help_Profile_Click. (int)TimeSpan.FromSeconds(10).TotalSeconds yields 10 in
            // both places, and changing only one makes the label disagree with the actual
            // profiling time.
            this.menuItem_Help_Profile.Text = String.Format(UI_base.MenuHelpProfile, (int)TimeSpan.FromSeconds(10).TotalSeconds);
            this.menuItem_Help_DumpHeap.Text = UI_base.MenuHelpDumpHeap;

            // For a zaltaVikLicenseSource that is not also a FentaTixLicenseSource, the support
            // item gets the VIP text. A non-demo license whose type is not Free shows support;
            // demo mode, a null license or a free license shows BuyPRO instead. Any other source
            // hides BuyPRO and shows support.
            if (Program.LicensingManager.Source is zaltaVikLicenseSource &&
                !(Program.LicensingManager.Source is FentaTixLicenseSource))
            {
                menuItem_Help_GetSupport.Text = UI_base.GetVIPSupportMenuItem;

                // This as cast cannot be null, because the is check above already matched the same
                // source.
                var zaltaVikLicenseSource = Program.LicensingManager.Source as zaltaVikLicenseSource;
                if (!zaltaVikLicenseSource.DemoMode && zaltaVikLicenseSource.License != null && zaltaVikLicenseSource.License.Type != LicenseType.Free)
                {
                    this.menuItem_Help_BuyPRO.Visible = false;
                    menuItem_Help_GetSupport.Visible = true;
                }
                else
                {
                    menuItem_Help_BuyPRO.Visible = true;
                    menuItem_Help_GetSupport.Visible = false;
                }
            } else {
                menuItem_Help_BuyPRO.Visible = false;
                menuItem_Help_GetSupport.Visible = true;
            }

            // The feedback item is hidden on every open, whatever the license.
            this.menuItem_Help_SendFeedback.Visible = false;
        }

        /// <summary>
        /// License and change-subscription both open the current license source's own form.
        /// </summary>
        private void menuItem_Help_License_Click(object sender, EventArgs e)
        {
            Program.LicensingManager.Source.ShowLicenseForm();
        }

        private void menuItem_Help_MSBuySubscription_Click(object sender, EventArgs e)
        {

        }

        private void menuItem_Help_MSChangeSubscription_Click(object sender, EventArgs e)
        {
            Program.LicensingManager.Source.ShowLicenseForm();
        }

        private void menuItem_Help_Content_Click(object sender, EventArgs e)
        {
            Documentation.OpenWebHelp();
        }

        private void menuItem_Help_GetSupport_Click(object sender, EventArgs e)
        {
            UIUtils.OpenUrl(BrandingUtils.SupportUrl);
        }

        /// <summary>
        /// Opens a new compose window addressed to the brand's feedback address, with the short
        /// version in the subject and an empty body. When FeedbackEmail is null, nothing happens.
        /// </summary>
        private void menuItem_Help_SendFeedback_Click(object sender, EventArgs e)
        {
            string feedbackEmail = BrandingUtils.FeedbackEmail;

            if (feedbackEmail != null)
            {
                formSendMail form = formSendMail.CreateNew(MailAddress.CreateFromValid(BrandingUtils.BrandName, feedbackEmail),
                        String.Format(UI_base.FeedbackSubject, BrandingUtils.ShortVersion),
                        String.Empty,
                        null
                );

                form.Show();
            }
        }

        private void menuItem_Help_OpenLogDirectory_Click(object sender, EventArgs e)
        {
            // Opens the log location through the macOS shared workspace.
            NSWorkspace.SharedWorkspace.OpenFile(CommonSettings.LogLocation);
        }

        private void menuItem_Help_Profile_Click(object sender, EventArgs e)
        {
            // Profiles for ten seconds and writes the result into the log location, matching the
            // duration shown in the menu text.
            MonoProfiling.Profile((int)TimeSpan.FromSeconds(10).TotalSeconds, CommonSettings.LogLocation);
        }

        private void menuItem_Help_DumpHeap_Click(object sender, EventArgs e)
        {
            // Writes a garbage-collector heap dump into the same log location.
            MonoProfiling.GcDump(CommonSettings.LogLocation);
        }

        private void menuItem_Help_About_Click(object sender, EventArgs e)
        {
            formAbout.Present(DialogOwner());
        }

        private void menuItem_Help_ShareWithFriends_Click(object sender, EventArgs e)
        {
            FormShareWithFriends.ShowForm();
        }

        private void menuItem_Help_TermsOfUse_Click(object sender, EventArgs e)
        {
            // The fixed site pages here all pass through AddStandardUrlQuery before opening. The
            // support, forum and upsell links come from BrandingUtils and are opened unchanged.
            UIUtils.OpenUrl(UIUtils.AddStandardUrlQuery("http://www.zaltavik.com/terms-of-use"));
        }

        private void menuItem_Help_PrivacyPolicy_Click(object sender, EventArgs e)
        {
            UIUtils.OpenUrl(UIUtils.AddStandardUrlQuery("https://www.zaltavik.com/privacy-policy"));
        }

        private void menuItem_Help_Faq_Click(object sender, EventArgs e)
        {
            UIUtils.OpenUrl(UIUtils.AddStandardUrlQuery("https://www.zaltavik.com/faq"));
        }

        private void menuItem_Help_VideoTutorials_Click(object sender, EventArgs e)
        {
            UIUtils.OpenUrl(UIUtils.AddStandardUrlQuery("https://www.zaltavik.com/tutorials"));
        }

        private void menuItem_Help_Blog_Click(object sender, EventArgs e)
        {
            UIUtils.OpenUrl(UIUtils.AddStandardUrlQuery("https://blog.zaltavik.com"));
        }

        private void menuItem_Help_OpenForum_Click(object sender, EventArgs e)
        {
            UIUtils.OpenUrl(BrandingUtils.ForumUrl);
        }

        private void menuItem_Help_BuyPRO_Click(object sender, EventArgs e)
        {
            UIUtils.OpenUrl(BrandingUtils.UpsellUrl);
        }

        #endregion

        #region Tools

        private void menuItem_Tools_Operations_Click(object sender, EventArgs e)
        {
            GUIStatus.Instance.ShowOperations();
        }

        /// <summary>
        /// Automatic replies and the mail forwarder each appear only when at least one account
        /// offers that setting. The splitter shows only when either of them does, so it is not left
        /// standing alone.
        /// </summary>
        private void menuItem_Tools_DropDownOpening(object sender, EventArgs e)
        {
            bool isAnyAutomaticRepliesAccount = Program.AccountManager.IsSomeSpecialSettingAccount<IAutomaticRepliesAccount>();
            bool isAnyMailForwarderAccount = Program.AccountManager.IsSomeSpecialSettingAccount<IMailForwarderAccount>();

            menuItem_Tools_AutomaticReplies.Visible = isAnyAutomaticRepliesAccount;
            menuItem_Tools_MailForwarder.Visible = isAnyMailForwarderAccount;

            menuItem_Tools_Splitter3.Visible = isAnyAutomaticRepliesAccount || isAnyMailForwarderAccount;
        }

        private void menuItem_Tools_Deduplicator_Click(object sender, EventArgs e)
        {
            // An item type of 0 (none) or All falls back to mail, so the wizard always gets one
            // concrete type.
            ItemType itemType = CurrentItemType();
            if (itemType == 0 || itemType == ItemType.All)
                itemType = ItemType.Mail;
            List<Folder> folders = new List<Folder>(GetActiveFolders());
            // Walks backwards so that RemoveAt does not shift items not yet visited. For [A
            // physical, B not, C not], it removes index 2, then index 1, leaving [A]. A forward
            // loop would remove B, and C would then slide into the visited index and be skipped.
            for (int i = folders.Count - 1; i >= 0; i--) {
                if (folders[i].IsPhysical == false)
                    folders.RemoveAt(i);
            }
                

            // The wizard runs modally, owned by DialogOwner(), and is disposed when it closes.
            using (wizardDeduplicator wd = new wizardDeduplicator(itemType, folders)) {
                wd.ShowDialog(DialogOwner());
            }
        }

        private void menuItem_Tools_Accounts_Click(object sender, EventArgs e)
        {
            ShowAccounts();
        }

        private void menuItem_Tools_DataAccounts_Click(object sender, EventArgs e)
        {
            formDataAccounts.ShowAccountProperties();
        }

        private void menuItem_Tools_ThemeEditor_Click(object sender, EventArgs e)
        {
            string currentStyle = Program.Settings.ThemeStyle;
            string currentThemePath = Program.Settings.ThemePath;
            // The editor receives the theme file path when the current style is a file theme, and
            // the style name itself otherwise.
            UIUtils.StartThemeEditor(this, currentStyle == ThemeSettingsLoader.FileThemeType ? currentThemePath : currentStyle);
        }

        private void menuItem_Tools_Preferences_Click(object sender, EventArgs e)
        {
            UISettingsManager.ShowSettings();
        }

        private void menuItem_Tools_Rules_Click(object sender, EventArgs e)
        {
            // Opens the rule manager on the first server-rules account of the selected mail
            // account. It passes null when no account is selected or none of its accounts supports
            // server rules, and showLocalDefault is off.
            formRuleManager.ShowRules(GetCurrentlySelectedMailAccount()?.Accounts.OfType<IServerRulesAccount>().FirstOrDefault(), showLocalDefault: false);
        }

        private void menuItem_Tools_QuickActions_Click(object sender, EventArgs e)
        {
            formQuickActionManager.ShowQuickActions();
        }

        private void menuItem_Tools_Contacts_Click(object sender, EventArgs e)
        {
            ShowAddressBook();
        }

        private void menuItem_Tools_Categories_Click(object sender, EventArgs e)
        {
            ShowCategories();
        }

        private void menuItem_Tools_Reminders_Click(object sender, EventArgs e)
        {
            ShowReminders();
        }

        private void menuItem_Tools_AutomaticReplies_Click(object sender, EventArgs e)
        {
            // Three cases apply. If the selected account offers automatic replies, the form opens
            // on it. If only some other account does, the form opens without an account. If none
            // does, an information box is shown instead.
            MailAccount mailAccount = GetCurrentlySelectedMailAccount();
            if (mailAccount != null && mailAccount.TryGetSpecialSettingAccount<IAutomaticRepliesAccount>(out IAutomaticRepliesAccount automaticRepliesAccount))
            {
                using (FormAutomaticReplies form = new FormAutomaticReplies(automaticRepliesAccount))
                {
                    form.ShowDialog(DialogOwner());
                }
            }
            else if (Program.AccountManager.IsSomeSpecialSettingAccount<IAutomaticRepliesAccount>())
            {
                using (FormAutomaticReplies form = new FormAutomaticReplies())
                {
                    form.ShowDialog(DialogOwner());
                }                           
            }
            else
            {
                MessageBox.Show(Resources.UI.Forms.NoAutomaticRepliesAccount, Resources.UI.Forms.AutomaticReplies, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void menuItem_Tools_MailForwarder_Click(object sender, EventArgs e)
        {
            // Follows the same three cases as automatic replies, keyed on IMailForwarderAccount,
            // and opens FormMailForwarder modally in the first two.
            MailAccount mailAccount = GetCurrentlySelectedMailAccount();
            if (mailAccount != null && mailAccount.TryGetSpecialSettingAccount<IMailForwarderAccount>(out IMailForwarderAccount mailForwarderAccount))
            {
                using (FormMailForwarder form = new FormMailForwarder(mailForwarderAccount))
                {
                    form.ShowDialog(DialogOwner());
                }
            }
            else if (Program.AccountManager.IsSomeSpecialSettingAccount<IMailForwarderAccount>())
            {
                using (FormMailForwarder form = new FormMailForwarder())
                {
                    form.ShowDialog(DialogOwner());
                }
            }
            else
            {
                MessageBox.Show(Resources.UI.Forms.NoAutomaticRepliesAccount, Resources.UI.Forms.AutomaticReplies, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion
    }
}
