using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Storage.Application;

namespace MailClient.UI.Controls.Folders;

/// <summary>
/// The mail folder tree of the main window: the global folders of all accounts (all inboxes,
/// unread, flagged) on top, then the accounts with their folders.
/// </summary>
public class controlMailFolders : controlMailUserFolders
{
	private static readonly SpecialFolderType[] GlobalTypes =
	{
		SpecialFolderType.Inbox,
		SpecialFolderType.GlobalUnread,
		SpecialFolderType.GlobalFlagged,
	};

	private bool useConversations;
	private bool showRecent;

	public controlMailFolders()
	{
		DefaultFolderType = FolderType.Mail;
	}

	/// <summary>
	/// True when synchronization errors of folders are shown as balloons over the tree.
	/// </summary>
	[DefaultValue(true)]
	public bool AllowErrorBalloons { get; set; } = true;

	/// <summary>
	/// True when the mail view shows conversations; the folders then count conversations.
	/// </summary>
	[DefaultValue(false)]
	public bool UseConversations
	{
		get => useConversations;
		set
		{
			if (useConversations == value)
				return;
			useConversations = value;
			treeView.Invalidate();
		}
	}

	/// <summary>
	/// True when folders with recently arrived mails are marked.
	/// </summary>
	[DefaultValue(false)]
	public bool ShowRecent
	{
		get => showRecent;
		set
		{
			if (showRecent == value)
				return;
			showRecent = value;
			treeView.Invalidate();
		}
	}

	/// <summary>
	/// Setting it shows the Outbox folders even while they are empty.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public bool ForceShowOutbox
	{
		get => IsSpecialFolderShown(SpecialFolderType.Outbox);
		set
		{
			if (value)
			{
				ShowSpecialFolder(SpecialFolderType.Outbox);
				ShowSpecialFolder(SpecialFolderType.OutBox);
			}
			else
			{
				HideSpecialFolderIfEmpty(SpecialFolderType.Outbox);
				HideSpecialFolderIfEmpty(SpecialFolderType.OutBox);
			}
		}
	}

	protected override void LoadRootCollection()
	{
		int priority = int.MinValue / 2;
		foreach (SpecialFolderType type in GlobalTypes)
		{
			Folder? global = GetSpecialFolder(type);
			if (global == null || !CommonSettings.ShowFavoriteFolders)
				continue;
			var node = new FolderTreeNode(this, global) { Priority = priority++ };
			if (type == SpecialFolderType.Inbox)
			{
				foreach (IAccountWithFolder account in Program.AccountManager.AccountsWithFolders)
				{
					Folder? inbox = account.GetSpecialFolder(SpecialFolderType.Inbox, false);
					if (inbox != null && ShouldDisplayFolder(inbox))
						node.Nodes.Add(new FolderTreeNode(this, inbox));
				}
			}
			folderToNode[global] = node;
			SpecializeFolderNode(node);
			RootCollection.Add(node);
			OnFolderAdded(new FolderEventArgs(global));
		}
		base.LoadRootCollection();
	}

	/// <summary>
	/// The global (all accounts) folder of the type: all inboxes, unread or flagged mails.
	/// </summary>
	public Folder? GetSpecialFolder(SpecialFolderType type)
	{
		return Program.AccountManager.GlobalFolders[type];
	}

	/// <summary>
	/// Selects the inbox of the first account that has one.
	/// </summary>
	public void SelectInbox()
	{
		ForceLoadNodes(false);
		Folder? inbox = Program.AccountManager.AccountsWithFolders
			.Select(a => a.GetSpecialFolder(SpecialFolderType.Inbox, false))
			.FirstOrDefault(f => f != null && GetNodeFromFolder(f) != null);
		if (inbox != null)
			SelectedFolder = inbox;
		else
			base.SelectDefaultFolder();
	}

	public void SelectGlobalInbox()
	{
		SelectFolderOrDefault(GetSpecialFolder(SpecialFolderType.Inbox));
	}

	public void SelectGlobalUnread()
	{
		SelectFolderOrDefault(GetSpecialFolder(SpecialFolderType.GlobalUnread));
	}

	/// <summary>
	/// Selects the first account inbox shown under the global inbox node.
	/// </summary>
	public void SelectFirstInboxInInboxes()
	{
		ForceLoadNodes(false);
		Folder? global = GetSpecialFolder(SpecialFolderType.Inbox);
		FolderTreeNode? first = global != null && GetNodeFromFolder(global) is FolderTreeNode node
			? node.Nodes.OfType<FolderTreeNode>().FirstOrDefault()
			: null;
		if (first != null)
		{
			ExpandParents(first);
			treeView.SelectedNode = first;
		}
		else
		{
			SelectInbox();
		}
	}

	/// <summary>
	/// Empties the Trash folders of all accounts, after asking.
	/// </summary>
	public void EmptyDeletedFolder()
	{
		List<Folder> trashFolders = Program.AccountManager.AccountsWithFolders
			.Select(a => a.GetSpecialFolder(SpecialFolderType.Trash, false))
			.Where(f => f != null && !f.IsReadOnly)
			.Cast<Folder>()
			.ToList();
		if (trashFolders.Count == 0)
			return;
		if (MailClient.Common.UI.MessageBox.Show(this, "Permanently delete all items in the Trash folders?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
			return;
		foreach (Folder trash in trashFolders)
			trash.MailItems.Clear();
	}

	public override void SelectDefaultFolder()
	{
		SelectInbox();
	}

	protected override bool ShouldDisplayFolder(Folder folder)
	{
		if ((folder.Type & FolderType.Mail) == 0 && folder.ParentFolder != null)
			return false;
		return base.ShouldDisplayFolder(folder);
	}
}
