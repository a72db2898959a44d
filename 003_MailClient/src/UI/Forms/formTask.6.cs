/*
 * Serves the task form: folder menu clicks go to one shared move-or-copy call, drag events over
 * the folder button go to the form's own drag handling, and enums name the focusable inputs and
 * the layout mode.
 */
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ToolStripMenuItems;
using MailClient.HtmlConversion;
using MailClient.HtmlOperations;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Task;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Application.Task;
using MailClient.UI.Mail;
using MailClient.Utils;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Common;
using MailClient.ErrorReporter;
using MailClient.Mail;

namespace MailClient.UI.Forms;

public partial class formTask: BorderlessBaseFormWithToolbar
{
	/// <summary>
	/// List of opened tasks.
	/// </summary>
	private static readonly List<KeyValuePair<TaskItem, formTask>> openedTaskForms =
		new List<KeyValuePair<TaskItem, formTask>>();
	
	/// <summary>
	/// Move and copy differ only in the flag passed with the chosen folder: true here, false in the
	/// copy handler.
	/// </summary>
	private void MoveToFolderToolStripMenuItem_OnClick(MailClient.Storage.Application.Folder f)
		=> MoveOrCopyToFolder(f, true);

	private void CopyToFolderToolStripMenuItem_OnClick(MailClient.Storage.Application.Folder f)
		=> MoveOrCopyToFolder(f, false);

	/// <summary>
	/// Calling base.OnDragEnter and base.OnDragDrop raises the form's own drag events, so a drop on
	/// the button is handled like a drop on the form.
	/// </summary>
	private void FolderTargetButton_DragEnter(object sender, DragEventArgs e)
		=> base.OnDragEnter(e);

	private void FolderTargetButton_DragDrop(object sender, DragEventArgs e)
		=> base.OnDragDrop(e);
	
	public enum FocusedUIItem
	{
		Unset,
		Subject,
		Notes,
		Assign,
		Location,
		Recurrence,
		Reminder,

		/// <summary>
		/// Default equals Unset.
		/// </summary>
		Default = Unset
	}

	private enum FormMode
	{
		Simple,
		Advanced,

		/// <summary>
		/// Default equals Simple.
		/// </summary>
		Default = Simple
	}
}
