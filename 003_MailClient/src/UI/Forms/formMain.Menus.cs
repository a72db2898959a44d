/*
 * Menu and toolbar event handlers for the main form. Most click handlers forward a
 * FormMainCommand, sometimes with a parameter, to activeViewControl, and they do nothing when no
 * view is active. The View menu's DropDownOpening handlers copy settings and sidebar state into
 * check marks just before display. The matching click handlers write the setting and then refresh
 * the active view. The checkedChanging flag is shared by the View dropdown and the tag-bar
 * CheckedChanged handler so that syncing check marks is not saved back as a user choice. The
 * snooze dropdown stores each computed time in its item's Tag, and one shared click handler later
 * sends that Tag as the snooze target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Filters;
using MailClient.IM;
using MailClient.Import;
using MailClient.Mail;
using MailClient.QuickActions;
using MailClient.Resources.UI;
using MailClient.Settings;
using MailClient.UI.Controls;
using MailClient.UI.Controls.MainViewControls;
using MailClient.UI.Shortcuts;
using MailClient.Utils;
using Microsoft.Extensions.DependencyInjection;
using MailClient.UI.Commands;
using System.Runtime.Versioning;
using System.Drawing.Imaging;
using MailClient.Security;
using MailClient.Storage.Data;
using MailClient.ErrorReporter;
using MailClient.UI.Forms;
using MailClient.Updates;
using MailClient.Common;
using MailClient.HtmlOperations;
using Path = System.IO.Path;
using File = System.IO.File;
using MailClient.Attachments;
using ToolStripMenuItem = System.Windows.Forms.ToolStripMenuItem;
using MailClient.Abstractions;
using Timer = System.Threading.Timer;
using MailClient.Logging;
using ReminderCommon = MailClient.Reminders.Common;

namespace MailClient.UI.Forms;

public partial class formMain : BorderlessBaseFormWithToolbar, IToolStripEditable
{
    /// <summary>
    /// Handles the Click event of menuItem_Tools_Subscribe subitem.
    /// </summary>
    private void menuItem_Tools_Subscribe_Click(object sender, EventArgs e)
    {
        // The dialog opens with empty text and is disposed at the end of the using block. OK is
        // governed only by the ResultChanged validation hooked up next.
        using (var subscribeDialog = new FormInputBox(Resources.UI.Forms.SubscribeTitle, Resources.UI.Forms.SubscribeDescription, string.Empty, false))
        {
            // Hooked before the dialog is shown, so every edit of the text is checked.
            subscribeDialog.ResultChanged += SubscribeInputBox_ResultChanged;
            // Starts disabled because empty text is not an absolute URI. Without this the user
            // could confirm with nothing entered.
            subscribeDialog.EnabledOk = false;

            // Subscription runs only when the dialog closes with OK. Cancel or close skips it.
            if (subscribeDialog.ShowDialog(DialogOwner()) == DialogResult.OK)
            {
                try
                {
                    // The cast to the concrete AccountManager sits inside the try. An
                    // InvalidCastException is therefore reported by the same message box as a
                    // failed subscription.
                    MailClient.Accounts.InternetCalendars.Subscribe((MailClient.Accounts.AccountManager)MailClient.Program.AccountManager, subscribeDialog.Result);
                }
                catch (Exception ex)
                {
                    // Every exception is shown to the user with the subscribe title and then
                    // swallowed, so the menu action never throws.
                    MailClient.Common.UI.MessageBox.Show(ex.Message, Resources.UI.Forms.SubscribeTitle);
                }
            }

            // Detaches this form's handler before the using block disposes the dialog.
            subscribeDialog.ResultChanged -= SubscribeInputBox_ResultChanged;
        }
    }

    /// <summary>
    /// Subscribe window's input result changed event handler.
    /// </summary>
    private void SubscribeInputBox_ResultChanged(object sender, EventArgs e)
    {
        // Assumes the event comes from a FormInputBox. Any other sender throws on the cast.
        var dialog = (FormInputBox)sender;

        // OK is enabled only for a well-formed absolute URI. A bare word with no scheme is
        // relative, so it keeps OK disabled, and a scheme-qualified address enables it.
        dialog.EnabledOk = Uri.IsWellFormedUriString(dialog.Result, UriKind.Absolute);
    }

    /// <summary>
    /// Handles the Click event of menuItem_Tools_QRExport subitem.
    /// </summary>
    private void menuItem_Tools_QRExport_Click(object sender, EventArgs e)
    {
        // Modal settings-QR dialog owned by this form, disposed once it closes.
        using (FormSettingsQRExport qrExportDialog = new FormSettingsQRExport())
        {
            qrExportDialog.ShowDialog(this);
        }
    }

    /// <summary>
    /// Handles the DropDownOpening event of menuItem_View.
    /// </summary>
    private void menuItem_View_DropDownOpening(object sender, EventArgs e)
    {
        // Setting Checked below raises CheckedChanged. While this flag is true,
        // menuItem_View_ShowTagBar_CheckedChanged returns early, so syncing does not overwrite the
        // saved settings.
        checkedChanging = true;

        // Re-enabled on every opening because only the Contact branch can disable it. Without the
        // reset, a disabled state from the contacts view would carry over to other item types.
        menuItem_View_ShowTagBar.Enabled = true;

        if (activatedItemType == DisplayItemType.Note)
        {
            menuItem_View_ShowTagBar.Checked = CommonSettings.ShowNoteTagBar;
        }
        else if (activatedItemType == DisplayItemType.Mail)
        {
            menuItem_View_ShowTagBar.Checked = CommonSettings.ShowMailTagBar;
        }
        else if (activatedItemType == DisplayItemType.Contact)
        {
            menuItem_View_ShowTagBar.Checked = CommonSettings.ShowContactTagBar;
            // For contacts the tag-bar toggle is editable only when the default contacts view
            // setting is exactly "People".
            menuItem_View_ShowTagBar.Enabled = MailClient.Program.Settings.ContactsDefaultView == "People";
        }
        else if (activatedItemType == DisplayItemType.Task)
        {
            menuItem_View_ShowTagBar.Checked = CommonSettings.ShowTaskTagBar;
        }
        else if (activatedItemType == DisplayItemType.Chat)
        {
            // The Chat branch syncs a different item. The tag-bar item keeps whatever check state
            // it had from the last opening.
            menuItem_Actions_ChatShowOnlineUsersOnly.Checked = IMManager.Instance.ChatShowOnlineUsersOnly;
        }

        // Cleared only after all syncing, so later user toggles of the tag bar are saved.
        checkedChanging = false;

        //enabled/disabled only
        menuItem_View_Conversations.Enabled = ServerSettings.Instance.IsSettingAllowedToEdit("ConversationsMode");
    }

    /// <summary>
    /// Handles the Click event of menuItem_View_Layout_MessagesOnBottom subitem.
    /// </summary>
    private void menuItem_View_Layout_MessagesOnBottom_Click(object sender, EventArgs e)
    {
        // Each layout handler stores its position and then asks the active view to redraw with it.
        MailClient.Program.Settings.MailPanelPositionOptions = MailPanelPosition.Bottom;

        // Null when no view is active, in which case only the setting changes.
        activeViewControl?.RefreshView();

        SetInformationBar();
    }

    /// <summary>
    /// Handles the Click event of menuItem_View_Layout_MessagesOnRight subitem.
    /// </summary>
    private void menuItem_View_Layout_MessagesOnRight_Click(object sender, EventArgs e)
    {
        MailClient.Program.Settings.MailPanelPositionOptions = MailPanelPosition.Side;

        activeViewControl?.RefreshView();

        SetInformationBar();
    }

    /// <summary>
    /// Handles the Click event of menuItem_View_Layout_MessagesOff subitem.
    /// </summary>
    private void menuItem_View_Layout_MessagesOff_Click(object sender, EventArgs e)
    {
        // Unlike the bottom and right handlers, this one only refreshes the view and does not call
        // SetInformationBar.
        MailClient.Program.Settings.MailPanelPositionOptions = MailPanelPosition.Off;

        activeViewControl?.RefreshView();
    }

    /// <summary>
    /// Handles the DropDownOpening event of menuItem_View_Layout.
    /// </summary>
    private void MenuItem_View_Layout_DropDownOpening(object sender, EventArgs e)
    {
        // Any position other than Off counts as enabled. Among enabled values, anything that is
        // not Bottom is shown as "on right". Example: Side gives enabled true and bottom false, so
        // only MessagesOnRight is checked.
        Boolean enabled = MailClient.Program.Settings.MailPanelPositionOptions != MailPanelPosition.Off;
        Boolean bottom = MailClient.Program.Settings.MailPanelPositionOptions == MailPanelPosition.Bottom;

        //uncheck all checkboxes
        menuItem_View_Layout_MessagesOnRight.Checked =
        menuItem_View_Layout_MessagesOff.Checked =
        menuItem_View_Layout_MessagesOnBottom.Checked = false;

        //check the selected option
        if (enabled)
        {
            // All three items were cleared above, so exactly one ends up checked.
            if (bottom)
            {
                menuItem_View_Layout_MessagesOnBottom.Checked = true;
            }
            else
            {
                menuItem_View_Layout_MessagesOnRight.Checked = true;
            }
        }
        else
        {
            menuItem_View_Layout_MessagesOff.Checked = true;
        }
    }

    /// <summary>
    /// Handles the DropDownOpening event of menuItem_View_Sidebar.
    /// </summary>
    private void menuItem_View_Sidebar_DropDownOpening(object sender, EventArgs e)
    {
        // Check marks come from the live rightSpine control rather than the stored
        // SidebarStateOptions.
        Boolean visible = rightSpine.Visible;
        Boolean isMinimized = rightSpine.Minimized;

        //check the current state
        menuItem_View_Sidebar_Hidden.Checked = !visible;
        // Hidden wins whenever the spine is invisible, whatever its minimized flag is. Visible
        // plus minimized checks Minimized, and visible plus not minimized checks RegularSized, so
        // exactly one item is checked.
        menuItem_View_Sidebar_Minimized.Checked = isMinimized && visible;
        menuItem_View_Sidebar_RegularSized.Checked = !isMinimized && visible;

        // All three sidebar items are enabled or disabled together, depending on whether the
        // server allows editing "SidebarVisible".
        menuItem_View_Sidebar_Hidden.Enabled =
            menuItem_View_Sidebar_Minimized.Enabled =
            menuItem_View_Sidebar_RegularSized.Enabled = 
            MailClient.ServerSettings.Instance.IsSettingAllowedToEdit("SidebarVisible");
    }

    /// <summary>
    /// Handles the Click event of menuItem_View_Sidebar_RegularSized subitem.
    /// </summary>
    private void menuItem_View_Sidebar_RegularSized_Click(object sender, EventArgs e)
    {
        // The chosen state is stored only when RightSidebarVisible is true. Otherwise
        // UpdateRightSidebarState runs with the existing setting unchanged.
        if (RightSidebarVisible)
        {
            MailClient.Program.Settings.SidebarStateOptions = SidebarState.RegularSized;
        }

        UpdateRightSidebarState();
    }

    /// <summary>
    /// Handles the Click event of menuItem_View_Sidebar_Minimized subitem.
    /// </summary>
    private void menuItem_View_Sidebar_Minimized_Click(object sender, EventArgs e)
    {
        // Same pattern as RegularSized: store only when RightSidebarVisible, then always update.
        if (RightSidebarVisible)
        {
            MailClient.Program.Settings.SidebarStateOptions = SidebarState.Minimized;
        }

        UpdateRightSidebarState();
    }

    /// <summary>
    /// Handles the Click event of menuItem_View_Sidebar_Hidden subitem.
    /// </summary>
    private void menuItem_View_Sidebar_Hidden_Click(object sender, EventArgs e)
    {
        // Same pattern again: the Hidden state is stored only when RightSidebarVisible is true.
        if (RightSidebarVisible)
        {
            MailClient.Program.Settings.SidebarStateOptions = SidebarState.Hidden;
        }

        UpdateRightSidebarState();
    }

    /// <summary>
    /// Handles the CheckedChanged of menuItem_View_ShowDeclined subitem.
    /// </summary>
    private void menuItem_View_ShowDeclined_CheckedChanged(object sender, EventArgs e)
    {
        // Stores the new check state with no checkedChanging guard. It then refilters the event
        // folder view and reloads the sidebar, and each refresh is skipped when its object is
        // null.
        MailClient.Program.Settings.ShowDeclinedEvents = menuItem_View_ShowDeclined.Checked;
        eventFolderSelectHandler?.RefreshFiltering();
        rightSpine?.ReloadData();
    }

    /// <summary>
    /// Handles the CheckedChanged event of menuItem_View_ShowTagBar subitem.
    /// </summary>
    private void menuItem_View_ShowTagBar_CheckedChanged(object sender, EventArgs e)
    {
        // True only while menuItem_View_DropDownOpening is syncing the check mark, so that
        // programmatic change is not saved.
        if (checkedChanging)
        {
            return;
        }
        
        // Each item type has its own tag-bar setting. For Chat or any other type nothing is
        // stored, but the view is still refreshed.
        if (activatedItemType == DisplayItemType.Note)
        {
            CommonSettings.ShowNoteTagBar = menuItem_View_ShowTagBar.Checked;
        }
        else if (activatedItemType == DisplayItemType.Mail)
        {
            CommonSettings.ShowMailTagBar = menuItem_View_ShowTagBar.Checked;
        }
        else if (activatedItemType == DisplayItemType.Contact)
        {
            CommonSettings.ShowContactTagBar = menuItem_View_ShowTagBar.Checked;
        }
        else if (activatedItemType == DisplayItemType.Task)
        {
            CommonSettings.ShowTaskTagBar = menuItem_View_ShowTagBar.Checked;
        }
        
        activeViewControl?.RefreshView();
    }

    /// <summary>
    /// Handles the Click event of menuItem_View_Columns subitem.
    /// </summary>
    private void menuItem_View_Columns_Click(object sender, EventArgs e)
    {
        // The active view opens its own column configuration form.
        activeViewControl?.PerformCommand(FormMainCommand.ShowColumnsConfigForm);
    }

    /// <summary>
    /// Handles the DropDownOpening event of menuItem_View_Conversations event.
    /// </summary>
    private void menuItem_View_Conversations_DropDownOpening(object sender, EventArgs e)
    {
        // Exactly one of the three mode items is checked when the mode is one of these three
        // values. Any other value leaves all three unchecked.
        var conversationsMode = CommonSettings.ConversationsMode;

        menuItem_View_Conversations_ShowInAllViews.Checked = conversationsMode == ConversationsModeOptions.Display;
        menuItem_View_Conversations_InMessageDetailOnly.Checked = conversationsMode == ConversationsModeOptions.DisplayInMessageDetail;
        menuItem_View_Conversations_Disable.Checked = conversationsMode == ConversationsModeOptions.DoNotUse;

        // Both order items come from one boolean, so exactly one of them is checked.
        menuItem_View_Conversations_LatestOnBottom.Checked = !MailClient.Program.Settings.ConversationsOrderLatestOnTop;
        menuItem_View_Conversations_LatestOnTop.Checked = MailClient.Program.Settings.ConversationsOrderLatestOnTop;
        menuItem_View_Conversations_ShowMessagesFromOtherFolders.Checked = MailClient.Program.Settings.ConversationsShowMessagesFromOtherFolders;
        menuItem_View_Conversations_AlwaysExpandSelectedConversation.Checked = MailClient.Program.Settings.ConversationsAlwaysExpandSelectedConversation;
    }

    /// <summary>
    /// Switches conversations to message-detail-only through SetUseConversations, the same path the
    /// other two mode items use.
    /// </summary>
    private void menuItem_View_Conversations_InMessageDetailOnly_Click(object sender, EventArgs e)
    {
        SetUseConversations(ConversationsModeOptions.DisplayInMessageDetail);
    }

    /// <summary>
    /// Handles the Click event of menuItem_View_Conversations_ShowInAllViews subitem.
    /// </summary>
    private void menuItem_View_Conversations_ShowInAllViews_Click(object sender, EventArgs e)
    {
        SetUseConversations(ConversationsModeOptions.Display);
    }

    /// <summary>
    /// Handles the Click event of menuItem_View_Conversations_Disable subitem.
    /// </summary>
    private void menuItem_View_Conversations_Disable_Click(object sender, EventArgs e)
    {
        SetUseConversations(ConversationsModeOptions.DoNotUse);
    }

    /// <summary>
    /// Handles the Click event of menuItem_View_Conversations_LatestOnBottom subitem.
    /// </summary>
    private void menuItem_View_Conversations_LatestOnBottom_Click(object sender, EventArgs e)
    {
        // Order changes call RefreshData, while the layout and tag-bar handlers call RefreshView.
        MailClient.Program.Settings.ConversationsOrderLatestOnTop = false;

        activeViewControl?.RefreshData();
    }

    /// <summary>
    /// Handles the Click event of menuItem_View_Conversations_LatestOnTop subitem.
    /// </summary>
    private void menuItem_View_Conversations_LatestOnTop_Click(object sender, EventArgs e)
    {
        MailClient.Program.Settings.ConversationsOrderLatestOnTop = true;

        activeViewControl?.RefreshData();
    }

    /// <summary>
    /// Handles the Click event of menuItem_View_Conversations_ShowMessagesFromOtherFolders subitem.
    /// </summary>
    private void menuItem_View_Conversations_ShowMessagesFromOtherFolders_Click(object sender, EventArgs e)
    {
        // Stores the inverse of Checked, which treats Checked as the state before the click. The
        // next DropDownOpening then re-syncs the check mark from the stored setting.
        MailClient.Program.Settings.ConversationsShowMessagesFromOtherFolders = !menuItem_View_Conversations_ShowMessagesFromOtherFolders.Checked;
        activeViewControl?.RefreshView();
    }

    /// <summary>
    /// Handles the Click event of menuItem_View_Conversations_AlwaysExpandSelectedConversation subitem.
    /// </summary>
    private void menuItem_View_Conversations_AlwaysExpandSelectedConversation_Click(object sender, EventArgs e)
    {
        // Same inversion as above. Only the setting changes; no view refresh is requested here.
        MailClient.Program.Settings.ConversationsAlwaysExpandSelectedConversation = !menuItem_View_Conversations_AlwaysExpandSelectedConversation.Checked;
    }

    /// <summary>
    /// Handles the Click event of menuItem_ForwardAppended.
    /// </summary>
    private void menuItem_ForwardAppended_Click(object sender, EventArgs e)
    {
        // Forwarding handlers: each sends one command to the active view and does nothing when
        // there is none.
        activeViewControl?.PerformCommand(FormMainCommand.ForwardAppended);
    }

    /// <summary>
    /// Handles the Click event of menuItem_ForwardAsAttachment.
    /// </summary>
    private void menuItem_ForwardAsAttachment_Click(object sender, EventArgs e)
    {
        activeViewControl?.PerformCommand(FormMainCommand.ForwardAsAttachment);
    }

    /// <summary>
    /// Handles the Click event of menuItem_ForwardAsOriginal.
    /// </summary>
    private void menuItem_ForwardAsOriginal_Click(object sender, EventArgs e)
    {
        activeViewControl?.PerformCommand(FormMainCommand.ForwardOriginal);
    }

    /// <summary>
    /// Handles the Click event of menuItem_Forward_Resend.
    /// </summary>
    private void menuItem_Forward_Resend_Click(object sender, EventArgs e)
    {
        activeViewControl?.PerformCommand(FormMainCommand.Resend);
    }

    /// <summary>
    /// Handles the Click event of menuItem_Reply_ReplyAll.
    /// </summary>
    private void menuItem_Reply_ReplyAll_Click(object sender, EventArgs e)
    {
        activeViewControl?.PerformCommand(FormMainCommand.ReplyAll);
    }

    /// <summary>
    /// Handles the Click event of menuItem_Reply_ReplyWithAI subitem.
    /// </summary>
    private void menuItem_Reply_ReplyWithAI_Click(object sender, EventArgs e)
    {
        // The clicked item's Tag is passed as the command parameter. A sender that is not a
        // ToolStripMenuItemEx is ignored.
        if (sender is not ToolStripMenuItemEx item)
        {
            return;
        }
        activeViewControl?.PerformCommand(FormMainCommand.ReplyWithAI, item.Tag);
    }

    /// <summary>
    /// Handles the Click event of menuItem_ReplyAll_ReplyWithAI subitem.
    /// </summary>
    private void menuItem_ReplyAll_ReplyWithAI_Click(object sender, EventArgs e)
    {
        // Same Tag forwarding as ReplyWithAI, but with the ReplyAllWithAI command.
        if (sender is not ToolStripMenuItemEx item)
        {
            return;
        }
        activeViewControl?.PerformCommand(FormMainCommand.ReplyAllWithAI, item.Tag);
    }

    /// <summary>
    /// Handles the Click event of menuItem_Mark_FollowUp.
    /// </summary>
    private void menuItem_Mark_FollowUp_Click(object sender, EventArgs e)
    {
        activeViewControl?.PerformCommand(FormMainCommand.FollowUp);
    }

    /// <summary>
    /// Handles the Click event of menuItem_Mark_MarkAsRead.
    /// </summary>
    private void menuItem_Mark_MarkAsRead_Click(object sender, EventArgs e)
    {
        activeViewControl?.PerformCommand(FormMainCommand.MarkAsRead);
    }

    /// <summary>
    /// Handles the Click event of menuItem_Mark_MarkAsUnread.
    /// </summary>
    private void menuItem_Mark_MarkAsUnread_Click(object sender, EventArgs e)
    {
        activeViewControl?.PerformCommand(FormMainCommand.MarkAsUnread);
    }

    /// <summary>
    /// Handles the Click event of menuItem_Mark_MoveToJunk.
    /// </summary>
    private void menuItem_Mark_MoveToJunk_Click(object sender, EventArgs e)
    {
        // The plain junk command carries no parameter. The variants below pass a MoveToSpamType
        // chosen by the item.
        activeViewControl?.PerformCommand(FormMainCommand.MoveToJunk);
    }
    
    /// <summary>
    /// Handles the Click event of menuItem_Mark_Junk_MoveToJunk.
    /// </summary>
    private void menuItem_Mark_Junk_MoveToJunk_Click(object sender, EventArgs e)
    {
        // The Mark_Junk_ and Junk_ handlers send identical command and parameter pairs for the
        // matching options.
        activeViewControl?.PerformCommand(FormMainCommand.MoveToJunk, MoveToSpamCommand.MoveToSpamType.MoveToJunk);
    }
    
    /// <summary>
    /// Handles the Click event of menuItem_Mark_Junk_MoveToJunkAndBlacklistDomain.
    /// </summary>
    private void menuItem_Mark_Junk_MoveToJunkAndBlacklistDomain_Click(object sender, EventArgs e)
    {
        activeViewControl?.PerformCommand(FormMainCommand.MoveToJunk, MoveToSpamCommand.MoveToSpamType.MoveToJunkAndBlacklistDomain);
    }

    /// <summary>
    /// Handles the Click event of menuItem_Mark_Junk_MoveToJunkAndBlacklistEmail.
    /// </summary>
    private void menuItem_Mark_Junk_MoveToJunkAndBlacklistEmail_Click(object sender, EventArgs e)
    {
        activeViewControl?.PerformCommand(FormMainCommand.MoveToJunk, MoveToSpamCommand.MoveToSpamType.MoveToJunkAndBlacklistEmail);
    }

    /// <summary>
    /// Handles the Click event of menuItem_Mark_MoveToInbox.
    /// </summary>
    private void menuItem_Mark_MoveToInbox_Click(object sender, EventArgs e)
    {
        // The plain move-to-inbox command carries no parameter. The variants pass a
        // MoveToInboxType.
        activeViewControl?.PerformCommand(FormMainCommand.MoveToInbox);
    }

    /// <summary>
    /// Handles the Click event of menuItem_Mark_Inbox_MoveToInbox.
    /// </summary>
    private void menuItem_Mark_Inbox_MoveToInbox_Click(object sender, EventArgs e)
    {
        activeViewControl?.PerformCommand(FormMainCommand.MoveToInbox, MoveOutFromSpamCommand.MoveToInboxType.MoveToInbox);
    }
    
    /// <summary>
    /// Handles the Click event of menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedDomain.
    /// </summary>
    private void menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedDomain_Click(object sender, EventArgs e)
    {
        activeViewControl?.PerformCommand(FormMainCommand.MoveToInbox, MoveOutFromSpamCommand.MoveToInboxType.MoveToInboxAndRemoveBlacklistedDomain);
    }
    
    /// <summary>
    /// Handles the Click event of menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedEmail.
    /// </summary>
    private void menuItem_Mark_Inbox_MoveToInboxAndRemoveBlacklistedEmail_Click(object sender, EventArgs e)
    {
        activeViewControl?.PerformCommand(FormMainCommand.MoveToInbox, MoveOutFromSpamCommand.MoveToInboxType.MoveToInboxAndRemoveBlacklistedEmail);
    }
    
    /// <summary>
    /// Handles the Click event of menuItem_Mark_MoveToArchive.
    /// </summary>
    private void menuItem_Mark_MoveToArchive_Click(object sender, EventArgs e)
    {
        activeViewControl?.PerformCommand(FormMainCommand.MoveToArchive);
    }

    /// <summary>
    /// Handles the Click event of menuItem_Junk_MoveToJunk.
    /// </summary>
    private void menuItem_Junk_MoveToJunk_Click(object sender, EventArgs e)
    {
        // Same command and parameter as menuItem_Mark_Junk_MoveToJunk_Click.
        activeViewControl?.PerformCommand(FormMainCommand.MoveToJunk, MoveToSpamCommand.MoveToSpamType.MoveToJunk);
    }
    
    /// <summary>
    /// Handles the Click event of menuItem_Junk_MoveToJunkAndBlacklistEmail.
    /// </summary>
    private void menuItem_Junk_MoveToJunkAndBlacklistEmail_Click(object sender, EventArgs e)
    {
        activeViewControl?.PerformCommand(FormMainCommand.MoveToJunk, MoveToSpamCommand.MoveToSpamType.MoveToJunkAndBlacklistEmail);
    }
    
    /// <summary>
    /// Handles the Click event of menuItem_Junk_MoveToJunkAndBlacklistDomain.
    /// </summary>
    private void menuItem_Junk_MoveToJunkAndBlacklistDomain_Click(object sender, EventArgs e)
    {
        activeViewControl?.PerformCommand(FormMainCommand.MoveToJunk, MoveToSpamCommand.MoveToSpamType.MoveToJunkAndBlacklistDomain);
    }
    
    /// <summary>
    /// Handles the Click event of menuItem_Inbox_MoveToInbox.
    /// </summary>
    private void menuItem_Inbox_MoveToInbox_Click(object sender, EventArgs e)
    {
        // Same command and parameter as menuItem_Mark_Inbox_MoveToInbox_Click.
        activeViewControl?.PerformCommand(FormMainCommand.MoveToInbox, MoveOutFromSpamCommand.MoveToInboxType.MoveToInbox);
    }
    
    /// <summary>
    /// Handles the Click event of menuItem_Inbox_MoveToInboxAndRemoveBlacklistedEmail.
    /// </summary>
    private void menuItem_Inbox_MoveToInboxAndRemoveBlacklistedEmail_Click(object sender, EventArgs e)
    {
        activeViewControl?.PerformCommand(FormMainCommand.MoveToInbox, MoveOutFromSpamCommand.MoveToInboxType.MoveToInboxAndRemoveBlacklistedEmail);
    }
    
    /// <summary>
    /// Handles the Click event of menuItem_Inbox_MoveToInboxAndRemoveBlacklistedDomain.
    /// </summary>
    private void menuItem_Inbox_MoveToInboxAndRemoveBlacklistedDomain_Click(object sender, EventArgs e)
    {
        activeViewControl?.PerformCommand(FormMainCommand.MoveToInbox, MoveOutFromSpamCommand.MoveToInboxType.MoveToInboxAndRemoveBlacklistedDomain);
    }

    /// <summary>
    /// Handles the DropDownOpening event of stripButton_Snooze DropDown event.
    /// </summary>
    private void stripButton_Snooze_DropDownOpening(object sender, EventArgs e)
    {
        // Stays empty unless the dropdown's Tag is true. In that case every option label gets the
        // snoozed-items prefix.
        string prefixText = string.Empty;

        // The Tag is cast straight to bool, so it must hold a boxed bool whenever the dropdown
        // opens.
        if ((bool)stripButton_Snooze.DropDown.Tag.EnsureNotNull())
        {
            prefixText = Resources.UI.Forms.SnoozeUntilToolbarPrefixForSnoozedItems + " ";
        }

        // A nullable time. Null hides the option instead of showing an unusable entry.
        var laterToday = ReminderCommon.GetSnoozeTimeFromOption(ReminderCommon.SnoozeOptions.LaterToday);

        if (laterToday == null)
        {
            menuItem_Snooze_LaterToday.Visible = false;
        }
        else
        {
            menuItem_Snooze_LaterToday.Visible = true;
            // The label is prefix, option text, then the formatted time in parentheses. The Tag
            // keeps the same DateTime, which menuItem_Snooze_Option_Click later sends.
            menuItem_Snooze_LaterToday.Text = $"{prefixText}{ReminderCommon.GetSnoozeText(ReminderCommon.SnoozeOptions.LaterToday)} ({laterToday.Value.ToDayAndTimeFormatString()})";
            menuItem_Snooze_LaterToday.Tag = laterToday.Value;
        }

        // Tomorrow is always visible. A null result becomes default(DateTime), which is then shown
        // and stored as the Tag.
        var tomorrow = ReminderCommon.GetSnoozeTimeFromOption(ReminderCommon.SnoozeOptions.Tomorrow).GetValueOrDefault();
        
        menuItem_Snooze_Tomorrow.Text = $"{prefixText}{ReminderCommon.GetSnoozeText(ReminderCommon.SnoozeOptions.Tomorrow)} ({tomorrow.ToDayAndTimeFormatString()})";
        menuItem_Snooze_Tomorrow.Tag = tomorrow;

        // Optional like LaterToday: a null time hides the item.
        var laterThisWeek = ReminderCommon.GetSnoozeTimeFromOption(ReminderCommon.SnoozeOptions.LaterThisWeek);

        if (laterThisWeek == null)
        {
            menuItem_Snooze_LaterThisWeek.Visible = false;
        }
        else
        {
            menuItem_Snooze_LaterThisWeek.Visible = true;
            menuItem_Snooze_LaterThisWeek.Text = $"{prefixText}{ReminderCommon.GetSnoozeText(ReminderCommon.SnoozeOptions.LaterThisWeek)} ({laterThisWeek.Value.ToDayAndTimeFormatString()})";
            menuItem_Snooze_LaterThisWeek.Tag = laterThisWeek.Value;
        }
        
        // Optional like LaterToday: a null time hides the item.
        var thisWeekend = ReminderCommon.GetSnoozeTimeFromOption(ReminderCommon.SnoozeOptions.ThisWeekend);

        if (thisWeekend == null)
        {
            menuItem_Snooze_ThisWeekend.Visible = false;
        }
        else
        {
            menuItem_Snooze_ThisWeekend.Visible = true;
            menuItem_Snooze_ThisWeekend.Text = $"{prefixText}{ReminderCommon.GetSnoozeText(ReminderCommon.SnoozeOptions.ThisWeekend)} ({thisWeekend.Value.ToDayAndTimeFormatString()})";
            menuItem_Snooze_ThisWeekend.Tag = thisWeekend.Value;
        }

        // Always visible like Tomorrow, with the same default(DateTime) fallback.
        var nextWeek = ReminderCommon.GetSnoozeTimeFromOption(ReminderCommon.SnoozeOptions.NextWeek).GetValueOrDefault();

        menuItem_Snooze_NextWeek.Text = $"{prefixText}{ReminderCommon.GetSnoozeText(ReminderCommon.SnoozeOptions.NextWeek)} ({nextWeek.ToDayAndTimeFormatString()})";
        menuItem_Snooze_NextWeek.Tag = nextWeek;

        // Only the prefix is added here. The date is chosen later in
        // menuItem_Snooze_PickDateAndTime_Click.
        menuItem_Snooze_PickDateAndTime.Text = prefixText + Resources.UI.Reminders.SnoozeButtonPickDateAndTime;

        // Unsnooze and its separator appear only when the active view supports snoozing and
        // reports that the selection was snoozed before.
        if (activeViewControl is IItemsViewControlWithSnooze itemsViewControlWithSnooze && itemsViewControlWithSnooze.SelectedItemsEverSnoozed())
        {
            menuItem_Snooze_SeparatorUnsnooze.Visible = true;
            menuItem_Snooze_Unsnooze.Visible = true;
        }
        else
        {
            menuItem_Snooze_SeparatorUnsnooze.Visible = false;
            menuItem_Snooze_Unsnooze.Visible = false;
        }
    }

    /// <summary>
    /// Handles the Click event of stripButton_Snooze.
    /// </summary>
    private void stripButton_Snooze_Click(object sender, EventArgs e)
    {
        // Remains null when the dropdown Tag is true, so the command gets no time. Otherwise it
        // holds Tomorrow's time, boxed from a nullable DateTime, which is null if that option
        // yields null.
        object snoozeTo = default(object);

        if ((bool)stripButton_Snooze.DropDown.Tag.EnsureNotNull() == false)
        {
            snoozeTo = ReminderCommon.GetSnoozeTimeFromOption(ReminderCommon.SnoozeOptions.Tomorrow);
        }
        
        activeViewControl?.PerformCommand(FormMainCommand.Snooze, snoozeTo);
    }

    /// <summary>
    /// Handles the DropDownOpening event of stripButton_QuickActions DropDown event.
    /// </summary>
    private void stripButton_QuickActions_DropDownOpening(object sender, EventArgs e)
    {
        // Without the QuickActions feature the dropdown is left as it is and nothing is rebuilt.
        if (BrandingUtils.Features.HasFlag(ApplicationFeatures.QuickActions) == false)
        {
            return;
        }

        // Layout is suspended while the items are cleared and re-added, and resumed at the end.
        stripButton_QuickActions.SuspendLayout();
        // Rebuilt on every opening, so the list always matches the manager's current quick
        // actions.
        stripButton_QuickActions.DropDown.Items.Clear();

        var quickActions = Program.QuickActionsManager.GetQuickActions();

        if (quickActions.Any()) //add actions if they are available
        {
            foreach (var qa in quickActions)
            {
                // Each delegate captures its own loop variable qa, so every item sends its own
                // quick action to the active view.
                var tsMenuItem = new ToolStripMenuItemEx(qa.Name, null, delegate (Object s, EventArgs c)
                {
                    activeViewControl?.PerformCommand(FormMainCommand.QuickAction, qa);
                });

                // GetSequenceString reports through hasShortcut whether a shortcut exists. Only
                // then is its text shown beside the name.
                string text = ShortcutManager.GetSequenceString(qa.Shortcut, out bool hasShortcut);

                if (hasShortcut) //append Shortcut string if it exists
                {
                    tsMenuItem.ShortcutKeyDisplayString = text;
                }

                stripButton_QuickActions.DropDown.Items.Add(tsMenuItem);
            }

            // The separator is added only when at least one action was listed, which keeps it away
            // from the top of the list.
            stripButton_QuickActions.DropDown.Items.Add(new ToolStripSeparator());
        }

        //always add ManageQuickActions button
        stripButton_QuickActions.DropDown.Items.Add(new ToolStripMenuItemEx(Resources.UI.Forms.ManageQuickActionsStripButtonItem, null, delegate (Object s, EventArgs h)
        {
            // Reuses menuItem_QuickActions through PerformClick, so the manage dialog opens
            // through one code path.
            menuItem_QuickActions.PerformClick();
        }));

        stripButton_QuickActions.ResumeLayout();
    }

    /// <summary>
    /// Handles the Click event of stripButton_QuickActions.
    /// </summary>
    private void stripButton_QuickActions_Click(object sender, EventArgs e)
    {
        // ShowDropDown raises DropDownOpening, so a plain button click also rebuilds the list
        // before it appears.
        stripButton_QuickActions.ShowDropDown();
    }

    /// <summary>
    /// Handles the Click event of stripButton_EditNote.
    /// </summary>
    private void stripButton_EditNote_Click(object sender, EventArgs e)
    {
        activeViewControl?.PerformCommand(FormMainCommand.Edit);
        // Button states are recomputed after the edit command, since the command may change what
        // is possible.
        updateButtonsEnabledState();
    }

    /// <summary>
    /// Handles the Click event of menuItem_Snooze.
    /// </summary>
    private void menuItem_Snooze_Click(object sender, EventArgs e)
    {
        // Null means the command gets no snooze time.
        DateTime? snoozeTo;
        snoozeTo = default(DateTime?);

        // A view without snooze support counts as "never snoozed" through ?? false. A time is
        // computed only when the selection was never snoozed.
        if (!((activeViewControl as IItemsViewControlWithSnooze)?.SelectedItemsEverSnoozed() ?? false))
        {
            // LaterToday is preferred. When it yields null, Tomorrow is used, and a null Tomorrow
            // becomes default(DateTime).
            snoozeTo = ReminderCommon.GetSnoozeTimeFromOption(ReminderCommon.SnoozeOptions.LaterToday) ?? ReminderCommon.GetSnoozeTimeFromOption(ReminderCommon.SnoozeOptions.Tomorrow).GetValueOrDefault();
        }

        activeViewControl?.PerformCommand(FormMainCommand.Snooze, snoozeTo);
    }

    /// <summary>
    /// Handles the Click event of menuItem_Snooze_Option.
    /// </summary>
    private void menuItem_Snooze_Option_Click(object sender, EventArgs e)
    {
        // Shared by all the time options. It sends the DateTime stored in the item's Tag by
        // stripButton_Snooze_DropDownOpening.
        activeViewControl?.PerformCommand(FormMainCommand.Snooze, ((ToolStripItem)sender).Tag);
    }

    /// <summary>
    /// Handles the Click event of menuItem_Snooze_PickDateAndTime.
    /// </summary>
    private void menuItem_Snooze_PickDateAndTime_Click(object sender, EventArgs e)
    {
        // The initial date in the picker uses the same LaterToday-then-Tomorrow preference as
        // menuItem_Snooze_Click.
        var selectedDateTime = ReminderCommon.GetSnoozeTimeFromOption(ReminderCommon.SnoozeOptions.LaterToday) ?? ReminderCommon.GetSnoozeTimeFromOption(ReminderCommon.SnoozeOptions.Tomorrow);

        using (var dialog = new formDateTimeSelect(formDateTimeSelect.DateTimeSelectFormMode.Snooze))
        {
            // The null-forgiving operator does not stop .Value from throwing
            // InvalidOperationException if both options return null.
            dialog.SelectedDate = selectedDateTime!.Value;
            
            // The chosen date is sent only on OK. Cancelling leaves the items unchanged.
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                activeViewControl?.PerformCommand(FormMainCommand.Snooze, dialog.SelectedDate);
            }
        }
    }

    /// <summary>
    /// Handles the Click event of stripButton_WatchForReply toolbar DropDown Item.
    /// </summary>
    private void stripButton_WatchForReply_Click(object sender, EventArgs e)
    {
        // The dropdown Tag is cast to bool. True means the selection is already watched, so the
        // button stops watching; false starts watching.
        if ((bool)stripButton_WatchForReply.DropDown.Tag.EnsureNotNull())
        {
            activeViewControl?.PerformCommand(FormMainCommand.StopWatching);
        }
        else
        {
            activeViewControl?.PerformCommand(FormMainCommand.WatchForReply);
        }
    }

    //
    // Mark menu items
    //
    #region Mark menu items

    /// <summary>
    /// Handles the Click event of menuItem_WatchForReply_WatchForReply.
    /// </summary>
    private void menuItem_WatchForReply_Click(object sender, EventArgs e)
    {
        // Always starts watching, whatever the toolbar dropdown's Tag holds.
        activeViewControl?.PerformCommand(FormMainCommand.WatchForReply);
    }

    /// <summary>
    /// Handles the DropDownOpening event of menuItem_WatchForReply_NotifyWhenNotReplied subitem.
    /// </summary>
    private void menuItem_WatchForReply_NotifyWhenNotReplied_DropDownOpening(object sender, EventArgs e)
    {
        // Computes the notify time for the Tomorrow option and uses it to decide whether the
        // later-today item is shown.
        var notifyWhenNotRepliedOption = ReminderCommon.MailNotificationNotifyWhenNotRepliedOptions.Tomorrow;
        var notifyAt = ReminderCommon.GetNotifyTimeWhenNotRepliedFromOption(notifyWhenNotRepliedOption);

        // The later-today item is visible when notifyAt's day of month equals the current UTC day
        // of month. Only the day numbers are compared.
        menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Visible = notifyAt.Day == DateTime.UtcNow.Day;
    }
    #endregion
}
