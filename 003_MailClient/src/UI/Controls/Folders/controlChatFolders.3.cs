/*
 * Builds the chat sidebar's right-click menu for whichever tree node has focus, and handles that
 * menu's clicks. menuContext_Opening first hides every item and then shows only those that fit the
 * node type: a user, an account, a group, a team, or a folder under an account. It also stores the
 * object the clicked item acts on in menuContext.Tag, and the focused node in
 * menuItem_Context_NewChat.Tag. The click handlers read these tags back, so they depend on Opening
 * having run for the current node. CreateGroups fills the group submenu and inserts the
 * authorization items once, keeping their index in authorizationMenuItemPosition, which Opening
 * later shows, hides or removes. The control also implements IUIDispatcher by queueing delegates
 * onto its UI thread.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.IM;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Contact;
using MailClient.IM;
using MailClient.Resources.UI.Controls;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Contact;
using MailClient.Storage.Views;
using MailClient.UI.Controls.Contact;
using MailClient.UI.Forms;

namespace MailClient.UI.Controls.Folders;

public partial class controlChatFolders : ControlFoldersBase, IUIDispatcher
{

    private void menuContext_Opening(object sender, CancelEventArgs e)
    {
        var node = this.treeView.FocusedNode;

        // Everything starts hidden so that items shown for a previously focused node do not carry
        // over into this opening.
        this.menuItem_Context_Status.Visible = false;
        this.menuItem_Context_NewContact.Visible = false;
        this.menuItem_Context_DeleteContact.Visible = false;
        this.menuItem_Context_ChangeProfile.Visible = false;
        this.menuItem_Context_ChangeStatus.Visible = false;
        this.menuItem_Context_EditChannel.Visible = false;
        this.menuItem_Context_ShowChannel.Visible = false;
        this.menuItem_Context_ShowUnreadChannel.Visible = false;
        this.menuItem_Context_HideChannel.Visible = false;
        this.menuItem_Context_NewChannel.Visible = false;
        this.menuItem_Context_Group.Visible = false;
        this.menuItem_Context_Snooze.Visible = false;
        this.menuItem_Context_RenameGroup.Visible = false;
        this.menuItem_Context_RemoveGroup.Visible = false;
        this.menuItem_Context_RenameContact.Visible = false;
        this.menuItem_Context_NewChat.Visible = false;
        this.menuItem_Context_BrowseChannels.Visible = false;
        this.menuItem_Context_AccountSettings.Visible = false;
        this.toolStripMenuItemSeparator5.Visible = false;
        // Separators start visible, the node branches hide the ones they do not need, and the
        // checks at the end hide any separator left as the last item.
        this.toolStripMenuItemSeparator1.Visible = this.toolStripMenuItemSeparator2.Visible = this.toolStripMenuItemSeparator3.Visible = this.toolStripMenuItemSeparator4.Visible = true;

        // Stored for every node type, including null when nothing is focused;
        // menuItem_Context_ShowInNewWindow_Click reads it back.
        this.menuItem_Context_NewChat.Tag = node;

        // The authorization items start hidden and are shown again only for user nodes whose
        // account supports groups.
        if(this.authorizationMenuItemPosition >= 0)
        {
            this.menuContext.Items[this.authorizationMenuItemPosition].Visible = false;
        }

        if(node is ChatUserTreeNode userNode)
        {
            var contact = userNode.Contact.PrimaryIM.EnsureNotNull();

            // Support for the Favorites special folder is what decides whether group-related items
            // appear for this account.
            bool supportsGroups = userNode.IMAccount.SupportedSpecialFolderTypes.HasFlag(ChatSpecialFolderType.Favorites);

            this.menuContext.Tag = userNode.Contact;

            this.menuItem_Context_EditChannel.Visible = true;
            this.toolStripMenuItemSeparator3.Visible = false;
            this.toolStripMenuItemSeparator5.Visible = supportsGroups;
            this.menuItem_Context_ShowChannel.Visible = true;
            this.menuItem_Context_ShowUnreadChannel.Visible = true;
            this.menuItem_Context_HideChannel.Visible = true;
            this.menuItem_Context_ShowChannel.Checked = contact.Visibility == ChatVisibility.Show;
            // The three visibility items act as one choice: Unread and UnreadImportant both tick
            // the "show unread" item.
            this.menuItem_Context_ShowUnreadChannel.Checked = contact.Visibility == ChatVisibility.Unread || contact.Visibility == ChatVisibility.UnreadImportant;
            this.menuItem_Context_HideChannel.Checked = contact.Visibility == ChatVisibility.Hide;

            this.menuItem_Context_Group.Visible = supportsGroups;
            // Renaming is offered only for contact-based accounts, that is accounts with Contacts
            // but without Channels.
            this.menuItem_Context_RenameContact.Visible = !userNode.IMAccount.Capabilities.HasFlag(IMAccountCapabilities.Channels) && userNode.IMAccount.Capabilities.HasFlag(IMAccountCapabilities.Contacts);
            this.menuItem_Context_DeleteContact.Visible = supportsGroups && userNode.IMAccount.Capabilities.HasFlag(IMAccountCapabilities.Contacts);
            this.menuItem_Context_Group.DropDownItems.Clear();

            if (supportsGroups)
            {
                if (this.authorizationMenuItemPosition >= 0)
                {
                    this.menuContext.Items[this.authorizationMenuItemPosition].Visible = true;
                }
                // The group submenu is built against the first chat home folder; First() throws if
                // the account returns none.
                this.CreateGroups(this.menuItem_Context_Group, userNode.IMAccount, userNode.Contact, userNode.IMAccount.GetHomeSet(FolderType.Chat).First());
            }
            else if (this.authorizationMenuItemPosition >= 0)
            {
                // When the account has no groups but authorization items were inserted earlier,
                // the item at the recorded index is removed and the position reset to -1, so a
                // later CreateGroups call inserts them again.
                this.menuContext.Items.RemoveAt(this.authorizationMenuItemPosition);
                this.authorizationMenuItemPosition = -1;
            }
        }
        else if (node is ChatAccountTreeNode accountNode)
        {
            this.menuContext.Tag = accountNode.IMAccount;

            this.menuItem_Context_ChangeProfile.Visible = this.menuItem_Context_ChangeStatus.Visible = accountNode.IMAccount.Capabilities.HasFlag(IMAccountCapabilities.ChangeStatus);
            this.toolStripMenuItemSeparator4.Visible = true;

            this.menuItem_Context_AccountSettings.Visible = true;
            this.menuItem_Context_AccountSettings.Text = ControlSidebar_base.AccountSettingsMenuItem;

            OnlineStatus[] states = accountNode.IMAccount.SupportedStates;
            // Passing ChannelInfo.Empty asks for account-wide channel actions rather than those of
            // a particular channel.
            ChatChannelActionType actions = accountNode.IMAccount.GetSupportedChannelActions(ChannelInfo.Empty, null);

            // This also sets the Snooze item, and the next two lines set it again with the same
            // values.
            ShowStatusOnlineMenu(accountNode.IMAccount);

            this.menuItem_Context_Snooze.Visible = states.Contains(OnlineStatus.Snooze);
            this.menuItem_Context_Snooze.Checked = accountNode.IMAccount.Status.Snoozed;
            this.menuItem_Context_NewChannel.Visible = actions.HasFlag(ChatChannelActionType.Create);
            this.menuItem_Context_BrowseChannels.Visible = accountNode.IMAccount.Capabilities.HasFlag(IMAccountCapabilities.Channels);
            this.menuItem_Context_NewContact.Visible = !accountNode.IMAccount.Capabilities.HasFlag(IMAccountCapabilities.Channels) && accountNode.IMAccount.Capabilities.HasFlag(IMAccountCapabilities.Contacts);
            this.menuItem_Context_NewChat.Visible = accountNode.IMAccount.Capabilities.HasFlag(IMAccountCapabilities.CanDirectMessage);

            // These items stay visible when the account is offline but are disabled until it is
            // online.
            this.menuItem_Context_Snooze.Enabled = accountNode.IMAccount.IsOnline;
            this.menuItem_Context_NewChannel.Enabled = accountNode.IMAccount.IsOnline;
            this.menuItem_Context_BrowseChannels.Enabled = accountNode.IMAccount.IsOnline;
            this.menuItem_Context_NewContact.Enabled = accountNode.IMAccount.IsOnline;
            this.menuItem_Context_ChangeProfile.Enabled = accountNode.IMAccount.IsOnline;
            this.menuItem_Context_ChangeStatus.Enabled = accountNode.IMAccount.IsOnline;
        }
        else if (node is ChatGroupTreeNode groupNode)
        {
            // For groups the Tag is the tree node itself, not a contact or an account.
            this.menuContext.Tag = groupNode;

            // The NoGroup node cannot be renamed or removed, so those items and their separator
            // stay hidden.
            this.menuItem_Context_RenameGroup.Visible = !groupNode.NoGroup;
            this.menuItem_Context_RemoveGroup.Visible = !groupNode.NoGroup;
            this.toolStripMenuItemSeparator1.Visible = !groupNode.NoGroup;
            this.menuItem_Context_NewContact.Visible = groupNode.IMAccount.Capabilities.HasFlag(IMAccountCapabilities.Contacts);
        }
        else if (node is ChatTeamTreeNode teamNode)
        {
            this.menuContext.Tag = teamNode.Contact;

            this.menuItem_Context_EditChannel.Visible = true;
            // Channel creation is checked against this team's own channel info, not account-wide
            // actions.
            this.menuItem_Context_NewChannel.Visible = teamNode.IMAccount.GetSupportedChannelActions(teamNode.Contact.GetChannelInfoOrEmpty(), null).HasFlag(ChatChannelActionType.Create);
            this.menuItem_Context_BrowseChannels.Visible = true;

            ShowStatusOnlineMenu(teamNode.IMAccount);
            this.menuItem_Context_ChangeStatus.Visible = teamNode.IMAccount.Capabilities.HasFlag(IMAccountCapabilities.ChangeStatus);
            this.menuItem_Context_ChangeStatus.Enabled = teamNode.IMAccount.IsOnline;
        }
        else if (node?.Parent is ChatAccountTreeNode parentNode)
        {
            var account = parentNode.IMAccount;

            this.menuContext.Tag = account;

            var actions = account.GetSupportedChannelActions(ChannelInfo.Empty, null);

            this.menuItem_Context_ChangeProfile.Visible = account.Capabilities.HasFlag(IMAccountCapabilities.ChangeStatus);
            this.toolStripMenuItemSeparator4.Visible = false;
            this.toolStripMenuItemSeparator3.Visible = true;
            this.menuItem_Context_NewChannel.Visible = actions.HasFlag(ChatChannelActionType.Create);
            ShowStatusOnlineMenu(account);
            this.menuItem_Context_ChangeStatus.Visible = account.Capabilities.HasFlag(IMAccountCapabilities.ChangeStatus);


            this.menuItem_Context_Snooze.Enabled = account.IsOnline;
            this.menuItem_Context_NewChannel.Enabled = account.IsOnline;
            this.menuItem_Context_NewContact.Enabled = account.IsOnline;
            this.menuItem_Context_ChangeProfile.Enabled = account.IsOnline;
            this.menuItem_Context_ChangeStatus.Enabled = account.IsOnline;

            // Special folder nodes narrow the items by folder type. For example, Shared shows New
            // Channel, Browse Channels and separator 4, while Chat or Team shows New Chat if
            // direct messages are supported.
            if (node is ChatTreeNode chatTreeNode)
            {
                this.menuItem_Context_NewChannel.Visible = chatTreeNode.Type == ChatSpecialFolderType.Shared && actions.HasFlag(ChatChannelActionType.Create);
                this.menuItem_Context_NewChat.Visible = (chatTreeNode.Type == ChatSpecialFolderType.Chat || chatTreeNode.Type == ChatSpecialFolderType.Team) && account.Capabilities.HasFlag(IMAccountCapabilities.CanDirectMessage);
                this.menuItem_Context_BrowseChannels.Visible = chatTreeNode.Type == ChatSpecialFolderType.Shared;
                this.toolStripMenuItemSeparator4.Visible = chatTreeNode.Type == ChatSpecialFolderType.Shared;
            }
        }
        else if(node is MoreLessTreeNode)
        {
            this.toolStripMenuItemSeparator2.Visible = this.toolStripMenuItemSeparator3.Visible = this.toolStripMenuItemSeparator4.Visible = false;
        }
        else
        {
            this.toolStripMenuItemSeparator3.Visible = this.toolStripMenuItemSeparator4.Visible = false;
        }

        // Available reflects an item's own visibility even while the menu is closed. If separator
        // 1 is the last available item, it is hidden so the menu does not end in a separator.
        if (this.menuContext.Items.OfType<ToolStripItem>().Where(i => i.Available).LastOrDefault() == this.toolStripMenuItemSeparator1)
        {
            this.toolStripMenuItemSeparator1.Visible = false;
        }

        // Runs after the separator 1 check because hiding separator 1 can leave separator 2 as the
        // last available item.
        if (this.menuContext.Items.OfType<ToolStripItem>().Where(i => i.Available).LastOrDefault() == this.toolStripMenuItemSeparator2)
        {
            this.toolStripMenuItemSeparator2.Visible = false;
        }

        // Shared by the account, team and account-folder branches: it shows the status submenu and
        // one entry per state the account supports.
        void ShowStatusOnlineMenu(IIMAccount account)
        {
            this.menuItem_Context_Status.Visible = true;

            var states = account.SupportedStates;

            this.menuItem_Context_Online.Visible = states.Contains(OnlineStatus.Online);
            this.menuItem_Context_FreeForChat.Visible = states.Contains(OnlineStatus.FreeForChat);
            this.menuItem_Context_Away.Visible = states.Contains(OnlineStatus.Away);
            this.menuItem_Context_NotAvailable.Visible = states.Contains(OnlineStatus.NotAvailable);
            this.menuItem_Context_DoNotDisturb.Visible = states.Contains(OnlineStatus.DoNotDisturb);
            this.menuItem_Context_Snooze.Visible = states.Contains(OnlineStatus.Snooze);
            this.menuItem_Context_Snooze.Checked = account.Status.Snoozed;
            this.menuItem_Context_Offline.Visible = states.Contains(OnlineStatus.Offline);
        }
    }

    /// <summary>
    /// Builds the group submenu for a contact and, on the first call only, inserts the
    /// authorization items right after the group item.
    /// </summary>
    private void CreateGroups(ToolStripMenuItemEx menuItem, IIMAccount account, ContactItem contact, Folder folder)
    {
        var tag = new ContactContextMenuBuilder.ContactIMTag(account, contact);
        var builder = new ContactContextMenuBuilder(this.menuContext);
        builder.FocusedContact = contact;

        builder.CreateGroupsMenu(menuItem, tag, folder);

        // Authorization items are already in the menu, so only the group submenu is rebuilt.
        if(this.authorizationMenuItemPosition >= 0)
        {
            return;
        }

        var position = this.menuContext.Items.IndexOf(menuItem);
        if(position >= 0)
        {
            // The authorization items start at the index just after the group item, and that index
            // is recorded before the builder inserts them.
            position++;
            this.authorizationMenuItemPosition = position;
            builder.addIMAuthorizationContextMenu(tag, this.menuContext.Items, ref position);
        }
        else
        {
            // The group item is not in the menu, so IndexOf returned -1 and the authorization
            // items are not added.
            this.authorizationMenuItemPosition = position;
        }
    }

    void IUIDispatcher.Dispatch(Delegate methodDelegate, params object[] parameters)
    {
        // Queues the delegate onto the UI thread and returns without waiting; parameters reach the
        // delegate through DynamicInvoke.
        this.SafeBeginInvoke(() => { methodDelegate.DynamicInvoke(parameters); });
    }

    bool IUIDispatcher.CheckAccess()
    {
        // True when the caller is already on the control's UI thread.
        return !this.SafeInvokeRequired();
    }

    private void menuItem_Context_Online_Click(object sender, EventArgs e)
    {
        SetAccountStatus(OnlineStatus.Online);
    }

    private void menuItem_Context_FreeForChat_Click(object sender, EventArgs e)
    {
        SetAccountStatus(OnlineStatus.FreeForChat);
    }

    private void menuItem_Context_Away_Click(object sender, EventArgs e)
    {
        SetAccountStatus(OnlineStatus.Away);
    }

    private void menuItem_Context_NotAvailable_Click(object sender, EventArgs e)
    {
        SetAccountStatus(OnlineStatus.NotAvailable);
    }

    private void menuItem_Context_DoNotDisturb_Click(object sender, EventArgs e)
    {
        SetAccountStatus(OnlineStatus.DoNotDisturb);
    }

    private void menuItem_Context_Offline_Click(object sender, EventArgs e)
    {
        SetAccountStatus(OnlineStatus.Offline);
    }

    private async void menuItem_Context_Snooze_Click(object sender, EventArgs e)
    {
        // Acts only when the menu was opened on an account node, which is the case where Tag holds
        // an IIMAccount.
        if (!(this.menuContext.Tag is IIMAccount account))
            return;

        DateTime now = DateTime.Now;

        // An unchecked item ends the snooze at once, passing the current time as both start and
        // end.
        if (!this.menuItem_Context_Snooze.Checked)
        {
            await account.Snooze(false, now, now, CancellationToken.None);
            return;
        }

        using var form = new formDateTimeSelect(formDateTimeSelect.DateTimeSelectFormMode.ChatSnooze);
        form.StartPosition = FormStartPosition.CenterParent;
        // Suggests the next half hour as the snooze end: 14:10 becomes 14:30, while 14:30 and
        // 14:45 both become 15:00.
        form.SelectedDate = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0).AddMinutes((now.Minute < 30) ? 30 : 60);
        form.ShowDialog(this);

        if (form.DialogResult == DialogResult.OK)
        {
            // The start time is read again after the dialog closes, so time spent in the dialog is
            // not counted as snoozed.
            await account.Snooze(true, DateTime.Now, form.SelectedDate, CancellationToken.None);
        }
    }

    private void menuItem_Context_ChangeProfile_Click(object sender, EventArgs e)
    {
        var account = this.menuContext.Tag as IIMAccount;
        if(account != null)
        {
            IMManager.ShowProfile(account, null);
        }
    }

    private void menuItem_Context_ChangeStatus_InMeeting_Click(object sender, EventArgs e)
    {
        // The preset status items pass a localized text and an emoji; the emoji string is used
        // both as the selected emoji and as its short name.
        this.ChangeChatStatusMessage(this.menuContext.Tag as IIMAccount, Resources.UI.Chat.StatusTextInMeeting, "🗓\uFE0F");
    }

    private void menuItem_Context_ChangeStatus_Commuting_Click(object sender, EventArgs e)
    {
        this.ChangeChatStatusMessage(this.menuContext.Tag as IIMAccount, Resources.UI.Chat.StatusTextCommuting, "🚌");
    }

    private void menuItem_Context_ChangeStatus_Sick_Click(object sender, EventArgs e)
    {
        this.ChangeChatStatusMessage(this.menuContext.Tag as IIMAccount, Resources.UI.Chat.StatusTextSick, "🤒");
    }

    private void menuItem_Context_ChangeStatus_Vacationing_Click(object sender, EventArgs e)
    {
        this.ChangeChatStatusMessage(this.menuContext.Tag as IIMAccount, Resources.UI.Chat.StatusTextVacationing, "🌴");
    }

    private void menuItem_Context_ChangeStatus_WorkingRemotely_Click(object sender, EventArgs e)
    {
        this.ChangeChatStatusMessage(this.menuContext.Tag as IIMAccount, Resources.UI.Chat.StatusTextWorkingRemotely, "🏡");
    }

    private void menuItem_Context_ChangeStatus_Custom_Click(object sender, EventArgs e)
    {
        // Passing nulls leaves the dialog's text and emoji as the form sets them.
        this.ChangeChatStatusMessage(this.menuContext.Tag as IIMAccount, null, null);
    }

    private void ChangeChatStatusMessage(IIMAccount? account, string? statusText, string? emoji)
    {
        // Nothing happens when the menu was not opened on an account, or when the account is
        // offline.
        if (account is null || account.Status.Status == OnlineStatus.Offline)
            return;

        using var form = new FormIMChangeStatusMessage(account, account.Status.Status);

        if (statusText is not null)
        {
            form.StatusText = statusText;
        }

        if (emoji is not null)
        {
            form.SelectedEmoji = emoji;
            form.SelectedEmojiShortName = emoji;
        }

        form.StartPosition = FormStartPosition.CenterParent;
        form.ShowDialog(this);
    }

    private void menuItem_Context_ShowInNewWindow_Click(object sender, EventArgs e)
    {
        // Reads the node stored during Opening; it is null if nothing was focused.
        var node = this.menuItem_Context_NewChat.Tag as MailClient.Common.UI.Controls.ControlTreeView.TreeNode;

        // The new chat window is opened using the settings key of the clicked node.
        var mainForm = formMain.CreateNewChat(GetNodeSettingsKey(node));
        mainForm.LeftSidebarForceMinimized = false;
        mainForm.Show();
    }

    private void menuItem_Context_ShowOnlineUsersOnly_Click(object sender, EventArgs e)
    {
        // Sets the option to the opposite of the item's current Checked state.
        IMManager.Instance.ChatShowOnlineUsersOnly = !this.menuItem_Context_ShowOnlineUsersOnly.Checked;
    }

    private void menuItem_Context_EditChannel_Click(object sender, EventArgs e)
    {
        var contact = this.menuContext.Tag as ContactItem;

        if (contact is not null)
        {
            // Personal contacts open the account's profile view for that contact's id; other
            // contact types open the chat properties dialog.
            if (contact.PrimaryIM?.ContactType == IMContactType.Personal)
            {
                // Show profile
                IMManager.ShowProfile((IIMAccount)contact.Folder.Account, contact.PrimaryIM.SpecificUin);
            }
            else
            {
                // Show edit
                using var form = new FormChatProperties(contact);
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog(this);
            }
        }
    }
}
