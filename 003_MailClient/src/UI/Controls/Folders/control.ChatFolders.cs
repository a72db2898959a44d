/*
 * Handles the context-menu commands of the chat folder tree: browsing and creating channels,
 * starting chats, renaming or removing contact groups, renaming and deleting contacts, changing
 * account status and setting channel visibility. Most handlers read their target from
 * menuContext.Tag, which can be an IM account, a contact item or a group node. The new-chat
 * handler instead reads a tree node from the clicked menu item's own Tag and climbs to its account
 * node. Group rename and group removal both rewrite PrimaryIMGroup on matching contacts in the
 * account's first Contacts home set. A visibility change replaces the contact's primary IM record
 * and re-sorts the channel group found through userToNodes.
 */
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlTreeView;
using MailClient.Contact;
using static MailClient.Extensions;
using MailClient.IM;
using MailClient.Protocols.AI;
using MailClient.Protocols.Chat;
using MailClient.Protocols.ZaltaVex;
using MailClient.QuickActions;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Views;
using MailClient.UI.Forms;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MessageBox = MailClient.Common.UI.MessageBox;
using TreeNode = MailClient.Common.UI.Controls.ControlTreeView.TreeNode;

namespace MailClient.UI.Controls.Folders
{
    public partial class controlChatFolders : ControlFoldersBase, IUIDispatcher
    {
        private void menuItem_Context_BrowseChannels_Click(object sender, EventArgs e)
        {
            // The menu may have been opened on an account or on a contact. A contact falls back to
            // its folder's account, and that cast throws if the account is not an IIMAccount.
            IIMAccount account = menuContext.Tag as IIMAccount;
            if (account == null)
            {
                ContactItem contact = menuContext.Tag as ContactItem;
                if (contact != null)
                {
                    account = (IIMAccount)contact.Folder.Account;
                }
            }

            // A missing account, a parent form that is not formMain and an offline account all
            // lead to the same offline message.
            if (account != null && ParentForm is formMain main && account.Status.Status != OnlineStatus.Offline)
            {
                FormChatChannelsList.ShowChannels(main, account);
            }
            else
            {
                MessageBox.Show(Resources.UI_base.BrowseChannelsAccountOffline);
            }
        }

        private void menuItem_Context_NewChannel_Click(object sender, EventArgs e)
        {
            // If the Tag is neither an account nor a contact, both stay null and ShowNewChannel
            // receives a null account.
            IIMAccount account = null;
            string url = null;
            if (menuContext.Tag is IIMAccount acc)
            {
                account = acc;
            }
            else if (menuContext.Tag is ContactItem contactItem)
            {
                // The contact must have a primary IM record, which EnsureNotNull checks.
                ContactIM im = contactItem.PrimaryIM.EnsureNotNull();
                account = (IIMAccount)contactItem.Folder.Account;
                // Only Zaltavex contacts pass their Uin on as the channel address; every other type
                // passes null.
                url = im.ContactType == IMContactType.Zaltavex ? im.Uin : null;
            }

            UIUtils.ShowNewChannel(this, account, url);
        }

        /// <summary>
        /// Returns the node's own account if it is an account node, otherwise climbs parents
        /// recursively, and gives null at the root. Example: for a contact under a group under an
        /// account, the group is not an account node, so the call recurses on the group, whose
        /// parent is the account.
        /// </summary>
        private IIMAccount? FindParentAccount(TreeNode node)
        {
            if (node is ChatAccountTreeNode account)
            {
                return account.IMAccount;
            }

            if (node.Parent is ChatAccountTreeNode parentAccount)
            {
                return parentAccount.IMAccount;
            }

            if (node.Parent != null)
            {
                return FindParentAccount(node.Parent);
            }

            return null;
        }

        private void menuItem_Context_NewChat_Click(object sender, EventArgs e)
        {
            // Uses the clicked item's Tag, not menuContext.Tag; a missing or non-TreeNode tag ends
            // the handler silently.
            if (!((sender as ToolStripMenuItem)?.Tag is TreeNode node))
            {
                return;
            }

            IIMAccount? account = FindParentAccount(node);
            // A null account is passed through unchanged.
            if (MailClient.Program.Context.MainForm is formMain mainForm)
            {
                UIUtils.ShowNewChatMessage(mainForm, account);
            }
        }

        private void menuItem_Context_RenameGroup_Click(object sender, EventArgs e)
        {
            if (menuContext.Tag is ChatGroupTreeNode group)
            {
                // For the no-group node the old name is empty, so only contacts with an empty
                // group string are renamed. The dialog still prefills group.Text.
                var oldName = group.NoGroup ? string.Empty : group.Text;
                using (FormInputBox iForm = new FormInputBox(Resources.UI.Controls_base.RenameGroup, string.Format(Resources.UI.Controls_base.RenameGroupText, oldName), group.Text))
                {
                    if (iForm.ShowDialog(this) == DialogResult.OK)
                    {
                        string? value = iForm.Result.Trim();
                        // Empty or whitespace-only input is ignored, so a rename can never turn
                        // into a group removal.
                        if (value != string.Empty)
                        {
                            RenameGroup(group, oldName, value);
                        }
                    }
                }
            }
        }

        private void menuItem_Context_RemoveGroup_Click(object sender, EventArgs e)
        {
            if (menuContext.Tag is ChatGroupTreeNode group)
            {
                // Removing a group is a rename to the empty string, which moves its contacts into
                // the no-group set.
                RenameGroup(group, group.Text, string.Empty);
            }
        }

        private void menuItem_Context_RenameContact_Click(object sender, EventArgs e)
        {
            // Only accounts with the ImInline capability allow renaming; for any other account the
            // command does nothing.
            if (menuContext.Tag is ContactItem contactItem && ((IIMAccount)contactItem.Folder.Account).Capabilities.HasFlag(IMAccountCapabilities.ImInline))
            {
                using (FormInputBox iForm = new FormInputBox(Resources.UI.Controls_base.IMContactRename, Resources.UI.Controls_base.PleaseEnterNewName, contactItem.PrimaryIM.EnsureNotNull().DisplayName))
                {
                    if (iForm.ShowDialog(this) == DialogResult.OK && iForm.Result.Trim() != string.Empty)
                    {
                        // The trimmed text only decides whether the input is empty; the untrimmed
                        // result is what becomes the nickname.
                        contactItem.Name = contactItem.Name.WithNickName(iForm.Result);
                    }
                }
            }
        }

        private void RenameGroup(ChatGroupTreeNode groupNode, string oldGroupName, string newgroupName)
        {
            // Only the first Contacts home set is searched, and First() throws if the account has
            // none. Names match by exact string equality.
            foreach (var i in groupNode.IMAccount.GetHomeSet(FolderType.Contacts).First().ContactItems.Where(ci => ci.PrimaryIMGroup == oldGroupName))
            {
                i.PrimaryIMGroup = newgroupName;
            }
        }

        private void menuItem_Context_CollapseAll_Click(object sender, EventArgs e)
        {
            treeView.CollapseAll();
        }

        private void menuItem_Context_ExpandAll_Click(object sender, EventArgs e)
        {
            treeView.ExpandAll();
        }

        private void menuItem_Context_AccountSettings_Click(object sender, EventArgs e)
        {
            if (menuContext.Tag is IAccount account)
            {
                formAccounts.ShowAccountProperties(account);
            }
        }

        /// <summary>
        /// Does nothing unless the menu was opened on an IM account.
        /// </summary>
        private void SetAccountStatus(OnlineStatus status)
        {
            if (menuContext.Tag is IIMAccount account)
            {
                SetAccountStatus(account, status);
            }
        }

        private void SetAccountStatus(IIMAccount account, OnlineStatus status)
        {
            // Clears the account's shown errors, stores the requested status in configuration,
            // then sets the live Status with the saved status text, or an empty string when none
            // is saved.
            GUIStatus.Instance.HideErrors(account, notification: null);

            account.IMConfiguration.UserStatus = status;
            var statusText = account.IMConfiguration.UserStatusText ?? string.Empty;
            account.Status = new ExtendedOnlineStatus(status, statusText);
        }

        private void menuItem_Context_ShowChannel_Click(object sender, EventArgs e)
        {
            if (menuContext.Tag is ContactItem contactItem)
            {
                SetChatVisibility(contactItem, ChatVisibility.Favourite);
            }
        }

        private void menuItem_Context_ShowUnreadChannel_Click(object sender, EventArgs e)
        {
            if (menuContext.Tag is ContactItem contactItem)
            {
                SetChatVisibility(contactItem, ChatVisibility.Unread);
            }
        }
        private void menuItem_Context_HideChannel_Click(object sender, EventArgs e)
        {
            if (menuContext.Tag is ContactItem contactItem)
            {
                SetChatVisibility(contactItem, ChatVisibility.None);
            }
        }

        private void menuItem_Context_NewContact_Click(object sender, EventArgs e)
        {
            IIMAccount account = null;
            string group = string.Empty;
            if (menuContext.Tag is ChatGroupTreeNode groupNode)
            {
                account = groupNode.IMAccount;
                // The no-group node maps to an empty group name, the same convention RenameGroup
                // uses.
                group = groupNode.NoGroup ? string.Empty : groupNode.Text;
            }
            else if (menuContext.Tag is IIMAccount aaccount)
            {
                account = aaccount;
            }

            if (account != null)
            {
                using (FormAddContactToRoster iForm = new FormAddContactToRoster(account, group))
                {
                    // Centres the add-contact dialog over this control's form.
                    iForm.StartPosition = FormStartPosition.CenterParent;
                    iForm.ShowDialog(this);
                }
            }
        }

        private void menuItem_Context_DeleteContact_Click(object sender, EventArgs e)
        {
            // Show confirmation dialog
            if (menuContext.Tag is ContactItem contactItem)
            {
                if (contactItem.Folder.Account is IIMAccount account && contactItem.PrimaryIM != null)
                {
                    // Contacts whose account is not IM, or that have no primary IM record, get no
                    // prompt.
                    if (MessageBox.Show(string.Format(Resources.UI_base.AskRemoveContact, contactItem.FileAs),
                        Resources.UI_base.DeleteContact, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Deleting removes the authorization for the contact's primary IM, and
                        // only after the user answers Yes.
                        account.RemoveAuthorization(contactItem.PrimaryIM);
                    }
                }
            }
        }

        private void SetChatVisibility(ContactItem contact, ChatVisibility visibility)
        {
            ContactIM im = contact.PrimaryIM.EnsureNotNull();
            // The check marks are set before the early return, so the menu shows the chosen
            // visibility even when nothing changes.
            menuItem_Context_ShowChannel.Checked = visibility == ChatVisibility.Favourite;
            menuItem_Context_ShowUnreadChannel.Checked = visibility == ChatVisibility.Unread;
            menuItem_Context_HideChannel.Checked = visibility == ChatVisibility.None;

            if (im.Visibility == visibility)
            {
                return;
            }

            // Only these five contact types are changed. For any other type the method ends here,
            // though the check marks have already moved.
            if ((im.ContactType is IMContactType.Slack or IMContactType.Zaltavex or IMContactType.Jabber or IMContactType.Teams or IMContactType.RocketChat))
            {
                // Replaces the primary IM with a copy that has the new visibility.
                contact.UpdatePrimaryIM(im.WithVisibility(visibility));

                ChatAccountTreeNode accountNode = accountToNodes[(IIMAccount)contact.Folder.Account]!;
                ChatSpecialFolderType folderType = im.ContactType switch
                {
                    IMContactType.Jabber => ChatSpecialFolderType.JabberChannels,
                    IMContactType.Zaltavex => ChatSpecialFolderType.ZaltaVexChannels,
                    IMContactType.RocketChat => ChatSpecialFolderType.RocketChatChannels,
                    _ => ChatSpecialFolderType.Channels,
                };

                // If the contact has no tree node, userNode and channelsGroup stay null, and null
                // is passed on to UpdateNodesSort.
                userToNodes.TryGetValue(contact, out var userNode);
                TreeNodeEx? channelsGroup = userNode?.Parent as TreeNodeEx;
                // Climbs past MoreLessTreeNode wrappers so the re-sort applies to the real channel
                // group.
                while (channelsGroup is MoreLessTreeNode)
                {
                    channelsGroup = channelsGroup.Parent as TreeNodeEx;
                }
                UpdateNodesSort(channelsGroup);
            }
        }

        /// <summary>
        /// Hidden from the designer's property grid.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<ContactItem> Contacts
        {
            get
            {
                // Yields an empty sequence while userToNodes is null. Enumeration is lazy, so the
                // keys are read only when the caller iterates.
                if (userToNodes != null)
                {
                    foreach (ContactItem i in this.userToNodes.Keys)
                    {
                        yield return i;
                    }
                }
            }
        }
    }
}
