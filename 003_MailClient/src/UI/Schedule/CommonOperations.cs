/*
 * Static helpers that the calendar and task UI share. They export events and tasks to iCalendar,
 * HTML or PDF files, or forward them by mail. They put items on the clipboard and move or copy
 * them between folders. They ask which part of a recurring series to edit, delete, paste or shift,
 * and they ask whether to send iTIP invitations and updates. They set the user's attendee status
 * and render a calendar snapshot as Base64 PNG. Several dialogs store the user's "do the same" or
 * "don't ask again" answers in Program.Settings, so later calls can skip the prompt.
 * FilterDeleteItemsAskUser returns items to delete and series to trim, which match the inputs of
 * CreateRemoveCommand and TrimRecurrence.
 */
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Accounts.OnlineMeeting;
using MailClient.Common.UI;
using MailClient.Common.UI.TaskDialog;
using MailClient.Common.UI.Themes;
using MailClient.Printing.Event;
using MailClient.Printing.Task;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Event;
using MailClient.Schedule.Itip;
using MailClient.Schedule.OnlineMeeting;
using MailClient.Schedule.Recurrence;
using MailClient.Schedule.Recurrence.WeekDay;
using MailClient.Schedule.Task;
using MailClient.Schedule.TimeZone;
using MailClient.Settings;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Schedule;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Filter;
using MailClient.Storage.Query;
using MailClient.Storage.Schedule;
using MailClient.Storage.Schedule.Data;
using MailClient.UI.Commands;
using MailClient.UI.Controls.Calendar;
using MailClient.UI.DataObjects;
using MailClient.UI.Forms;
using MailClient.UI.Schedule.Imip;
using MailClient.UI.Schedule.Recurrence;
using MailClient.UI.Themes;
using MailClient.Utils;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Imaging;
using System.Globalization;
using System.Numerics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WinApi;
using MessageBox = MailClient.Common.UI.MessageBox;
using TaskDialog = MailClient.Common.UI.TaskDialog.TaskDialog;
using TaskDialogButton = MailClient.Common.UI.TaskDialog.TaskDialogButton;

namespace MailClient.UI.Schedule
{
	/// <summary>
	/// Operations that are common for more modules and forms
	/// </summary>
	public static class CommonOperations
	{
		#region Base operations

		/// <summary>
		/// Button id for "send update with comment" in the iTIP dialog. It is cast to DialogResult,
		/// and no standard DialogResult member has this value, so ProcessCommentResponseOption can
		/// tell it apart from OK, No and Cancel.
		/// </summary>
		private const int CommentRequiredDialogResult = 101;

		/// <summary>
		/// Saves a single schedule item to a file chosen by the user
		/// </summary>
		/// <param name="owner">dialog owner</param>
		/// <param name="scheduleObject">event or task to save</param>
		public static void SaveAs(IWin32Window? owner, IScheduleObject scheduleObject)
		{
			// Tasks are checked first and return at once, so an object that implements both
			// interfaces goes only through the task overload. An object that is neither does
			// nothing.
			if(scheduleObject is ITask task)
			{
				// Wraps the single item in an array so it uses the same dialog and export path as
				// a multi-item save, including the summary-based default file name.
				SaveAs(owner, new ITask[] { task });
				return;
			}

			if(scheduleObject is IEvent eventObject)
			{
				SaveAs(owner, new IEvent[] { eventObject });
			}
		}

		/// <summary>
		/// Saves tasks as iCalendar, HTML or PDF file
		/// </summary>
		/// <param name="owner">dialog owner</param>
		/// <param name="items">tasks to save</param>
		public static void SaveAs(IWin32Window? owner, IEnumerable<ITask> items)
		{
			// Copies the input once so the count check, the printers and the exporter all see the
			// same list, even if items is a lazy sequence.
			List<ITask> tasks = new List<ITask>(items.Cast<ITask>());

			using(SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.InitialDirectory = CommonSettings.LastSaveDirectory;

				// One task proposes its sanitized summary as the file name. Several tasks get a
				// fixed collective name. A summary that sanitizes to blank or whitespace falls
				// back to the generic item file name.
				if(tasks.Count == 1)
				{
					string fileName = PathUtils.CreateValidFilename(tasks.First().Summary);
					if(string.IsNullOrEmpty(fileName.Trim()))
					{
						fileName = Resources.UI.Schedule_base.ScheduleItemFileName;
					}
					dialog.FileName = fileName;
				}
				else
				{
					dialog.FileName = Resources.Printing_base.Tasks;
				}

				dialog.DefaultExt = ".ics";
				// Filter order is ics, html, pdf, so the first entry matches DefaultExt. The
				// branch taken later depends on the extension of the chosen name, not on the
				// filter index.
				dialog.Filter = string.Format("{0} (*.ics)|*.ics|{1} (*.html)|*.html|{2} (*.pdf)|*.pdf", Resources.UI.Schedule_base.ICalendarFile, Resources.UI.Forms.HTMLFile, Resources.Printing_base.PDFFile);
				dialog.RestoreDirectory = true;

				if(dialog.ShowDialog() == DialogResult.OK)
				{
					// Stores the chosen path in the setting that seeds InitialDirectory on the
					// next save.
					CommonSettings.LastSaveDirectory = dialog.FileName;

					// The timestamps are computed before the export runs, from the items' own
					// Created and LastModified values. They are applied only after an iCalendar
					// export.
					bool hasTimestamps = TryGetExportTimestampsUtc(tasks.Cast<IScheduleObject>(), out DateTime createTimeUtc, out DateTime changeTimeUtc);
					// Lowercasing lets "X.PDF" or "X.ICS" take the same branch as lowercase names.
					// Any extension other than .pdf or .html falls through to the iCalendar
					// export.
					string extension = Path.GetExtension(dialog.FileName).ToLower();

					if(extension == ".pdf")
					{
						// The printers need a Control. When the owner is only an IWin32Window, or
						// is null, the main form is used. PDF and HTML return here, so they never
						// get file timestamps.
						TaskPrinter.PrintToPdf(owner as Control ?? UIUtils.FindMainForm(), tasks, new TaskTableView(), dialog.FileName);
						return;
					}

					if(extension == ".html")
					{
						TaskPrinter.SaveToHtml(owner as Control ?? UIUtils.FindMainForm(), tasks, new TaskTableView(), dialog.FileName);
						return;
					}

					// The exporter's worker runs inside a modal progress form, so the method
					// returns only after the file has been written or the export has ended.
					var export = new IcsExport<IScheduleObject>(tasks.Cast<IScheduleObject>().ToList(), dialog.FileName, false);
					using(formProgress form = new formProgress(Resources.UI.Schedule_base.SavingICalendarItem, export.ImportDataWorker, true))
					{
						form.ShowDialog();
					}

					// Timestamps are applied only when the name really ends in .ics. A name with
					// another unknown extension still gets iCalendar content but keeps the file
					// system's own times.
					if(extension == ".ics" && hasTimestamps)
					{
						TryApplyFileTimestamps(dialog.FileName, createTimeUtc, changeTimeUtc);
					}
				}
			}
		}

		/// <summary>
		/// Saves events as iCalendar, HTML or PDF file
		/// </summary>
		/// <param name="owner">dialog owner</param>
		/// <param name="items">events to save</param>
		public static void SaveAs(IWin32Window? owner, IEnumerable<IEvent> items)
		{
			// Same flow as the task overload. The event printers take one extra argument, which is
			// passed as null here.
			List<IEvent> events = new List<IEvent>(items.Cast<IEvent>());

			using(SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.InitialDirectory = CommonSettings.LastSaveDirectory;

				// A single event suggests its sanitized summary as the file name, with the generic
				// name when that is blank. Several events suggest the collective "Events" name.
				if(events.Count == 1)
				{
					string fileName = PathUtils.CreateValidFilename(events.First().Summary);
					if(string.IsNullOrEmpty(fileName.Trim()))
					{
						fileName = Resources.UI.Schedule_base.ScheduleItemFileName;
					}
					dialog.FileName = fileName;
				}
				else
				{
					dialog.FileName = Resources.Printing_base.Events;
				}

				dialog.DefaultExt = ".ics";
				dialog.Filter = string.Format("{0} (*.ics)|*.ics|{1} (*.html)|*.html|{2} (*.pdf)|*.pdf", Resources.UI.Schedule_base.ICalendarFile, Resources.UI.Forms.HTMLFile, Resources.Printing_base.PDFFile);
				dialog.RestoreDirectory = true;

				if(dialog.ShowDialog() == DialogResult.OK)
				{
					CommonSettings.LastSaveDirectory = dialog.FileName;

					bool hasTimestamps = TryGetExportTimestampsUtc(events.Cast<IScheduleObject>(), out DateTime createTimeUtc, out DateTime changeTimeUtc);
					string extension = Path.GetExtension(dialog.FileName).ToLower();

					if(extension == ".pdf")
					{
						// PDF output goes straight through EventPrinter with a table view and
						// skips both the iCalendar exporter and the timestamp step.
						EventPrinter.PrintToPdf(owner as Control ?? UIUtils.FindMainForm(), null, events, new EventTableView(), dialog.FileName);
						return;
					}

					if(extension == ".html")
					{
						EventPrinter.SaveToHtml(owner as Control ?? UIUtils.FindMainForm(), null, events, new EventTableView(), dialog.FileName);
						return;
					}

					// iCalendar export for events shares the IcsExport path with tasks, as the
					// items are handed over as IScheduleObject.
					var export = new IcsExport<IScheduleObject>(events.Cast<IScheduleObject>().ToList(), dialog.FileName, false);
					using(formProgress form = new formProgress(Resources.UI.Schedule_base.SavingICalendarItem, export.ImportDataWorker, true))
					{
						form.ShowDialog();
					}

					if(extension == ".ics" && hasTimestamps)
					{
						TryApplyFileTimestamps(dialog.FileName, createTimeUtc, changeTimeUtc);
					}
				}
			}
		}

		/// <summary>
		/// Finds the earliest creation time and the latest modification time over all items, both
		/// in UTC. It returns false only when no item has either value. If only one kind exists,
		/// that value is used for both outputs. Example: created values of 2 May and 5 May with no
		/// modified values give create = change = 2 May. An empty sequence returns false with
		/// default outputs.
		/// </summary>
		private static bool TryGetExportTimestampsUtc(IEnumerable<IScheduleObject> items, out DateTime createTimeUtc, out DateTime changeTimeUtc)
		{
			DateTime? earliestCreated = null;
			DateTime? latestModified = null;

			foreach(IScheduleObject item in items)
			{
				DateTime? created = ToNullableUtc(item.Created);
				if(created.HasValue)
				{
					// Keeps the running minimum. The first value found is taken whatever it is,
					// because the accumulator starts as null.
					earliestCreated = !earliestCreated.HasValue || created.Value < earliestCreated.Value ? created.Value : earliestCreated.Value;
				}

				DateTime? modified = ToNullableUtc(item.LastModified);
				if(modified.HasValue)
				{
					// Keeps the running maximum, so the file's write time matches the most recent
					// change among the exported items.
					latestModified = !latestModified.HasValue || modified.Value > latestModified.Value ? modified.Value : latestModified.Value;
				}
			}

			if(!earliestCreated.HasValue && !latestModified.HasValue)
			{
				createTimeUtc = default;
				changeTimeUtc = default;
				return false;
			}

			// earliestCreated and latestModified cannot both be null here, so fallback always has
			// a value and .Value cannot throw.
			DateTime? fallback = earliestCreated ?? latestModified;
			createTimeUtc = earliestCreated ?? fallback.Value;
			changeTimeUtc = latestModified ?? fallback.Value;
			return true;
		}

		/// <summary>
		/// A default DateTime counts as "not set" and becomes null. Any other value goes through
		/// ToUniversalTime. In .NET that treats an Unspecified kind as local time and leaves a Utc
		/// kind unchanged.
		/// </summary>
		private static DateTime? ToNullableUtc(DateTime value)
		{
			if(value != default(DateTime))
			{
				return value.ToUniversalTime();
			}

			return null;
		}

		private static void TryApplyFileTimestamps(string fileName, DateTime createTimeUtc, DateTime changeTimeUtc)
		{
			// The export may have been cancelled or may have failed without creating the file. In
			// that case nothing is done and no exception is raised.
			if(!File.Exists(fileName))
			{
				return;
			}

			// Setting the times is best effort. IOException, UnauthorizedAccessException and
			// argument errors all derive from SystemException and are ignored, which leaves the
			// file with its default times.
			try
			{
				File.SetCreationTimeUtc(fileName, createTimeUtc);
				File.SetLastWriteTimeUtc(fileName, changeTimeUtc);
			}
			catch(SystemException)
			{
			}
		}

		/// <summary>
		/// Puts schedule items to the clipboard
		/// </summary>
		/// <param name="scheduleObjects">items to copy</param>
		/// <param name="cut">items are moved on paste</param>
		public static void CopyToClipboard<TScheduleObject>(IEnumerable<TScheduleObject> scheduleObjects, bool cut)
			where TScheduleObject : ScheduleItem<TScheduleObject>, IItemCreation<TScheduleObject, IScheduleRepositoryItem>, new()
		{
			Cursor.Current = Cursors.WaitCursor;

			ScheduleDataObject dataObject = ScheduleDataObject.Create(scheduleObjects);
			dataObject.PreferredDropEffect = cut ? DragDropEffects.Move : DragDropEffects.Copy;

			try
			{
				// The system clipboard can be locked by another process, and
				// Clipboard.SetDataObject then throws ExternalException. The copy is silently
				// dropped, and the cursor is still restored below.
				Clipboard.SetDataObject(dataObject);
			}
			catch(ExternalException)
			{
			}

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Thin pass-through to the shared implementation with the same generic constraint.
		/// </summary>
		public static TScheduleObject CreateNonrecurring<TScheduleObject>(TScheduleObject scheduleObject, Folder folder)
			where TScheduleObject : ScheduleItem<TScheduleObject>, IItemCreation<TScheduleObject, IScheduleRepositoryItem>, new()
		{
			return MailClient.Abstractions.UI.Schedule.CommonOperations.CreateNonrecurring(scheduleObject, folder);
		}

		/// <summary>
		/// Pass-through to the shared copy routine. ShowEditScheduleObjectDialog uses it to split a
		/// series by cloning the parent into the same folder.
		/// </summary>
		public static TScheduleObject CreateCopy<TScheduleObject>(TScheduleObject scheduleObject, Folder folder)
			where TScheduleObject : ScheduleItem<TScheduleObject>, IItemCreation<TScheduleObject, IScheduleRepositoryItem>, new()
		{
			return MailClient.Abstractions.UI.Schedule.CommonOperations.CreateCopy(scheduleObject, folder);
		}

		/// <summary>
		/// Pass-through that shifts an item by timeDiff through the shared implementation.
		/// </summary>
		public static void TimeShiftScheduleObject<TScheduleObject>(TScheduleObject scheduleObject, TimeSpan timeDiff)
			where TScheduleObject : ScheduleItem<TScheduleObject>, IItemCreation<TScheduleObject, IScheduleRepositoryItem>, new()
		{
			MailClient.Abstractions.UI.Schedule.CommonOperations.TimeShiftScheduleObject(scheduleObject, timeDiff);
		}

		/// <summary>
		/// Creates ics file name from the start date and summary of the item
		/// </summary>
		/// <param name="scheduleObject">event or task</param>
		/// <returns>valid file name</returns>
		public static string GenerateFilename(IScheduleObject scheduleObject)
		{
			// A blank or whitespace summary falls back to the literal "task" for task items or
			// composers and "event" for anything else. A non-blank summary is trimmed.
			string name = string.IsNullOrWhiteSpace(scheduleObject.Summary)
				? (scheduleObject is TaskItem || scheduleObject is TaskComposer ? "task" : "event")
				: scheduleObject.Summary.Trim();

			// Prefix, space and name are joined, trimmed, given ".ics" and then sanitized as a
			// whole. Example: summary " Team sync " gives the date prefix of StartLocal + " Team
			// sync.ics".
			return PathUtils.CreateValidFilename((PathUtils.GetDatePrefix(scheduleObject.StartLocal) + " " + name).Trim() + ".ics");
		}

		/// <summary>
		/// Moves or copies events to a folder, asks for the folder when none is given
		/// </summary>
		/// <param name="owner">dialog owner</param>
		/// <param name="events">events to move or copy</param>
		/// <param name="targetFolder">target folder or null to let user select</param>
		/// <param name="move">move instead of copy</param>
		public static void MoveOrCopyToFolder(IWin32Window? owner, IList<EventItem> events, Folder? targetFolder, bool move)
		{
			// With no target, the folder picker opens at the last event folder and accepts only
			// event folders. Cancelling it, or picking nothing, leaves targetFolder null, and the
			// method then does nothing.
			if(targetFolder == null)
			{
				using(formSelectFolder form = new formSelectFolder(formSelectFolder.LastSelectedEventFolder, FolderType.Event, false, false))
				{
					if(form.ShowDialog(owner) == DialogResult.OK && form.SelectedFolder != null)
					{
						targetFolder = form.SelectedFolder;
					}
				}
			}

			if(targetFolder != null)
			{
				try
				{
					if(move)
					{
						// The target is promoted in the move history before the command runs, so
						// it stays at the top even if the move later raises an error.
						Program.MoveToFolderHistory.AddOrMoveToTop(FolderType.Event, targetFolder);
						// A move goes through a command object that registers undo where possible.
						// A copy below runs as a cancellable long operation without undo.
						BaseMoveToFolderCommandFactory.Create(events, targetFolder, null, (AccountManager)Program.AccountManager, Program.Settings, Program.LongOperationService).SetUndoIfPossibleAndExecute();
					}
					else
					{
						Program.CopyToFolderHistory.AddOrMoveToTop(FolderType.Event, targetFolder);
						// The copy runs inside a long-operation form that supplies a cancellation
						// token to each CopyRange call.
						FormLongOperation.InitOperation(Resources.UI.Forms.CopyingItems, cancellationToken =>
						{
							// Events are grouped by source folder because CopyRange is called on
							// each source folder's own collection. A selection spanning three
							// calendars therefore makes three CopyRange calls to the same target.
							events.GroupBy(e => e.Folder).ToList().ForEach(g => g.Key.EventItems.CopyRange(g, targetFolder, cancellationToken, null));
						});
					}
				}
				catch(TargetInvocationException ex)
				{
					if(ex.InnerException is OperationException operationException)
					{
						MessageBox.Show(operationException.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					else
					{
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Moves or copies tasks to a folder, asks for the folder when none is given
		/// </summary>
		/// <param name="owner">dialog owner</param>
		/// <param name="tasks">tasks to move or copy</param>
		/// <param name="targetFolder">target folder or null to let user select</param>
		/// <param name="move">move instead of copy</param>
		public static void MoveOrCopyToFolder(IWin32Window? owner, IList<TaskItem> tasks, Folder? targetFolder, bool move)
		{
			// Task version of the event overload above. The flow is the same, with the task folder
			// type, the task folder history and the folders' TaskItems collections.
			if(targetFolder == null)
			{
				using(formSelectFolder form = new formSelectFolder(formSelectFolder.LastSelectedTaskFolder, FolderType.Task, false, false))
				{
					if(form.ShowDialog(owner) == DialogResult.OK && form.SelectedFolder != null)
					{
						targetFolder = form.SelectedFolder;
					}
				}
			}

			if(targetFolder != null)
			{
				try
				{
					if(move)
					{
						Program.MoveToFolderHistory.AddOrMoveToTop(FolderType.Task, targetFolder);
						// Moving tasks uses the same command factory as events, so undo support is
						// the same for both kinds.
						BaseMoveToFolderCommandFactory.Create(tasks, targetFolder, null, (AccountManager)Program.AccountManager, Program.Settings, Program.LongOperationService).SetUndoIfPossibleAndExecute();
					}
					else
					{
						Program.CopyToFolderHistory.AddOrMoveToTop(FolderType.Task, targetFolder);
						FormLongOperation.InitOperation(Resources.UI.Forms.CopyingItems, cancellationToken =>
						{
							// Grouping by source folder lets each folder's TaskItems collection
							// copy its own members into the target.
							tasks.GroupBy(t => t.Folder).ToList().ForEach(g => g.Key.TaskItems.CopyRange(g, targetFolder, cancellationToken, null));
						});
					}
				}
				catch(TargetInvocationException ex)
				{
					if(ex.InnerException is OperationException operationException)
					{
						MessageBox.Show(operationException.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					else
					{
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Opens edit form for schedule item, asks which part of a recurrence to edit
		/// </summary>
		/// <param name="item">item to edit</param>
		public static void ShowEditScheduleObjectDialog<TItem>(TItem item)
			where TItem : ScheduleItem<TItem>, IItemCreation<TItem, IScheduleRepositoryItem>, new()
		{
			TItem? itemToEdit;
			bool isSplit = false;
			Action? onSave = null;

			if(item.Type == RecurringItemType.Occurrence || item.Type == RecurringItemType.Exception)
			{
				// Occurrences and exceptions always trigger the "which part" prompt. Items that
				// are not recurring, and recurring masters, are edited directly.
				DialogRecurrenceChoice choice = AskScheduleRecurrence(item);

				if(choice == DialogRecurrenceChoice.All)
				{
					// "All" edits the series master. The as-cast gives null if the parent is not a
					// TItem, and then neither form branch below runs.
					itemToEdit = item.ParentItem as TItem;
				}
				else if(choice == DialogRecurrenceChoice.ThisOccurrence)
				{
					itemToEdit = item;
				}
				else if(choice == DialogRecurrenceChoice.ThisAndFuture)
				{
					// This-and-future needs the parent. The null-forgiving access assumes every
					// occurrence or exception has a ParentItem of the same type.
					TItem? parentItem = item.ParentItem as TItem;

					// When the chosen occurrence is the first one of the series, "this and future"
					// covers the whole series, so the master is edited directly without a split.
					if(item.RecurrenceIdUtc == parentItem!.StartUtc)
					{
						itemToEdit = parentItem;
					}
					else
					{
						// Otherwise the series is split. A copy of the master becomes the new
						// tail, and its recurrence starts at the occurrence's original time,
						// converted from the occurrence's recurrence-id zone to the copy's start
						// zone.
						itemToEdit = CreateCopy(parentItem, parentItem.Folder);
						itemToEdit.Recurrence!.RecurrenceStart = TimeZoneConvert.ConvertTimeToTimeZone(item.RecurrenceIdTimeZone, item.RecurrenceId, itemToEdit.StartTimeZone);
						// The original series is trimmed only inside onSave, so closing the form
						// without saving leaves the old series whole.
						onSave = () => TrimRecurrence(parentItem, item.RecurrenceIdUtc);
						// isSplit makes the forms receive the occurrence's folder as the target
						// folder for the new copy.
						isSplit = true;
					}
				}
				else
				{
					return;
				}
			}
			else
			{
				itemToEdit = item;
			}

			if(itemToEdit is EventItem eventItem)
			{
				// The event form gets the split folder and onSave. For a plain edit both are null
				// and the form edits the item in place.
				formEvent.ShowEventForm(eventItem, formEvent.InitialFocus.General, isSplit ? item.Folder : null, onSave);
				return;
			}

			if(itemToEdit is TaskItem taskItem)
			{
				// The task form gets the same split folder and save callback as the event form.
				formTask.ShowTaskForm(taskItem, isSplit ? item.Folder : null, onSave, formTask.FocusedUIItem.Unset);
			}
		}

		/// <summary>
		/// Asks user which part of a recurring item should be opened
		/// </summary>
		/// <param name="item">occurrence or exception of a recurring item</param>
		/// <returns>user's choice</returns>
		public static DialogRecurrenceChoice AskScheduleRecurrence<TItem>(TItem item)
			where TItem : ScheduleItem<TItem>, IItemCreation<TItem, IScheduleRepositoryItem>, new()
		{
			string itemName = "";
			bool supportsThisAndFuture = true;

			if(item is EventItem eventItem)
			{
				itemName = Resources.UI.Schedule_base.Event;
				// "This and future" is offered only when the item's account is a scheduling
				// account that supports it. Any other account type turns it off.
				supportsThisAndFuture = eventItem.Folder.Account is ISchedulingAccount account && account.SupportsThisAndFutureChange;
			}
			else if(item is TaskItem taskItem)
			{
				itemName = Resources.UI.Schedule_base.Task;
				supportsThisAndFuture = taskItem.Folder.Account is ISchedulingAccount account && account.SupportsThisAndFutureChange;
			}

			string content = Resources.UI_base.IsARecurring1DoYouWantNoFutureButton;
			ScheduleUserRole role = item.GetScheduleUserRole();

			List<TaskDialogButton> buttons =
			[
				new TaskDialogButton(100, Resources.UI_base.All),
				new TaskDialogButton(101, Resources.UI_base.ThisOccurrence)
			];

			if(role != ScheduleUserRole.Attendee && supportsThisAndFuture)
			{
				// The third button and its matching text are added only for users who are not
				// attendees, on accounts that support the change. Attendees see two buttons and
				// the "no future" text.
				buttons.Add(new TaskDialogButton(102, Resources.UI_base.ThisAndFuture));
				content = Resources.UI_base.IsARecurring1DoYouWant;
			}

			int result = new TaskDialog
			{
				WindowTitle = Application.ProductName.EnsureNotNull(),
				MainInstruction = string.Format(Resources.UI_base.OpeningRecurring0, itemName),
				Content = content,
				CommonButtons = TaskDialogCommonButtons.Cancel,
				Buttons = buttons.ToArray(),
				DefaultButton = 101,
				CustomMainIconList = MultiResImageResources.Repeat,
			}.Show();

			return result switch
			{
				100 => DialogRecurrenceChoice.All,
				101 => DialogRecurrenceChoice.ThisOccurrence,
				102 => DialogRecurrenceChoice.ThisAndFuture,
				_ => DialogRecurrenceChoice.Cancel
			};
		}

		/// <summary>
		/// Splits a series at an occurrence. It copies the master, trims the master to end before
		/// the occurrence, and starts the copy's recurrence at the occurrence's original time. It
		/// returns the copy, which the caller must still save.
		/// </summary>
		private static TItem SplitRecurrence<TItem>(TItem recurringItem, TItem splittingOccurrence)
			where TItem : ScheduleItem<TItem>, IItemCreation<TItem, IScheduleRepositoryItem>, new()
		{
			if(recurringItem == null)
			{
				// Argument checks come first, before any item is copied or trimmed, so a bad call
				// leaves the series unchanged.
				throw new ArgumentNullException(nameof(recurringItem));
			}

			if(splittingOccurrence == null)
			{
				throw new ArgumentNullException(nameof(splittingOccurrence));
			}

			if(recurringItem.Type != RecurringItemType.RecurringMaster)
			{
				// Only a recurring master has a Recurrence that can be trimmed and copied.
				throw new ArgumentException("recurringItem not recurring");
			}

			if(!(splittingOccurrence.ParentItem?.Equals(splittingOccurrence.ParentItem) ?? false))
			{
				throw new ArgumentException("recurringItem not parent of splittingOccurrence");
			}

			if(recurringItem.Folder == null)
			{
				// The copy is created in the master's folder, so a folder is required.
				throw new ArgumentException("recurringItem.Folder is null");
			}

			TItem newItem = CreateCopy(recurringItem, recurringItem.Folder);
			TrimRecurrence(recurringItem, splittingOccurrence.RecurrenceIdUtc);
			newItem.Recurrence!.RecurrenceStart = TimeZoneConvert.ConvertTimeToTimeZone(splittingOccurrence.RecurrenceIdTimeZone, splittingOccurrence.RecurrenceId, newItem.StartTimeZone);

			return newItem;
		}

		/// <summary>
		/// Ends recurrence before given time, removes the item when no occurrence is left
		/// </summary>
		/// <param name="recurringItem">recurring item</param>
		/// <param name="trimValueUtc">first occurrence to cut off</param>
		public static void TrimRecurrence<TItem>(TItem recurringItem, DateTime trimValueUtc)
			where TItem : ScheduleItem<TItem>, IItemCreation<TItem, IScheduleRepositoryItem>, new()
		{
			DateTime until = recurringItem.Recurrence!.Frequency >= RecurrenceFrequency.Daily
				? trimValueUtc.AddDays(-1)
				: trimValueUtc.AddSeconds(-1);

			if(until >= recurringItem.StartUtc)
			{
				// BeginUpdate and EndUpdate group the two rule changes into one update of the
				// item.
				recurringItem.BeginUpdate();
				// Count and Until are alternative end conditions, so Count is cleared before Until
				// is set. This keeps the old occurrence count from competing with the new end
				// date.
				recurringItem.Recurrence.Count = 0;
				recurringItem.Recurrence.Until = until;
				recurringItem.EndUpdate();
				return;
			}

			recurringItem.Folder.GetItems<TItem>().Remove(recurringItem);
		}

		/// <summary>
		/// Asks whether whole series or occurrences only should be pasted
		/// </summary>
		/// <returns>Yes for occurrences only, No for whole series, Cancel otherwise</returns>
		public static DialogResult ShowPasteRecurringObjectDialog<TItem>()
			where TItem : IScheduleObject
		{
			// The names stay empty when TItem is neither an event nor a task type, and the dialog
			// then formats with empty strings.
			string itemName = string.Empty;
			string itemsName = string.Empty;

			if(typeof(IEvent).IsAssignableFrom(typeof(TItem)))
			{
				itemName = Resources.UI.Schedule_base.Event;
				itemsName = Resources.UI.Schedule_base.Events;
			}
			else if(typeof(ITask).IsAssignableFrom(typeof(TItem)))
			{
				itemName = Resources.UI.Schedule_base.Task;
				itemsName = Resources.UI.Schedule_base.Tasks;
			}

			TaskDialog dialog = new TaskDialog();
			dialog.WindowTitle = Application.ProductName.EnsureNotNull();
			dialog.MainInstruction = string.Format(Resources.UI.Schedule_base.PastingRecurring, itemName);
			dialog.Content = string.Format(Resources.UI.Schedule_base.PasteWholeSeries, itemsName);
			dialog.CommonButtons = TaskDialogCommonButtons.Cancel;
			dialog.Buttons =
			[
				new TaskDialogButton(100, Resources.UI.Schedule_base.OcurrencesOnly),
				new TaskDialogButton(101, Resources.UI.Schedule_base.WholeSeries)
			];
			dialog.CustomMainIconList = MultiResImageResources.Repeat;

			// Result mapping: 100 occurrences only gives Yes, 101 whole series gives No, and
			// cancel or close gives Cancel.
			return dialog.Show() switch
			{
				100 => DialogResult.Yes,
				101 => DialogResult.No,
				_ => DialogResult.Cancel
			};
		}

		/// <summary>
		/// Asks whether whole series should be shifted in time
		/// </summary>
		/// <returns>Yes to shift, No otherwise, Cancel when dialog was cancelled</returns>
		public static DialogResult ShowTimeShiftRecurringObjectDialog<TItem>()
			where TItem : IScheduleObject
		{
			string itemName = string.Empty;
			string itemsName = string.Empty;

			if(typeof(IEvent).IsAssignableFrom(typeof(TItem)))
			{
				itemName = Resources.UI.Schedule_base.Event;
				itemsName = Resources.UI.Schedule_base.Events;
			}
			else if(typeof(ITask).IsAssignableFrom(typeof(TItem)))
			{
				itemName = Resources.UI.Schedule_base.Task;
				itemsName = Resources.UI.Schedule_base.Tasks;
			}

			TaskDialog dialog = new TaskDialog();
			dialog.WindowTitle = Application.ProductName.EnsureNotNull();
			dialog.MainInstruction = string.Format(Resources.UI.Schedule_base.ShiftingRecurring, itemName);
			dialog.Content = string.Format(Resources.UI.Schedule_base.ShiftingRecurringText, itemsName);
			dialog.CommonButtons = TaskDialogCommonButtons.Cancel;
			dialog.Buttons =
			[
				new TaskDialogButton(100, string.Format(Resources.UI.Schedule_base.ShiftYes, itemsName)),
				new TaskDialogButton(101, Resources.UI.Schedule_base.ShiftNo)
			];
			dialog.CustomMainIconList = MultiResImageResources.Repeat;

			// Result mapping: 100 shift the whole series gives Yes, 101 gives No, and cancel or
			// close gives Cancel.
			return dialog.Show() switch
			{
				100 => DialogResult.Yes,
				101 => DialogResult.No,
				_ => DialogResult.Cancel
			};
		}

		/// <summary>
		/// Asks user about deleting items and sorts them to items to delete and recurrences to trim
		/// </summary>
		/// <param name="itemType">type of deleted items</param>
		/// <param name="items">items selected for deletion</param>
		/// <param name="noConfirmation">skip delete confirmation</param>
		/// <param name="itemsToDelete">items to delete</param>
		/// <param name="recurringItemsToTrim">recurring items with the first occurrence to cut off</param>
		public static void FilterDeleteItemsAskUser<TItem>(ItemType itemType, IList<TItem> items, bool noConfirmation, out IList<TItem> itemsToDelete, out IDictionary<TItem, DateTime> recurringItemsToTrim)
			where TItem : IScheduleObject
		{
			// Both outputs are always assigned, so an early return leaves empty collections rather
			// than unassigned ones.
			itemsToDelete = new List<TItem>();
			recurringItemsToTrim = new Dictionary<TItem, DateTime>();

			// Null or empty input returns before any dialog is shown.
			if(items == null || items.Count == 0)
			{
				return;
			}

			if(!noConfirmation)
			{
				// The general delete confirmation names the item only when exactly one is
				// selected. Declining it returns both outputs empty.
				if(!UIUtils.AllowDelete(itemType, items.Count == 1 ? items.First().Summary : null))
				{
					return;
				}
			}

			// Counts the recurring instances in the selection. It is decremented before each
			// prompt, so the prompt reports how many recurring items remain after the current one.
			// Example: three selected occurrences show counts 2, 1 and 0.
			int remainingRecurring = items.Count(item => item.Type == RecurringItemType.Occurrence || item.Type == RecurringItemType.Exception);
			DialogRecurrenceChoice choiceForAll = DialogRecurrenceChoice.Cancel;
			bool doForAll = false;

			// Items are visited in time order, using the original recurrence id for exceptions.
			// Earlier occurrences are therefore handled first, and a "this and future" choice can
			// absorb later occurrences of the same series.
			foreach(TItem item in items.OrderBy(i => i.Type == RecurringItemType.Exception ? i.RecurrenceIdUtc : i.StartUtc))
			{
				DialogRecurrenceChoice choice;
				// The parent is read for every item. For items that are not recurring it is never
				// used, because only the item itself is added.
				TItem parentItem = (TItem)item.ParentItem!;

				if(item.Type == RecurringItemType.Occurrence || item.Type == RecurringItemType.Exception)
				{
					remainingRecurring--;

					// The occurrence is skipped without a prompt if its series is already fully
					// deleted (MinValue) or trimmed at an earlier time. Example: after choosing
					// this-and-future at 3 May, a selected 7 May occurrence of the same series is
					// skipped.
					if(recurringItemsToTrim.TryGetValue(parentItem, out DateTime trimValue) && (trimValue == DateTime.MinValue || trimValue < item.RecurrenceIdUtc))
					{
						continue;
					}

					// Once the user ticks "do the same for all", the stored choice is reused for
					// every later recurring item without prompting.
					if(!doForAll)
					{
						choiceForAll = PromptDeleteAction(item, remainingRecurring, out doForAll);
					}
					choice = choiceForAll;
				}
				else
				{
					// Items that are not recurring, and masters, are always deleted as they are.
					choice = DialogRecurrenceChoice.ThisOccurrence;
				}

				switch(choice)
				{
					case DialogRecurrenceChoice.ThisOccurrence:
						itemsToDelete.Add(item);
						break;
					case DialogRecurrenceChoice.All:
						// "All" deletes the master once, even when several of its occurrences were
						// selected. MinValue in the trim map marks the series as fully handled for
						// the skip check above.
						if(!itemsToDelete.Contains(parentItem))
						{
							itemsToDelete.Add(parentItem);
						}
						recurringItemsToTrim[parentItem] = DateTime.MinValue;
						break;
					case DialogRecurrenceChoice.ThisAndFuture:
						// "This and future" only records the cut time. The item itself is not
						// added to itemsToDelete.
						recurringItemsToTrim[parentItem] = item.RecurrenceIdUtc;
						break;
					case DialogRecurrenceChoice.Cancel:
						// Cancel at any prompt stops processing. Items gathered so far stay in the
						// outputs.
						return;
				}
			}

			// MinValue entries only served as markers during the loop. Those series are already in
			// itemsToDelete, so they are removed from the trim map, which is copied to a list
			// first so it can be changed while iterating.
			foreach(KeyValuePair<TItem, DateTime> entry in recurringItemsToTrim.Where(kv => kv.Value == DateTime.MinValue).ToList())
			{
				recurringItemsToTrim.Remove(entry);
			}

			// when all occurrences of a counted recurrence get deleted, the whole series is deleted instead
			var groupedParentItems = itemsToDelete
				.Where(s => new[] { RecurringItemType.Occurrence, RecurringItemType.Exception }.Contains(s.Type) && s.ParentItem != null && s.ParentItem.Recurrence.Count > 0)
				.GroupBy(s => s.ParentItem)
				.Select(g => new { ParentItem = g.Key, DeletingOccurences = g.Count() });

			foreach(var groupedParentItem in groupedParentItems)
			{
				TItem parentItem = (TItem)groupedParentItem.ParentItem!;
				// Occurrences already removed as exceptions plus those now being deleted. If they
				// equal the series' fixed Count, nothing would remain. Example: Count 5, 2
				// exception ids and 3 selected occurrences make 5, so the master is deleted
				// instead.
				int deletedCount = parentItem.Recurrence.ExceptionRecurrenceIds.Count + groupedParentItem.DeletingOccurences;

				if(parentItem.Recurrence.Count == deletedCount)
				{
					// The individual occurrences of that series are taken out, materialized first
					// so the list can be changed, and replaced by the master.
					foreach(TItem occurrence in itemsToDelete.Where(i => i.ParentItem == groupedParentItem.ParentItem).ToList())
					{
						itemsToDelete.Remove(occurrence);
					}
					itemsToDelete.Add(parentItem);
				}
			}
		}

		/// <summary>
		/// Shows the recurring-delete prompt for one item and reports through doForAll whether the
		/// verification box was ticked. otherCount is the number of recurring items still to come,
		/// and the box text appears only when it is above zero.
		/// </summary>
		private static DialogRecurrenceChoice PromptDeleteAction(IScheduleObject item, int otherCount, out bool doForAll)
		{
			string instruction = "";
			ScheduleUserRole role = ScheduleUserRole.None;
			bool supportsThisAndFuture = true;

			if(item is EventItem eventItem)
			{
				role = eventItem.GetScheduleUserRole();
				instruction = Resources.UI_base.DeleteRecurringEvent;
				// This-and-future is offered only when the account is a scheduling account that
				// supports it. Attendees never get it.
				supportsThisAndFuture = eventItem.Folder.Account is ISchedulingAccount account && account.SupportsThisAndFutureChange;
			}
			else if(item is TaskItem taskItem)
			{
				role = taskItem.GetScheduleUserRole();
				instruction = Resources.UI_base.DeleteRecurringTask;
				supportsThisAndFuture = taskItem.Folder.Account is ISchedulingAccount account && account.SupportsThisAndFutureChange;
			}

			string content = Resources.UI_base.IsARecurring2DoYouWantNoFutureButton;

			List<TaskDialogButton> buttons =
			[
				new TaskDialogButton(100, Resources.UI_base.All),
				new TaskDialogButton(101, Resources.UI_base.ThisOccurrence)
			];

			if(role != ScheduleUserRole.Attendee && supportsThisAndFuture)
			{
				buttons.Add(new TaskDialogButton(102, Resources.UI_base.ThisAndFuture));
				content = Resources.UI_base.IsARecurring2DoYouWant;
			}

			TaskDialog dialog = new TaskDialog
			{
				WindowTitle = Application.ProductName.EnsureNotNull(),
				MainInstruction = instruction,
				Content = content,
				CommonButtons = TaskDialogCommonButtons.Cancel,
				Buttons = buttons.ToArray(),
				DefaultButton = 101,
				VerificationFlagChecked = Program.Settings.ScheduleCommonOperationsDeleteDoTheSame,
				VerificationText = otherCount > 0 ? string.Format(Resources.UI_base.DoTheSameForAllOtherItemsCount, otherCount) : null,
				CustomMainIconList = MultiResImageResources.Repeat,
			};

			// Any of the three buttons saves the box state to settings and returns it as doForAll.
			// Cancel or close leaves the setting unchanged and never repeats automatically.
			switch(dialog.Show())
			{
				case 100:
					Program.Settings.ScheduleCommonOperationsDeleteDoTheSame = dialog.VerificationFlagChecked;
					doForAll = dialog.VerificationFlagChecked;
					return DialogRecurrenceChoice.All;
				case 101:
					Program.Settings.ScheduleCommonOperationsDeleteDoTheSame = dialog.VerificationFlagChecked;
					doForAll = dialog.VerificationFlagChecked;
					return DialogRecurrenceChoice.ThisOccurrence;
				case 102:
					Program.Settings.ScheduleCommonOperationsDeleteDoTheSame = dialog.VerificationFlagChecked;
					doForAll = dialog.VerificationFlagChecked;
					return DialogRecurrenceChoice.ThisAndFuture;
				default:
					doForAll = false;
					return DialogRecurrenceChoice.Cancel;
			}
		}

		/// <summary>
		/// Creates command moving items to trash, occurrences are removed by separate action
		/// </summary>
		/// <param name="toremove">items to remove</param>
		/// <param name="folder">folder of the items</param>
		/// <param name="removeAction">action removing occurrences, null when there are none</param>
		/// <returns>move to trash command or null when there is nothing to move</returns>
		public static ICommandWithUndo? CreateRemoveCommand<TItem>(IList<TItem> toremove, Folder folder, out Action? removeAction)
			where TItem : Item<TItem, IScheduleRepositoryItem>, IItemCreation<TItem, IScheduleRepositoryItem>, IScheduleObject, IPersistentIdProviderForUndo, new()
		{
			removeAction = null;
			List<TItem> occurrences = new List<TItem>();
			List<TItem> itemsToTrash = new List<TItem>();

			foreach(TItem item in toremove)
			{
				// Occurrences and exceptions are not moved to trash. They are collected for a
				// separate removal from the folder, which the caller runs through removeAction.
				if(item.Type == RecurringItemType.Occurrence || item.Type == RecurringItemType.Exception)
				{
					occurrences.Add(item);
				}
				else
				{
					itemsToTrash.Add(item);
				}
			}

			if(occurrences.Count > 0)
			{
				// The lambda captures the folder and the list. Nothing is removed until the caller
				// invokes it.
				removeAction = () => folder.GetItems<TItem>().RemoveRange(occurrences);
			}

			if(itemsToTrash.Count > 0)
			{
				// Only masters and plain items go through the trash command. The returned command
				// is null when the selection held only occurrences.
				return MoveToTrashCommand<TItem, IScheduleRepositoryItem>.Create(itemsToTrash, true, false, true, Program.Settings.MarkMessagesReadMovedToTrash, Program.LongOperationService, null, null);
			}

			return null;
		}

		/// <summary>
		/// English uses suffixes: 1st, 2nd, 3rd, then th, with 11, 12 and 13 (and 111, 112 and so
		/// on) always th. Example: 21 gives 21st, 112 gives 112th. Other UI languages get the
		/// number followed by a period, such as "3.".
		/// </summary>
		private static string Ordinal(int number)
		{
			if(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "en")
			{
				string text = number.ToString();

				if(number % 100 == 11 || number % 100 == 12 || number % 100 == 13)
				{
					return text + "th";
				}

				switch(number % 10)
				{
					case 1:
						text += "st";
						break;
					case 2:
						text += "nd";
						break;
					case 3:
						text += "rd";
						break;
					default:
						text += "th";
						break;
				}

				return text;
			}

			return number.ToString() + ".";
		}

		/// <summary>
		/// Creates human readable description of a recurrence rule
		/// </summary>
		/// <param name="rule">recurrence rule</param>
		/// <returns>description or null for unknown frequency</returns>
		public static string? GetRecurrencePreviewString(this IRecurrenceRule rule)
		{
			string? recurrence = null;

			// Interval 1 uses the singular texts with day details. Other intervals use the "every
			// N" texts and ignore ByDay and ByMonthDay.
			if(rule.Interval == 1)
			{
				switch(rule.Frequency)
				{
					case RecurrenceFrequency.Secondly:
						recurrence = Resources.UI.Schedule.Imip_base.Secondly;
						break;
					case RecurrenceFrequency.Minutely:
						recurrence = Resources.UI.Schedule.Imip_base.Minutely;
						break;
					case RecurrenceFrequency.Hourly:
						recurrence = Resources.UI.Schedule.Imip_base.Hourly;
						break;
					case RecurrenceFrequency.Daily:
						recurrence = Resources.UI.Schedule.Imip_base.Daily;
						break;
					case RecurrenceFrequency.Weekly:
						// A weekly rule names its day only when exactly one weekday is listed.
						// Several days, or none, give the generic weekly text.
						if(rule.ByDay.Count() == 1)
						{
							recurrence = string.Format(Resources.UI.Schedule.Imip_base.EveryDay, DateTimeUtils.DayOfWeekToString(rule.ByDay.First().Day));
						}
						else
						{
							recurrence = Resources.UI.Schedule.Imip_base.Weekly;
						}
						break;
					case RecurrenceFrequency.Monthly:
						// A single month-day other than -1 gives "every Nth". A value of -1 is not
						// handled here and falls to the weekday check or the generic monthly text.
						if(rule.ByMonthDay.Count() == 1 && rule.ByMonthDay.First() != -1)
						{
							recurrence = string.Format(Resources.UI.Schedule.Imip_base.EveryDayOfMonth, Ordinal(rule.ByMonthDay.First()));
						}
						else if(rule.ByDay.Count() == 1)
						{
							WeekDayNum weekDay = rule.ByDay.First();
							// OrderWeek -1 means the last such weekday of the month. Other values
							// are passed through Ordinal, for example 2 Tuesday gives the 2nd
							// Tuesday wording.
							if(weekDay.OrderWeek == -1)
							{
								recurrence = string.Format(Resources.UI.Schedule.Imip_base.EveryLastDayOfMonth, DateTimeUtils.DayOfWeekToString(weekDay.Day));
							}
							else
							{
								recurrence = string.Format(Resources.UI.Schedule.Imip_base.EveryDayOfMonth2, Ordinal(weekDay.OrderWeek), DateTimeUtils.DayOfWeekToString(weekDay.Day));
							}
						}
						else
						{
							recurrence = Resources.UI.Schedule.Imip_base.Monthly;
						}
						break;
					case RecurrenceFrequency.Yearly:
						recurrence = Resources.UI.Schedule.Imip_base.Yearly;
						break;
				}
			}
			else
			{
				switch(rule.Frequency)
				{
					// Second, minute and hour frequencies use the same text whatever the interval,
					// so "every 15 minutes" reads like "minutely".
					case RecurrenceFrequency.Secondly:
						recurrence = Resources.UI.Schedule.Imip_base.Secondly;
						break;
					case RecurrenceFrequency.Minutely:
						recurrence = Resources.UI.Schedule.Imip_base.Minutely;
						break;
					case RecurrenceFrequency.Hourly:
						recurrence = Resources.UI.Schedule.Imip_base.Hourly;
						break;
					case RecurrenceFrequency.Daily:
						recurrence = string.Format(Resources.UI.Schedule.Imip_base.EveryDays, rule.Interval);
						break;
					case RecurrenceFrequency.Weekly:
						recurrence = string.Format(Resources.UI.Schedule.Imip_base.EveryWeeks, rule.Interval);
						break;
					case RecurrenceFrequency.Monthly:
						recurrence = string.Format(Resources.UI.Schedule.Imip_base.EveryMonths, rule.Interval);
						break;
					case RecurrenceFrequency.Yearly:
						recurrence = string.Format(Resources.UI.Schedule.Imip_base.EveryYears, rule.Interval);
						break;
				}
			}

			// The phrase is prefixed with the "recurs" resource. A frequency not listed in the
			// switch leaves recurrence null, and the method returns null.
			if(recurrence != null)
			{
				return string.Format("{0} {1}", Resources.UI.Schedule.Imip_base.Recurs, recurrence);
			}

			return null;
		}

		/// <summary>
		/// Stores a lasting send preference only when the "don't ask me again" box was ticked.
		/// Choosing not to send first shows an explanation, then saves NeverSend. Event and task
		/// preferences are stored separately.
		/// </summary>
		private static void SaveImipActionChoiceDialogDefault(bool verificationFlagChecked, bool isEvent, bool send)
		{
			if(verificationFlagChecked)
			{
				var option = send
					? ScheduleItemInvitationOptions.AlwaysSend
					: ScheduleItemInvitationOptions.NeverSend;
				if(option == ScheduleItemInvitationOptions.NeverSend)
				{
					MessageBox.Show(isEvent
						? Resources.UI.Controls_base.NeverSendInviteExplanationEvent
						: Resources.UI.Controls_base.NeverSendInviteExplanationTask,
						Resources.UI.Controls_base.Confirmation, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				if(isEvent)
				{
					Program.Settings.EventInvitationSendingOption = option;
				}
				else
				{
					Program.Settings.TaskInvitationSendingOption = option;
				}
			}
		}

		/// <summary>
		/// Turns the split-button "with comment" result into a comment prompt. Entering a comment
		/// gives OK with the text. Cancelling the note dialog gives Cancel, so nothing is sent and
		/// no preference is saved. Results for items that are not events pass through unchanged.
		/// </summary>
		private static DialogResult ProcessCommentResponseOption(EventItem? eventItem, DialogResult result, out string? outComment)
		{
			outComment = null;

			if(eventItem == null)
			{
				return result;
			}

			if(result == (DialogResult)CommentRequiredDialogResult)
			{
				string? comment = CommonOperations.GetComment();
				outComment = comment;
				return comment != null ? DialogResult.OK : DialogResult.Cancel;
			}

			return result;
		}

		/// <summary>
		/// Get comment for invitation response
		/// </summary>
		public static string? GetComment(IWin32Window? owner = null)
		{
			// Opens a note editor with empty starting text. Its result, which may be null, is
			// returned unchanged.
			return FormEditNote.GetText(owner, string.Empty, Resources.UI.Schedule_base.EnterCommentTitle);
		}

		/// <summary>
		/// Show dialog for changes on loaded schedule item
		/// </summary>
		/// <param name="scheduleObject">loaded schedule item</param>
		/// <param name="action">action to process</param>
		/// <returns>whether the invitation mail should be sent and the comment entered by user</returns>
		public static Task<(bool shouldPerform, string? comment)> ShowImipActionChoiceDialog(IScheduleObject scheduleObject, ItipAction action)
		{
			// A declined response to an item that is already cancelled never prompts and is
			// reported as "don't send".
			if(scheduleObject.Status == ScheduleStatus.Cancelled && action.Type == ItipActionType.ParticipantDeclined)
			{
				return Task.FromResult<(bool shouldPerform, string? comment)>((false, null));
			}

			string? outComment = null;

			// The dialog runs on the UI thread through Marshalling, and the result is wrapped in a
			// Task that has already completed. outComment is the second tuple element. C#
			// evaluates tuple elements left to right, so it is read only after SafeInvoke has
			// returned.
			return Task.FromResult(
				(Marshalling.SafeInvoke(Marshalling.InvokeForm, () =>
				{
					EventItem? eventItem = scheduleObject as EventItem;
					bool isEvent = eventItem != null;

					ScheduleItemInvitationOptions option;
					var isStateResponseSupported = false;

					if(isEvent)
					{
						option = Program.Settings.EventInvitationSendingOption;
					}
					else
					{
						option = Program.Settings.TaskInvitationSendingOption;
					}

					// A stored AlwaysSend or NeverSend answers without a dialog. AlwaysSend skips
					// the comment option, so the returned comment stays null.
					if(option == ScheduleItemInvitationOptions.AlwaysSend)
					{
						return true;
					}
					if(option == ScheduleItemInvitationOptions.NeverSend)
					{
						return false;
					}

					// The comment variant of the send button is enabled only for events whose
					// account lists Comment among its supported response options.
					if(eventItem?.Folder.Account is ISchedulingAccount responseAccount)
					{
						if(responseAccount.SupportedResponseOptions.HasFlag(ItipProcessor.ItipResponseOptions.Comment))
						{
							isStateResponseSupported = true;
						}
					}

					var dialog = new TaskDialog
					{
						WindowTitle = Application.ProductName.EnsureNotNull(),
					};

					if(action.Type == ItipActionType.Invitation)
					{
						// A first-time scheduled item asks whether to send an invite. An item that
						// was already scheduled asks whether to send an update.
						if(scheduleObject.PreviouslyScheduled == false)
						{
							dialog.MainInstruction = Resources.UI.Schedule_base.AttendeesHaveBeenAdded;
							dialog.Content = Resources.UI.Schedule_base.AnInviteForThisItemShouldBeSentOut;
							dialog.Buttons =
							[
								new TaskDialogButton((int)DialogResult.OK, Resources.UI.Schedule_base.SendInvite),
								new TaskDialogButton((int)DialogResult.No, Resources.UI.Schedule_base.DontSendInvite)
							];
							dialog.MainIcon = MessageBoxIcon.Question;

							dialog.VerificationText = Resources.UI.Controls_base.DontAskMeAgain;
						}
						else
						{
							dialog.MainInstruction = Resources.UI.Schedule_base.ScheduleItemWasUpdated;
							dialog.Content = string.Format(Resources.UI.Schedule_base.ToInformNewOrExistingAttendees);
							dialog.Buttons =
							[
								new TaskDialogButton((int)DialogResult.OK, Resources.UI.Schedule_base.SendUpdate),
								new TaskDialogButton((int)DialogResult.No, Resources.UI.Schedule_base.DontSendUpdate)
							];
							dialog.MainIcon = MessageBoxIcon.Question;

							dialog.VerificationText = Resources.UI.Controls_base.DontAskMeAgain;
						}

						// Cancel (closing the dialog) is not stored as a preference. OK or No with
						// the box ticked becomes AlwaysSend or NeverSend.
						DialogResult result = (DialogResult)dialog.Show();

						if(result != DialogResult.Cancel)
						{
							SaveImipActionChoiceDialogDefault(dialog.VerificationFlagChecked, isEvent, result == DialogResult.OK);
						}

						return result == DialogResult.OK;
					}

					// A newly added attendee on an existing item gets the same send or don't-send
					// choice, worded for that attendee.
					if(action.Type == ItipActionType.AttendeeUpdate)
					{
						dialog.MainInstruction = string.Format(Resources.UI.Schedule_base.AttendeeHasBeenAdded);
						dialog.Content = string.Format(Resources.UI.Schedule_base.AttendeeShouldBeSentAnInvite);
						dialog.Buttons =
						[
							new TaskDialogButton((int)DialogResult.OK, Resources.UI.Schedule_base.SendInvite),
							new TaskDialogButton((int)DialogResult.No, Resources.UI.Schedule_base.DontSendInvite)
						];
						dialog.MainIcon = MessageBoxIcon.Question;

						dialog.VerificationText = Resources.UI.Controls_base.DontAskMeAgain;

						DialogResult result = (DialogResult)dialog.Show();

						if(result != DialogResult.Cancel)
						{
							SaveImipActionChoiceDialogDefault(dialog.VerificationFlagChecked, isEvent, result == DialogResult.OK);
						}

						return result == DialogResult.OK;
					}

					// All participation-status replies share one dialog whose send button may
					// offer a "with comment" split choice.
					if(action.Type == ItipActionType.ParticipantAccepted
								  || action.Type == ItipActionType.ParticipantDeclined
								  || action.Type == ItipActionType.ParticipationStatusUpdate
								  || action.Type == ItipActionType.TentativelyAccepted
								  || action.Type == ItipActionType.QuorumReached)
					{
						dialog.MainInstruction = string.Format(Resources.UI.Schedule_base.YourParticipationStatus);
						dialog.Content = string.Format(Resources.UI.Schedule_base.TheOrganizerShouldBeInformed);
						dialog.Buttons =
						[
							new TaskDialogButton((int)DialogResult.OK, Resources.UI.Schedule_base.SendUpdate,
								isStateResponseSupported
										? new[]
										{
											new Tuple<int, string>((int)DialogResult.OK, Resources.UI.Schedule_base.SendUpdate),
											new Tuple<int, string>(CommentRequiredDialogResult, Resources.UI.Schedule_base.SendUpdate + " " + Resources.UI.Schedule_base.WithComment)
										}
										: null, true),
							new TaskDialogButton((int)DialogResult.No, Resources.UI.Schedule_base.DontSendUpdate)
						];
						dialog.MainIcon = MessageBoxIcon.Question;

						dialog.VerificationText = Resources.UI.Controls_base.DontAskMeAgain;

						// A comment result (101) is converted first, so settings are saved with
						// the final OK or Cancel, not the raw button id.
						DialogResult result = ProcessCommentResponseOption(eventItem, (DialogResult)dialog.Show(), out string? comment);
						outComment = comment;

						if(result != DialogResult.Cancel)
						{
							SaveImipActionChoiceDialogDefault(dialog.VerificationFlagChecked, isEvent, result == DialogResult.OK);
						}

						return result == DialogResult.OK;
					}

					if(action.Type == ItipActionType.CounterProposal)
					{
						// Counter-proposals are dropped without a prompt when the event's or
						// task's account is a scheduling account that does not support them.
						// Accounts of other types still get the dialog.
						if(eventItem != null)
						{
							var account = eventItem.Folder.Account as ISchedulingAccount;

							if(account != null && !account.SupportsCounterProposal)
							{
								return false;
							}
						}

						if(scheduleObject is TaskItem taskItem)
						{
							var account = taskItem.Folder.Account as ISchedulingAccount;

							if(account != null && !account.SupportsCounterProposal)
							{
								return false;
							}
						}

						dialog.MainInstruction = string.Format(Resources.UI.Schedule_base.ScheduleItemWasUpdated);
						dialog.Content = string.Format(Resources.UI.Schedule_base.YouMayProposeChanges);
						dialog.Buttons =
						[
							new TaskDialogButton((int)DialogResult.OK, Resources.UI.Schedule_base.SendProposal),
							new TaskDialogButton((int)DialogResult.No, Resources.UI.Schedule_base.DontSendProposal)
						];
						dialog.MainIcon = MessageBoxIcon.Question;

						dialog.VerificationText = Resources.UI.Controls_base.DontAskMeAgain;

						DialogResult result = (DialogResult)dialog.Show();

						if(result != DialogResult.Cancel)
						{
							SaveImipActionChoiceDialogDefault(dialog.VerificationFlagChecked, isEvent, result == DialogResult.OK);
						}

						return result == DialogResult.OK;
					}

					// Cancellation of the whole item asks whether the attendees should be told.
					if(action.Type == ItipActionType.Cancellation)
					{
						dialog.MainInstruction = string.Format(Resources.UI.Schedule_base.ScheduleItemWasRemoved);
						dialog.Content = string.Format(Resources.UI.Schedule_base.MeetingAttendeesShouldBe);
						dialog.Buttons =
						[
							new TaskDialogButton((int)DialogResult.OK, Resources.UI.Schedule_base.SendCancellation),
							new TaskDialogButton((int)DialogResult.No, Resources.UI.Schedule_base.DontSendCancellation)
						];
						dialog.MainIcon = MessageBoxIcon.Question;

						dialog.VerificationText = Resources.UI.Controls_base.DontAskMeAgain;

						DialogResult result = (DialogResult)dialog.Show();

						if(result != DialogResult.Cancel)
						{
							SaveImipActionChoiceDialogDefault(dialog.VerificationFlagChecked, isEvent, result == DialogResult.OK);
						}

						return result == DialogResult.OK;
					}

					// Removing a single attendee asks whether that attendee should get a
					// cancellation.
					if(action.Type == ItipActionType.AttendeeCancellation)
					{
						dialog.MainInstruction = string.Format(Resources.UI.Schedule_base.AttendeeHasBeenRemoved);
						dialog.Content = string.Format(Resources.UI.Schedule_base.TheAttendeeShouldBeSent);
						dialog.Buttons =
						[
							new TaskDialogButton((int)DialogResult.OK, Resources.UI.Schedule_base.SendCancellation),
							new TaskDialogButton((int)DialogResult.No, Resources.UI.Schedule_base.DontSendCancellation)
						];
						dialog.MainIcon = MessageBoxIcon.Question;

						dialog.VerificationText = Resources.UI.Controls_base.DontAskMeAgain;

						DialogResult result = (DialogResult)dialog.Show();

						if(result != DialogResult.Cancel)
						{
							SaveImipActionChoiceDialogDefault(dialog.VerificationFlagChecked, isEvent, result == DialogResult.OK);
						}

						return result == DialogResult.OK;
					}

					// Action types not handled above throw from inside the marshalled delegate
					// instead of returning a default.
					throw new ArgumentOutOfRangeException(nameof(action));
				}), outComment));
		}

		/// <summary>
		/// Asks user to select a folder
		/// </summary>
		/// <param name="owner">owner of select folder dialog</param>
		/// <param name="account">account to folders one from which can folder be selected</param>
		/// <param name="currentFolder">currently paired folder</param>
		/// <param name="type">type of folder to create filter for filter dialog - event or task folder type</param>
		/// <param name="error">error to show when user selects folder of different account</param>
		/// <param name="folder">selected folder</param>
		/// <returns>true if folder was set</returns>
		public static bool ShowDefaultFolderDialog(IWin32Window? owner, IAccount account, Folder? currentFolder, FolderType type, string error, [NotNullWhen(true)] out Folder? folder)
		{
			using formSelectFolder form = new formSelectFolder(currentFolder, type, false, false);

			// The picker opens again after each rejected choice until the user accepts a valid
			// folder or cancels.
			while(form.ShowDialog(owner) == DialogResult.OK)
			{
				// A choice is accepted if it is no folder at all, or a folder of the given account
				// whose type flags overlap the requested type. Choosing no folder returns false
				// with folder null.
				if(form.SelectedFolder == null || (form.SelectedFolder.Account == account && (form.SelectedFolder.Type & type) != FolderType.None))
				{
					folder = form.SelectedFolder;
					return folder != null;
				}

				// A folder from another account or of the wrong kind shows the caller's error
				// message, and the loop repeats.
				MessageBox.Show(error, Resources.Accounts_base.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			folder = null;
			return false;
		}

		public static void OpenProposeNewTimeForm(IScheduleObject matchingObject, IWin32Window? owner = null)
		{
			// The work is posted to the UI thread with BeginInvoke, so the method returns before
			// the form or message appears.
			Marshalling.SafeBeginInvoke(Marshalling.InvokeForm, () =>
			{
				// A missing item or a recurring master counts as "not found" and shows an
				// information message. Occurrences and items that are not recurring open their
				// edit form.
				if(matchingObject != null && matchingObject.Type != RecurringItemType.RecurringMaster)
				{
					if(matchingObject is EventItem eventItem)
					{
						formEvent.ShowEventForm(eventItem, formEvent.InitialFocus.General, null, null);
						return;
					}

					if(matchingObject is TaskItem taskItem)
					{
						formTask.ShowTaskForm(taskItem, null, null, formTask.FocusedUIItem.Unset);
						return;
					}
				}
				else
				{
					MessageBox.Show(owner, Resources.UI.Schedule.Imip_base.ProposeNewTimeEventNotFound, Resources.UI.Schedule.Imip_base.ProposeNewTime, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			});
		}

		/// <summary>
		/// Changes GUI to reflect status of status for attendee
		/// </summary>
		public static void ContextMenuAttendeeUpdateState<TItem>(IEnumerable<TItem> items, ToolStripMenuItem? accept, ToolStripMenuItem? decline, ToolStripMenuItem? tentative, ToolStripMenuItem? completed, ToolStripMenuItem? inProcess, ToolStripSeparator? separator)
			where TItem : IItemWithFolder
		{
			// Each status found sets one bit, so the number of set bits tells whether the
			// selection shares a single status.
			uint bitflags = 0;
			// An empty selection starts as false, which hides every menu entry.
			bool isModified = items.Count() > 0;
			var areTasks = true;
			var isReadOnly = false;

			foreach(TItem item in items)
			{
				// The task-only entries need every item in the selection to be a task.
				areTasks &= item is ITask;
				if(GetAttendeeStatus(item, out StandardAttendeePartStatus status))
				{
					bitflags |= BitStatus(status);
				}
				else
				{
					// One item without a readable attendee status (for example the user is chair,
					// or the item is cancelled) hides all entries for the whole selection.
					isModified = false;
					break;
				}
				isReadOnly |= item.Folder.IsReadOnly;
			}

			// Any item in a read-only folder hides the menu entries too.
			isModified &= !isReadOnly;

			if(isModified)
			{
				var popCount = ((uint)BitOperations.PopCount(bitflags));
				// One shared status shows a check. Mixed statuses show the indeterminate mark on
				// every status present. Example: one accepted and one declined item mark both
				// Accept and Decline as indeterminate.
				CheckState state = popCount == 1 ? CheckState.Checked : CheckState.Indeterminate;

				if(accept != null)
				{
					accept.CheckState = (bitflags & BitStatus(StandardAttendeePartStatus.Accepted)) != 0 ? state : CheckState.Unchecked;
				}
				if(decline != null)
				{
					decline.CheckState = (bitflags & BitStatus(StandardAttendeePartStatus.Declined)) != 0 ? state : CheckState.Unchecked;
				}
				if(tentative != null)
				{
					tentative.CheckState = (bitflags & BitStatus(StandardAttendeePartStatus.Tentative)) != 0 ? state : CheckState.Unchecked;
				}
				// Completed and In-process check states are set only when every item is a task.
				// Their visibility below follows the same rule.
				if(areTasks)
				{
					if(completed != null)
					{
						completed.CheckState = (bitflags & BitStatus(StandardAttendeePartStatus.Completed)) != 0 ? state : CheckState.Unchecked;
					}
					if(inProcess != null)
					{
						inProcess.CheckState = (bitflags & BitStatus(StandardAttendeePartStatus.InProcess)) != 0 ? state : CheckState.Unchecked;
					}
				}
			}

			if(accept != null)
			{
				accept.Visible = isModified;
			}
			if(decline != null)
			{
				decline.Visible = isModified;
			}
			if(tentative != null)
			{
				tentative.Visible = isModified;
			}
			if(completed != null)
			{
				completed.Visible = isModified && areTasks;
			}
			if(inProcess != null)
			{
				inProcess.Visible = isModified && areTasks;
			}
			if(separator != null)
			{
				separator.Visible = isModified;
			}
		}

		/// <summary>
		/// Maps a status to a single bit, using the enum value as the shift. Example: a status with
		/// value 3 gives 8.
		/// </summary>
		private static uint BitStatus(StandardAttendeePartStatus status)
		{
			return ((uint)1) << ((int)status);
		}

		private static bool GetAttendeeStatus<TItem>(TItem item, out StandardAttendeePartStatus status)
			where TItem : IItemWithFolder
		{
			// For events, any role other than Chair counts. A user with no attendee entry is shown
			// as NeedsAction.
			if(item is EventItem eventItem && eventItem.Status != ScheduleStatus.Cancelled
				&& eventItem.GetScheduleUserRole(out _, out Attendee? attendee) != ScheduleUserRole.Chair)
			{
				if(attendee == null)
				{
					status = StandardAttendeePartStatus.NeedsAction;
				}
				else
				{
					status = attendee.PartStatus.PartStatus;
				}
				return true;
			}
			// Tasks count only when the user's role is exactly Attendee. The attendee is then
			// taken as present.
			if(item is TaskItem taskItem && taskItem.Status != ScheduleStatus.Cancelled
				&& taskItem.GetScheduleUserRole(out _, out Attendee? taskAttendee) == ScheduleUserRole.Attendee)
			{
				status = taskAttendee!.PartStatus.PartStatus;
				return true;
			}

			// Reporting false with Unknown makes the caller hide the status entries.
			status = StandardAttendeePartStatus.Unknown;
			return false;
		}

		private static bool SetAttendeeStatus<TItem>(TItem item, StandardAttendeePartStatus status)
			where TItem : ScheduleItem<TItem>, IItemCreation<TItem, IScheduleRepositoryItem>, new()
		{
			if(item.GetScheduleUserRole(out ISchedulingAccount? account, out Attendee? oldAttendee) != ScheduleUserRole.Chair)
			{
				try
				{
					item.BeginUpdate();

					if(oldAttendee != null)
					{
						// Attendees are replaced rather than edited: the old entry is removed and
						// a copy with the new status and the account's SentBy address is added.
						item.Attendees.Remove(oldAttendee);
						item.Attendees.Add(oldAttendee.WithPartStatus(new AttendeePartStatus(status)).WithSentBy(account?.SentByAddress));
					}
					else
					{
						// With no existing entry, one is created for the account's primary user
						// address, but only when the folder's account is a scheduling account that
						// returns such an address.
						if(item.Folder.Account is ISchedulingAccount schedulingAccount && schedulingAccount.GetPrimaryUserAddress(item) is Uri primaryUserAddress)
						{
							oldAttendee = new Attendee(
								null,
								primaryUserAddress,
								new AttendeeType(StandardAttendeeType.Individual),
								new AttendeeRole(StandardAttendeeRole.Chair),
								new AttendeePartStatus(status),
								true,
								Array.Empty<Uri>(),
								Array.Empty<Uri>(),
								null,
								0,
								DateTime.MinValue);
							item.Attendees.Add(oldAttendee);
						}
					}

					// automatically set event as busy when the user accepts the invitation
					if(status == StandardAttendeePartStatus.Accepted || status == StandardAttendeePartStatus.Tentative)
					{
						// Accepting or tentatively accepting makes a free (transparent) item busy.
						// Declining leaves transparency as it is.
						if(item.Transparency == ScheduleTransparency.Transparent)
						{
							item.Transparency = ScheduleTransparency.Opaque;
						}
					}

					item.EndUpdate();

					return true;
				}
				catch(OperationException p)
				{
					// An OperationException from the item update shows a warning and returns
					// false.
					MessageBox.Show(p.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			return false;
		}

		public static void AttendeeSetState<TItem>(IEnumerable<TItem> items, StandardAttendeePartStatus status)
			where TItem : ScheduleItem<TItem>, IItemCreation<TItem, IScheduleRepositoryItem>, new()
		{
			foreach(TItem item in new List<TItem>(items))
			{
				if(!item.Folder.IsReadOnly)
				{
					SetAttendeeStatus(item, status);
				}
			}
		}

		/// <summary>
		/// Checks whether any of changed properties is not only a synchronization or reminder one
		/// </summary>
		/// <param name="properties">names of changed properties</param>
		/// <returns>true if a relevant property has changed</returns>
		public static bool RelevantPropertyChange(this IReadOnlyList<string> properties)
		{
			var hasRelevant = false;

			// Returns true as soon as any name falls outside the listed sync, identity and
			// reminder properties, although the loop continues to the end. An empty list returns
			// false.
			foreach(var p in properties)
			{
				if(p != "uniqueId"
				   && p != "versionId"
				   && p != "syncFlags"
				   && p != "syncFolder"
				   && p != "nextReminder"
				   && p != "nextRemindedOccurrence"
				   && p != "overriddenOccurrenceIds"
				   && p != "componentUid"
				   && p != "componentSequence"
				   && p != "componentDtStamp")
				{
					hasRelevant = true;
				}
			}

			return hasRelevant;
		}

		/// <summary>
		/// Sets color to folder with warning message for read-only folders
		/// </summary>
		/// <param name="folder">folder to set color to</param>
		/// <param name="color">color to set to folder, Color.Transparent will set to none</param>
		public static void SetFolderColorWithWarning(Folder? folder, Color color)
		{
			try
			{
				if(folder != null)
				{
					// Color.Transparent clears the folder color (null). Any other color is stored
					// as its ARGB integer.
					folder.Color = color != Color.Transparent ? color.ToArgb() : (int?)null;
				}
			}
			catch(OperationException)
			{
				// A failed color change is reported as a read-only or unsynchronized folder
				// warning, not thrown.
				MessageBox.Show(Resources.UI_base.WarningFolderReadOnly, Resources.UI_base.FolderWasntSynchronized, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Maps Imip schedule status to translated Task status
		/// </summary>
		/// <param name="status">Imip schedule object status</param>
		/// <returns>matching task status</returns>
		public static string MapScheduleStatusToTaskStatus(ScheduleStatus status)
		{
			// Cancelled maps to the "deferred" text and RequiresAction to "waiting on someone
			// else". Any status not listed maps to "not started".
			return status switch
			{
				ScheduleStatus.InProcess => Resources.UI.Tasks.UserStatusInProgress,
				ScheduleStatus.Completed => Resources.UI.Tasks.UserStatusCompleted,
				ScheduleStatus.Cancelled => Resources.UI.Tasks.UserStatusDeferred,
				ScheduleStatus.RequiresAction => Resources.UI.Tasks.UserStatusWaitingOnSomeoneElse,
				_ => Resources.UI.Tasks.UserStatusNotStarted
			};
		}

		public static Dictionary<IOnlineMeetingProvider, string> GetOnlineMeetingProvidersForFolder(Folder folder)
		{
			// Passes the program's online meeting manager to the shared lookup.
			return MailClient.Abstractions.UI.Schedule.CommonOperations.GetOnlineMeetingProvidersForFolder(Program.OnlineMeetingManager, folder);
		}

		public static bool ScheduleOnlineMeeting(EventItem eventItem, Folder? folder, IOnlineMeetingProvider provider, OnlineMeetingOptions onlineMeetingOptions)
		{
			// The asynchronous scheduling runs as a blocking long operation. Its result carries an
			// error message when scheduling failed.
			var errorMessage = Program.LongOperationService.AwaitTaskAsLongOperation(Resources.UI.Forms.FormEventPleaseWaitOnlineMeetingTitle,
				async (ct) => await MailClient.Abstractions.UI.Schedule.CommonOperations.ScheduleOnlineMeeting(eventItem, folder, provider, onlineMeetingOptions, ct).ConfigureAwait(false));

			// A non-null error message is shown and reported as false. A null result or null
			// message counts as success.
			if(errorMessage?.ErrorMessage != null)
			{
				MessageBox.Show(errorMessage.ErrorMessage, MailClient.Schedule.Resources.UI_base.PleaseWaitOnlineMeetingTitle);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Forwards schedule items as mail with an ics attachment.
		/// </summary>
		/// <param name="items">items to forward</param>
		/// <param name="subject">mail subject</param>
		/// <param name="innerHtmlText">mail body</param>
		/// <param name="mailAccount">preferred sending account</param>
		public static void ForwardAsiCal(ICollection<IScheduleObject> items, string subject, string innerHtmlText, MailAccount? mailAccount = null)
		{
			// Only a single item names the attachment after its summary. Several items, or a blank
			// summary, use the generic file name.
			string name = items.Count == 1 ? PathUtils.CreateValidFilename(items.First().Summary) : string.Empty;
			if(string.IsNullOrEmpty(name.Trim()))
			{
				name = Resources.UI.Schedule_base.ScheduleItemFileName;
			}
			// The file goes into a freshly created temporary subfolder, so items with the same
			// name from different forwards do not clash.
			string path = Path.Combine(TemporaryFilesManager.CreateTemporarySubfolder(), name) + ".ics";
			var export = new IcsExport<IScheduleObject>(items, path, true);
			// The export finishes inside the modal progress form before the mail window is
			// created, so the attachment exists when it is added.
			using(formProgress form = new formProgress(Resources.UI.Schedule_base.SavingICalendarItem, export.ImportDataWorker, true))
			{
				form.ShowDialog();
			}
			// An empty recipient list opens a new message with the given subject and HTML body
			// from the chosen compose account. The message is then shown without being sent.
			var f = formSendMail.CreateNew([], subject, innerHtmlText,
				UIUtils.PickMailComposeAccount(mailAccount));
			f.AddAttachmentsSafe([path]);
			f.Show();
		}

		public static bool IsRelevantScheduleChange(IReadOnlyList<string> propertyNames)
		{
			// Pass-through to the shared check of which property changes matter for scheduling.
			return MailClient.Abstractions.UI.Schedule.CommonOperations.IsRelevantScheduleChange(propertyNames);
		}

		public static StringBuilder? GenerateBase64CalendarImage(this IViewProvider viewProvider, EventItem evnt, bool eventExists, CalendarControlCache controlCache)
		{
			try
			{
				// Only views that can be filtered are drawn. Any other view gives null.
				if(viewProvider is not IFilterableViewProvider folder)
				{
					return null;
				}

				// Trash and temporary folders are excluded from the snapshot.
				NotQuery query = new NotQuery(new FolderFlagsQuery(FolderFlags.Trash | FolderFlags.Temporary));
				// The day view scrolls to start one hour before the event's local start, so the
				// event is not drawn at the very top edge.
				controlCalendar calendar = controlCache.GetCalendar(folder.CreateFilteredViewProvider(query), evnt.StartLocal, new TimeSpan(evnt.StartLocal.Hour - 1, evnt.StartLocal.Minute, 0));
				// All-day events sit in the header, so the view scrolls instead to the first timed
				// event on the same date, again one hour earlier, when there is one.
				if(ScheduleUtils.IsAllDay(evnt))
				{
					if(calendar.EventsToShow?.Any() == true)
					{
						var firstDayGroups = calendar.EventsToShow.FirstOrDefault(e => !ScheduleUtils.IsAllDay(e) && e.StartLocal.Date == evnt.Start.Date);
						if(firstDayGroups != null)
						{
							calendar.SelectedDate = firstDayGroups.StartLocal;
							calendar.WeekStartHour = new TimeSpan(firstDayGroups.StartLocal.Hour - 1, firstDayGroups.StartLocal.Minute, 0);
						}
					}
				}

				ThemeSetter.SetThemeForControl(calendar, ThemeManager.Instance.GetActiveTheme(calendar));

				if(!eventExists && calendar.EventsToShow != null)
				{
					//to prevent ics output of new item in calendar
					evnt.DataObject.Flags |= ScheduleObjectFlags.DontProcessiTip;
					// For a recurring master, only its first occurrence inside the small window
					// after the recurrence start is added. If none is generated, no image is
					// produced.
					if(evnt.Type == RecurringItemType.RecurringMaster)
					{
						var occurrences = evnt.Recurrence!.GenerateOccurrences([new TimeInterval(evnt.Recurrence.RecurrenceStart.AddSeconds(1), (evnt.Recurrence.RecurrenceStart + evnt.Recurrence.RecurrenceDuration).AddSeconds(1))], 1);
						if(occurrences.Count < 1)
						{
							return null;
						}

						// The collection expression builds a new list with the extra item,
						// replacing EventsToShow rather than adding to the existing list.
						calendar.EventsToShow = [.. calendar.EventsToShow, new EventItem(evnt, occurrences[0], evnt.RecurrenceIdTimeZone)];
					}
					else
					{
						calendar.EventsToShow = [.. calendar.EventsToShow, evnt];
					}
				}

				// The bitmap matches the control's scaled size, so the drawing keeps the cache's
				// scale factor.
				Bitmap bitmapToSave = new Bitmap(calendar.Size.Width, calendar.Size.Height);
				// The wParam is the target DPI from the horizontal scale. Example: scale 1.5 gives
				// 144.
				Win32.SendMessage(calendar.Handle, 0x2E2, (nint)(controlCache.ScaleFactor.Width * 96), 0); // WM_DPICHANGED_BEFOREPARENT

				calendar.DrawToBitmap(bitmapToSave, new Rectangle(0, 0, bitmapToSave.Width, bitmapToSave.Height));
				// A scaled drawing is shrunk back to the fixed snapshot size. The full-size bitmap
				// is disposed once the resized copy replaces it.
				if(controlCache.ScaleFactor.Width != 1.0f || controlCache.ScaleFactor.Height != 1.0f)
				{
					Bitmap resizedBitmap = (Bitmap)CommonPaintUtils.ResizeImage(bitmapToSave, ImipUserInterface.CALENDAR_SNAPSHOT_SIZE);
					bitmapToSave.Dispose();
					bitmapToSave = resizedBitmap;
				}

				StringBuilder builder = new StringBuilder();
				// The PNG is written as Base64 into the builder, and the bitmap is released
				// afterwards.
				bitmapToSave.SaveAsBase64(builder, ImageFormat.Png);
				bitmapToSave.Dispose();
				return builder;
			}
			catch
			{
				// Any failure while building the snapshot gives null instead of an exception.
				return null;
			}
		}

		public static IViewProvider? GetFoldersForImipFreeBusy(ItipMessage result)
		{
			CalendarsInIMIPPreview option = Program.Settings.CalendarsIMIPPreviewOption;
			// With the preferred-account option, the folders come from the main window's event
			// folder selection. The result is null if there is no main window or its handler is of
			// another type.
			if(option == CalendarsInIMIPPreview.PreferedAccountInMailFolderTree)
			{
				var mainForm = UIUtils.FindMainForm();
				if(mainForm == null)
				{
					return null;
				}

				if(mainForm.GetFolderSelectHandlerByType(FolderType.Event) is not formMain.EventFolderSelectHandler handler)
				{
					return null;
				}
				else
				{
					return handler.SelectedEventFolderHelper;
				}
			}
			else
			{
				// Every other option is resolved by the shared implementation from the iTIP
				// message.
				return MailClient.Abstractions.UI.Schedule.CommonOperations.GetFoldersForImipFreeBusy(result, option);
			}
		}

		/// <summary>
		/// Keeps one off-screen calendar control for repeated snapshots and disposes it with the
		/// cache. Callers use the returned control but must not dispose it themselves.
		/// </summary>
		public class CalendarControlCache : IDisposable
		{
			private controlCalendar? controlCalendar;

			/// <summary>
			/// Scale applied to the snapshot size when the control is first created. Later calls
			/// keep that size.
			/// </summary>
			public SizeF ScaleFactor { get; }

			public CalendarControlCache(SizeF scaleFactor)
			{
				this.ScaleFactor = scaleFactor;
			}

			public controlCalendar GetCalendar(IViewProvider folder, DateTime selectedDate, TimeSpan weekStartHour)
			{
				// After the first call, the same control is reused. Only folder, date and start
				// hour change, grouped in one update.
				if(this.controlCalendar != null)
				{
					this.controlCalendar.BeginUpdate();
					this.controlCalendar.Folder = folder;
					this.controlCalendar.SelectedDate = selectedDate;
					this.controlCalendar.WeekStartHour = weekStartHour;
					this.controlCalendar.EndUpdate();

					return this.controlCalendar;
				}

				this.controlCalendar = new controlCalendar();
				// The control is built at the fixed snapshot size multiplied by the scale.
				// Example: scale 2.0 doubles both width and height.
				this.controlCalendar.Size = new Size((int)(ImipUserInterface.CALENDAR_SNAPSHOT_SIZE.Width * this.ScaleFactor.Width), (int)(ImipUserInterface.CALENDAR_SNAPSHOT_SIZE.Height * this.ScaleFactor.Height));
				this.controlCalendar.IsWeatherEnabled = false;
				this.controlCalendar.DisplayVerticalLines = false;
				this.controlCalendar.DisplayWeekHeaderTopLine = false;
				this.controlCalendar.PaintSelection = false;
				this.controlCalendar.Folder = folder;
				this.controlCalendar.ActualViewType = controlCalendar.ViewType.Day;
				this.controlCalendar.WeekView.FreeRightEventSpace = 0;
				this.controlCalendar.WeekView.SingleDayOnlyHeader = true;
				this.controlCalendar.SelectedDate = selectedDate;
				this.controlCalendar.WeekStartHour = weekStartHour;
				// A zero-width scrollbar and the options above keep the drawn image free of
				// interactive parts and extra margins.
				this.controlCalendar.scrollBar.Width = 0;
				return this.controlCalendar;
			}

			public void Dispose()
			{
				// Disposes the cached control if one was ever created. A cache that was never used
				// disposes nothing.
				this.controlCalendar?.Dispose();
			}
		}
		#endregion
	}
}
