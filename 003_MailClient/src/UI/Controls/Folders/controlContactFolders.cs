/*
 * Shows only contact folders in the folder tree and hides the local-folders root while no account
 * has the Contacts flag. When the first such account is added, it rebuilds the tree and expands
 * the local folders. It can add an all-contacts node at the root, picks a default contacts folder
 * through a chain of fallbacks, and counts contacts straight from a folder's loaded contact items
 * rather than asking the base class.
 */
#nullable disable
using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Storage.Application;
using ZaltaVexAccountType = MailClient.AccountType;
namespace MailClient.UI.Controls.Folders
{
  public class controlContactFolders : controlFolders
  {
    /// <summary>
    /// Read only in LoadRootCollection, so a change takes effect the next time the root collection
    /// is loaded, for example through RefreshFolders.
    /// </summary>
    protected bool showAllItemFolders;

    [Category("Custom")]
    public bool ShowAllItemFolders
    {
      get => this.showAllItemFolders;
      set => this.showAllItemFolders = value;
    }

    public controlContactFolders()
    {
      this.InitializeComponent();
      this.showAllItemFolders = false;
      // Together with DefaultFolderType, this keeps the tree limited to contact folders.
      this.FilterFolderType = true;
      this.DefaultFolderType = FolderType.Contact;
      this.ShowTrashInLocalAccounts = false;
      this.treeView.KeyDown += new KeyEventHandler(this.treeView_KeyDown);
      this.SelectableAccountFolders = false;
      this.ShowCheckboxes = true;
      this.menuItem_Context_FolderColor.ShowClearColor = true;
    }

    public override ItemType SearchFolderItemType
    {
      get => ItemType.Contact;
    }

    protected override void SpecializeFolderNode(
      FolderTreeNode folderNode,
      string changedPropertyName = null)
    {
      // Only folders whose type includes the Contact flag get a checkbox, so folders of other
      // types cannot be ticked.
      folderNode.ShowCheckbox = (folderNode.Folder.Type & FolderType.Contact) != 0;
      base.SpecializeFolderNode(folderNode);
    }

    protected override bool ShouldShowAsParent(Folder folder)
    {
      // Both the account root ("") and the local-folders root stop acting as parents while no
      // account has the Contacts flag; ShouldDisplayFolder hides only the local root.
      if (folder.Path == "" || folder.Path == "/Local Folders")
      {
        if (!Program.AccountManager.Accounts.Any<IAccount>((Func<IAccount, bool>) (acc => (acc.AccountType & ZaltaVexAccountType.Contacts) != 0)))
          return false;
      }
      return base.ShouldShowAsParent(folder);
    }

    protected override bool ShouldDisplayFolder(Folder folder)
    {
      if (folder.Path == "/Local Folders")
      {
        if (!Program.AccountManager.Accounts.Any<IAccount>((Func<IAccount, bool>) (acc => (acc.AccountType & ZaltaVexAccountType.Contacts) != 0)))
          return false;
      }
      return base.ShouldDisplayFolder(folder);
    }

    protected override void Accounts_CollectionChanged(
      object sender,
      NotifyCollectionChangedEventArgs<IAccount> e)
    {
      this.SafeBeginInvoke((Action) (() =>
      {
        // Example: with no contacts account, adding one gives a total of 1 and 1 among the new
        // items, so the hidden local root must now appear. If a contacts account already existed,
        // the total is 2 and the base handler runs instead.
        if (e.Action == MailClient.Collections.NotifyCollectionChangedAction.Add)
        {
          int num1 = Program.AccountManager.Accounts.Count<IAccount>((Func<IAccount, bool>) (acc => (acc.AccountType & ZaltaVexAccountType.Contacts) != 0));
          IReadOnlyList<IAccount> newItems = e.NewItems;
          int num2 = newItems != null ? newItems.Count<IAccount>((Func<IAccount, bool>) (acc => (acc.AccountType & ZaltaVexAccountType.Contacts) != 0)) : 0;
          // nodesLoaded keeps this from rebuilding a tree that was never built; the early return
          // skips the base handling because a full reload is done instead.
          if (num1 == 1 && num2 == 1 && this.nodesLoaded)
          {
            // If LocalFolders is null, the path is null, and that null is still queued in
            // expandPaths.
            string path = Program.AccountManager.LocalFolders?.Path;
            this.expandPaths.Add(path);
            this.ReloadNodes();
            return;
          }
        }
        base.Accounts_CollectionChanged(sender, e);
      }));
    }

    protected override void LoadRootCollection()
    {
      base.LoadRootCollection();
      if (!this.showAllItemFolders)
        return;
      // Registered in folderToNode so that lookups from folder to node find this extra root node
      // like any other.
      Folder allContactsFolder = Program.AccountManager.AllContactsFolder;
      FolderTreeNode folderTreeNode = new FolderTreeNode((ControlFoldersBase) this, allContactsFolder);
      folderTreeNode.Priority = -1;
      folderTreeNode.Text = Resources.UI.Controls_base.AllContacts;
      this.folderToNode[allContactsFolder] = folderTreeNode;
      this.RootCollection.Add(folderTreeNode);
    }

    private void treeView_KeyDown(object sender, KeyEventArgs e)
    {
    }

    public void RefreshFolders() => this.ReloadNodes();

    public override void SelectDefaultFolder()
    {
      // Order of choice: the Contacts folder of the default local account, then the one from the
      // fallback mail account, then the base choice. Each candidate is dropped if this tree would
      // not display it.
      Folder localFolder1 = Program.AccountManager.DefaultLocalAccount.GetSpecialFolder(SpecialFolderType.Contacts, false);
      if (localFolder1 != null && !this.ShouldDisplayFolder(localFolder1))
        localFolder1 = null;
      if (localFolder1 == null)
      {
        Folder localFolder2 = Program.AccountManager.FallbackMailAccount.GetSpecialFolder(SpecialFolderType.Contacts, true);
        if (localFolder2 != null && !this.ShouldDisplayFolder(localFolder2))
          localFolder2 = null;
        localFolder1 = localFolder2;
      }
      if (localFolder1 == null)
      {
        base.SelectDefaultFolder();
      }
      else
      {
        this.SelectedFolder = localFolder1;
      }
    }

    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof (controlContactFolders));
      this.SuspendLayout();
      resources.ApplyResources((object) this.treeView, "treeView");
      resources.ApplyResources((object) this, "$this");
      this.Name = nameof (controlContactFolders);
      this.Controls.SetChildIndex((Control) this.treeView, 0);
      this.ResumeLayout(false);
    }

    protected override Task<controlFolders.FolderCountInfo> GetFolderItemCountAsync(
      FolderTreeNode node)
    {
      // Plain contact folders are counted from their loaded items with no async work; for example,
      // 12 contact items give FolderCount.All(12). Search folders (with query text) and other
      // folders go to the base count.
      if (this.GetFolderForTreeNode(node) != null && (node.Folder.Type & FolderType.Contact) != 0 && node.Folder.QueryTextAndFolders == null)
      {
        try
        {
          return Task.FromResult<controlFolders.FolderCountInfo>(new controlFolders.FolderCountInfo(MailClient.UI.Folders.FolderCount.All(node.Folder.ContactItems.Count)));
        }
        catch (ObjectDisposedException ex)
        {
        }
      }
      return base.GetFolderItemCountAsync(node);
    }

    protected override bool SupportsCountBalloon(FolderTreeNode node)
    {
      // Search folders never show a count balloon.
      if (node.Folder.QueryTextAndFolders != null)
        return false;
      return base.SupportsCountBalloon(node);
    }
  }
}
