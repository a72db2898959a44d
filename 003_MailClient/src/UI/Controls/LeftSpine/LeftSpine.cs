using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Storage.Application;
using MailClient.UI.Controls.Calendar;
using MailClient.UI.Controls.ControlSidebar;
using MailClient.UI.Controls.Folders;

namespace MailClient.UI.Controls.LeftSpine;

/// <summary>
/// The left spine of the main window: one box per kind of items (mail, calendar, tasks, contacts,
/// notes, files, chat, widgets), each with its folder tree. The calendar box also holds the date
/// selector.
/// </summary>
public class LeftSpine : ControlSidebar.ControlSidebar
{
	private readonly SidebarBoxInfo mailsInfo = new SidebarBoxInfo("Mail", typeof(LeftSpineSidebarBox));
	private readonly SidebarBoxInfo eventsInfo = new SidebarBoxInfo("Calendar", typeof(LeftSpineSidebarBox));
	private readonly SidebarBoxInfo tasksInfo = new SidebarBoxInfo("Tasks", typeof(LeftSpineSidebarBox));
	private readonly SidebarBoxInfo contactsInfo = new SidebarBoxInfo("Contacts", typeof(LeftSpineSidebarBox));
	private readonly SidebarBoxInfo notesInfo = new SidebarBoxInfo("Notes", typeof(LeftSpineSidebarBox));
	private readonly SidebarBoxInfo indexedAttachmentsInfo = new SidebarBoxInfo("Files", typeof(LeftSpineSidebarBox));
	private readonly SidebarBoxInfo chatInfo = new SidebarBoxInfo("Chat", typeof(LeftSpineSidebarBox));
	private readonly SidebarBoxInfo widgetsInfo = new SidebarBoxInfo("Widgets", typeof(LeftSpineSidebarBox));
	private ControlDateSelector? dateSelector;

	public LeftSpine()
	{
		foreach (SidebarBoxInfo info in new[] { mailsInfo, eventsInfo, tasksInfo, contactsInfo, notesInfo, indexedAttachmentsInfo, chatInfo, widgetsInfo })
			BoxesInfo.Add(info);
	}

	#region Box infos

	[Browsable(false)]
	public SidebarBoxInfo MailsInfo => mailsInfo;

	[Browsable(false)]
	public SidebarBoxInfo EventsInfo => eventsInfo;

	[Browsable(false)]
	public SidebarBoxInfo TasksInfo => tasksInfo;

	[Browsable(false)]
	public SidebarBoxInfo ContactsInfo => contactsInfo;

	[Browsable(false)]
	public SidebarBoxInfo NotesInfo => notesInfo;

	[Browsable(false)]
	public SidebarBoxInfo IndexedAttachmentsInfo => indexedAttachmentsInfo;

	[Browsable(false)]
	public SidebarBoxInfo ChatInfo => chatInfo;

	[Browsable(false)]
	public SidebarBoxInfo WidgetsInfo => widgetsInfo;

	#endregion

	#region Folder trees

	[Browsable(false)]
	public controlMailFolders ControlMailFolders => (controlMailFolders)GetFoldersByBoxInfo(mailsInfo)!;

	[Browsable(false)]
	public controlEventFolders ControlEventFolders => (controlEventFolders)GetFoldersByBoxInfo(eventsInfo)!;

	[Browsable(false)]
	public controlFolders ControlTaskFolders => (controlFolders)GetFoldersByBoxInfo(tasksInfo)!;

	[Browsable(false)]
	public controlContactFolders ControlContactFolders => (controlContactFolders)GetFoldersByBoxInfo(contactsInfo)!;

	[Browsable(false)]
	public controlFolders ControlNoteFolders => (controlFolders)GetFoldersByBoxInfo(notesInfo)!;

	[Browsable(false)]
	public controlFolders ControlIndexedAttachmentsFolders => (controlFolders)GetFoldersByBoxInfo(indexedAttachmentsInfo)!;

	[Browsable(false)]
	public controlChatFolders ControlChatFolders => (controlChatFolders)GetFoldersByBoxInfo(chatInfo)!;

	/// <summary>
	/// The month calendar shown in the calendar box.
	/// </summary>
	[Browsable(false)]
	public ControlDateSelector DateSelector
	{
		get
		{
			if (dateSelector == null)
			{
				dateSelector = new ControlDateSelector { Dock = DockStyle.Bottom };
				if (GetBoxByInfo(eventsInfo) is ControlSidebarBox box)
					box.Controls.Add(dateSelector);
			}
			return dateSelector;
		}
	}

	/// <summary>
	/// Whether the box of the info (and so its folder tree) was created.
	/// </summary>
	public bool IsFoldersControlCreated(SidebarBoxInfo info) => IsBoxCreated(info);

	/// <summary>
	/// The folder tree of the box of the info (the box is created when needed), or null when the
	/// box shows no folders.
	/// </summary>
	public ControlFoldersBase? GetFoldersByBoxInfo(SidebarBoxInfo info)
	{
		return (GetOrCreateBox(info) as LeftSpineSidebarBox)?.ControlFolders;
	}

	#endregion

	protected override ControlSidebarBox? CreateBox(SidebarBoxInfo info)
	{
		if (info == mailsInfo)
			return new LeftSpineSidebarBox(new controlMailFolders());
		if (info == eventsInfo)
		{
			var box = new LeftSpineSidebarBox(new controlEventFolders());
			box.Controls.Add(DateSelector);
			return box;
		}
		if (info == tasksInfo)
			return new LeftSpineSidebarBox(CreateFolders(FolderType.Task));
		if (info == contactsInfo)
			return new LeftSpineSidebarBox(new controlContactFolders());
		if (info == notesInfo)
			return new LeftSpineSidebarBox(CreateFolders(FolderType.Note));
		if (info == indexedAttachmentsInfo)
			return new LeftSpineSidebarBox(CreateFolders(FolderType.IndexedAttachment));
		if (info == chatInfo)
			return new LeftSpineSidebarBox(new controlChatFolders());
		if (info == widgetsInfo)
		{
			var box = new LeftSpineSidebarBox(null);
			box.Controls.Add(new ControlWidgetManager.ControlWidgetManager { Dock = DockStyle.Fill });
			return box;
		}
		return base.CreateBox(info);
	}

	private static controlFolders CreateFolders(FolderType folderType)
	{
		return new controlFolders { FilterFolderType = true, DefaultFolderType = folderType, ShowTrashInLocalAccounts = false };
	}
}
