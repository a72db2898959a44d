using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlTreeView;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Views;
using MailClient.IM;
using TreeNode = MailClient.Common.UI.Controls.ControlTreeView.TreeNode;

namespace MailClient.UI.Controls.Folders;

/// <summary>
/// The designer fields, the node maps and the account loading of the chat folder tree: one node
/// per chat account with its contacts, channels and groups below.
/// </summary>
public partial class controlChatFolders
{
	/// <summary>
	/// How many contacts a section shows before the rest go into its "more" node.
	/// </summary>
	private const int MORE_LIMIT = 10;

	private IContainer components;
	private ContextMenuStripEx menuContext;
	private ToolStripMenuItemEx menuItem_Context_ShowInNewWindow;
	private ToolStripMenuItemEx menuItem_Context_ShowOnlineUsersOnly;
	private ToolStripMenuItemEx menuItem_Context_Status;
	private ToolStripMenuItemEx menuItem_Context_Online;
	private ToolStripMenuItemEx menuItem_Context_FreeForChat;
	private ToolStripMenuItemEx menuItem_Context_Away;
	private ToolStripMenuItemEx menuItem_Context_NotAvailable;
	private ToolStripMenuItemEx menuItem_Context_DoNotDisturb;
	private ToolStripMenuItemEx menuItem_Context_Offline;
	private ToolStripMenuItemEx menuItem_Context_Snooze;
	private ToolStripMenuItemEx menuItem_Context_NewContact;
	private ToolStripMenuItemEx menuItem_Context_DeleteContact;
	private ToolStripMenuItemEx menuItem_Context_ChangeProfile;
	private ToolStripMenuItemEx menuItem_Context_ChangeStatus;
	private ToolStripMenuItemEx menuItem_Context_ChangeStatus_InMeeting;
	private ToolStripMenuItemEx menuItem_Context_ChangeStatus_Commuting;
	private ToolStripMenuItemEx menuItem_Context_ChangeStatus_Sick;
	private ToolStripMenuItemEx menuItem_Context_ChangeStatus_Vacationing;
	private ToolStripMenuItemEx menuItem_Context_ChangeStatus_WorkingRemotely;
	private ToolStripSeparator menuItem_Context_ChangeStatus_Separator;
	private ToolStripMenuItemEx menuItem_Context_ChangeStatus_Custom;
	private ToolStripMenuItemEx menuItem_Context_BrowseChannels;
	private ToolStripMenuItemEx menuItem_Context_NewChannel;
	private ToolStripMenuItemEx menuItem_Context_NewChat;
	private ToolStripMenuItemEx menuItem_Context_ShowChannel;
	private ToolStripMenuItemEx menuItem_Context_ShowUnreadChannel;
	private ToolStripMenuItemEx menuItem_Context_HideChannel;
	private ToolStripSeparator toolStripMenuItemSeparator1;
	private ToolStripMenuItemEx menuItem_Context_EditChannel;
	private ToolStripMenuItemEx menuItem_Context_Group;
	private ToolStripMenuItemEx menuItem_Context_RenameGroup;
	private ToolStripMenuItemEx menuItem_Context_RemoveGroup;
	private ToolStripMenuItemEx menuItem_Context_RenameContact;
	private ToolStripMenuItemEx menuItem_Context_CollapseAll;
	private ToolStripMenuItemEx menuItem_Context_ExpandAll;
	private ToolStripMenuItemEx menuItem_Context_AccountSettings;
	private ToolStripSeparator toolStripMenuItemSeparator2;
	private ToolStripSeparator toolStripMenuItemSeparator3;
	private ToolStripSeparator toolStripMenuItemSeparator4;
	private ToolStripSeparator toolStripMenuItemSeparator5;

	/// <summary>
	/// The node of each chat account shown.
	/// </summary>
	private readonly Dictionary<IIMAccount, ChatAccountTreeNode> accountToNodes = new Dictionary<IIMAccount, ChatAccountTreeNode>();

	/// <summary>
	/// The node of each contact shown (the temporary node while the contact is not stored yet).
	/// </summary>
	private readonly Dictionary<ContactItem, ChatUserTreeNode> userToNodes = new Dictionary<ContactItem, ChatUserTreeNode>();

	/// <summary>
	/// The contact view of each chat account; its changes update the account's nodes.
	/// </summary>
	private readonly Dictionary<IIMAccount, ItemView<ContactItem>> accountContactViews = new Dictionary<IIMAccount, ItemView<ContactItem>>();

	/// <summary>
	/// The index in menuContext of the authorization item built for the contact the menu was
	/// opened on, or -1 when there is none.
	/// </summary>
	private int authorizationMenuItemPosition = -1;

	/// <summary>
	/// The images of the online statuses shown by the contact nodes, by status.
	/// </summary>
	private readonly Dictionary<string, Image> statusImages = new Dictionary<string, Image>();

	public controlChatFolders()
	{
		InitializeComponent();
		DefaultFolderType = FolderType.Chat;
		treeView.AllowDrop = true;
		treeView.DragOver += treeView_DragOver;
		treeView.DragDrop += treeView_DragDrop;
		menuContext.Opening += menuContext_Opening;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			foreach (ItemView<ContactItem> view in accountContactViews.Values)
			{
				((ICollectionView<ContactItem>)view).CollectionChanged -= ContactView_CollectionChanged;
				view.Dispose();
			}
			accountContactViews.Clear();
			components?.Dispose();
			foreach (Image image in statusImages.Values)
				image.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// One node per chat account with its contacts.
	/// </summary>
	protected override void BuildNodes()
	{
		foreach (ItemView<ContactItem> view in accountContactViews.Values)
		{
			((ICollectionView<ContactItem>)view).CollectionChanged -= ContactView_CollectionChanged;
			view.Dispose();
		}
		accountContactViews.Clear();
		accountToNodes.Clear();
		userToNodes.Clear();

		foreach (IIMAccount account in Program.AccountManager.Accounts.OfType<IIMAccount>())
		{
			var accountNode = new ChatAccountTreeNode(this, account) { Text = account.Configuration.AccountName };
			accountToNodes[account] = accountNode;
			treeView.Nodes.Add(accountNode);

			Folder? contactFolder = ((IAccountWithFolder)account).GetHomeSet(FolderType.Contacts).FirstOrDefault();
			if (contactFolder == null)
				continue;
			ItemView<ContactItem> view = contactFolder.CreateContactView(this, CancellationToken.None);
			accountContactViews[account] = view;
			((ICollectionView<ContactItem>)view).CollectionChanged += ContactView_CollectionChanged;
			AddContactTreeNodesForAccount(account, view.ToList());
			CheckExpand(accountNode);
		}
	}

	/// <summary>
	/// The team id (the Uin of the team contact) of a Teams channel, or null when its team is not
	/// known.
	/// </summary>
	private string? GetTeamId(string channelComponentUid, IIMAccount account)
	{
		var scope = new bfm { account = (IAccountWithFolder)account };
		string? teamContactId = FindTeamChannelContactId(channelComponentUid, ref scope);
		if (teamContactId == null)
			return null;
		Folder? folder = scope.account.GetHomeSet(FolderType.Contacts).FirstOrDefault();
		return folder?.ContactItems.FindItemByUniqueId(teamContactId)?.PrimaryIM?.Uin;
	}

	/// <summary>
	/// Makes sure the tree has an image for the online status, so that contact nodes in that
	/// status can show it.
	/// </summary>
	private void EnsureCustomImage(IIMAccount account, ExtendedOnlineStatus onlineStatus)
	{
		string key = onlineStatus.Status.ToString();
		if (statusImages.ContainsKey(key))
			return;
		int size = ScaleUtils.Scale(this, 10);
		var image = new Bitmap(size, size);
		using (Graphics g = Graphics.FromImage(image))
		using (var brush = new SolidBrush(GetStatusColor(onlineStatus.Status)))
		{
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			g.FillEllipse(brush, 0, 0, size - 1, size - 1);
		}
		statusImages[key] = image;
		treeView.ImageList.Add(image);
	}

	private static Color GetStatusColor(OnlineStatus status)
	{
		switch (status)
		{
			case OnlineStatus.Online:
			case OnlineStatus.FreeForChat:
				return Color.FromArgb(0x3B, 0xA5, 0x5C);
			case OnlineStatus.Away:
			case OnlineStatus.NotAvailable:
				return Color.FromArgb(0xF5, 0xA6, 0x23);
			case OnlineStatus.DoNotDisturb:
				return Color.FromArgb(0xD9, 0x3F, 0x3F);
			default:
				return Color.FromArgb(0x9E, 0x9E, 0x9E);
		}
	}

	/// <summary>
	/// Puts the "more" node of a section in place as its last child; returns the node that is in
	/// the tree (an existing one is kept).
	/// </summary>
	private MoreLessTreeNode EnsureSingleMoreLessNode(TreeNode parentNode, MoreLessTreeNode moreNode)
	{
		MoreLessTreeNode? existing = parentNode.Nodes.OfType<MoreLessTreeNode>().FirstOrDefault();
		if (existing != null && existing != moreNode)
		{
			foreach (TreeNode node in moreNode.Nodes.Cast<TreeNode>().ToList())
			{
				moreNode.Nodes.Remove(node);
				existing.Nodes.Add(node);
			}
			moreNode = existing;
		}
		if (moreNode.Parent != parentNode)
			parentNode.Nodes.Add(moreNode);
		else if (parentNode.Nodes.IndexOf(moreNode) != parentNode.Nodes.Count - 1)
		{
			parentNode.Nodes.Remove(moreNode);
			parentNode.Nodes.Add(moreNode);
		}
		if (moreNode.Text.Length == 0)
			moreNode.Text = "More";
		return moreNode;
	}

	/// <summary>
	/// Sorts the children of a section: groups by name, then contacts with unread messages, then
	/// the most recently used ones; the "more" node stays last.
	/// </summary>
	private void UpdateNodesSort(TreeNodeEx parentNode)
	{
		if (parentNode == null)
			return;
		List<TreeNode> nodes = parentNode.Nodes.Cast<TreeNode>().ToList();
		List<TreeNode> sorted = nodes.Where(n => n is not MoreLessTreeNode)
			.OrderBy(n => n is ChatUserTreeNode ? 1 : 0)
			.ThenBy(n => n is ChatUserTreeNode user ? (user.Contact.PrimaryIM?.UnreadCount ?? 0) == 0 : false)
			.ThenByDescending(n => n is ChatUserTreeNode user ? user.Contact.LastSend : DateTime.MinValue)
			.ThenBy(n => n.Text, StringComparer.CurrentCultureIgnoreCase)
			.Concat(nodes.Where(n => n is MoreLessTreeNode))
			.ToList();
		if (sorted.SequenceEqual(nodes))
			return;
		TreeNode? selected = treeView.SelectedNode;
		treeView.BeginUpdate();
		try
		{
			parentNode.Nodes.Clear();
			foreach (TreeNode node in sorted)
				parentNode.Nodes.Add(node);
		}
		finally
		{
			treeView.EndUpdate();
		}
		if (selected != null && selected.Parent == parentNode)
			treeView.SelectedNode = selected;
	}

	/// <summary>
	/// Sorts the section of the given kind under the account node.
	/// </summary>
	private void UpdateNodesSort(ChatAccountTreeNode accountNode, ChatSpecialFolderType type)
	{
		ChatTreeNode? section = FindNodeByType(accountNode, type);
		UpdateNodesSort((TreeNodeEx?)section ?? accountNode);
	}
}
