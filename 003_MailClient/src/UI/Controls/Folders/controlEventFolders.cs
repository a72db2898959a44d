/*
 * Shows only calendar folders in the folder tree and hides the local-folders root while no account
 * has the Calendar flag. When the first calendar account is added, it queues a rebuild that
 * expands the local folders. It picks a default calendar folder through a chain of fallbacks,
 * pastes schedule data from the clipboard into the selected folder, and counts events from a
 * folder's loaded event items.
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
  public class controlEventFolders : controlFolders
  {
    public controlEventFolders()
    {
      this.InitializeComponent();
      ((ToolStripItem) this.menuItem_Context_NewDistributionList).Visible = false;
      this.FilterFolderType = true;
      this.DefaultFolderType = FolderType.Event;
      this.ShowTrashInLocalAccounts = false;
      this.treeView.KeyDown += new KeyEventHandler(this.treeView_KeyDown);
    }

    public override ItemType SearchFolderItemType
    {
      get => ItemType.Event;
    }

    public override void SelectDefaultFolder()
    {
      // Order of choice: the Calendar folder of the default local account, then the one from the
      // fallback mail account, then the base choice. Each candidate is kept only if
      // ShouldDisplayFolder accepts it.
      Folder localFolder1 = Program.AccountManager.DefaultLocalAccount.GetSpecialFolder(SpecialFolderType.Calendar, false);
      if (localFolder1 != null && !this.ShouldDisplayFolder(localFolder1))
        localFolder1 = null;
      if (localFolder1 == null)
      {
        Folder localFolder2 = Program.AccountManager.FallbackMailAccount.GetSpecialFolder(SpecialFolderType.Calendar, true);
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

    protected override void SpecializeFolderNode(
      FolderTreeNode folderNode,
      string changedPropertyName = null)
    {
      // Only folders whose type includes the Event flag get a checkbox.
      folderNode.ShowCheckbox = (folderNode.Folder.Type & FolderType.Event) != 0;
      base.SpecializeFolderNode(folderNode);
    }

    protected override bool ShouldShowAsParent(Folder folder)
    {
      // Both the account root ("") and the local-folders root stop acting as parents without a
      // calendar account; ShouldDisplayFolder hides only the local root.
      if (folder.Path == "" || folder.Path == "/Local Folders")
      {
        if (!Program.AccountManager.Accounts.Any<IAccount>((Func<IAccount, bool>) (acc => (acc.AccountType & ZaltaVexAccountType.Calendar) != 0)))
          return false;
      }
      return base.ShouldShowAsParent(folder);
    }

    protected override bool ShouldDisplayFolder(Folder folder)
    {
      if (folder.Path == "/Local Folders")
      {
        if (!Program.AccountManager.Accounts.Any<IAccount>((Func<IAccount, bool>) (acc => (acc.AccountType & ZaltaVexAccountType.Calendar) != 0)))
          return false;
      }
      return base.ShouldDisplayFolder(folder);
    }

    protected override void Accounts_CollectionChanged(
      object sender,
      NotifyCollectionChangedEventArgs<IAccount> e)
    {
      // Only this check is posted through SafeBeginInvoke. The base handler below runs right away
      // for every change, so when the first calendar account arrives, both the base handling and
      // the later full reload happen.
      this.SafeBeginInvoke((Action) (() =>
      {
        if (e.Action == MailClient.Collections.NotifyCollectionChangedAction.Add)
        {
          int num1 = Program.AccountManager.Accounts.Count<IAccount>((Func<IAccount, bool>) (acc => (acc.AccountType & ZaltaVexAccountType.Calendar) != 0));
          IReadOnlyList<IAccount> newItems = e.NewItems;
          int num2 = newItems != null ? newItems.Count<IAccount>((Func<IAccount, bool>) (acc => (acc.AccountType & ZaltaVexAccountType.Calendar) != 0)) : 0;
          // Example: the account being added is the only calendar account, so the total is 1 and
          // the new-items count is 1. A second calendar account makes the total 2, and no reload
          // is done.
          if (num1 == 1 && num2 == 1 && this.nodesLoaded)
          {
            this.expandPaths.Add(Program.AccountManager.LocalFolders.Path);
            this.ReloadNodes();
          }
        }
      }));
      base.Accounts_CollectionChanged(sender, e);
    }

    private void treeView_KeyDown(object sender, KeyEventArgs e)
    {
      // Ignores every key but paste, and pastes only when the selected folder exists and
      // IsPhysical is true.
      if (!e.KeyData.IsPaste() || this.SelectedFolder == null || !this.SelectedFolder.IsPhysical)
        return;
      ScheduleDataObject.PasteFromClipboard(this.SelectedFolder);
    }

    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof (controlEventFolders));
      this.SuspendLayout();
      resources.ApplyResources((object) this.treeView, "treeView");
      resources.ApplyResources((object) this, "$this");
      this.Name = nameof (controlEventFolders);
      this.Controls.SetChildIndex((Control) this.treeView, 0);
      this.ResumeLayout(false);
    }

    protected override Task<controlFolders.FolderCountInfo> GetFolderItemCountAsync(
      FolderTreeNode node)
    {
      // Plain event folders are counted from their loaded items at once; for example, 30 event
      // items give FolderCount.All(30). A disposed collection, a search folder or a non-event
      // folder falls back to the base count.
      if (this.GetFolderForTreeNode(node) != null && (node.Folder.Type & FolderType.Event) != 0 && node.Folder.QueryTextAndFolders == null)
      {
        try
        {
          return Task.FromResult<controlFolders.FolderCountInfo>(new controlFolders.FolderCountInfo(MailClient.UI.Folders.FolderCount.All(node.Folder.EventItems.Count)));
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
