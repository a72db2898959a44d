/*
 * Maintains the per-account contact tree of the chat folder pane. Contacts are added under
 * account, group, team and special sub-folder nodes, and are removed from them again. Contacts
 * past a count limit are moved into a "more" node. The userToNodes and accountToNodes maps locate
 * existing nodes and must stay in step with the tree. Contacts can be dragged between group nodes,
 * which rewrites their IM group. Selection and expansion are restored through string keys built by
 * GetNodeSettingsKey.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlTreeView;
using MailClient.Contact;
using MailClient.IM;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Views;
using IContact = MailClient.Contact.IContact;
using TreeNode = MailClient.Common.UI.Controls.ControlTreeView.TreeNode;
using TreeNodeCollection = MailClient.Common.UI.Controls.ControlTreeView.TreeNodeCollection;

namespace MailClient.UI.Controls.Folders
{
	public partial class controlChatFolders : ControlFoldersBase, IUIDispatcher
	{
		private void RemoveContactTreeNodesFromAccount(IIMAccount account, IReadOnlyCollection<ContactItem> contacts)
		{
			// Accounts without a tree node have nothing to remove, so the call ends here.
			if (!this.accountToNodes.TryGetValue(account, out ChatAccountTreeNode accountNode))
				return;

			// Any of these lookups can yield null when the account lacks that sub-folder;
			// RemoveContactTreeNodes ignores a null parent.
			ChatTreeNode contactNode = FindNodeByType(accountNode, ChatSpecialFolderType.ContactFolder);
			ChatTreeNode chatroomNode = FindNodeByType(accountNode, ChatSpecialFolderType.ChatRoomFolder);
			ChatTreeNode guestNode = FindNodeByType(accountNode, ChatSpecialFolderType.GuestFolder);
			ChatTreeNode premiumNode = FindNodeByType(accountNode, ChatSpecialFolderType.Premium);
			ChatTreeNode teamNode = FindNodeByType(accountNode, ChatSpecialFolderType.Team);

			SpecializeContactTypes(account, contacts, out var onlineUsers, out var onlineChatroom, out var onlineGuests, out var premium, out var accountContacts, out var offlineUsers, out var offlineChatroom, out var teams);

			RemoveContactTreeNodes(chatroomNode, onlineChatroom);
			RemoveContactTreeNodes(guestNode, onlineGuests);
			RemoveContactTreeNodes(contactNode, onlineUsers);
			RemoveContactTreeNodes(premiumNode, premium);
			RemoveContactTreeNodes(accountNode, accountContacts);
			RemoveContactTreeNodes(teamNode, teams);
			// Offline contacts and chat rooms sit under group nodes rather than fixed sub-folders,
			// so their parents are found through userToNodes instead.
			RemoveContactTreeNodesFromAccountNode(accountNode, offlineUsers);
			RemoveContactTreeNodesFromAccountNode(accountNode, offlineChatroom);
		}

		private void RemoveContactTreeNodesFromAccountNode(TreeNode accountNode, List<ContactItem> contacts)
		{
			foreach (var contact in contacts)
			{
				if (this.userToNodes.TryGetValue(contact, out var node) && node.Parent != null)
				{
					var groupNode = node.Parent;
					// Each contact goes in its own one-item list because RemoveContactTreeNodes
					// empties the list it is given.
					RemoveContactTreeNodes(groupNode, new List<ContactItem>() { contact });

					// A group node left with no children is removed too, so no empty group headers
					// remain.
					if (!groupNode.Nodes.Any())
					{
						groupNode.Remove();
					}
				}
			}
		}

		protected override void StartDrag(TreeNodeDragEventArgs e)
		{
			base.StartDrag(e);

			// Only Uin contacts start a drag, and the data carried is the ContactItem itself,
			// which the drag handlers below read back.
			if (e.Node is ChatUserTreeNode node && node.Contact.PrimaryIM?.ContactType == IMContactType.Uin)
			{
				this.DoDragDrop(node.Contact, DragDropEffects.Move);
			}
		}

		protected override bool IsAccountRootNode(TreeNode node)
		{
			return node is ChatAccountTreeNode;
		}

		protected override bool AllowNodeReorder(TreeNode node, TreeNode targetNode)
		{
			// Only account roots can be reordered, and only against other account roots.
			return IsAccountRootNode(node) && IsAccountRootNode(targetNode);
		}

		protected override void OnAccountPriorityChanged(IAccountWithFolder account)
		{
			if (account is IIMAccount imAccount && this.accountToNodes.TryGetValue(imAccount, out ChatAccountTreeNode node))
			{
				ResortNode(node);
			}
		}

		private void treeView_DragOver(object sender, DragEventArgs drgevent)
		{
			// DragEventArgs gives screen coordinates, so they are converted to tree client
			// coordinates before hit-testing.
			var scrpos = new Point(drgevent.X, drgevent.Y);
			var clientpos = this.treeView.PointToClient(scrpos);
			TreeNode node = this.treeView.GetNodeAtPoint(clientpos);
			ContactItem source = drgevent.Data?.GetData(typeof(ContactItem)) as ContactItem;
			// Move is allowed only onto a group node of the contact's own account whose name
			// differs from the contact's current group; anything else shows no-drop.
			if (source != null &&
				source?.PrimaryIM != null &&
				node is ChatGroupTreeNode group &&
				group.IMAccount == source.Folder.Account &&
				group.Text != source.PrimaryIM.Group)
			{
				drgevent.Effect = DragDropEffects.Move;
			}
			else
			{
				drgevent.Effect = DragDropEffects.None;
			}
		}

		private void treeView_DragDrop(object sender, DragEventArgs drgevent)
		{
			var scrpos = new Point(drgevent.X, drgevent.Y);
			var clientpos = this.treeView.PointToClient(scrpos);
			TreeNode node = this.treeView.GetNodeAtPoint(clientpos);
			ContactItem source = drgevent.Data?.GetData(typeof(ContactItem)) as ContactItem;
			if (source != null && node is ChatGroupTreeNode group)
			{
				// Dropping on the no-group node clears the group rather than storing the localized
				// "no group" label as a group name.
				source.PrimaryIMGroup = group.NoGroup ? string.Empty : node.Text;
			}
		}

		private static ChatTreeNode FindNodeByType(ChatAccountTreeNode accountNode, ChatSpecialFolderType type)
		{
			// Returns the first direct child of that type, or null.
			return accountNode.Nodes.FirstOrDefault(n => n is ChatTreeNode tn && tn.Type == type) as ChatTreeNode;
		}

		private void AddTeamContactTreeNodes(TreeNodeEx parentNode, IIMAccount account, IReadOnlyCollection<ContactItem> teams, IReadOnlyCollection<ContactItem> contacts)
		{
			if (parentNode == null || !teams.Any())
				return;

			// Teams are shown alphabetically by FileAs, and hidden teams are skipped under the
			// online-only filter.
			foreach (ContactItem team in teams.OrderBy(t => t.FileAs).Where(t => this.CanShowContact(t)))
			{
				var teamNode = new ChatTeamTreeNode(this, account, team);
				parentNode.Nodes.Add(teamNode);

				var teamContacts = new List<ContactItem>();
				foreach (var homepage in team.URIs)
				{
					// A member is matched by ComponentUid against the team URI's Url, first in the
					// supplied contacts and then in the account's first private contact home set,
					// which must then exist; unresolved members are skipped.
					var contact = contacts.FirstOrDefault(c => c.ComponentUid == homepage.Url) ??
					              account.GetHomeSet(FolderType.ContactPrivate).First().ContactItems.FindItemByComponentUid(homepage.Url);
					if (contact == null)
						continue;

					teamContacts.Add(contact);
				}

				AddContactTreeNodes(teamNode, teamContacts);
			}
		}

		private void AddGroupContactTreeNodes(TreeNodeEx parentNode, IIMAccount account, IReadOnlyCollection<ContactItem> groups)
		{
			if (parentNode == null)
				return;

			// When no visible contact has a group and no group nodes exist yet, contacts are
			// listed flat under the parent and no "no group" header is made.
			if (groups.Where(c => this.CanShowContact(c)).All(c => c.PrimaryIMGroup.IsNullOrEmpty()) &&
			    !parentNode.Nodes.Any(n => n is ChatGroupTreeNode))
			{
				this.AddContactTreeNodes(parentNode, groups);
				return;
			}

			// Groups are shown in key order; the empty key falls under the localized no-group
			// label.
			foreach (var group in groups.Where(c => this.CanShowContact(c)).GroupBy(c => c.PrimaryIMGroup).OrderBy(g => g.Key))
			{
				bool noGroup = group.Key.IsNullOrEmpty();
				string name = noGroup ? MailClient.Resources.UI.Controls_base.NoGroup : group.Key;
				// An existing group node with the same label is reused and moved under this parent
				// if it hangs elsewhere, so a group never appears twice.
				var groupNode = parentNode.Nodes.OfType<ChatGroupTreeNode>().FirstOrDefault(n => n.Text == name);
				if (groupNode == null)
				{
					groupNode = new ChatGroupTreeNode(this, account, name, noGroup);
				}

				if (groupNode.Parent != parentNode)
				{
					if (groupNode.Parent != null)
					{
						groupNode.Parent.Nodes.Remove(groupNode);
					}

					parentNode.Nodes.Add(groupNode);
				}

				this.AddContactTreeNodes(groupNode, group.ToList());
			}
		}

		private bool CanShowContact(ContactItem contact)
		{
			// With the online-only filter off every contact is shown; with it on, contacts without
			// a primary IM are hidden.
			if (!IMManager.Instance.ChatShowOnlineUsersOnly)
				return true;

			var primaryIM = contact.PrimaryIM;
			if (primaryIM == null)
				return false;

			// Online status is checked only for Uin and ZaltaVex contacts. Other types stay visible
			// under the online-only filter.
			if (primaryIM.ContactType == IMContactType.Uin || primaryIM.ContactType == IMContactType.ZaltaVex)
			{
				var status = ((IIMAccount)contact.Folder.Account).GetUinOnlineStatus(primaryIM).Status;
				// NotSet and Invisible count as offline here, so such contacts are hidden as well.
				return status != OnlineStatus.Offline && status != OnlineStatus.NotSet && status != OnlineStatus.Invisible;
			}

			return true;
		}

		private void AddContactTreeNodes(TreeNodeEx parentNode, IReadOnlyCollection<ContactItem> contacts)
		{
			// The parent must expose its IM account through IIMAccountNode; any other parent gets
			// nothing.
			if (parentNode == null || !contacts.Any() || !(parentNode is IIMAccountNode imAccountNode))
			{
				return;
			}

			IIMAccount account = imAccountNode.IMAccount;
			var items = new List<ChatUserTreeNode>();
			foreach (var contact in contacts)
			{
				var im = contact.PrimaryIM;
				if (im == null || !this.CanShowContact(contact))
					continue;

				var onlineStatus = account.GetUinOnlineStatus(im);
				EnsureCustomImage(account, onlineStatus);
				// The online status is kept in Tag, and its custom image is ensured before the
				// node is built.
				items.Add(new ChatUserTreeNode(this, account, contact) { Tag = onlineStatus });
			}

			var childContacts = items.ToList();
			// One new contact added to a parent that already has children is appended and
			// re-sorted directly, without the visibility and "more" logic below.
			if (childContacts.Count == 1 && parentNode.Nodes.Count > 0 && !this.userToNodes.ContainsKey(childContacts.First().Contact))
			{
				var node = childContacts.First();
				parentNode.Nodes.Add(node);
				this.userToNodes[node.Contact] = node;
				this.UpdateNodesSort(parentNode);
				return;
			}

			// An existing "more" node under the parent is reused; a new one is only created here,
			// not yet attached.
			var moreNode = parentNode.Nodes.OfType<MoreLessTreeNode>().FirstOrDefault() ?? new MoreLessTreeNode(this);
			foreach (var item in childContacts)
			{
				var im = item.Contact.PrimaryIM.EnsureNotNull();
				switch (im.Visibility)
				{
					case ChatVisibility.Shown:
						parentNode.Nodes.Add(item);
						break;
					case ChatVisibility.Hidden:
						moreNode.Nodes.Add(item);
						break;
					case ChatVisibility.Default:
					case ChatVisibility.Less:
						// Default and Less contacts are placed now only if they have unread
						// messages; the rest wait for the ordered pass below.
						if (im.UnreadCount != 0)
							parentNode.Nodes.Add(item);
						break;
				}
			}

			// False sorts before true, so contacts with unread messages come first, then the most
			// recent LastSend. For example, a contact with 2 unread is placed before one with none
			// sent to later.
			foreach (var item in childContacts.Where(n => n.Contact.PrimaryIM.EnsureNotNull().Visibility is ChatVisibility.Default or ChatVisibility.Less).OrderBy(n => n.Contact.PrimaryIM.EnsureNotNull().UnreadCount == 0).ThenByDescending((n) => n.Contact.LastSend))
			{
				// Contacts already placed in the first pass or already mapped are skipped. Once
				// the parent holds MORE_LIMIT children, the rest spill into the "more" node.
				if (!userToNodes.ContainsKey(item.Contact) && !parentNode.Nodes.Contains(item))
				{
					if (parentNode.Nodes.Count >= MORE_LIMIT)
						moreNode.Nodes.Add(item);
					else
					{
						parentNode.Nodes.Add(item);
					}
				}
			}

			if (moreNode.Nodes.Count > 0)
			{
				// The node returned replaces the local one, so the expand check below acts on that
				// node.
				moreNode = EnsureSingleMoreLessNode(parentNode, moreNode);
			}

			foreach (var item in childContacts)
			{
				// Every new node is mapped last, overwriting earlier mappings for the same
				// contact.
				userToNodes[item.Contact] = item;
			}

			CheckExpand(parentNode);
			CheckExpand(moreNode);
		}

		private void RemoveContactTreeNodes(TreeNode parentNode, List<ContactItem> contacts)
		{
			if (parentNode == null)
				return;

			MoreLessTreeNode moreNode = null;
			// Walking backwards keeps the indices still to visit valid while children are removed.
			for (int i = parentNode.Nodes.Count - 1; i >= 0; i--)
			{
				if (parentNode.Nodes[i] is MoreLessTreeNode more)
				{
					moreNode = more;
					continue;
				}

				if (parentNode.Nodes[i] is IChatContactNode node)
				{
					var contactIndex = contacts.IndexOf(node.Contact);
					if (contactIndex >= 0)
					{
						// Matched contacts are taken out of the caller's list, so only unfound
						// contacts are passed on to the "more" node.
						contacts.RemoveAt(contactIndex);
						parentNode.Nodes.RemoveAt(i);

						if (contacts.Count == 0)
							break;
					}
				}
			}

			if (moreNode != null)
			{
				if (contacts.Count > 0)
				{
					this.RemoveContactTreeNodes(moreNode, contacts);
				}

				// The "more" node is taken to be the last child, hence the minus one. For example,
				// 4 children including it means 3 visible contacts, so up to MORE_LIMIT - 3 hidden
				// contacts are moved up, each inserted just before the "more" node.
				int toShow = Math.Min(MORE_LIMIT - (parentNode.Nodes.Count - 1), moreNode.Nodes.Count);
				for (int i = 0; i < toShow; i++)
				{
					var node = moreNode.Nodes[0];
					moreNode.Nodes.RemoveAt(0);
					parentNode.Nodes.Insert(parentNode.Nodes.Count - 1, node);
				}

				if (moreNode.Nodes.Count == 0)
				{
					moreNode.Remove();
				}
			}

			// Every contact still left in the list at this point is dropped from userToNodes.
			foreach (var contact in contacts)
			{
				userToNodes.Remove(contact);
			}
		}
		
		internal void SelectContact(IContact contact)
		{
			var item = (ContactItem)contact;
			if (userToNodes.TryGetValue(item, out var node))
			{
				treeView.SelectedNode = node;
				return;
			}

			// A contact with no node is shown as a temporary node under its account and mapped, so
			// selecting it again reuses that node.
			if (item.Folder.Account is IIMAccount account &&
			    FindNode(account) is { } accountNode)
			{
				var newNode = new TempTreeNode(this, account, item);
				accountNode.Nodes.Add(newNode);
				treeView.SelectedNode = newNode;
				this.userToNodes[item] = newNode;
			}
		}
		
		internal void SelectAccount(IIMAccount account)
		{
			// A null account selects the first account node.
			var accountNode = treeView.Nodes.OfType<ChatAccountTreeNode>().FirstOrDefault(n => account == null || n.IMAccount == account);
			if (accountNode != null)
			{
				treeView.SelectedNode = accountNode;
			}
		}

		internal ContactItem FindFirstContact(IIMAccount account = null)
		{
			var accountNode = treeView.Nodes.OfType<ChatAccountTreeNode>().FirstOrDefault(n => account == null || n.IMAccount == account);
			if (accountNode == null)
				return null;

			var userNode = FindFirstUserNode(accountNode);
			return userNode?.Contact;
		}

		private ChatTreeNode AddSubNode(ChatAccountTreeNode accountNode, ChatSpecialFolderType type)
		{
			// Returns null when the account doesn't support this folder type or supports Personal,
			// so callers must accept a null sub-node.
			if (!accountNode.IMAccount.SupportedSpecialFolderTypes.HasFlag(type) ||
			    accountNode.IMAccount.SupportedSpecialFolderTypes.HasFlag(ChatSpecialFolderType.Personal))
				return null;

			var node = new ChatTreeNode(this, accountNode.IMAccount, type);
			accountNode.Nodes.Add(node);
			CheckExpand(node);
			return node;
		}

		private void CheckExpand(TreeNode node)
		{
			// Nodes without children are never expanded; the others expand only if their settings
			// key is in the saved expand paths.
			if (node.Nodes.Count == 0)
				return;

			var key = this.GetNodeSettingsKey(node);
			if (key != null && this.expandPaths != null && this.expandPaths.Contains(key))
			{
				node.Expand();
			}
		}

		public void OpenNode(string key)
		{
			TreeNode node = this.FindNodeByKey(this.treeView.Nodes, key);
			if (node != null)
			{
				this.treeView.SelectedNode = node;
			}
		}

		private TreeNode FindNodeByKey(TreeNodeCollection nodes, string key)
		{
			foreach (TreeNode node in nodes)
			{
				// Children are searched before the node itself, so the deepest matching node wins.
				var foundNode = this.FindNodeByKey(node.Nodes, key);
				if (foundNode != null)
				{
					return foundNode;
				}

				if (this.GetNodeSettingsKey(node) == key)
				{
					return node;
				}
			}

			return null;
		}
		
		protected override string GetNodeSettingsKey(TreeNode node)
		{
			// Keys are paths built on the parent's key. For example, a group named Friends under a
			// ContactFolder sub-node of account X yields "/X/ContactFolder/Group_Friends". The
			// first matching test wins.
			if (node is ChatGroupTreeNode group)
			{
				return $"{this.GetNodeSettingsKey(node.Parent)}/Group_{group.Text}";
			}

			if (node is ChatTeamTreeNode team)
			{
				return $"{this.GetNodeSettingsKey(node.Parent)}/Team_{team.Text}";
			}

			if (node is IChatContactNode contactItem)
			{
				// Contact keys ignore the parent, so the same contact has one key wherever it
				// appears.
				return $"/{contactItem.Contact.Folder.Account.Configuration.ConfigurationUID}/contact/{contactItem.Contact.PrimaryIM?.Uin}";
			}

			if (node is ChatTreeNode subNode)
			{
				return $"{this.GetNodeSettingsKey(node.Parent)}/{subNode.Type.ToString()}";
			}

			if (node is ChatAccountTreeNode accountNode)
			{
				return $"/{accountNode.Account.Configuration.ConfigurationUID}";
			}

			if (node is MoreLessTreeNode)
			{
				return $"{this.GetNodeSettingsKey(node.Parent)}/more";
			}

			return base.GetNodeSettingsKey(node);
		}
	}
}
