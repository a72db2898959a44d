/*
 * Handlers behind the to-do sidebar's context menu, keyboard shortcuts and drag and drop, which
 * sort the active or selected items by kind (mail, task, event, contact) and pass each group to
 * the matching CommonOperations or printer helpers. Menu commands work on ActiveItems, while
 * keyboard commands and clipboard copy work on SelectedItems. Dropping tasks onto a date group
 * moves their due dates, and dropping mails creates one new task per mail. Move and copy route
 * through MoveOrCopyToFolder, and deletion through UIUtils.DeleteItemsWithUndo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using MailClient.UI.Mail;
using MailClient.UI.Controls.ControlSidebar;
using MailClient.Contact;
using MailClient.Mail;
using MailClient.Schedule;
using MailClient.Schedule.Event;
using MailClient.Schedule.Recurrence;
using MailClient.Schedule.Task;
using MailClient.Storage;
using MailClient.UI.DataObjects;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Schedule;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Views;
using MailClient.UI.Mail;
using MailClient.UI.Schedule;
using System.Collections.Generic;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.ErrorReporter;
using MailClient.UI.Controls.Calendar;
using MailClient.UI.Forms;
using System.Linq;
using MailClient.Common.UI.Controls;
using MailClient.Categories;
using MailClient.Storage.Application.Event;
using MailClient.UI.Categories;
using CommonOperations = MailClient.UI.Mail.CommonOperations;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Controls.RightSpine
{
	public partial class ControlSidebarBoxToDo : ControlSidebarBox, IUIDispatcher, ICategoryGroupEditable, ISidebarDatagridContainer
	{
		/// <summary>
		/// Counts the 1 bits by adding them in parallel: first within each 2-bit pair, then within
		/// each 4-bit field, then within each byte. The multiply then adds all four byte counts
		/// into the top byte, which the shift by 24 brings down. Example for 7 (binary 111): the
		/// first step gives 6, whose pairs hold counts 2 and 1. The second step gives 2 + 1 = 3.
		/// The multiply gives 0x03030303, and shifting by 24 leaves 3.
		/// </summary>
		private static int NumberOfSetBits(int i)
		{
			i -= ((i >> 1) & 0x55555555);
			i = (i & 0x33333333) + ((i >> 2) & 0x33333333);
			return (((i + (i >> 4)) & 0x0F0F0F0F) * 0x01010101) >> 24;
		}
		
		private void menuItem_Context_ExpandAll_Click(object sender, EventArgs e)
		{
			controlDataGrid.ExpandAll();
		}

		private void menuItem_Context_CollapseAll_Click(object sender, EventArgs e)
		{
			controlDataGrid.CollapseAll();
		}

		/// <summary>
		/// Prints each kind of item with its own printer, so a mixed selection can start up to four
		/// print jobs.
		/// </summary>
		private void menuItem_Context_Print_Click(object sender, EventArgs e)
		{
			var mails = new List<IMail>();
			var tasks = new List<ITask>();
			var events = new List<IEvent>();
			var contacts = new List<IContact>();
			
			foreach (var item in ActiveItems)
			{
				if (item is IMail mail)
				{
					mails.Add(mail);
				}
				else if (item is ITask task)
				{
					tasks.Add(task);
				}
				else if (item is IEvent @event)
				{
					events.Add(@event);
				}
				else if (item is IContact contact)
				{
					contacts.Add(contact);
				}
			}
			
			// Mail printing runs outside the try, so an InvalidPrinterException from it is not
			// turned into the warning box below.
			if (mails.Count > 0)
			{
				Printing.Mail.MailPrinter.PrintMultiple(this, mails, true);
			}

			try
			{
				if (tasks.Count > 0)
				{
					// A single task is printed in the detail view and several tasks in the table
					// view.
					Printing.Task.TaskPrinter.PrintMultiple(
						this, tasks,
						tasks.Count == 1 ? (Printing.Task.TaskPrintView) new Printing.Task.TaskDetailView() : new Printing.Task.TaskTableView(),
						true);
				}

				if (events.Count > 0)
				{
					Printing.Event.EventPrinter.PrintMultiple(this, null, events, new Printing.Event.EventTableView(), true);
				}

				if (contacts.Count > 0)
				{
					Printing.Contact.ContactPrinter.PrintMultiple(this, contacts, new Printing.Contact.ContactCardView(), true);
				}
			}
			catch (System.Drawing.Printing.InvalidPrinterException ex)
			{
				MessageBox.Show(this,
                    string.Format(Resources.UI.Forms.CannotPrint, ex.Message), Resources.UI.Forms.ErrorTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		
		/// <summary>
		/// Every context menu reply or forward passes true as the first argument, while the
		/// matching keyboard shortcuts in controlDataGrid_ProcessCommandKeys pass false.
		/// </summary>
		private void menuItem_Context_Reply_Click(object sender, EventArgs e)
		{
			PerformMailAction(true, CommonOperations.MailActionType.Reply);
		}

		private void menuItem_Context_ReplyAll_Click(object sender, EventArgs e)
		{
			PerformMailAction(true, CommonOperations.MailActionType.ReplyAll);
		}

		private void menuItem_Context_Forward_Click(object sender, EventArgs e)
		{
			PerformMailAction(true, CommonOperations.MailActionType.Forward);
		}
		
		private void menuItem_Context_ForwardAppended_Click(object sender, EventArgs e)
		{
			PerformMailAction(true, CommonOperations.MailActionType.ForwardWithCustomSetting);
		}

		private void menuItem_Context_ForwardAsAttachment_Click(object sender, EventArgs e)
		{
			PerformMailAction(true, CommonOperations.MailActionType.ForwardAsAttachment);
		}

		private void menuItem_Context_ForwardAsOriginal_Click(object sender, EventArgs e)
		{
			PerformMailAction(true, CommonOperations.MailActionType.ForwardAsOriginal);
		}

		private void menuItem_Context_Resend_Click(object sender, EventArgs e)
		{
			PerformMailAction(true, CommonOperations.MailActionType.Resend);
		}
		
		private void menuItem_Context_MoveToFolder_Click(object sender, EventArgs e)
		{
			MoveToFolder();
		}
		
		private void menuItem_Context_ShowMailHeader_Click(object sender, EventArgs e)
		{
			// Acts only when the focused row is a mail. The header view is shown only if
			// CreateMailHeaderView returns a form.
			if (controlDataGrid.FocusedItem is MailItem mail)
			{
				Forms.formSource.CreateMailHeaderView(mail)?.Show();
			}
		}
		
		private void menuItem_Context_ShowMailSource_Click(object sender, EventArgs e)
		{
			if (controlDataGrid.FocusedItem is MailItem mail)
			{
				Forms.formSource.CreateMailSourceView(mail)?.Show();
			}
		}
		
		private void menuItem_Context_CopyToFolder_Click(object sender, EventArgs e)
		{
			CopyToFolder();
		}
		
		private void menuItem_Context_SelectAll_Click(object sender, EventArgs e)
		{
			controlDataGrid.SelectAll();
		}

		private void menuItem_Context_Open_Click(object sender, EventArgs e)
		{
			// The items are copied into a list first, so the count given to AskMultipleOpening is
			// the same set that is opened afterwards.
			List<ITodoItem> items = ActiveItems.ToList();

			if (!UIUtils.AskMultipleOpening(this, items.Count))
			{
				return;
			}

			foreach (var item in items)
			{
				showFormForItem(item);
			}
		}

		/// <summary>
		/// Opens the edit form matching the item's concrete type. An item of any other type is
		/// ignored.
		/// </summary>
		private void showFormForItem(ITodoItem item)
		{
			if (item is MailItem mail)
			{
				CommonOperations.Open(ParentForm, mail);
			}
			else if (item is TaskItem task)
			{
				Schedule.CommonOperations.ShowEditScheduleObjectDialog(task);
			}
			else if (item is ContactItem contact)
			{
				formContact.ShowContactForm(contact, null, formContact.UIContactPage.General);
			}
			else if (item is EventItem events)
			{
				Schedule.CommonOperations.ShowEditScheduleObjectDialog(events);
			}
		}
		
		private void menuItem_Context_SaveAs_Click(object sender, EventArgs e)
		{
			var mails = new List<MailItem>();
			var tasks = new List<ITask>();
			var events = new List<IEvent>();
			var contacts = new List<ContactItem>();

			foreach (var item in ActiveItems)
			{
				if (item is MailItem mail)
				{
					mails.Add(mail);
				}
				else if (item is ITask task)
				{
					tasks.Add(task);
				}
				else if (item is IEvent @event)
				{
					events.Add(@event);
				}
				else if (item is ContactItem contact)
				{
					contacts.Add(contact);
				}
			}
			
			// Each kind uses its single-item SaveAs overload when exactly one item is present, and
			// its collection overload otherwise. Mails pass FindForm() as owner, and the other
			// kinds pass this control.
			if (mails.Count > 0)
			{
				if (mails.Count == 1)
				{
					CommonOperations.SaveAs(FindForm(), mails[0]);
				}
				else
				{
					CommonOperations.SaveAs(FindForm(), mails);					
				}
			}

			if (events.Count > 0)
			{
				if (events.Count == 1)
				{
					Schedule.CommonOperations.SaveAs(this, events[0]);
				}
				else
				{
					Schedule.CommonOperations.SaveAs(this, events);					
				}
			}
			
			if (tasks.Count > 0)
			{
				if (tasks.Count == 1)
				{
					Schedule.CommonOperations.SaveAs(this, tasks[0]);
				}
				else
				{
					Schedule.CommonOperations.SaveAs(this, tasks);					
				}
			}

			if (contacts.Count > 0)
			{
				if (contacts.Count == 1)
				{
					Contacts.CommonOperations.SaveAs(this, contacts[0]);
				}
				else
				{
					Contacts.CommonOperations.SaveAs(this, contacts);					
				}
			}
		}
		
		private void menuItem_Context_Delete_Click(object sender, EventArgs e)
		{
			// The context menu never deletes permanently. Only whether the confirmation is skipped
			// depends on UIUtils.IsFusePressed.
			Delete(ActiveItems, false, UIUtils.IsFusePressed);
		}
		
		private void menuItem_ContextNoSelectedItem_NewTask_Click(object sender, EventArgs e)
		{
			// If no default task folder is found, nothing is shown.
			Folder folder = UIUtils.GetDefaultFolderTaskCreate();
			if (folder != null)
			{
				formTask.ShowTaskForm(folder);
			}
		}

		private void MenuItem_Context_Reminder_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Each reminder submenu item carries a TimeSpan in its Tag. A span of exactly -1 ticks
			// dismisses the reminders, and any other span is an offset from now.
			if (e.ClickedItem?.Tag is TimeSpan span)
			{
				if (span.Ticks == -1)
				{
					// Loops over a list snapshot of the active tasks, taken before any reminder is
					// changed. Tasks without a reminder are skipped.
					foreach (TaskItem item in new List<TaskItem>(ActiveItems.OfType<TaskItem>()))
					{
						if (item.HasReminder)
						{
							item.DismissReminder();
						}
					}
				}
				else
				{
					// The target time is computed once, so every selected task gets the same
					// reminder time.
					var nextReminder = DateTime.Now + span;
					foreach (var t in new List<TaskItem>(ActiveItems.OfType<TaskItem>()))
					{
						t.NextReminderLocal = nextReminder;
					}
				}
			}
		}

		private void menuItem_Context_Reminder_DropDownOpening(object sender, EventArgs e)
		{
			// The Today item's offset is recomputed each time the menu opens, as the time left
			// until 18:00 today. At 16:30 it is 1 h 30 min.
			menuItem_Context_Reminder_Today.Tag = DateTime.Now.Date.AddHours(18) - DateTime.Now;
			var eveningReminder = DateTime.Now.Date.AddHours(18);
			// The item is hidden when 18:00 is less than one hour away. It shows at 16:30 but not
			// at 17:15.
			menuItem_Context_Reminder_Today.Visible = eveningReminder >= DateTime.Now.AddHours(1);
		}
		
		private void menuItem_Options_ShowGroups_Click(object sender, EventArgs e)
		{
			controlDataGrid.UseGroups = ((ToolStripMenuItem)sender).Checked;
			// The new grouping choice is saved in the settings as well as applied to the grid.
			Program.Settings.ToDoUseGroups = controlDataGrid.UseGroups;
		}
		
		private void MenuStripContextNoSelectedItem_Opening(object sender, CancelEventArgs e)
		{
			if (ReadOnly)
			{
				e.Cancel = true;
			}
		}
		
		private void controlDataGrid_ItemDrag(object sender, DataGridItemDragEventArgs e)
		{
			var mails = new List<MailItem>();
			var scheduleItems = new List<IScheduleObject>();
			var contacts = new List<ContactItem>();
			
			// Only one kind of item is dragged, chosen in the order mails, then schedule objects,
			// then contacts. In a mixed selection, the other kinds are left out of the drag.
			foreach (var item in ActiveItems)
			{
				if (item is MailItem mail)
				{
					mails.Add(mail);
				}
				else if (item is IScheduleObject scheduleItem)
				{
					scheduleItems.Add(scheduleItem);
				}
				else if (item is ContactItem contact)
				{
					contacts.Add(contact);
				}
			}
			
			if (mails.Count > 0)
			{
				var dataObject = MailDataObject.Create(mails);
				DoDragDrop(dataObject, DragDropEffects.Scroll | DragDropEffects.CopyOrMove | DragDropEffects.Link);
			}
			else if (scheduleItems.Count > 0)
			{
				var dataObject = ScheduleDataObject.Create(scheduleItems);
				DoDragDrop(dataObject, DragDropEffects.Scroll | DragDropEffects.CopyOrMove | DragDropEffects.Link);
			}
			else if (contacts.Count > 0)
			{
				var dataObject = ContactDataObject.Create(contacts, null);
				DoDragDrop(dataObject, DragDropEffects.Scroll | DragDropEffects.CopyOrMove | DragDropEffects.Link);
			}
		}
		/// <summary>
		/// True only when groups are shown and every dragged schedule object is a task. An empty
		/// schedule payload also counts as true, because All holds on an empty sequence.
		/// </summary>
		private bool DragDropContainsOnlyTasks(IDataObject drop)
		{
			if (controlDataGrid.UseGroups && ScheduleDataObject.IsScheduleDataObject(drop))
			{
				return ScheduleDataObject.GetScheduleObjects(drop).All(t => t is ITask);
			}

			return false;
		}

		private void controlDataGrid_DragEnter(object sender, DragEventArgs e)
		{
			// The effect starts at None, so any drop that is neither accepted tasks nor mail is
			// refused.
			e.Effect = DragDropEffects.None;

			if (DragDropContainsOnlyTasks(e.Data))
			{
				// Task drops are accepted only over a row that belongs to a group, since the group
				// supplies the new due date in controlDataGrid_DragDrop.
				var rowIndex = controlDataGrid.GetRow(controlDataGrid.PointToClient(new Point(e.X, e.Y)));
				var group = controlDataGrid.GetGroupForRowIndex(rowIndex);
				if (group == null)
				{
					return;
				}

				e.Effect = DragDropEffects.Link;
			}
			else if (MailDataObject.IsMailDataObject(e.Data))
			{
				e.Effect = DragDropEffects.Link;
			}
		}

		private void controlDataGrid_DragDrop(object sender, DragEventArgs e)
		{
			if (DragDropContainsOnlyTasks(e.Data))
			{
				var tasks = ScheduleDataObject.GetScheduleObjects(e.Data).OfType<ITask>();

				var rowIndex = controlDataGrid.GetRow(controlDataGrid.PointToClient(new Point(e.X, e.Y)));
				// EnsureNotNull relies on DragEnter having refused drops outside a group.
				DataGridGroup? group = controlDataGrid.GetGroupForRowIndex(rowIndex).EnsureNotNull();

				DateTime newDateTime;
				if (group.MembershipValue is DateTime dt)
				{
					// A group value exactly one second before DateTime.MaxValue gives a due date
					// 30 days from now. Any other date gives the calendar day before one second
					// earlier, so a value at midnight maps to the previous day.
					if (dt.AddSeconds(1) == DateTime.MaxValue)
					{
						newDateTime = DateTime.Now.AddDays(30);
					}
					else
					{
						newDateTime = dt.AddSeconds(-1).Date;
					}
				}
				else
				{
					// A group without a DateTime value clears the due date to DateTime.MinValue.
					newDateTime = DateTime.MinValue;
				}

				// The chosen time is marked as local time before it is assigned to the local start
				// and end properties.
				var utcDateTime = DateTime.SpecifyKind(newDateTime, DateTimeKind.Local);
				foreach (var task in tasks)
				{
					var taskGroup = controlDataGrid.GetItemGroup(task);
					// Tasks already in the target group keep their dates.
					if (taskGroup == null || taskGroup != group)
					{
						// The start is moved back only if it would otherwise fall after the new
						// end.
						if (utcDateTime < task.StartLocal)
						{
							task.StartLocal = utcDateTime;
						}

						task.EndLocal = utcDateTime;	
					}
				}
			}
			else if (MailDataObject.IsMailDataObject(e.Data))
			{
				var mails = MailDataObject.GetMails(e.Data);
				foreach (var mail in mails)
				{
					// Each dropped mail becomes a new task whose text is the mail subject.
					AddItem(CreateNewTaskItem(mail.Envelope.Subject));
				}
			}
		}
		
		private void controlDataGrid_ProcessCommandKeys(object sender, KeyEventArgs e)
		{
			if (e.Handled)
			{
				return;
			}

			// Each matched shortcut sets Handled, so the category lookup after the switch runs
			// only for keys not used here.
			switch (e.KeyCode.Compat())
			{
				case Keys.Delete:
					Delete(SelectedItems, (e.Modifiers & Keys.Shift) != 0, UIUtils.IsFuseModifierPressed(e));
					e.Handled = true;
					break;

				case Keys.A:
					if (e.Modifiers == Keys.Control)
					{
						controlDataGrid.SelectAll();
						e.Handled = true;
					}

					break;

				case Keys.Insert:
				case Keys.C:
					if (e.Modifiers == Keys.Control)
					{
						CopyToClipboard(false);
						e.Handled = true;
					}

					break;

				case Keys.X:
					if (e.Modifiers == Keys.Control)
					{
						CopyToClipboard(true);
						e.Handled = true;
					}

					break;

				case Keys.F:
					switch (e.Modifiers)
					{
						case Keys.Control:
							PerformMailAction(false, CommonOperations.MailActionType.Forward);
							e.Handled = true;
							break;
                        
						case Keys.Shift | Keys.Control:
							ShowSearch();
							e.Handled = true;
							break;

						case Keys.Control | Keys.Alt:
							PerformMailAction(false, CommonOperations.MailActionType.ForwardAsAttachment);
							e.Handled = true;
							break;
					}

					break;

				case Keys.R:
					switch (e.Modifiers)
					{
						case Keys.Control:
							PerformMailAction(false, CommonOperations.MailActionType.ReplyAll);
							e.Handled = true;
							break;
                        
						case Keys.Control | Keys.Shift:
							PerformMailAction(false, CommonOperations.MailActionType.Reply);
							e.Handled = true;
							break;
					}

					break;

				// Alt+Q marks the selected mails as read, and Ctrl+U as unread, one call per
				// folder, since each folder's MailItems collection handles its own items.
				case Keys.Q:
					if (e.Modifiers == Keys.Alt)
					{
						SelectedItems.OfType<MailItem>()
							.GroupBy(c => c.Folder)
							.ToList().ForEach(g =>
							{
								g.Key.MailItems.MarkAsRead(g);
							});
						e.Handled = true;
					}

					break;

				case Keys.U:
					if (e.Modifiers == Keys.Control)
					{
						SelectedItems.OfType<MailItem>()
							.GroupBy(c => c.Folder)
							.ToList().ForEach(g =>
							{
								g.Key.MailItems.MarkAsUnread(g);
							});
						e.Handled = true;
					}

					break;

				case Keys.Space:
					// Space marks every selected task completed and is handled whatever modifiers
					// are held.
					SelectedItems.OfType<TaskItem>().ToList().ForEach(t => { t.IsCompleted = true; });

					e.Handled = true;
					break;
			}

			if (e.Handled)
			{
				return;
			}

			{
				// The full KeyData, modifiers included, is looked up as a category shortcut. Items
				// whose type the category does not allow are filtered out before it is toggled.
				CategoryItem? toAssign = MailClient.Program.CategoryManager.GetCategory(e.KeyData);
				if (toAssign != null)
				{
					IEnumerable<ICategorizableItem> selectedItems = SelectedCategoriesItems;
					selectedItems = selectedItems.Where(i => toAssign.ParentTypes.HasFlag(Storage.ItemTypeCommon.GetItemType(i)));
					GroupToggleCategory(selectedItems, toAssign);
					e.Handled = true;
				}
			}
		}

		private void CopyToClipboard(bool move)
		{
			var mails = new List<MailItem>();
			var tasks = new List<TaskItem>();
			var events = new List<EventItem>();
			var contacts = new List<ContactItem>();
			
			// Contacts are tested before events here, but the branch below copies only the first
			// non-empty kind in the order mails, tasks, events, contacts.
			foreach (var item in SelectedItems)
			{
				if (item is MailItem mail)
				{
					mails.Add(mail);
				}
				else if (item is TaskItem task)
				{
					tasks.Add(task);
				}
				else if (item is ContactItem contact)
				{
					contacts.Add(contact);
				}
				else if (item is EventItem evt)
				{
					events.Add(evt);
				}
			}
			
			if (mails.Count > 0)
			{
				CommonOperations.CopyToClipboard(mails, move);
			}
			else if (tasks.Count > 0)
			{
				Schedule.CommonOperations.CopyToClipboard(tasks, move);
			}
			else if(events.Count > 0)
			{
				Schedule.CommonOperations.CopyToClipboard(events, move);
			}
			else if(contacts.Count > 0)
			{
				Contacts.CommonOperations.CopyToClipboard(contacts, move);
			}
		}
		
		private void controlDataGrid_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter opens the active items the same way the Open menu command does, except when
			// the box is read only.
			if (e.KeyCode == Keys.Enter && !ReadOnly)
			{
				menuItem_Context_Open_Click(sender, e);
			}
		}

		public void Delete(IEnumerable<ITodoItem> items, bool permanently, bool noConfirmation)
		{
			// Deletion goes through the undo-aware helper, which receives the permanent and
			// no-confirmation flags along with the parent form.
			UIUtils.DeleteItemsWithUndo(items, permanently, noConfirmation, ParentForm);
		}

		public void MoveToFolder()
		{
			// Passes true to move the items, while CopyToFolder passes false.
			MoveOrCopyToFolder(null, true);
		}

		public void CopyToFolder()
		{
			MoveOrCopyToFolder(null, false);
		}
	}
}
