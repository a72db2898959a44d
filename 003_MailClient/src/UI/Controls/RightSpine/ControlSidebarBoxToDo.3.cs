/*
 * These handlers drive the to-do sidebar's menus. The options menu turns upcoming events and tasks
 * on or off and picks how far ahead each looks. Each choice is stored as a signed length: a
 * positive value means shown, and a negative value means hidden while keeping the length the user
 * last picked. Folder changes either reload the data source or repaint the grid, and a
 * double-click opens the row's item. The context menu's Opening handler scans the active items
 * once and then sets which commands are visible, enabled or checked.
 */
using MailClient.Accounts;
using MailClient.Abstractions;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ToolStripMenuItems;
using MailClient.Filters;
using MailClient.Logging;
using MailClient.Mail;
using MailClient.Settings;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Schedule;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Attachments;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Schedule;
using MailClient.Storage.Schedule.Data;
using MailClient.Storage.Views;
using MailClient.UI.Categories;
using MailClient.UI.Controls;
using MailClient.UI.Controls.ControlSidebar;
using MailClient.UI.Controls.ToolStripMenuItems;
using MailClient.UI.Schedule;
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MailItem = MailClient.Storage.Application.Mail.MailItem;
using TaskItem = MailClient.Storage.Application.Task.TaskItem;

namespace MailClient.UI.Controls.RightSpine
{
	public partial class ControlSidebarBoxToDo : ControlSidebarBox, IUIDispatcher, ICategoryGroupEditable, ISidebarDatagridContainer
	{
		#region Event Handlers

		/// <summary>
		/// A checked toggle brings back the remembered length by flipping its sign, so -8 becomes
		/// 8; a zero length falls back to defaultWindowLength. An unchecked toggle turns 8 into -8,
		/// so turning events on again restores the same window. The menu ticks are synced before
		/// the value is saved to settings.
		/// </summary>
		private void showUpcomingEventsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			contextMenuOptions.Close();
			if (menuItem_Options_ShowUpcomingEvents.Checked)
			{
				if (EventWindowLength < 0)
				{
					EventWindowLength = -EventWindowLength;
				}
				else if (EventWindowLength == 0)
				{
					EventWindowLength = defaultWindowLength;
				}
			}
			else if (EventWindowLength > 0)
			{
				EventWindowLength = -EventWindowLength;
			}
			SetToolStripTimeValue(menuItem_Options_ShowUpcomingEvents, EventWindowLength);
			Program.Settings.SetSidebarToDoEventWindow(EventWindowLength);
		}

		/// <summary>
		/// A tagged entry sets the window length to its tag directly. The untagged "None" entry
		/// only negates a positive length, so a hidden -8 stays -8 instead of turning back on. The
		/// int cast depends on every tagged entry coming from RefreshToolStripTimeValues, where all
		/// tags are ints.
		/// </summary>
		private void showUpcomingEventsToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem is ToolStripMenuItem item)
			{
				if (item.Tag == null)
				{
					if (EventWindowLength > 0)
					{
						EventWindowLength = -EventWindowLength;
					}
				}
				else
				{
					EventWindowLength = (int)item.Tag;
				}
				SetToolStripTimeValue(menuItem_Options_ShowUpcomingEvents, EventWindowLength);
				Program.Settings.SetSidebarToDoEventWindow(EventWindowLength);
			}
		}

		/// <summary>
		/// Same toggle rules as upcoming events, applied to TaskWindowLength. Zero falls back to
		/// defaultTaskWindowLength, and the result is saved with SetSidebarToDoTaskWindow.
		/// </summary>
		private void showTasksToolStripMenuItem_Click(object sender, EventArgs e)
		{
			contextMenuOptions.Close();
			if (menuItem_Options_ShowTasks.Checked)
			{
				if (TaskWindowLength < 0)
				{
					TaskWindowLength = -TaskWindowLength;
				}
				else if (TaskWindowLength == 0)
				{
					TaskWindowLength = defaultTaskWindowLength;
				}
			}
			else if (TaskWindowLength > 0)
			{
				TaskWindowLength = -TaskWindowLength;
			}
			SetToolStripTimeValue(menuItem_Options_ShowTasks, TaskWindowLength);
			Program.Settings.SetSidebarToDoTaskWindow(TaskWindowLength);
		}

		/// <summary>
		/// Same rules as the events dropdown: a tag replaces the task length, and "None" only hides
		/// a length that is currently positive.
		/// </summary>
		private void showUpcomingTasksToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem is ToolStripMenuItem item)
			{
				if (item.Tag == null)
				{
					if (TaskWindowLength > 0)
					{
						TaskWindowLength = -TaskWindowLength;
					}
				}
				else
				{
					TaskWindowLength = (int)item.Tag;
				}
				SetToolStripTimeValue(menuItem_Options_ShowTasks, TaskWindowLength);
				Program.Settings.SetSidebarToDoTaskWindow(TaskWindowLength);
			}
		}

		/// <summary>
		/// The parent item is checked only for a positive value. "None" is checked for zero or any
		/// negative value. A tagged entry is checked when the boxed int tag equals the value, so
		/// for -8 only "None" is ticked, and a stored length that matches no tag leaves every
		/// tagged entry unchecked.
		/// </summary>
		private static void SetToolStripTimeValue(ToolStripMenuItem item, int value)
		{
			item.Checked = value > 0;

			foreach (ToolStripItem val in item.DropDownItems)
			{
				if (val is ToolStripMenuItem toolStripMenuItem)
				{
					if (toolStripMenuItem.Tag == null)
					{
						toolStripMenuItem.Checked = value <= 0;
					}
					else
					{
						toolStripMenuItem.Checked = value.Equals(toolStripMenuItem.Tag);
					}
				}
			}
		}

		/// <summary>
		/// Clears and rebuilds the fixed list of window choices. Each tag is copied unchanged into
		/// EventWindowLength or TaskWindowLength when its entry is clicked, so any change to these
		/// numbers also changes which saved settings match an entry.
		/// </summary>
		private static void RefreshToolStripTimeValues(ToolStripMenuItem item)
		{
			item.DropDownItems.Clear();

			item.DropDownItems.Add(new ToolStripMenuItem(Resources.UI.Controls_base.IntervalToday)
			{
				Tag = 1
			});
			item.DropDownItems.Add(new ToolStripMenuItem(Resources.UI.Controls_base.IntervalTomorrow)
			{
				Tag = 2
			});
			item.DropDownItems.Add(new ToolStripMenuItem(Resources.UI.Controls_base.Interval3Days)
			{
				Tag = 4
			});
			item.DropDownItems.Add(new ToolStripMenuItem(Resources.UI.Controls_base.IntervalWeek)
			{
				Tag = 8
			});
			item.DropDownItems.Add(new ToolStripMenuItem(Resources.UI.Controls_base.Interval2Weeks)
			{
				Tag = 15
			});
			item.DropDownItems.Add(new ToolStripMenuItem(Resources.UI.Controls_base.IntervalMonth)
			{
				Tag = 32
			});
			item.DropDownItems.Add(new ToolStripMenuItem(Resources.UI.Controls_base.Interval3Months)
			{
				Tag = 93
			});
			item.DropDownItems.Add(new ToolStripMenuItem(Resources.UI.Controls_base.Interval6Months)
			{
				Tag = 184
			});
			item.DropDownItems.Add(new ToolStripMenuItem(Resources.UI.Controls_base.IntervalYear)
			{
				Tag = 367
			});

			item.DropDownItems.Add(new ToolStripSeparator());
			// This entry has no Tag, and the click handlers and SetToolStripTimeValue read a null
			// tag as "hide".
			item.DropDownItems.Add(new ToolStripMenuItem(Resources.UI.Controls_base.None));
		}

		/// <summary>
		/// A change to a folder's ExcludeFromToDo reloads the data source, unless choosingFolders
		/// is set. The return stops that same call from also repainting. A colour change only
		/// repaints the grid, and only while events are shown (EventWindowLength &gt; 0). Both
		/// paths queue their work onto this control through Marshalling.SafeBeginInvoke.
		/// </summary>
		private void Folder_AnyFolderPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (!choosingFolders && e.PropertyName == nameof(Folder.ExcludeFromToDo))
			{
				Marshalling.SafeBeginInvoke(this, () => SetDataSourceAsync(true));
				return;
			}

			if (e.PropertyName == nameof(Folder.Color) && EventWindowLength > 0)
			{
				Marshalling.SafeBeginInvoke(this, () => controlDataGrid.Invalidate());
			}
		}

		/// <summary>
		/// Only bound objects that are ITodoItem open a form, and nothing opens while the sidebar
		/// is ReadOnly.
		/// </summary>
		private void controlDataGrid_CellDoubleClicked(object sender, DataGridCellClickedEventArgs e)
		{
			if (e.BoundObject is ITodoItem todoItem && !ReadOnly)
			{
				showFormForItem(todoItem);
			}
		}

		/// <summary>
		/// Builds the context menu from the current selection. The note, create-from-message and
		/// resend items are set before the ReadOnly check, so they are updated even when the menu
		/// is then cancelled.
		/// </summary>
		private void menuStripContext_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			var focusedItemIsMail = (controlDataGrid.FocusedItem as MailItem) is not null;
			var hasRead = false;
			var hasUnread = false;
			var hasFlagged = false;
			var hasNotFlagged = false;
			var hasEverSnoozed = false;
			var canMoveToArchive = false;
			// Starts true and is ANDed for each mail, so it stays true when no mail is selected.
			// The Snooze item is hidden when every selected mail is a draft.
			var areAllMailsResendable = true;

			var activeMailItems = ActiveItems.OfType<MailItem>();
			menuItem_Context_EditNote.Text = activeMailItems.Any(m => m.HasNotes) ? Resources.UI.Controls_base.EditNote : Resources.UI.Controls_base.AddNote;
			menuItem_Context_EditNote.Visible = focusedItemIsMail;

			bool hasOnlyOneMail = activeMailItems.Count() == 1;
			menuItem_Context_CreateMeetingFromMessage.Visible = hasOnlyOneMail;
			menuItem_Context_CreateTaskFromMessage.Visible = hasOnlyOneMail;
			menuItem_Context_CreateRuleFromMessage.Visible = hasOnlyOneMail;
			menuItem_Context_CreateRuleFromMessage.Visible = hasOnlyOneMail;

			if (hasOnlyOneMail)
			{
				MailItem mailItem = activeMailItems.First();
				menuItem_Context_CreateRuleFromMessage.Mail = mailItem;
				menuItem_Context_CreateRuleFromMessage.Account = MailClient.Accounts.AccountUtils.GetMailAccount(mailItem);
				menuItem_Context_CreateRuleFromMessage.ParentForm = FindForm();

				menuItem_Context_Resend.Visible = mailItem.Flags.HasFlag(MailFlags.Draft);
			}
			else
			{
				menuItem_Context_Resend.Visible = false;
			}

			// In read-only mode the menu never opens.
			if (ReadOnly)
			{
				e.Cancel = true;
				return;
			}

			// selectedTypes collects one ItemType bit for each kind of item seen, and n counts the
			// active items.
			ItemType selectedTypes = 0;
			var n = 0;
			TaskItem? firstSelectedTask = null;
			EventItem? firstSelectedEvent = null;
			var setOfCalDavAccounts = new HashSet<ISchedulingAccount>();
			var setOfContactAccounts = new HashSet<IContactAccount>();

			var containsItemFromReadOnlyFolder = false;

			toDoDetailsManager?.HideBalloon();

			// One pass over the selection records the item kinds, the read and flag states, the
			// scheduling and contact accounts, and whether any item sits in a read-only folder.
			foreach (ITodoItem item in ActiveItems)
			{
				n++;
				if (item is MailItem mail)
				{
					selectedTypes |= ItemType.Mail;

					if ((mail.Flags & MailFlags.Seen) != 0)
					{
						hasRead = true;
					}
					else
					{
						hasUnread = true;
					}
					hasFlagged |= mail.Flagged;
					hasNotFlagged |= !mail.Flagged;
					hasEverSnoozed |= mail.EverSnoozed;
					areAllMailsResendable = areAllMailsResendable && mail.Flags.HasFlag(MailFlags.Draft);
					// Archiving is offered if any one mail is in an archivable folder, or is in a
					// Gmail all-mail or label folder while carrying the "\\Inbox" category.
					canMoveToArchive = canMoveToArchive || mail.Folder.IsArchivableFolder() || (mail.Folder.IsGmailAllOrLabelFolder() && mail.CategoryNames.Contains("\\Inbox"));

					containsItemFromReadOnlyFolder |= mail.Folder.IsReadOnly;
				}
				else if (item is TaskItem task)
				{
					// This is overwritten on every task, so it holds the last task enumerated.
					// That is why the reminder display further down also requires n == 1.
					firstSelectedTask = task;

					selectedTypes |= ItemType.Todo;
					if (task.Folder.Account is ISchedulingAccount taskSchedulingAccount && !setOfCalDavAccounts.Contains(taskSchedulingAccount))
					{
						setOfCalDavAccounts.Add(taskSchedulingAccount);
					}

					containsItemFromReadOnlyFolder |= task.Folder.IsReadOnly;
				}
				else if (item is ContactItem contact)
				{
					selectedTypes |= ItemType.Contact;
					if (contact.Folder.Account is IContactAccount contactAccount && !setOfContactAccounts.Contains(contactAccount))
					{
						setOfContactAccounts.Add(contactAccount);
					}

					containsItemFromReadOnlyFolder |= contact.Folder.IsReadOnly;
				}
				else if (item is EventItem evt)
				{
					selectedTypes |= ItemType.Event;
					firstSelectedEvent = evt;

					containsItemFromReadOnlyFolder |= evt.Folder.IsReadOnly;
				}
			}

			// Without a focused row, the visibility of the items in this block is left as it was
			// the last time the menu opened.
			if (controlDataGrid.FocusedRow >= 0)
			{
				bool visible;
				// Expand, Collapse and their separator appear only when the focused row has no
				// bound item.
				menuItem_Context_Separator1.Visible = visible = ((menuItem_Context_ExpandAll.Visible = menuItem_Context_CollapseAll.Visible = controlDataGrid.FocusedItem == null));

				menuItem_Context_Separator7.Visible = visible = (selectedTypes != (ItemType)0);
				menuItem_Context_Tag.Visible = visible;
				menuItem_Context_Tag.SetCategoryGroup(this, selectedTypes, true);
				menuItem_Context_Tag.RefreshState();

				// Moving needs exactly one item kind and no read-only source. For example, mail
				// plus a task sets two bits and hides this item.
				menuItem_Context_MoveToFolder.Visible = NumberOfSetBits((int)(selectedTypes)) == 1 && !containsItemFromReadOnlyFolder;

				menuItem_Context_Separator6.Visible = visible = (NumberOfSetBits((int)(selectedTypes)) == 1);
				menuItem_Context_CopyToFolder.Visible = visible;

				// The chained assignments carry focusedItemIsMail down through the mail-only items
				// that follow.
				menuItem_Context_Separator8.Visible = menuItem_Context_Separator9.Visible = visible = focusedItemIsMail;

				menuItem_Context_ShowMailSource.Visible = visible;
				menuItem_Context_ShowMailHeader.Visible = visible = visible;
				menuItem_Context_Separator4.Visible = visible = visible;
				menuItem_Context_Forward.Visible = menuItem_Context_ReplyAll.Visible = menuItem_Context_Reply.Visible = visible;

				// Mark as read is enabled only if some selected mail is unread, and mark as unread
				// only if some selected mail is read.
				menuItem_Context_MarkAsRead.Visible = menuItem_Context_MarkAsUnread.Visible = menuItem_Context_Flag.Visible = visible = focusedItemIsMail && !containsItemFromReadOnlyFolder;
				menuItem_Context_MarkAsRead.Enabled = hasUnread && !containsItemFromReadOnlyFolder;
				menuItem_Context_MarkAsUnread.Enabled = hasRead && !containsItemFromReadOnlyFolder;

				menuItem_Context_Snooze.Visible = focusedItemIsMail && !areAllMailsResendable && !containsItemFromReadOnlyFolder;
				menuItem_Context_Snooze_Separator2.Visible = menuItem_Context_Snooze_Unsnooze.Visible = hasEverSnoozed && !containsItemFromReadOnlyFolder;

				menuItem_Context_MoveToJunk.Visible = focusedItemIsMail && !containsItemFromReadOnlyFolder;
				menuItem_Context_MoveToArchive.Visible = canMoveToArchive && focusedItemIsMail && !containsItemFromReadOnlyFolder;

				menuItem_Context_Delete.Visible = !containsItemFromReadOnlyFolder;

				// Mixed flag states show as indeterminate. For example, one flagged mail and one
				// unflagged mail gives CheckState.Indeterminate.
				if (hasFlagged && hasNotFlagged)
				{
					menuItem_Context_Flag.CheckState = CheckState.Indeterminate;
				}
				else if (hasFlagged)
				{
					menuItem_Context_Flag.CheckState = CheckState.Checked;
				}
				else
				{
					menuItem_Context_Flag.CheckState = CheckState.Unchecked;
				}

				// This branch runs only when the selection contains tasks and nothing else.
				if (selectedTypes == ItemType.Todo)
				{
					menuItem_Context_Status.Visible = !containsItemFromReadOnlyFolder;
					// The reminder item is hidden if any selected task's account reports reminders
					// as unsupported.
					menuItem_Context_Reminder.Visible = !setOfCalDavAccounts.Any(a => a.UnsupportedTaskFields.HasFlag(MailClient.Schedule.Task.UnsupportedFields.Reminder)) && !containsItemFromReadOnlyFolder;

					if (n == 1 && firstSelectedTask is not null && firstSelectedTask.HasReminder)
					{
						menuItem_Context_Reminder_CurrentSetting.Visible = !containsItemFromReadOnlyFolder;
						menuItem_Context_Reminder_CurrentSettingSeparator.Visible = !containsItemFromReadOnlyFolder;
						menuItem_Context_Reminder_CurrentSetting.Text = DateTimeUtils.DateTimeToString(firstSelectedTask.NextReminder.ToLocalTime());
					}
					else
					{
						menuItem_Context_Reminder_CurrentSetting.Visible = false;
						menuItem_Context_Reminder_CurrentSettingSeparator.Visible = false;
					}

					menuItem_Context_EventReminder.Visible = false;


					menuItem_Context_Reminder_Due.Visible = !containsItemFromReadOnlyFolder;

					var dropDownItems = menuItem_Context_Reminder_Due.DropDownItems;
					dropDownItems.Clear();
					// Rebuilds the due-date submenu each time the menu opens. Clicking an entry
					// sets End on every active task to the group's upper boundary, or to
					// DateTime.MinValue if there is none. Start is moved as well when it would
					// otherwise fall after the new end, and both use the floating time zone. Each
					// task is changed between BeginUpdate and EndUpdate, and ToList takes a fixed
					// copy of the tasks before they are edited.
					foreach (var group in DateTimeGroupUtils.GetGroupIntervalsForAgenda(false))
					{
						var item = new ToolStripMenuItem(group.Text);
						item.Click += (s, _) =>
						{
							var upper = group.UpperBoundary as DateTime?;
							var newDate = DateTime.SpecifyKind(upper ?? DateTime.MinValue, DateTimeKind.Unspecified);
							foreach (var task in ActiveItems.OfType<TaskItem>().ToList())
							{
								task.BeginUpdate();

								if (newDate < task.StartLocal)
								{
									task.StartTimeZone = MailClient.Schedule.TimeZone.TimeZoneConvert.Floating;
									task.Start = newDate;
								}
								task.EndTimeZone = MailClient.Schedule.TimeZone.TimeZoneConvert.Floating;
								task.End = newDate;
								task.EndUpdate();
							}
						};
						dropDownItems.Add(item);
					}
					// Both inserts use the same index. With c entries, the separator lands before
					// the last group, and the custom date is then inserted before that separator.
					// The result is: first c-1 groups, Custom date, separator, last group.
					var lastIndex = menuItem_Context_Reminder_Due.DropDownItems.Count;
					menuItem_Context_Reminder_Due.DropDownItems.Insert(lastIndex - 1, new ToolStripSeparator());
					menuItem_Context_Reminder_Due.DropDownItems.Insert(lastIndex - 1, new ToolStripMenuItemWithControl(contextMenuCalendar)
					{
						Text = Resources.UI.Controls_base.CustomDate
					});
				}
				else if (selectedTypes == ItemType.Event)
				{
					menuItem_Context_EventReminder.Visible = !containsItemFromReadOnlyFolder;
					menuItem_Context_Status.Visible = menuItem_Context_Reminder.Visible = false;
					menuItem_Context_Reminder_Due.Visible = false;

					// The checked entry follows the ReminderAdvance of firstSelectedEvent. The
					// loop overwrites that field, so with several events it is the last one
					// enumerated.
					foreach (ToolStripMenuItem split in menuItem_Context_EventReminder.DropDownItems)
					{
						if (split.Tag is TimeSpan t)
						{
							split.Checked = firstSelectedEvent!.ReminderAdvance.Equals(t);
						}
					}
				}
				else
				{
					menuItem_Context_EventReminder.Visible = false;
					menuItem_Context_Status.Visible = menuItem_Context_Reminder.Visible = false;
					menuItem_Context_Reminder_Due.Visible = false;
				}

				// This overrides the earlier Tag visibility. Tagging is hidden if any task account
				// lacks Admonishments support, if any contact account lacks category support, or
				// if any item is read-only.
				menuItem_Context_Tag.Visible = ((!setOfCalDavAccounts.Any() 
					|| !setOfCalDavAccounts.Any(a => a.UnsupportedTaskFields.HasFlag(MailClient.Schedule.Task.UnsupportedFields.Admonishments))) 
					&& (!setOfContactAccounts.Any() 
					|| !setOfContactAccounts.Any(a => a.UnsupportedContactFields.HasFlag(MailClient.Contact.UnsupportedFields.Categories))))
					&& !containsItemFromReadOnlyFolder;

				menuItem_Context_Separator5.Visible = !containsItemFromReadOnlyFolder;
			}

			// The attendee-response and task-status items are refreshed on every opening, even
			// when no row is focused.
			Schedule.CommonOperations.ContextMenuAttendeeUpdateState(
				ActiveItems.OfType<IItemWithFolder>(),
				menuItem_Context_Accepted,
				menuItem_Context_Declined,
				menuItem_Context_Tentative,
				menuItem_Context_Completed,
				menuItem_Context_InProgress,
				menuItem_Context_Separator3
			);
		}

		#endregion
	}
}
