using MailClient.Storage.Application.Mail;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Categories;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Application.Template;
using MailClient.Storage.Filter;
using MailClient.Storage.Mail;
using MailClient.Storage.Query;
using MailClient.UI.Categories;
using MailClient.UI.Controls.ControlMessageDetail;
using MailClient.UI.Controls.Mail;
using MailClient.UI.DataObjects;
using MailClient.UI.Forms;
using MailActionType = MailClient.UI.Mail.CommonOperations.MailActionType;

namespace MailClient.UI.Controls;

/// <summary>
/// The mail list of the main window: the conversation list or the flat message list (by
/// UseConversations), shown in place, with the folder, the selection and the mail actions of the
/// shown list.
/// </summary>
public class controlMessagesContainer : UserControl, ICategoryGroupEditable
{
	private readonly controlConversations conversations;
	private readonly controlMessages messages;
	private bool useConversations = true;
	private IViewProvider? viewProvider;
	private Task setFolderTask = Task.CompletedTask;
	private ViewModifiers viewModifiers = ViewModifiers.Default;
	private int lastUnread = -1;
	private int lastTotal = -1;

	public controlMessagesContainer()
	{
		conversations = new controlConversations { Dock = DockStyle.Fill, Visible = true };
		messages = new controlMessages { Dock = DockStyle.Fill, Visible = false };
		conversations.mailBase = this;
		Controls.Add(messages);
		Controls.Add(conversations);
		HookList(conversations);
		HookList(messages);
	}

	private void HookList<T1>(controlCategorizableItemListWithSubItem<T1, MailItem> list) where T1 : StoredItem
	{
		list.SelectedItemsChanged += (s, e) =>
		{
			if (s != CurrentControlMailItem)
				return;
			SelectedMessageChanging?.Invoke(this, EventArgs.Empty);
			SelectedMessageChanged?.Invoke(this, EventArgs.Empty);
			SelectedItemsRefreshed?.Invoke(this, EventArgs.Empty);
			RaiseItemsCountIfChanged();
		};
		list.FolderChanged += (s, e) =>
		{
			if (s != CurrentControlMailItem)
				return;
			FolderChanged?.Invoke(this, e);
			OnClassificationTabsChanged();
		};
		list.FilterChanged += (s, filter) =>
		{
			if (s == CurrentControlMailItem)
				OnFilterChanged(filter);
		};
	}

	#region Shown list

	/// <summary>
	/// The list shown: the conversations or the flat messages.
	/// </summary>
	[Browsable(false)]
	public Control CurrentControlMailItem => useConversations ? conversations : messages;

	/// <summary>
	/// The list of the right-hand column of the columns layout (the messages of the selected
	/// conversation).
	/// </summary>
	[Browsable(false)]
	public controlCategorizableItemWithSubItemListParent controlCategorizableItemWithSubItemList3 { get; } = new controlCategorizableItemWithSubItemListParent();

	/// <summary>
	/// True when the mails are shown grouped in conversations.
	/// </summary>
	[DefaultValue(true)]
	public bool UseConversations
	{
		get => useConversations;
		set
		{
			if (useConversations == value)
				return;
			Folder? folder = SelectedFolder;
			useConversations = value;
			conversations.Visible = value;
			messages.Visible = !value;
			if (folder != null)
			{
				conversations.FolderNew = value ? folder : null;
				messages.FolderNew = value ? null : folder;
			}
		}
	}

	/// <summary>
	/// Forces the flat message list (e.g. for a search) while set, whatever UseConversations says.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public bool ForceMailView
	{
		get => !conversations.Visible && useConversations;
		set
		{
			bool showConversations = useConversations && !value;
			conversations.Visible = showConversations;
			messages.Visible = !showConversations;
		}
	}

	/// <summary>
	/// The grid of the shown list.
	/// </summary>
	[Browsable(false)]
	public ControlDataGrid DataGrid => useConversations ? conversations.DataGrid : messages.DataGrid;

	#endregion

	#region Folder

	[Browsable(false)]
	public Folder? Folder => useConversations ? conversations.Folder : messages.Folder;

	/// <summary>
	/// The folder shown in the columns layout (the selected folder of the folder tree).
	/// </summary>
	[Browsable(false)]
	public Folder? SelectedFolder => Folder;

	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Folder? FolderNew
	{
		get => Folder;
		set
		{
			if (useConversations)
				conversations.FolderNew = value;
			else
				messages.FolderNew = value;
			RaiseItemsCountIfChanged();
		}
	}

	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Folder? FolderColumns
	{
		get => conversations.FolderColumns;
		set
		{
			conversations.FolderColumns = value;
			messages.FolderColumns = value;
		}
	}

	/// <summary>
	/// True when the shown folder's counts are up to date (no view is being built).
	/// </summary>
	[Browsable(false)]
	public bool FolderCountUpdated => setFolderTask.IsCompleted && conversations.FolderCountUpdated;

	/// <summary>
	/// Shows the items of the provider (a folder or a search), filtered by the named filter.
	/// </summary>
	public Task SetFolderAsync(IViewProvider provider, FilterName? activeFilter)
	{
		viewProvider = provider;
		setFolderTask = Task.CompletedTask;
		FolderNew = provider as Folder;
		return setFolderTask;
	}

	/// <summary>
	/// Waits (pumping messages) until the folder set last is shown.
	/// </summary>
	public void WaitForSetFolderAsync()
	{
		while (!setFolderTask.IsCompleted)
			System.Windows.Forms.Application.DoEvents();
	}

	public void SetViewModifiers(ViewModifiers modifiers)
	{
		viewModifiers = modifiers;
		Folder? folder = Folder;
		FolderNew = null;
		FolderNew = folder;
	}

	public event EventHandler<ViewProviderEventArgs>? FolderChanged;

	/// <summary>
	/// Raised when the filter of the shown list changed (null when it was dismissed).
	/// </summary>
	public event EventHandler<MailClient.Storage.Filter.Filter?>? FilterChanged;

	/// <summary>
	/// Raised when the mail classification tabs (primary, promotions, ...) were switched on or off.
	/// </summary>
	public event EventHandler? ClassificationTabsChanged;

	public event EventHandler<ItemsCountChangedEventArgs>? ItemsCountChanged;

	/// <summary>
	/// The unread and total number of items shown.
	/// </summary>
	public void GetItemsCount(out int unread, out int total)
	{
		if (DataGrid.DataSource is System.Collections.IEnumerable rows)
		{
			List<object> items = rows.Cast<object>().ToList();
			total = items.Count;
			unread = items.Count(i => i is MailItem mail ? mail.IsUnread : i is ConversationItem conversation && conversation.IsUnread);
		}
		else
		{
			unread = total = 0;
		}
	}

	private void RaiseItemsCountIfChanged()
	{
		GetItemsCount(out int unread, out int total);
		if (unread == lastUnread && total == lastTotal)
			return;
		lastUnread = unread;
		lastTotal = total;
		ItemsCountChanged?.Invoke(this, new ItemsCountChangedEventArgs(unread, total));
	}

	#endregion

	#region Appearance

	/// <summary>
	/// True when flagging from the list can be undone from the pop-up.
	/// </summary>
	[Browsable(false)]
	public bool AllowFlagUndo
	{
		get => conversations.AllowFlagUndo;
		set => conversations.AllowFlagUndo = value;
	}

	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public ControlMessageDetail.ControlMessageDetail? BoundMessageDetail
	{
		get => conversations.BoundMessageDetail;
		set
		{
			conversations.BoundMessageDetail = value;
			messages.BoundMessageDetail = value;
		}
	}

	[DefaultValue(true)]
	public bool HandleShortcuts
	{
		get => conversations.HandleShortcuts;
		set
		{
			conversations.HandleShortcuts = value;
			messages.HandleShortcuts = value;
		}
	}

	[DefaultValue(true)]
	public bool ShowInAutomationControlView
	{
		get => conversations.ShowInAutomationControlView;
		set
		{
			conversations.ShowInAutomationControlView = value;
			messages.ShowInAutomationControlView = value;
		}
	}

	/// <summary>
	/// Highlights the words of the search condition in the list (null clears the highlight).
	/// </summary>
	public void SetHighlightQuery(QueryCondition? searchCondition)
	{
		conversations.HighlightQuery = searchCondition;
		messages.HighlightQuery = searchCondition;
	}

	public void UpdateDateSettings()
	{
		conversations.UpdateDateSettings();
		messages.DataGrid.Invalidate();
	}

	public void ReloadSettings()
	{
		conversations.BehaviourHandler?.ReloadSettings();
		messages.BehaviourHandler?.ReloadSettings();
	}

	public void RefreshColumnConfig()
	{
		conversations.ResetMultiline();
		messages.ResetMultiline();
	}

	public void RefreshGroups()
	{
		DataGrid.RefreshGroupMemberships();
	}

	/// <summary>
	/// The filter menu of the shown list.
	/// </summary>
	public ContextMenuStrip? GetFilterContextMenu() => useConversations ? conversations.FilterContextMenuStrip : messages.FilterContextMenuStrip;

	/// <summary>
	/// The column header menu of the shown list.
	/// </summary>
	public ContextMenuStrip? GetColumnHeaderContextMenu() => useConversations ? conversations.ColumnHeaderContextMenuStrip : messages.ColumnHeaderContextMenuStrip;

	/// <summary>
	/// Lets the user choose the columns of the shown list.
	/// </summary>
	public void ShowColumnsConfigForm()
	{
		ContextMenuStrip? menu = GetColumnHeaderContextMenu();
		menu?.Show(this, new Point(0, 0));
	}

	#endregion

	#region Selection

	public event EventHandler? SelectedMessageChanging;

	public event EventHandler? SelectedMessageChanged;

	public event EventHandler? SelectedItemsRefreshed;

	/// <summary>
	/// The focused conversation (null in the flat list).
	/// </summary>
	[Browsable(false)]
	public ConversationItem? CurrentConversation => useConversations ? conversations.CurrentItem.conversationItem : null;

	/// <summary>
	/// The focused mail (in the conversation list: the selected message of the focused conversation).
	/// </summary>
	[Browsable(false)]
	public MailItem? CurrentMessage => useConversations ? conversations.CurrentItem.mailItem : messages.CurrentItem.conversationItem;

	/// <summary>
	/// The mails the actions apply to.
	/// </summary>
	[Browsable(false)]
	public IEnumerable<MailItem> SelectedItems => ActionableMails(false);

	/// <summary>
	/// At most the first thousand selected mails (for the counts of the menus).
	/// </summary>
	[Browsable(false)]
	public IEnumerable<MailItem> SelectedItemsLimited => SelectedItems.Take(1000);

	/// <summary>
	/// The selected rows with their selected mail.
	/// </summary>
	[Browsable(false)]
	public IEnumerable<(ConversationItem? conversation, MailItem? mail)> SelectedComplexItems
		=> useConversations
			? conversations.SelectedItems.Select(i => ((ConversationItem?)i.conversationItem, (MailItem?)i.mailItem)).ToList()
			: messages.SelectedItems.Select(i => ((ConversationItem?)null, (MailItem?)i.conversationItem)).ToList();

	[Browsable(false)]
	public bool IsAnyItemSelected => useConversations ? conversations.IsAnyItemSelected : messages.IsAnyItemSelected;

	[Browsable(false)]
	public bool CanPrintAll => DataGrid.DataSource is System.Collections.IEnumerable rows && rows.Cast<object>().Any();

	public void SelectAll() => DataGrid.SelectAll();

	/// <summary>
	/// True when one of the selected mails (from a context menu: the active ones) has attachments.
	/// </summary>
	public bool HasAttachments(bool fromContextMenu) => ActionableMails(fromContextMenu).Any(m => m.HasAttachments);

	/// <summary>
	/// True when one of the selected mails has the category.
	/// </summary>
	public bool HasAnySelectedItemTag(string tag) => SelectedItems.Any(m => m.CategoryNames.Contains(tag));

	private IEnumerable<MailItem> ActionableMails(bool fromContextMenu)
	{
		return (useConversations ? conversations.GetActionableItems(fromContextMenu) : messages.GetActionableItems(fromContextMenu)).ToList();
	}

	private void RunAnimation(string text, bool undo)
	{
		if (useConversations)
			conversations.RunAnimation(text, undo);
		else
			messages.RunAnimation(text, undo);
	}

	#endregion

	#region Mail actions

	public Task<List<formSendMail>> PerformMailAction(bool fromContextMenu, MailActionType action, Template? template = null, Snippet? signature = null, bool restore = true, object[]? data = null)
	{
		List<MailItem> mails = ActionableMails(fromContextMenu).ToList();
		if (mails.Count == 0)
			return Task.FromResult(new List<formSendMail>());
		return MailClient.UI.Mail.CommonOperations.PerformMailActionAsync(mails, action, ParentForm, template, signature, restore, data ?? Array.Empty<object>());
	}

	public void Delete(bool permanently, bool fromContextMenu, bool noConfirmation)
	{
		if (useConversations)
			conversations.Delete(permanently, fromContextMenu, noConfirmation);
		else
			messages.Delete(permanently, fromContextMenu, noConfirmation);
	}

	public void MoveToFolder(Folder? targetFolder)
	{
		if (targetFolder == null)
			return;
		List<MailItem> mails = ActionableMails(false).ToList();
		foreach (IGrouping<Folder?, MailItem> group in mails.GroupBy(m => m.Folder))
			group.Key?.MailItems.MoveRange(group.ToList(), targetFolder);
		if (mails.Count > 0)
			RunAnimation(MailClient.Resources.UI.Controls_base.MailMoved, true);
	}

	public void CopyToFolder(Folder? targetFolder)
	{
		if (targetFolder == null)
			return;
		foreach (IGrouping<Folder?, MailItem> group in ActionableMails(false).GroupBy(m => m.Folder))
			group.Key?.MailItems.CopyRange(group.ToList(), targetFolder);
	}

	public void MoveToArchive()
	{
		List<MailItem> mails = ActionableMails(false).ToList();
		if (mails.Count == 0)
			return;
		MailClient.UI.Mail.CommonOperations.MoveToArchive(mails);
		RunAnimation(MailClient.Resources.UI.Controls_base.MailArchived, true);
	}

	public void MarkAsRead()
	{
		if (useConversations)
			conversations.MarkAsRead(false);
		else
			messages.MarkAsRead(false);
	}

	public void MarkAsUnread()
	{
		if (useConversations)
			conversations.MarkAsUnread(false);
		else
			messages.MarkAsUnread(false);
	}

	/// <summary>
	/// Marks every mail of the shown folder as read.
	/// </summary>
	public void MarkAllAsRead()
	{
		Folder? folder = Folder;
		if (folder == null)
			return;
		folder.MailItems.MarkAsRead(folder.MailItems.Where(m => m.IsUnread).ToList());
	}

	public void FollowUp()
	{
		if (useConversations)
			conversations.FollowUp(false);
		else
			messages.FollowUp(false);
	}

	public void Snooze(DateTime? snoozeUntil)
	{
		List<MailItem> mails = ActionableMails(false).ToList();
		foreach (MailItem mail in mails)
		{
			mail.ShowAfterDate = snoozeUntil ?? DateTime.MinValue;
			mail.Save();
		}
		if (mails.Count > 0 && snoozeUntil.HasValue)
			RunAnimation(MailClient.Resources.UI.Controls_base.MailSnoozed, false);
	}

	/// <summary>
	/// Notifies when no reply arrived to the selected mails by the time (default: in three days).
	/// </summary>
	public void WatchForNotReplied(DateTime? notifyWhen = null)
	{
		DateTime when = notifyWhen ?? DateTime.Now.AddDays(3);
		foreach (MailItem mail in ActionableMails(false))
		{
			mail.NotifyWhenNotReplied = when;
			mail.Save();
		}
	}

	/// <summary>
	/// Notifies when a reply to the selected mails arrives.
	/// </summary>
	public void WatchForReply()
	{
		foreach (MailItem mail in ActionableMails(false))
		{
			mail.NotifyWhenReplied = DateTime.Now;
			mail.Save();
		}
	}

	public void StopWatchingForReply()
	{
		foreach (MailItem mail in ActionableMails(false))
		{
			mail.NotifyWhenReplied = null;
			mail.NotifyWhenNotReplied = null;
			mail.Save();
		}
	}

	/// <summary>
	/// Updates the lists after mails were sent (the sent mails may belong to the shown folder).
	/// </summary>
	public void NotifyMessagesSent(UIUtils.MessagesSentEventArgs sentMessages)
	{
		DataGrid.Invalidate();
		RaiseItemsCountIfChanged();
	}

	/// <summary>
	/// Clears the "recent" mark of the shown folder's mails.
	/// </summary>
	public Task RemoveRecentFlagsAsync()
	{
		Folder? folder = Folder;
		if (folder == null)
			return Task.CompletedTask;
		return Task.Run(() => folder.MailItems.RemoveRecentFlag(folder.MailItems.Where(m => m.IsRecent).ToList()));
	}

	/// <summary>
	/// Reloads the shown folder from the store (after the user asked to repair it).
	/// </summary>
	public void Repair()
	{
		Folder? folder = Folder;
		FolderNew = null;
		Folder.Unload();
		FolderNew = folder;
	}

	public void CopyToClipboard()
	{
		List<MailItem> mails = ActionableMails(false).ToList();
		if (mails.Count > 0)
			Clipboard.SetDataObject(MailDataObject.Create(mails), true);
	}

	public void CutToClipboard()
	{
		List<MailItem> mails = ActionableMails(false).ToList();
		if (mails.Count == 0)
			return;
		Clipboard.SetDataObject(MailDataObject.Create(mails, cut: true), true);
	}

	public void PasteFromClipboard()
	{
		Folder? folder = Folder;
		if (folder != null && folder.IsPhysical && !folder.IsReadOnly)
			MailDataObject.PasteFromClipboard(folder);
	}

	public void SaveAs() => conversations.SaveAs(false);

	public void SaveAttachments() => conversations.SaveAttachments(false);

	public void PrintSelected() => conversations.PrintSelected(false, false);

	public void DownloadSelected() => conversations.DownloadSelected();

	public void CreateMeetingFromCurrentMessage() => conversations.CreateMeetingFromCurrentMessage(false);

	public void CreateTaskFromCurrentMessage() => conversations.CreateTaskFromCurrentMessage(false);

	public void EditNotes() => conversations.EditNotes(false);

	/// <summary>
	/// Shows the translation of the focused mail in the bound message detail.
	/// </summary>
	public void Translate()
	{
		(BoundMessageDetail as ControlMailDetail)?.TranslateDisplayed();
	}

	#endregion

	#region ICategoryGroupEditable

	[Browsable(false)]
	public IEnumerable<ICategorizableItem> ActiveCategoriesItems => useConversations ? conversations.ActiveCategoriesItems : messages.ActiveCategoriesItems;

	[Browsable(false)]
	public IEnumerable<ICategorizableItem> SelectedCategoriesItems => useConversations ? conversations.SelectedCategoriesItems : messages.SelectedCategoriesItems;

	public void GroupCategorize(IEnumerable<ICategorizableItem> items, params CategoryItem[] categories)
	{
		if (useConversations)
			conversations.GroupCategorize(items, categories);
		else
			messages.GroupCategorize(items, categories);
	}

	public void GroupUncategorize(IEnumerable<ICategorizableItem> items, params CategoryItem[] categories)
	{
		if (useConversations)
			conversations.GroupUncategorize(items, categories);
		else
			messages.GroupUncategorize(items, categories);
	}

	public void GroupToggleCategory(IEnumerable<ICategorizableItem> items, CategoryItem category)
	{
		if (useConversations)
			conversations.GroupToggleCategory(items, category);
		else
			messages.GroupToggleCategory(items, category);
	}

	#endregion

	protected virtual void OnFilterChanged(MailClient.Storage.Filter.Filter? filter) => FilterChanged?.Invoke(this, filter);

	protected virtual void OnClassificationTabsChanged() => ClassificationTabsChanged?.Invoke(this, EventArgs.Empty);
}
