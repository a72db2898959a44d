using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI.Controls.ControlToolStrip;
using ToolStripItem = System.Windows.Forms.ToolStripItem;
using ToolStripItemCollection = System.Windows.Forms.ToolStripItemCollection;
using MailClient.ErrorReporter;
using MailClient.Storage.Application;

namespace MailClient;

/// <summary>The folders used last for moving (or copying) items, kept in the settings.</summary>
public class FolderHistory : FolderHistoryBase
{
	private const char Separator = '\n';

	private readonly MailClient.Settings.Settings settings;
	private readonly IErrorReporterFactory errorReporterFactory;
	private readonly AccountManager accountManager;

	public FolderHistory(int maxCount, MailClient.Settings.Settings settings, IErrorReporterFactory errorReporterFactory, AccountManager accountManager, FolderHistoryType type)
		: base(maxCount, type)
	{
		this.settings = settings;
		this.errorReporterFactory = errorReporterFactory;
		this.accountManager = accountManager;
	}

	/// <summary>Puts the folder first in the list of the folders used for items of that type.</summary>
	public void AddOrMoveToTop(FolderType folderType, Folder folder)
	{
		AddOrMoveToTop(GetKind(folderType), folder.Id.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	/// <summary>The folders used last for items of the type, newest first (those still there).</summary>
	public IReadOnlyList<Folder> GetFolders(FolderType folderType)
	{
		string kind = GetKind(folderType);
		var result = new List<Folder>();
		foreach (var id in GetFolderIds(kind))
		{
			var folder = accountManager.GetFolder(id);
			if (folder == null)
				Remove(kind, id);
			else
				result.Add(folder);
		}
		return result;
	}

	/// <summary>
	/// The menu item lists the folders used last and "other folder" when it opens; picking one
	/// calls <paramref name="action"/> with the folder (null for "other folder", where the caller
	/// asks for one) and puts it first in the history.
	/// </summary>
	public void SetupMenuItemEvents(ToolStripMenuItem menuItem, FolderType folderType, Action<Folder?> action)
	{
		SetupMenuItemEvents(menuItem, () => folderType, action);
	}

	public void SetupMenuItemEvents(ToolStripMenuItem menuItem, Func<FolderType> getFolderType, Action<Folder?> action)
	{
		// A placeholder keeps the item a submenu, so that DropDownOpening is raised.
		if (menuItem.DropDownItems.Count == 0)
			menuItem.DropDownItems.Add(new ToolStripMenuItem(MailClient.Resources.UI.Controls_base.OtherFolder));
		menuItem.DropDownOpening += (sender, e) =>
		{
			ClearAndDispose(menuItem.DropDownItems);
			menuItem.DropDownItems.AddRange(CreateItems(getFolderType(), action));
		};
	}

	/// <summary>
	/// A click on the button calls <paramref name="action"/> with null (the caller asks for a
	/// folder); its drop-down lists the folders used last.
	/// </summary>
	public void SetupStripButtonEvents(ControlToolStripButton button, FolderType folderType, Action<Folder?> action)
	{
		SetupStripButtonEvents(button, () => folderType, action);
	}

	public void SetupStripButtonEvents(ControlToolStripButton button, Func<FolderType> getFolderType, Action<Folder?> action)
	{
		button.Click += (sender, e) => action(null);
		button.DropDownOpening += (sender, e) =>
		{
			ClearAndDispose(button.DropDownItems);
			button.DropDownItems.AddRange(CreateItems(getFolderType(), action));
		};
		UpdateStripButtonDropDownArrow(button, getFolderType());
	}

	/// <summary>The button shows its drop-down arrow only when there are folders to list.</summary>
	public void UpdateStripButtonDropDownArrow(ControlToolStripButton button, FolderType folderType)
	{
		button.DropDownArrowVisible = GetFolders(folderType).Count > 0;
	}

	private ToolStripItem[] CreateItems(FolderType folderType, Action<Folder?> action)
	{
		var items = new List<ToolStripItem>();
		foreach (var folder in GetFolders(folderType))
		{
			var item = new ToolStripMenuItem(folder.DisplayPath.Replace("&", "&&")) { Tag = folder };
			item.Click += (sender, e) =>
			{
				AddOrMoveToTop(folderType, folder);
				action(folder);
			};
			items.Add(item);
		}
		if (items.Count > 0)
			items.Add(new ToolStripSeparator());
		var other = new ToolStripMenuItem(MailClient.Resources.UI.Controls_base.OtherFolder);
		other.Click += (sender, e) => action(null);
		items.Add(other);
		return items.ToArray();
	}

	private static void ClearAndDispose(ToolStripItemCollection items)
	{
		var old = items.Cast<ToolStripItem>().ToList();
		items.Clear();
		foreach (var item in old)
			item.Dispose();
	}

	/// <summary>The kind of items of the folder type: moves of mails and of contacts have their own lists.</summary>
	private static string GetKind(FolderType folderType)
	{
		foreach (var kind in new[] { FolderType.Mail, FolderType.Calendar, FolderType.Task, FolderType.Contact, FolderType.Note, FolderType.Chat })
		{
			if ((folderType & kind) == kind)
				return kind.ToString();
		}
		return ((ulong)folderType).ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	private string GetSettingsKey(string kind) => "FolderHistory" + Type + kind;

	protected override IEnumerable<string> Load(string kind)
	{
		string value = settings.GetDynamicKeyStringValue(GetSettingsKey(kind), string.Empty);
		return value.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries);
	}

	protected override void Save(string kind, IReadOnlyList<string> ids)
	{
		try
		{
			settings.SetDynamicKeyStringValue(GetSettingsKey(kind), string.Join(Separator.ToString(), ids));
		}
		catch (IOException ex)
		{
			errorReporterFactory.Create().ReportException(ex);
		}
	}
}
