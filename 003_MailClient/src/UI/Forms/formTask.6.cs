using MailClient.Cloud.Storage.IDrive.Extensions;
using MailClient.Common.Extensions;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.DropDownButtons;
using MailClient.Common.UI.Controls.Dropdowns;
using MailClient.Common.UI.Controls.Recipients;
using MailClient.Common.UI.Controls.Planner;
using MailClient.Common.UI.Controls.ToolStripMenuItems;
using MailClient.Common.UI.Controls.ToolStripRecurrence;
using MailClient.Common.UI.Controls.ToolStripReminder;
using MailClient.Common.UI.PlanningAssistant;
using MailClient.Common.UI.UI.Dialogs;
using MailClient.HtmlConversion;
using MailClient.HtmlOperations;
using MailClient.MailClientResources;
using MailClient.MailClientResources.Tasks;
using MailClient.Schedule;
using MailClient.Schedule.Async;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.AvailabilityRequest;
using MailClient.Schedule.ScheduleReminder;
using MailClient.Schedule.Task;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Application.Task;
using MailClient.UI.Forms.Event;
using MailClient.UI.Forms.formTask.Helpers;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Templates.Schedule;
using MailClient.UI.Mail.ViewFactory;
using MailClient.UI.Mail.ViewFactory.Collectors;
using MailClient.UI.Utils.Serialization;
using MailClient.UI.ViewFactory.Collectors;
using MailClient.UI.ViewFactory.Collectors.Registrations;
using MailClient.UI.ViewFactory.Collectors.Registrations.Interfaces;
using MailClient.UI.ViewFactory.Collectors.Task;
using MailClient.UI.ViewFactory.Collectors.Task.Interfaces;
using MailClient.Utils;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Common;
using MailClient.ErrorReporter;
using MailClient.Mail;
using MailClient.MailClientResources.Shared;
using MailClient.MailClientResources.Templates;
using MailClient.Settings.Account;
using MailClient.Settings.Account.Providers;
using MailClient.Settings.ApplicationData;
using MailClient.UI.Controls.Notifications;
using MailClient.UI.Forms.Event.SyncInfo;
using MailClient.UI.Forms.Event.UserInfo;
using MailClient.UI.Forms.Event.UserStatus;
using MailClient.UI.Forms.formTask.Events;
using MailClient.UI.Host.Panels.TaskList;
using MailClient.UI.Mail.HtmlRendering.CustomScheme;
using MailClient.UI.Network;
using MailClient.UI.ViewFactory.Collectors.Registrations.Folder;
using MailClient.UI.ViewFactory.Collectors.Registrations.Folder.Interfaces;
using MailClient.Utils.UI.Extensions;
using TimeStamp = MailClient.Schedule.Task.TimeStamp;
using View = MailClient.UI.Mail.ViewFactory.View;

namespace MailClient.UI.Forms;

public partial class formTask: BorderlessBaseFormWithToolbar
{
	/// <summary>
	/// List of opened tasks.
	/// </summary>
	private static readonly List<KeyValuePair<TaskItem, formTask>> openedTaskForms =
		new List<KeyValuePair<TaskItem, formTask>>();
	
	/// <summary>
	/// The true flag makes MoveOrCopyToFolder move the task to the chosen folder.
	/// </summary>
	private void MoveToFolderToolStripMenuItem_OnClick(MailClient.Storage.Application.Folder f)
		=> MoveOrCopyToFolder(f, true);

	/// <summary>
	/// The false flag makes MoveOrCopyToFolder copy the task, so the flag is the only difference
	/// from the move handler.
	/// </summary>
	private void CopyToFolderToolStripMenuItem_OnClick(MailClient.Storage.Application.Folder f)
		=> MoveOrCopyToFolder(f, false);

	/// <summary>
	/// Passes the event to the form's own OnDragEnter, so a drag over the folder button is handled
	/// the same way as a drag over the form.
	/// </summary>
	private void FolderTargetButton_DragEnter(object sender, DragEventArgs e)
		=> base.OnDragEnter(e);

	/// <summary>
	/// Passes the drop to the form's own OnDragDrop, so dropping on the folder button acts the same
	/// as dropping on the form.
	/// </summary>
	private void FolderTargetButton_DragDrop(object sender, DragEventArgs e)
		=> base.OnDragDrop(e);
	
	/// <summary>
	/// Names the field that should receive focus. Unset comes first, so it is the default value of
	/// this enum.
	/// </summary>
	public enum FocusedUIItem
	{
		Unset,
		Subject,
		Notes,
		Assign,
		Location,
		Recurrence,
		Reminder
	}

	/// <summary>
	/// Selects between the simple and the advanced layout of the form. Simple comes first, so it is
	/// the default value.
	/// </summary>
	private enum FormMode
	{
		Simple,
		Advanced
	}
}
