using System;
using System.Collections.Generic;
using System.Linq;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlTreeView;
using MailClient.IM;
using MailClient.Net;
using MailClient.Security;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Views;

namespace MailClient.UI.Controls.Folders
{
    public partial class controlChatFolders : ControlFoldersBase, IUIDispatcher
    {
        private void SpecialFolderUnreadCount_CollectionChanged(object sender, MailClient.Collections.NotifyCollectionChangedEventArgs<KeyValuePair<ChatSpecialFolderType, int>> e)
        {
            if (e.NewItems is null)
            {
                return;
            }

            foreach (KeyValuePair<ChatSpecialFolderType, int> item in e.NewItems)
            {

                foreach( var node in treeView.Nodes.SelectMany(n => n.Nodes).OfType<ChatTreeNode>().Where(n => n.Type == item.Key) )
                {
                    this.SafeBeginInvoke(() =>
                    {
                        node.ResetAppearance();
                        treeView.InvalidateNode(node, true);
                    });
                }
            }
        }

        private ChatAccountTreeNode FindNode(IIMAccount account)
        {
            return treeView.Nodes.OfType<ChatAccountTreeNode>().FirstOrDefault(n =>
                n.IMAccount.Configuration.ConfigurationUID == account.Configuration.ConfigurationUID &&
                n.IMAccount.Configuration.ProtocolName == account.Configuration.ProtocolName);
        }

        private void ContactView_CollectionChanged(object sender, MailClient.Collections.NotifyCollectionChangedEventArgs<ContactItem> e)
        {
            // Find which account owns the view that raised the event; events from views no longer
            // in the map are ignored.
            IIMAccount account = accountContactViews.FirstOrDefault(kvp => kvp.Value == sender).Key;
            if (account is null) return;

            // Collect all contacts to be merged into one add message
            Dictionary<TreeNodeEx, List<ContactItem>> contactsToAddToTreeView = new Dictionary<TreeNodeEx, List<ContactItem>>();

            if (e.Action == MailClient.Collections.NotifyCollectionChangedAction.Add && e.NewItems != null)
            {
                // BeginUpdate/EndUpdate bracket every change so the tree redraws once per event
                // rather than per node.
                treeView.BeginUpdate();
                ContactItem selectedContact = null;

                foreach (ContactItem newItem in e.NewItems)
                {
                    // Remove if temp node
                    if (userToNodes.TryGetValue(newItem, out ChatUserTreeNode matchingUserNode))
                    {
                        // Temp tree nodes shall be removed as soon as real one is available. Therefore we need to make sure that the node is not selected.
                        if (matchingUserNode is TempTreeNode)
                        {
                            // Remember the contact so the real node can be selected after
                            // EndUpdate; the temp node is removed here and must not stay selected.
                            selectedContact = matchingUserNode.Contact;
                            userToNodes.Remove(matchingUserNode.Contact);
                            matchingUserNode.Remove();
                            // Nulling the reference sends the contact down the add path below, so
                            // the real node is created in the batch instead of updating the
                            // removed temp node.
                            matchingUserNode = null;
                        }

                        if (matchingUserNode is null)
                        {
                            CheckShouldAddToTreeView(newItem, account, contactsToAddToTreeView);
                        }
                        else
                        {
                            // Accounts that show group chat channels arrange contacts by their
                            // chat group instead of by contact type.
                            if (account.SupportedSpecialFolderTypes.HasFlag(ChatSpecialFolderType.GroupChatChannel))
                            {
                                TreeNode oldGroup = matchingUserNode.Parent;
                                UpdateGroupNode(newItem, matchingUserNode, account);
                                // When the group changed, both the old and the new group need
                                // re-sorting; otherwise only the current parent does.
                                if (oldGroup != matchingUserNode.Parent)
                                {
                                    UpdateNodesSort((TreeNodeEx)oldGroup);
                                }
                                UpdateNodesSort((TreeNodeEx)matchingUserNode.Parent);
                            }

                            if (accountToNodes.ContainsKey(account))
                            {
                                ChatAccountTreeNode accountNode = accountToNodes[account];
                                // Check if the contact has now been marked as starred
                                ChatSpecialFolderType oldContactType = ChatSpecialFolderType.None;
                                // A contact under a starred section sits inside a more/less node,
                                // so the section type is read from the grandparent; otherwise the
                                // parent's type is used.
                                if (matchingUserNode.Parent is MoreLessTreeNode && matchingUserNode.Parent.Parent is ChatTreeNode oldStarredNode)
                                {
                                    oldContactType = oldStarredNode.Type;
                                }
                                else if (matchingUserNode.Parent is ChatTreeNode oldNode)
                                {
                                    oldContactType = oldNode.Type;
                                }

                                bool movedNode = false;

                                // Is external node
                                if (matchingUserNode.Contact.PrivacyClass.Class == MailClient.Contact.StandardContactClass.None)
                                {
                                    // Record whether the removed external node was selected, so
                                    // another contact can be selected after it leaves the tree.
                                    movedNode = treeView.SelectedNode == matchingUserNode;
                                    userToNodes.Remove(matchingUserNode.Contact);
                                    matchingUserNode.Remove();
                                }
                                // Starred node
                                else if (matchingUserNode.Contact.PrimaryIM?.Flags.HasFlag(MailClient.Contact.ContactChatFlags.Starred) == true && oldContactType != ChatSpecialFolderType.Starred)
                                {
                                    ChatTreeNode starredNode = FindNodeByType(accountNode, ChatSpecialFolderType.Starred) ?? AddSubNode(accountNode, ChatSpecialFolderType.Starred);

                                    matchingUserNode.Remove();
                                    // The node is cloned after Remove and the clone is stored in
                                    // userToNodes, so any later lookup for this contact must use
                                    // the map, not the old reference.
                                    TreeNodeEx userNode = (TreeNodeEx)matchingUserNode.Clone();
                                    starredNode?.Nodes.Add(userNode);
                                    userToNodes[matchingUserNode.Contact] = (ChatUserTreeNode)userNode;
                                }
                                // Un-starred node
                                else if (matchingUserNode.Contact.PrimaryIM?.Flags.HasFlag(MailClient.Contact.ContactChatFlags.Starred) == false && oldContactType == ChatSpecialFolderType.Starred)
                                {
                                    ChatSpecialFolderType contactSpecialType = GetSpecialFolderType(matchingUserNode.IMAccount, matchingUserNode.Contact);
                                    ChatTreeNode newContactTypeNode = FindNodeByType(accountNode, contactSpecialType) ?? AddSubNode(accountNode, contactSpecialType);

                                    TreeNode oldStarredGroup = matchingUserNode.Parent;
                                    matchingUserNode.Remove();
                                    TreeNodeEx userNode = (TreeNodeEx)matchingUserNode.Clone();
                                    // If no matching section exists and none could be added, the
                                    // clone is dropped but the map still points to it.
                                    newContactTypeNode?.Nodes.Add(userNode);
                                    // A starred section left empty after moving its last contact
                                    // out is removed from the account node.
                                    if (oldStarredGroup?.Nodes.Count == 0)
                                    {
                                        accountNode.Nodes.Remove(oldStarredGroup);
                                    }
                                    userToNodes[matchingUserNode.Contact] = (ChatUserTreeNode)userNode;
                                }

                                if (movedNode)
                                {
                                    // Select the first remaining contact of the same account; if
                                    // the account has none, the selection is left as it is.
                                    ContactItem firstContact = FindFirstContact((IIMAccount)matchingUserNode.Contact.Folder.Account);
                                    if (firstContact is not null)
                                    {
                                        SelectContact(firstContact);
                                    }
                                }

                                // Re-sort the section the contact came from, since it lost a
                                // child.
                                UpdateNodesSort(accountNode, oldContactType);
                            }

                            matchingUserNode.ResetAppearance();
                        }
                    }
                    // Add to correct account group folders
                    else if (newItem.PrimaryIM?.ContactType == MailClient.Contact.IMContactType.Team)
                    {
                        // Channel-flagged team entries are skipped; for other teams the visible
                        // name is refreshed and their channels are added.
                        if (!newItem.PrimaryIM.Flags.HasFlag(MailClient.Contact.ContactChatFlags.MSTeamsChannel))
                        {
                            if (accountToNodes.ContainsKey(account))
                            {
                                ChatTeamTreeNode node = accountToNodes[account].Nodes.OfType<ChatTeamTreeNode>().FirstOrDefault(n => n.Contact.PrimaryIM?.Uin == newItem.PrimaryIM.Uin);
                                if (node is not null)
                                {
                                    node.Text = newItem.FileAs;
                                }
                            }
                            CheckTeamChannels(account, newItem);
                        }
                    }
                    else
                    {
                        CheckShouldAddToTreeView(newItem, account, contactsToAddToTreeView);
                    }
                }

                // Update the UI for all contacts that should be updated
                foreach (KeyValuePair<TreeNodeEx, List<ContactItem>> kvp in contactsToAddToTreeView)
                {
                    // Re-check each contact against userToNodes: an earlier item in the same batch
                    // may already have produced a real node, and only missing or temp nodes are
                    // added.
                    List<ContactItem> toAdd = new List<ContactItem>();
                    foreach (ContactItem item in kvp.Value)
                    {
                        // Contacts can appear twice across Add events, so filtering here keeps one
                        // tree node per contact.
                        userToNodes.TryGetValue(item, out ChatUserTreeNode match);
                        if (match is null || match is TempTreeNode)
                        {
                            toAdd.Add(item);
                        }
                    }
                    AddContactTreeNodes(kvp.Key, toAdd);
                }

                if (selectedContact is not null)
                {
                    SelectContact(selectedContact);
                }

                treeView.EndUpdate();
            }
            else
            {
                treeView.BeginUpdate();
                // Removals run before additions so a Replace event does not leave stale nodes next
                // to new ones.
                if (e.OldItems is not null && e.OldItems.Count > 0)
                {
                    // Capture the selection before the removal, because removing the selected node
                    // changes SelectedNode.
                    TreeNode selectedNode = treeView.SelectedNode;

                    RemoveContactTreeNodesFromAccount(account, e.OldItems);

                    if (selectedNode is ChatUserTreeNode matchingUserNode && e.OldItems.Contains(matchingUserNode.Contact))
                    {
                        // Selected node has been removed, need to select something else or we'll just crash ;(
                        ContactItem firstContact = FindFirstContact(matchingUserNode.Contact.Folder.Account as IIMAccount);
                        if (firstContact is not null)
                        {
                            SelectContact(firstContact);
                        }
                    }
                }

                if (e.NewItems is not null && e.NewItems.Count > 0)
                {
                    AddContactTreeNodesForAccount(account, e.NewItems);
                }
                treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Queues a contact under its section node; the dictionary groups contacts per target so
        /// each section gets one batched add. Only channel-type contacts that are not external and
        /// whose section node exists are queued; others are ignored.
        /// </summary>
        private void CheckShouldAddToTreeView(ContactItem contact, IIMAccount account, Dictionary<TreeNodeEx, List<ContactItem>> itemsToAdd)
        {
            if (contact.PrivacyClass.Class != MailClient.Contact.StandardContactClass.None &&
                contact.PrimaryIM?.ContactType == MailClient.Contact.IMContactType.Channel)
            {
                ChatSpecialFolderType type = GetSpecialFolderType(account, contact);
                if (type != ChatSpecialFolderType.None)
                {
                    // Indexing throws if the account has no tree node, so callers must only pass
                    // accounts already in the tree.
                    ChatTreeNode node = FindNodeByType(accountToNodes[account], type);
                    if (node != null)
                    {
                        if (itemsToAdd.TryGetValue(node, out List<ContactItem> contacts))
                        {
                            contacts.Add(contact);
                        }
                        else
                        {
                            itemsToAdd.Add(node, new List<ContactItem> { contact });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds tree nodes for channels of a team that are listed in the team's URIs and are not
        /// already shown. Channels are looked up in the first IM home folder of the team's account;
        /// First throws if there is none.
        /// </summary>
        private void CheckTeamChannels(IIMAccount account, ContactItem team)
        {
            List<ContactItem> channels = new List<ContactItem>();
            Folder teamFolder = team.Folder.Account.GetHomeSet(FolderType.IM).First();
            foreach (MailClient.Contact.ContactHomepage page in team.URIs)
            {
                ContactItem matchingChannel = teamFolder.ContactItems.FindItemByComponentUid(page.Url);
                if (matchingChannel is not null && !userToNodes.ContainsKey(matchingChannel))
                {
                    channels.Add(matchingChannel);
                }
            }
            if (channels.Count > 0)
            {
                AddContactTreeNodesForAccount(account, channels);
            }
        }

        /// <summary>
        /// Moves a contact node into the group named by its IM group, creating the group node if
        /// needed, and keeps the selection on the node across the move.
        /// </summary>
        private void UpdateGroupNode(ContactItem contact, ChatUserTreeNode treeNode, IIMAccount account)
        {
            MailClient.Contact.ContactIM contactIm = contact.PrimaryIM.EnsureNotNull();
            bool noGroup = contactIm.Group.IsNullOrEmpty();
            // An empty group name is shown under the localized no-group node, which is flagged
            // NoGroup.
            string group = noGroup ? MailClient.Resources.UI.Controls_base.NoGroup : contactIm.Group;

            ChatGroupTreeNode groupNode = treeNode.FindParentOrSelfWithType<ChatGroupTreeNode>();
            ChatAccountTreeNode accountNode = treeNode.FindParentOrSelfWithType<ChatAccountTreeNode>();
            bool groupChanged = treeNode.Name != group;
            bool isSelectedNode = treeNode == treeView.SelectedNode;
            if (accountNode is not null && (groupNode is null || groupNode.Text != group) && groupChanged)
            {
                ChatGroupTreeNode newGroup = accountNode.Nodes.OfType<ChatGroupTreeNode>().FirstOrDefault(n => n.Text == group);
                if (newGroup is not null)
                {
                    treeNode.Parent?.Nodes.Remove(treeNode);

                    newGroup.Nodes.Add(treeNode);
                }
                else
                {
                    ChatGroupTreeNode chatGroupTreeNode = new ChatGroupTreeNode(this, account, group, noGroup);
                    treeNode.Parent?.Nodes.Remove(treeNode);

                    chatGroupTreeNode.Nodes.Add(treeNode);

                    accountNode.Nodes.Add(chatGroupTreeNode);
                    chatGroupTreeNode.Expand();
                }

                // Run after the move so the old group can be removed if this contact was its last
                // member.
                RemoveEmptyGroups(groupNode, accountNode);

                if (isSelectedNode)
                {
                    // Re-select because moving a node between parents can drop the tree's
                    // selection.
                    treeView.SelectedNode = treeNode;
                }
            }
            else if (accountNode is not null)
            {
                RemoveEmptyGroups(groupNode, accountNode);
            }
        }

        /// <summary>
        /// Keeps group nesting consistent: when the only non-empty group is the no-group node, its
        /// children are flattened into the account node; when real groups exist, loose children are
        /// moved under a no-group node. Empty groups and empty more/less nodes are then removed.
        /// </summary>
        private void RemoveEmptyGroups(ChatGroupTreeNode groupNode, ChatAccountTreeNode accountNode)
        {
            List<ChatGroupTreeNode> oldGroups = accountNode.Nodes.OfType<ChatGroupTreeNode>().Where(g => g.Nodes.Count > 0).ToList();
            if (oldGroups.Count == 1 && oldGroups.First().NoGroup)
            {
                ChatGroupTreeNode oldGroup = oldGroups.First();
                foreach (TreeNode node in oldGroup.Nodes.ToList())
                {
                    node.Remove();
                    accountNode.Nodes.Add(node);
                }
                oldGroup.Remove();
            }
            else if (oldGroups.Count > 0)
            {
                ChatGroupTreeNode noGroupNode = oldGroups.FirstOrDefault(n => n.NoGroup);
                if (noGroupNode is null)
                {
                    noGroupNode = new ChatGroupTreeNode(this, (IIMAccount)accountNode.Account, MailClient.Resources.UI.Controls_base.NoGroup, true);
                    accountNode.Nodes.Add(noGroupNode);
                    noGroupNode.Expand();
                }

                // loose parse nodes from group nodes
                foreach (TreeNode node in accountNode.Nodes.Where(n => n is not ChatGroupTreeNode).ToList())
                {
                    node.Remove();
                    noGroupNode.Nodes.Add(node);
                }
            }
            foreach (ChatGroupTreeNode group in accountNode.Nodes.OfType<ChatGroupTreeNode>().Where(g => g.Nodes.Count == 0).ToList())
            {
                group.Remove();
            }

            if (groupNode is not null )
            {
				// A group holding only empty more/less nodes counts as empty.
				if (!groupNode.Nodes.Any(n => n is not MoreLessTreeNode moreLessTree || moreLessTree.Nodes.Any()))
				{
					accountNode.Nodes.Remove(groupNode);
				}
			}

            IEnumerable<TreeNode> nodes = accountNode.Nodes;
            if (groupNode is not null)
            {
                // More/less nodes can sit either directly under the account or inside the old
                // group, so both levels are checked.
                nodes = accountNode.Nodes.Union(groupNode.Nodes);
            }
            foreach (TreeNode node in nodes.Where(n => n is MoreLessTreeNode &&n.Nodes.Count == 0).ToList())
            {
                node.Remove();
            }
        }

        /// <summary>
        /// Splits contacts into one list per section. Contacts shown only as temp nodes are
        /// skipped, and those whose type is None are dropped.
        /// </summary>
        private void SpecializeContactTypes(IIMAccount account, IReadOnlyCollection<ContactItem> contacts, out List<ContactItem> channels, out List<ContactItem> users, out List<ContactItem> multichats, out List<ContactItem> external, out List<ContactItem> teams, out List<ContactItem> groups, out List<ContactItem> teamChannel, out List<ContactItem> starred)
        {
            channels = new List<ContactItem>();
            users = new List<ContactItem>();
            multichats = new List<ContactItem>();
            external = new List<ContactItem>();
            teams = new List<ContactItem>();
            groups = new List<ContactItem>();
            teamChannel = new List<ContactItem>();
            starred = new List<ContactItem>();

            foreach (ContactItem contact in contacts)
            {
                if (userToNodes.TryGetValue(contact, out ChatUserTreeNode userNode) && userNode is TempTreeNode)
                {
                    continue;
                }

                switch (GetSpecialFolderType(account, contact))
                {
                    case ChatSpecialFolderType.Users:
                        users.Add(contact);
                        break;
                    case ChatSpecialFolderType.MultipleUsers:
                        multichats.Add(contact);
                        break;
                    case ChatSpecialFolderType.Channels:
                        channels.Add(contact);
                        break;
                    case ChatSpecialFolderType.Starred:
                        starred.Add(contact);
                        break;
                    case ChatSpecialFolderType.External:
                        external.Add(contact);
                        break;
                    case ChatSpecialFolderType.Teams:
                        teams.Add(contact);
                        break;
                    case ChatSpecialFolderType.GroupChatChannel:
                        groups.Add(contact);
                        break;
                    case ChatSpecialFolderType.TeamChannels:
                        teamChannel.Add(contact);
                        break;
                }
            }
        }

        /// <summary>
        /// Order matters: starred wins over external, which wins over group-chat-channel, which
        /// wins over contact type. A contact without an IM entry or with class None returns None,
        /// and so does an unknown contact type.
        /// </summary>
        private static ChatSpecialFolderType GetSpecialFolderType(IIMAccount account, ContactItem contact)
        {
            MailClient.Contact.ContactIM im = contact.PrimaryIM;

            if (im is not null && contact.PrivacyClass.Class != MailClient.Contact.StandardContactClass.None)
            {
                if (im.Flags.HasFlag(MailClient.Contact.ContactChatFlags.Starred))
                {
                    return ChatSpecialFolderType.Starred;
                }
                else if (im.Flags.HasFlag(MailClient.Contact.ContactChatFlags.ExternalGroup))
                {
                    return ChatSpecialFolderType.External;
                }
                else if (account.SupportedSpecialFolderTypes.HasFlag(ChatSpecialFolderType.GroupChatChannel))
                {
                    return ChatSpecialFolderType.GroupChatChannel;
                }
                else if (im.ContactType == MailClient.Contact.IMContactType.User)
                {
                    return ChatSpecialFolderType.Users;
                }
                else if (im.ContactType == MailClient.Contact.IMContactType.MultiChat)
                {
                    return ChatSpecialFolderType.MultipleUsers;
                }
                else if (im.ContactType == MailClient.Contact.IMContactType.Team)
                {
                    return ChatSpecialFolderType.Teams;
                }
                else if (im.ContactType == MailClient.Contact.IMContactType.Channel)
                {
                    return ChatSpecialFolderType.Channels;
                }
                else if (im.ContactType == MailClient.Contact.IMContactType.TeamChannel)
                {
                    return ChatSpecialFolderType.TeamChannels;
                }
            }

            return ChatSpecialFolderType.None;
        }

        private void AddContactTreeNodesForAccount(IIMAccount account, IReadOnlyCollection<ContactItem> contacts)
        {
            if (!accountToNodes.TryGetValue(account, out ChatAccountTreeNode accountNode))
            {
                return;
            }

            // Accounts without a channel, user or multi-user section get those contacts directly
            // under the account node.
            TreeNodeEx channelFolder = FindNodeByType(accountNode, ChatSpecialFolderType.Channels);
            if (channelFolder is null)
            {
                channelFolder = accountNode;
            }

            TreeNodeEx userFolder = FindNodeByType(accountNode, ChatSpecialFolderType.Users);
            if (userFolder is null)
            {
                userFolder = accountNode;
            }

            TreeNodeEx multiUserFolder = FindNodeByType(accountNode, ChatSpecialFolderType.MultipleUsers);
            if (multiUserFolder is null)
            {
                multiUserFolder = accountNode;
            }

            SpecializeContactTypes(account, contacts, out List<ContactItem> channels, out List<ContactItem> users, out List<ContactItem> multichats, out List<ContactItem> external, out List<ContactItem> teams, out List<ContactItem> groups, out List<ContactItem> teamChannels, out List<ContactItem> starred);

            // Add Users, Multi-users and channels categories
            AddContactTreeNodes(userFolder, users);
            AddContactTreeNodes(multiUserFolder, multichats);
            AddContactTreeNodes(channelFolder, channels);

            // Add Starred
            if (starred.Count > 0)
            {
                ChatTreeNode starredFolder = FindNodeByType(accountNode, ChatSpecialFolderType.Starred) ?? AddSubNode(accountNode, ChatSpecialFolderType.Starred);
                AddContactTreeNodes(starredFolder, starred);
            }

            // Add external
            if (external.Any())
            {
                ChatTreeNode externalFolder = FindNodeByType(accountNode, ChatSpecialFolderType.External) ?? AddSubNode(accountNode, ChatSpecialFolderType.External);
                AddContactTreeNodes(externalFolder, external);
            }

            // Teams channels
            foreach (ContactItem item in teamChannels)
            {
                // A team channel whose team node is not shown yet is skipped; an unknown team id
                // becomes an empty string and matches no team.
                string teamId = GetTeamId(item.ComponentUid, account) ?? "";
                TreeNodeEx teamNode = accountNode.Nodes.FirstOrDefault(n => n is ChatTeamTreeNode t && t.Contact.PrimaryIM?.Uin == teamId) as TreeNodeEx;
                if (teamNode is not null)
                {
                    AddContactTreeNodes(teamNode, new[] { item });
                }
            }

            // All contacts are passed along with the teams, so team nodes can look up their
            // channels in the same batch.
            AddTeamContactTreeNodes(accountNode, account, teams, contacts);
            AddGroupContactTreeNodes(accountNode, account, groups);
        }
    }
}
