/*
 * Drives the main window's toolbar and menus. On each view change, UpdateToolbarButtons shows,
 * hides and relabels the snooze, watch-for-reply and move/copy buttons from the active view and
 * folder. Drop-down handlers rebuild the New, Refresh, Mark and Tag menus from the current
 * templates, accounts, online meeting providers and selection each time they open. Most other
 * button and menu handlers pass a FormMainCommand, often with a view name string, to
 * activeViewControl, or forward to the matching File/Tools menu handler. Chat status items open a
 * status-message dialog for the account selected in the chat view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using MailClient;
using MailClient.Accounts;
using MailClient.UI.Controls;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Filters;
using MailClient.IM;
using MailClient.Mail;
using MailClient.Protocols.CloudStorage;
using MailClient.Protocols.Jabber;
using MailClient.Protocols.Slack;
using MailClient.QuickActions;
using MailClient.Security;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Note;
using MailClient.Storage.Application.Template;
using MailClient.UI.Categories;
using MailClient.Updates;
using MailClient.Utils;
using MailClient.UI.Controls.MainViewControls;
using Microsoft.Extensions.DependencyInjection;
using System.Xml.Linq;
using System.Globalization;
using MailClient.Abstractions;
using MailClient.Accounts.AutoDiscover;
using MailClient.Protocols.AI;
using MailClient.Storage.Application.Task;
using MailClient.Interop;
using MailClient.Resources;
using MailClient.Widget;
using MailClient.Protocols.CalDav;
using System.Runtime;
using ChatOnlineStatus = MailClient.IM.OnlineStatus;
using MailClient.Protocols;
using System.Data;
using Licensing;
using MailClient.Protocols.ZaltaVex;
using MailClient.Settings;
using Microsoft.Extensions.DependencyInjection.Extensions;
using MailClient.Protocols.RocketChat;
using System.Linq.Expressions;
using MailClient.Schedule;
using MailClient.Accounts.OnlineMeeting;
using MailClient.Protocols.OnlineMeeting;
using SQLitePCL;
using MessageBox = MailClient.Common.UI.MessageBox;
using ToolStripItemVisibility = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemVisibility;
using MailAccount = MailClient.Accounts.Mail.MailAccount;
using WebCalAccount = MailClient.Protocols.WebCal.WebCalAccount;
using OnlineMeetingProperties = MailClient.Schedule.OnlineMeeting.OnlineMeetingProperties;
using ControlMainToolStripButton = MailClient.UI.Controls.ToolStripButtons.ControlMainToolStripButton;

namespace MailClient.UI.Forms
{
    public partial class formMain : BorderlessBaseFormWithToolbar, IToolStripEditable
    {
        /// <summary>
        /// Refreshes the toolbar for the newly activated view provider. Watch-for-reply is hidden
        /// unless the Mail view shows a writable Folder. The move/copy drop-down arrows are
        /// refreshed for every view.
        /// </summary>
        private void UpdateToolbarButtons(IViewProvider viewProvider)
        {
            if (activatedItemView == DisplayItemView.Mail)
            {
                var folder = viewProvider as Folder;
                if (folder != null)
                {
                    // A read-only folder hides watch-for-reply and leaves the snooze button's text
                    // and tag as they were.
                    if (folder.IsReadOnly)
                    {
                        menuItem_Actions_WatchForReply.Visible = stripButton_WatchForReply.Visible = false;
                        stripButton_WatchForReply.Visibility = ToolStripItemVisibility.Hidden;
                    }
                    else
                    {
                        // DropDown.Tag records the button's mode: true means the button unsnoozes,
                        // because the folder already lists snoozed items.
                        if (folder.AssociatedCategoryName == "\\Snoozed")
                        {
                            stripButton_Snooze.DropDown.Tag = true;
                            stripButton_Snooze.Text = Resources.UI.Reminders.SnoozeButtonUnsnooze;
                        }
                        else
                        {
                            stripButton_Snooze.DropDown.Tag = false;
                            stripButton_Snooze.Text = Resources.UI.Reminders.SnoozeButtonSnooze;
                        }

                        // Watch-for-reply shows for the watch-for-reply category, the Sent
                        // category and the Outbox. For example, an Inbox folder gets false, so the
                        // menu item and button are hidden.
                        var watchForReplyVisible = folder.AssociatedCategoryName == "\\WatchForReply" || 
                                                   folder.AssociatedCategoryName == "\\Sent" ||
                                                   folder.SpecialType == SpecialFolderType.Outbox;

                        menuItem_Actions_WatchForReply.Visible = watchForReplyVisible;
                        stripButton_WatchForReply.Visible = watchForReplyVisible;
                        // Visibility is set as well as Visible, so the editable toolbar's own
                        // state matches what is shown.
                        stripButton_WatchForReply.Visibility = watchForReplyVisible ? ToolStripItemVisibility.Available : ToolStripItemVisibility.Hidden;
                        // Inside the watch-for-reply folder, the button switches to "stop
                        // watching" mode, flagged by DropDown.Tag = true.
                        if (folder.AssociatedCategoryName == "\\WatchForReply")
                        {
                            stripButton_WatchForReply.DropDown.Tag = true;
                            stripButton_WatchForReply.Text = Resources.UI.Forms.WatchForReplyButtonStopWatchingForReply;
                        }
                        else
                        {
                            stripButton_WatchForReply.DropDown.Tag = false;
                            stripButton_WatchForReply.Text = Resources.UI.Forms.WatchForReplyButtonWatchForReply;
                        }
                    }
                }
                else
                {
                    // Any non-Folder provider in the Mail view, such as a search or virtual list,
                    // hides watch-for-reply.
                    menuItem_Actions_WatchForReply.Visible = false;
                    stripButton_WatchForReply.Visible = false;
                    stripButton_WatchForReply.Visibility = ToolStripItemVisibility.Hidden;
                }
            }
            else
            {
                // Views other than Mail never offer watch-for-reply.
                menuItem_Actions_WatchForReply.Visible = false;
                stripButton_WatchForReply.Visible = false;
                stripButton_WatchForReply.Visibility = ToolStripItemVisibility.Hidden;
            }

            // Chat and other item types with no folder type map to -1, and that value is still
            // passed to both histories.
            var folderType = GetFolderType(activatedItemType);
            Program.MoveToFolderHistory.UpdateStripButtonDropDownArrow(stripButton_MoveToFolder, folderType);
            // Layout is forced after the changes because hiding or showing items does not by
            // itself reflow the centre strip.
            Program.CopyToFolderHistory.UpdateStripButtonDropDownArrow(stripButton_CopyToFolder, folderType);

            // Update toolbar layout
            toolStrip_Center.PerformLayout();
        }

        /// <summary>
        /// Maps each display item type to the folder type of the same name. Any other type, for
        /// example Chat, returns the out-of-range value (FolderType)(-1), and unchecked allows that
        /// cast.
        /// </summary>
        private static FolderType GetFolderType(DisplayItemType itemType)
        {
            switch (itemType)
            {
                case DisplayItemType.Mail:
                    return FolderType.Mail;
                case DisplayItemType.Event:
                    return FolderType.Event;
                case DisplayItemType.Contact:
                    return FolderType.Contact;
                case DisplayItemType.Task:
                    return FolderType.Task;
                case DisplayItemType.Note:
                    return FolderType.Note;
                default:
                    return unchecked((FolderType)(-1));
            }
        }

        /// <summary>
        /// Switches the application back online. This is refused with an information box when the
        /// system itself reports no connectivity.
        /// </summary>
        private void stripButton_Offline_Click(object sender, EventArgs e)
        {
            if (!Program.AccountManager.SystemOnline)
            {
                MessageBox.Show(this, Resources.UI.Forms.NotPossibleToGoOnline, Resources.UI.Forms.GoingOnline, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Both flags are set inside a long-running operation with a wait window, because
            // setting UserOnline can start account connections.
            FormLongOperation.InitOperation(Resources.UI.Forms.GoingOnline, () =>
            {
                Program.Settings.Online = true;
                Program.AccountManager.UserOnline = true;
            });
        }

        /// <summary>
        /// Clicking the button body opens the same drop-down as its arrow.
        /// </summary>
        private void stripButton_ChatChangeStatus_Click(object sender, EventArgs e)
        {
            stripButton_ChatChangeStatus.ShowDropDown();
        }

        /// <summary>
        /// Runs just before the status drop-down appears, so the menu reflects whichever account is
        /// selected at that moment.
        /// </summary>
        private void stripButton_ChatChangeStatus_DropDownOpening(object sender, CancelEventArgs e)
        {
            // Display the account's physical status message "change" menu
            // items only when the selected account supports this feature.
            if (activeViewControl is ControlMainViewChat chatView && chatView.SelectedAccount is { } account)
            {
                // The status-text item and its separator share one capability check, so the
                // separator never shows by itself.
                menuItem_ChatStatus_ChangeStatusText.Visible = account.Capabilities.HasFlag(IMAccountCapabilities.AccountPhysicalStatusMessage);
                menuItem_ChatStatus_Separator1.Visible = account.Capabilities.HasFlag(IMAccountCapabilities.AccountPhysicalStatusMessage);
            }
            else
            {
                // With no chat view or no selected account, the status-message options are hidden.
                menuItem_ChatStatus_ChangeStatusText.Visible = false;
                menuItem_ChatStatus_Separator1.Visible = false;
            }

        }
        /// <summary>
        /// Each status menu item stores its OnlineStatus in Tag. Items without such a tag, or
        /// clicks outside the chat view, are ignored.
        /// </summary>
        private void menuItem_ChatStatusChange_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem menuItem)
            {
                if (menuItem.Tag is OnlineStatus onlineStatus)
                {
                    if (activeViewControl is ControlMainViewChat chatView)
                        chatView.SetAccountStatus(onlineStatus);
                }
            }
        }
        /// <summary>
        /// Passing nulls opens the dialog with its own defaults, so the user can type any text.
        /// </summary>
        private void menuItem_ChatStatus_ChangeStatusText_Custom_Click(object sender, EventArgs e)
        {
            ChangeChatStatusMessage(null, null);
        }
        private void menuItem_ChatStatus_ChangeStatusText_InMeeting_Click(object sender, EventArgs e)
        {
            // Each preset passes localized text plus an emoji literal, which the dialog receives
            // as both the emoji and its short name.
            ChangeChatStatusMessage(Resources.UI.Chat.StatusTextInMeeting, "🗓\uFE0F"); // U+1F5D3 U+FE0F 
        }
        private void menuItem_ChatStatus_ChangeStatusText_Commuting_Click(object sender, EventArgs e)
        {
            ChangeChatStatusMessage(Resources.UI.Chat.StatusTextCommuting, "🚌"); // U+1F68C
        }
        private void menuItem_ChatStatus_ChangeStatusText_Sick_Click(object sender, EventArgs e)
        {
            ChangeChatStatusMessage(Resources.UI.Chat.StatusTextSick, "🤒"); // U+1F912
        }
        private void menuItem_ChatStatus_ChangeStatusText_Vacationing_Click(object sender, EventArgs e)
        {
            ChangeChatStatusMessage(Resources.UI.Chat.StatusTextVacationing, "🌴"); // U+1f334
        }
        private void menuItem_ChatStatus_ChangeStatusText_WorkingRemotely_Click(object sender, EventArgs e)
        {
            ChangeChatStatusMessage(Resources.UI.Chat.StatusTextWorkingRemotely, "🏡"); // U+1f3e1
        }

        /// <summary>
        /// Opens the status-message dialog for the selected chat account, prefilled with the given
        /// text and emoji. Nothing opens when no account is selected or the account is offline. The
        /// dialog is created with the account's current status, so that status is kept while the
        /// message changes.
        /// </summary>
        private void ChangeChatStatusMessage(string? statusText, string? emoji)
        {
            if (activeViewControl is ControlMainViewChat chatView && chatView.SelectedAccount is { } account)
            {
                if (account.Status.Status != OnlineStatus.Offline)
                {
                    using (var window = new FormIMChangeStatusMessage(account, account.Status.Status))
                    {
                        // Null arguments leave the dialog's own initial values untouched instead
                        // of clearing them.
                        if (statusText != null)
                        {
                            window.StatusText = statusText;
                        }

                        if (emoji != null)
                        {
                            // The same string is assigned as both the emoji and its short name.
                            window.SelectedEmoji = emoji;
                            window.SelectedEmojiShortName = emoji;
                        }

                        window.StartPosition = FormStartPosition.CenterParent;
                        // The dialog is shown modally over the main form and disposed by the using
                        // block when closed.
                        window.ShowDialog(this);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the New Mail submenu from the sorted templates each time it opens, so added or
        /// renamed templates appear without a restart.
        /// </summary>
        private void setNewMenuItems(ToolStripItemCollection items)
        {
            // The sorted templates are copied to a list before the menu is cleared.
            var templatesToAdd = Program.Templates.Sorted.ToList();
            items.Clear();
            
            foreach (var template in templatesToAdd)
            {
                // Ampersands are escaped because WinForms treats '&' in menu text as a mnemonic
                // marker. Without this, a template named "Q&A" would show as "QA".
                ToolStripItem item = new ToolStripMenuItem(template.Name.EscapeAmpersand());
                items.Add(item);
                item.Tag = template;
                item.Click += newMailWithTemplate_Click;
            }

            // The default-template entry and separator are added only when templates exist. For
            // example, two templates give four items: Default, separator, T1, T2. With no
            // templates the submenu stays empty.
            if (items.Count > 0)
            {
                items.Insert(0, new ToolStripMenuItem(Resources.UI.Forms.DefaultTemplate, null, menuItem_New_Mail_Click));
                items.Insert(1, new ToolStripSeparator());
            }
        }

        /// <summary>
        /// Fills the online meeting submenu with one entry per provider that is enabled and can
        /// create instant meetings. Providers come from account-based providers plus those
        /// registered with the online meeting manager.
        /// </summary>
        private void setOnlineMeetingItems(ToolStripMenuItemEx item)
        {
            var onlineMeetingProviders = Program.AccountManager.AllAccounts.OfType<IOnlineMeetingProvider>().ToList();
            onlineMeetingProviders.AddRange(Program.OnlineMeetingManager.GetOnlineMeetingProviders());

            // Grouping by runtime type decides the labels: a type with one provider shows its
            // plain name, while two providers of the same type both show the name with username so
            // they can be told apart.
            var providersWithScheduling = onlineMeetingProviders
                .Where(p => p.OnlineMeetingEnabled && p.OnlineMeetingProperties.HasFlag(OnlineMeetingProperties.InstantMeetingCreation))
                .GroupBy(p => p.GetType());

            // Old entries are cleared first, because this runs on every drop-down opening.
            item.DropDownItems.Clear();

            foreach (var group in providersWithScheduling)
            {
                foreach (var provider in group)
                {
                    var instantMeetingItem = new ToolStripMenuItem(group.Count() == 1 ? provider.OnlineMeetingProviderName : provider.OnlineMeetingProviderNameWithUsername);
                    // The closure captures this loop's provider, so each menu entry schedules with
                    // its own provider.
                    instantMeetingItem.Click += delegate (object? sender, EventArgs e)
                    {
                        // Scheduling runs as a cancellable long operation. A returned Uri is
                        // opened in the browser, and otherwise any error message is shown. A
                        // result with neither does nothing.
                        Program.LongOperationService.InitOperation(Resources.UI.Forms.FormEventPleaseWaitOnlineMeetingTitle, async ct =>
                        {
                            var result = await provider.ScheduleInstantMeetingAsync(ct).ConfigureAwait(false);
                            if (result.Uri != null)
                            {
                                UIUtils.OpenUrl(result.Uri.AbsoluteUri);
                            }
                            else if (result.ErrorMessage != null)
                            {
                                MessageBox.Show(result.ErrorMessage, Resources.UI.Forms.FormEventPleaseWaitOnlineMeetingTitle);
                            }
                        });
                    };
                    item.DropDownItems.Add(instantMeetingItem);
                }
            }
        }

        /// <summary>
        /// Rebuilds the per-account entries of the Refresh drop-down. Fixed items stay, and account
        /// items are recognised by the "AccountSendReceive" tag string.
        /// </summary>
        private void setRefreshMenuItems(ToolStripItemCollection items)
        {
            // Old account items are gathered first and removed afterwards, because removing them
            // while enumerating the collection would invalidate the enumerator.
            var itemsToDispose = new List<ToolStripItem>();
            foreach (ToolStripItem item in items)
            {
                if ("AccountSendReceive".Equals(item.Tag as string))
                {
                    itemsToDispose.Add(item);
                }
            }

            foreach (var item in itemsToDispose)
            {
                items.Remove(item);
                item.Dispose();
            }

            // Numbers the generated item names from 1. It advances only for accounts that actually
            // get an item, so the numbers stay consecutive.
            var index = 1;
            foreach (var account in Program.AccountManager.Accounts)
            {
                // WebCal accounts are skipped unless their account folder has at least one
                // subfolder. A missing folder cache entry makes the comparison false, so that
                // account is skipped too.
                if (account is WebCalAccount && !(((WebCalAccount)account).FolderCache.AccountFolder?.Subfolders.Count > 0))
                {
                    continue;
                }

                // For non-mail accounts both flags are false, so only synchronisation can make
                // them eligible.
                var mailAccount = account as MailAccount;
                var hasSend = mailAccount != null && mailAccount.CanReceive;
                var hasReceive = mailAccount != null && mailAccount.CanSend;
                var hasSync = account is ISynchronizableAccount;
                // IM accounts never get refresh entries. Other accounts need at least one of the
                // three capabilities.
                if (!(account is IIMAccount) && (hasSend | hasReceive | hasSync))
                {
                    // Only non-mail accounts get the account type in parentheses after the name,
                    // inside the localized "Only" format.
                    var suffix = mailAccount != null ? string.Empty : " (" + DesktopAccountUtils.AccountTypeToString(account.AccountType) + ")";
                    var accountItem = new ToolStripMenuItem(string.Format(Resources.UI.Forms.Only, account.Configuration.AccountName, suffix));
                    accountItem.Name = "stripButton_Main_SendReceiveAll_Account" + (index).ToString(CultureInfo.InvariantCulture);
                    // This tag marks the item for removal the next time the drop-down opens.
                    accountItem.Tag = "AccountSendReceive";
                    items.Add(accountItem);

                    ToolStripMenuItem actionItem;
                    // The combined send-and-receive item needs both flags to be true.
                    if (hasSend & hasReceive)
                    {
                        // Each action item is created through the Actions menu's collection and
                        // then added to accountItem. A ToolStripItem has only one owner, so the
                        // second Add moves it into the account submenu.
                        actionItem = (ToolStripMenuItem)menuItem_Actions.DropDownItems.Add(Resources.UI.Forms.SendAndReceiveAllMessages);
                        actionItem.Name = "stripButton_Main_SendReceiveAll_Account" + (index).ToString(CultureInfo.InvariantCulture) + "_SendAndReceive";
                        actionItem.Tag = account;
                        actionItem.Click += accountSendAndReceive_Click;
                        accountItem.DropDownItems.Add(actionItem);
                    }

                    // The "send all" item is gated on hasReceive, as the flags are assigned above.
                    if (hasReceive)
                    {
                        actionItem = (ToolStripMenuItem)menuItem_Actions.DropDownItems.Add(Resources.UI.Forms.SendAllMessages);
                        actionItem.Name = "stripButton_Main_SendReceiveAll_Account" + (index).ToString(CultureInfo.InvariantCulture) + "_Send";
                        actionItem.Tag = account;
                        actionItem.Click += accountSend_Click;
                        accountItem.DropDownItems.Add(actionItem);
                    }

                    // The "receive all" item is gated on hasSend.
                    if (hasSend)
                    {
                        actionItem = (ToolStripMenuItem)menuItem_Actions.DropDownItems.Add(Resources.UI.Forms.ReceiveAllMessages);
                        actionItem.Name = "stripButton_Main_SendReceiveAll_Account" + (index).ToString(CultureInfo.InvariantCulture) + "_Receive";
                        actionItem.Tag = account;
                        actionItem.Click += accountReceive_Click;
                        accountItem.DropDownItems.Add(actionItem);
                    }

                    // The synchronize item is wired to the same receive handler, with the account
                    // in Tag.
                    if (hasSync)
                    {
                        actionItem = (ToolStripMenuItem)menuItem_Actions.DropDownItems.Add(Resources.UI.Forms.Synchronize);
                        actionItem.Name = "stripButton_Main_SendReceiveAll_Account" + (index).ToString(CultureInfo.InvariantCulture) + "_Synchronize";
                        actionItem.Tag = account;
                        actionItem.Click += accountReceive_Click;
                        accountItem.DropDownItems.Add(actionItem);
                    }

                    index++;
                }
            }
        }

        /// <summary>
        /// Refreshes the Actions menu title before the main menu opens, so it matches the current
        /// view.
        /// </summary>
        private void toolStripButton_Menu_DropDownOpening(object sender, CancelEventArgs e)
        {
            UpdateActionsMenuTitle();
        }

        /// <summary>
        /// The template comes from the clicked item's Tag, set in setNewMenuItems. EnsureNotNull
        /// guards against an item without one.
        /// </summary>
        private void newMailWithTemplate_Click(object sender, EventArgs e)
        {
            UIUtils.ShowNewMessage((Template)((ToolStripItem)sender).Tag.EnsureNotNull(), null);
        }

        /// <summary>
        /// Only main toolbar buttons that carry a real command are forwarded. Other items and
        /// buttons with FormMainCommand.None are ignored.
        /// </summary>
        private void controlToolStrip_Main_ItemClicked(object sender, EventArgs e)
        {
            if (sender is ControlMainToolStripButton && ((ControlMainToolStripButton)sender).Command != FormMainCommand.None)
            {
                activeViewControl?.PerformCommand(((ControlMainToolStripButton)sender).Command);
            }
        }

        /// <summary>
        /// The view name strings in these handlers are identifiers the active view control matches.
        /// With no active view the click does nothing.
        /// </summary>
        private void stripButton_Day_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.SetView, "Day View");
        }

        private void stripButton_Week_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.SetView, "Week View");
        }

        private void stripButton_UpcomingDays_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.SetView, "Upcoming Days View");
        }

        private void stripButton_WorkWeek_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.SetView, "Work Week View");
        }

        private void stripButton_Month_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.SetView, "Month View");
        }

        private void stripButton_Agenda_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.SetView, "Detail View");
        }

        /// <summary>
        /// The New button's main part creates an item of the active view's type, and falls back to
        /// a new mail for Mail and any unlisted type.
        /// </summary>
        private void stripButton_New_Click(object sender, EventArgs e)
        {
            switch (activatedItemType)
            {
                case DisplayItemType.Event:
                    menuItem_New_Event_Click(sender, e);
                    break;

                case DisplayItemType.Task:
                    menuItem_File_New_Task_Click(sender, e);
                    break;

                case DisplayItemType.Contact:
                    menuItem_New_Contact_Click(sender, e);
                    break;

                case DisplayItemType.Note:
                    menuItem_New_Note_Click(sender, e);
                    break;

                case DisplayItemType.Chat:
                    menuItem_New_ChatMessage_Click(sender, e);
                    break;

                default:
                    menuItem_New_Mail_Click(sender, e);
                    break;
            }
        }

        private void stripButton_MarkAsCompleted_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.MarkAsCompleted);
        }

        /// <summary>
        /// The setting is saved first, because the event folder handler presumably reads it while
        /// refiltering. Without a handler, only the setting changes.
        /// </summary>
        private void stripButton_HidePast_CheckedChanged(object sender, EventArgs e)
        {
            Program.Settings.HidePastEvents = stripButton_HidePast.Checked;
            eventFolderSelectHandler?.RefreshFiltering();
        }

        /// <summary>
        /// Both submenus are rebuilt just before display, so templates and meeting providers are
        /// current.
        /// </summary>
        private void stripButton_New_DropDownOpening(object sender, CancelEventArgs e)
        {
            setNewMenuItems(menuItem_New_Mail.DropDownItems);
            setOnlineMeetingItems(menuItem_New_OnlineMeeting);
        }

        private void stripButton_Refresh_DropDownOpening(object sender, CancelEventArgs e)
        {
            setRefreshMenuItems(stripButton_Refresh.DropDownItems);
        }

        /// <summary>
        /// Clicking the Mark button body runs the first visible menu item with no Tag, skipping the
        /// clear-categories entry. If none qualifies, the drop-down opens so the user can choose.
        /// </summary>
        private void stripButton_Mark_Click(object sender, EventArgs e)
        {
            var executed = false;
            foreach (var item in stripButton_Mark.DropDownItems)
            {
                // Tagged items are category entries added by refreshCategoriesUnderMark, so they
                // are never the default action.
                if (item is ToolStripMenuItem && !(item is ClearCategoriesToolStripItem) && ((ToolStripItem)item).Tag == null && ((ToolStripItem)item).Available)
                {
                    ((ToolStripMenuItem)item).PerformClick();
                    executed = true;
                    break;
                }
            }

            if (!executed)
            {
                stripButton_Mark.ShowDropDown();
            }
        }

        /// <summary>
        /// Categories are refreshed before the general drop-down update, so the visibility rules
        /// also apply to the category items.
        /// </summary>
        private void stripButton_Mark_DropDownOpening(object sender, CancelEventArgs e)
        {
            refreshCategoriesUnderMark();
            updateDropDownForButton(stripButton_Mark);
        }

        /// <summary>
        /// Applies added categories to the selected items, and removes them for any other change
        /// type. Nothing happens when no categorizable control is active.
        /// </summary>
        private void stripButton_Category_CategoriesChanged(object sender, CategoryChangedEventArgs e)
        {
            var categorizable = getCategorizableControl();
            if (e.Change == CategoryChangeType.Added)
            {
                if (categorizable != null)
                {
                    categorizable.GroupCategorize(categorizable.SelectedCategoriesItems, e.Categories);
                }
            }
            else
            {
                if (categorizable != null)
                {
                    categorizable.GroupUncategorize(categorizable.SelectedCategoriesItems, e.Categories);
                }
            }
        }

        /// <summary>
        /// Feeds the Tag drop-down the current selection and item type. The account is null when no
        /// folder is selected or its account does not support categories.
        /// </summary>
        private void stripButton_Category_DropDownOpening(object sender, CancelEventArgs e)
        {
            var account = currentlySelectedFolder?.Account as ICategoryAccount;
            stripButton_Tag.SetSource(getCategorizableControl()?.SelectedCategoriesItems, CurrentItemType(), (IAccount?)account);
        }

        private void stripButton_AttachmentsList_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.SetView, "List");
        }

        private void stripButton_AttachmentsCards_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.SetView, "Cards");
        }

        private void stripButton_TaskDetail_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.SetView, "Detail List");
        }

        private void stripButton_TaskList_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.SetView, "List");
        }

        private void stripButton_People_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.SetView, "People");
        }

        private void stripButton_PhoneList_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.SetView, "Phone List");
        }

        private void stripButton_ByCompany_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.SetView, "By Company");
        }

        private void stripButton_ByLocation_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.SetView, "By Location");
        }

        private void stripButton_CustomView_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.SetView, "Custom");
        }

        private void stripButton_BusinessCards_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.SetView, "BusinessCards");
        }

        /// <summary>
        /// Clicking the List button body repeats the currently checked view, or does nothing if
        /// none is checked. The foreach cast expects every drop-down item to be a
        /// ToolStripMenuItem, otherwise it throws InvalidCastException.
        /// </summary>
        private void stripButton_List_Click(object sender, EventArgs e)
        {
            foreach (ToolStripMenuItem menuItem in stripButton_List.DropDownItems)
            {
                if (menuItem.Checked)
                {
                    StripButton_List_DropDownItemClicked(stripButton_List, new ToolStripItemClickedEventArgs(menuItem));
                    return;
                }
            }
        }

        /// <summary>
        /// Saves the chosen contact view by item name, updates the List button to show it, then
        /// clicks the toolbar button paired with the item to switch views. An unpaired item is
        /// saved but switches nothing.
        /// </summary>
        private void StripButton_List_DropDownItemClicked(object? sender, ToolStripItemClickedEventArgs e)
        {
            Program.Settings.SetLastContactListView(e.ClickedItem.EnsureNotNull().Name);

            setContactListButton((ToolStripMenuItemEx)e.ClickedItem.EnsureNotNull());
            // Perform the view switch
            contactToolStripPairs.FirstOrDefault(p => p.MenuItem == e.ClickedItem)
                ?.Button?.PerformClick();
        }

        private void menuItem_Print_Click(object sender, EventArgs e)
        {
            menuItem_File_Print_Click(sender, e);
        }

        private void menuItem_Backup_Click(object sender, EventArgs e)
        {
            menuItem_File_Backup_Click(sender, e);
        }
        
        private void menuItem_CheckForUpdates_Click(object sender, EventArgs e)
        {
            // Starts the update check without awaiting it, so the menu returns at once.
            MailClient.Updates.UpdateManager.Instance.CheckAsync(true);
        }

        private void menuItem_Operations_Click(object sender, EventArgs e)
        {
            menuItem_Tools_Operations_Click(sender, e);
        }

        private void menuItem_Rules_Click(object sender, EventArgs e)
        {
            menuItem_Tools_Rules_Click(sender, e);
        }
        
        private void menuItem_QuickActions_Click(object sender, EventArgs e)
        {
            menuItem_Tools_QuickActions_Click(sender, e);
        }

        private void menuItem_Tags_Click(object sender, EventArgs e)
        {
            menuItem_Tools_Categories_Click(sender, e);
        }

        private void menuItem_Reminders_Click(object sender, EventArgs e)
        {
            menuItem_Tools_Reminders_Click(sender, e);
        }

        private void menuItem_Settings_Click(object sender, EventArgs e)
        {
            menuItem_Tools_Preferences_Click(sender, e);
        }

        private void menuItem_Account_Click(object sender, EventArgs e)
        {
            menuItem_Tools_Accounts_Click(sender, e);
        }

        private void menuItem_DataAccount_Click(object sender, EventArgs e)
        {
            menuItem_Tools_DataAccounts_Click(sender, e);
        }

        /// <summary>
        /// Closes every other open form first, then this one. Each other main window gets
        /// closingFromFileExitMenu set before Close, so its closing logic treats it as an
        /// application exit.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // OpenForms is copied to an array because closing forms changes the collection during
            // the loop.
            foreach (var form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (form != this)
                {
                    var formMain = form as formMain;
                    if (formMain != null)
                    {
                        formMain.closingFromFileExitMenu = true;
                    }

                    form.Close();
                }
            }

            // The flag is set before Close so this window's closing handlers see it.
            closingFromFileExitMenu = true;
            Close();
        }

        /// <summary>
        /// Triggers the current view providers 'Save As' event
        /// </summary>
        private void menuItem_File_SaveAs_Click(object sender, EventArgs e)
        {
            // With no active view the command is skipped.
            activeViewControl?.PerformCommand(FormMainCommand.SaveAs);
        }
        
        private void menuItem_File_SaveAttachments_Click(object sender, EventArgs e)
        {
            activeViewControl?.PerformCommand(FormMainCommand.SaveAttachments);
        }
    }
}
