using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Storage.Application;
using MailClient.Storage.Query.TextConversion;

namespace MailClient.UI.Controls;

/// <summary>
/// The search box of a view with its scope: the folders searched (the current folder, with its
/// subfolders, or all folders) and whether the servers are searched too. The scope is chosen from
/// contextMenu_SearchScope. The box can ask for a search folder to be made of the search.
/// </summary>
public class ControlSearchHeader : ControlSearchHeaderBase
{
	/// <summary>
	/// What a search folder is made of: the text of the search.
	/// </summary>
	public class CreateFilteredFolderArgs : EventArgs
	{
		public CreateFilteredFolderArgs(string queryText)
		{
			QueryText = queryText;
		}

		public string QueryText { get; }
	}

	protected ContextMenuStrip contextMenu_SearchScope;
	protected ToolStripMenuItem menuItem_Search_CurrentFolder;
	protected ToolStripMenuItem menuItem_Search_Subfolders;
	protected ToolStripMenuItem menuItem_Search_AllFolder;
	protected ToolStripMenuItem menuItem_Search_UseServerSearch;

	private FolderRestrictionType folderRestrictionType = FolderRestrictionType.CurrentFolder;

	public ControlSearchHeader()
	{
		menuItem_Search_CurrentFolder = new ToolStripMenuItem("Current folder", null, (s, e) => SetFolderRestrictionType(FolderRestrictionType.CurrentFolder)) { Name = nameof(menuItem_Search_CurrentFolder) };
		menuItem_Search_Subfolders = new ToolStripMenuItem(MailClient.Resources.UI.Controls_base.Subfolders, null, (s, e) => SetFolderRestrictionType(FolderRestrictionType.CurrentFolderWithSubfolders)) { Name = nameof(menuItem_Search_Subfolders) };
		menuItem_Search_AllFolder = new ToolStripMenuItem("All folders", null, (s, e) => SetFolderRestrictionType(FolderRestrictionType.AllFolders)) { Name = nameof(menuItem_Search_AllFolder) };
		menuItem_Search_UseServerSearch = new ToolStripMenuItem("Search on the server", null, (s, e) => UseServerSearch = !UseServerSearch) { Name = nameof(menuItem_Search_UseServerSearch), Checked = true };
		contextMenu_SearchScope = new ContextMenuStrip { Name = nameof(contextMenu_SearchScope) };
		contextMenu_SearchScope.Items.AddRange(new ToolStripItem[]
		{
			menuItem_Search_CurrentFolder, menuItem_Search_Subfolders, menuItem_Search_AllFolder,
			new ToolStripSeparator(), menuItem_Search_UseServerSearch,
		});
		contextMenu_SearchScope.Opening += (s, e) =>
		{
			menuItem_Search_CurrentFolder.Checked = folderRestrictionType == FolderRestrictionType.CurrentFolder;
			menuItem_Search_Subfolders.Checked = folderRestrictionType == FolderRestrictionType.CurrentFolderWithSubfolders;
			menuItem_Search_AllFolder.Checked = folderRestrictionType == FolderRestrictionType.AllFolders;
			menuItem_Search_UseServerSearch.Checked = UseServerSearch;
		};
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
			contextMenu_SearchScope.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// A search folder is to be made of the search.
	/// </summary>
	public event EventHandler<CreateFilteredFolderArgs>? CreateFilteredFolderNeeded;

	/// <summary>
	/// UseServerSearch changed.
	/// </summary>
	public event EventHandler? UseServerSearchChanged;

	/// <summary>
	/// The kind of items searched.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public ItemType SearchedItemType
	{
		get => SearchTextBox.SearchedItemType;
		set => SearchTextBox.SearchedItemType = value;
	}

	private bool useServerSearch = true;

	/// <summary>
	/// Whether the servers of the accounts are searched too.
	/// </summary>
	[DefaultValue(true)]
	public bool UseServerSearch
	{
		get => useServerSearch;
		set
		{
			if (useServerSearch == value)
				return;
			useServerSearch = value;
			UseServerSearchChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// The folders searched.
	/// </summary>
	public FolderRestrictionType GetFolderRestrictionType() => folderRestrictionType;

	/// <summary>
	/// The folders chosen for a custom scope, or null when the scope is not a custom selection.
	/// </summary>
	public IEnumerable<Folder>? GetCustomFolderSelection(ItemType itemType) => null;

	/// <summary>
	/// The condition added to the search text by the scope, or null when there is none.
	/// </summary>
	public string? GetDefaultCondition() => null;

	private void SetFolderRestrictionType(FolderRestrictionType type)
	{
		if (folderRestrictionType == type)
			return;
		folderRestrictionType = type;
		OnSearchScopeChanged();
		// A search that is shown runs again in the new scope.
		if (IsFiltered)
			OnFilterChanged(EventArgs.Empty);
	}

	/// <summary>
	/// Called when the scope of the search changed.
	/// </summary>
	protected virtual void OnSearchScopeChanged()
	{
	}

	/// <summary>
	/// Asks for a search folder made of the search.
	/// </summary>
	protected virtual void OnCreateFilteredFolderNeeded(object sender, CreateFilteredFolderArgs e)
	{
		CreateFilteredFolderNeeded?.Invoke(sender, e);
	}
}
