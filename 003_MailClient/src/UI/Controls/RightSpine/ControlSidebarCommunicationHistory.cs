/*
 * Context-menu handlers for the sidebar's mail grid, each acting on ActiveItems filtered to
 * MailItem or IMail. Work is handed to shared operations, undoable commands, or each folder's
 * MailItems collection. The classification and snooze dropdowns rebuild or relabel their entries
 * when they open and store each entry's target value in its Tag, which the click handlers read
 * back. Snooze and watch-for-reply changes then visit each main mail form to show the matching
 * special folder, or hide it if empty. Licensing is checked only when one of these features is
 * being turned on, never when it is cleared.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using MailClient.Abstractions;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Mail;
using MailClient.Printing.Mail;
using MailClient.Resources.UI;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.UI.Categories;
using MailClient.UI.Commands;
using MailClient.UI.Forms;
using MailClient.UI.Mail;
using MailClient.UI.Tags;
using MailClient.Utils;
using MailClient.Accounts;
using MailClient.Mail.Classification;
using CommonOperations = MailClient.UI.Mail.CommonOperations;

namespace MailClient.UI.Controls.RightSpine
{
	public partial class ControlSidebarCommunicationHistory : ControlSidebarTab, ISidebarDatagridContainer, ICategoryGroupEditable
	{
		#region Private Methods

		private void menuItem_Context_Classification_DropDownOpening(object sender, EventArgs e)
		{
			if (!(sender is ToolStripMenuItem menuItem))
			{
				return;
			}

			// Old entries are removed first so each opening builds the list afresh; without this,
			// entries would accumulate on every opening.
			menuItem.DropDownItems.ClearAndDispose();

            // This is a deferred query, so Any, First and the loop below each enumerate
            // ActiveItems again.
            var examinedMailItems = ActiveItems.OfType<MailItem>();
			if (!examinedMailItems.Any()) { return; }

			// Starts from the first item's value; the loop resets it to null on any mismatch. For
			// example, with Work, Work, Personal the third item clears it, and no entry is
			// checked.
			MailClient.Mail.Classification.MailClassification? classification = examinedMailItems.First().Classification;
            // `Take(1001)` because it would be better not to iterate over possibly thousands of items.
            foreach ((MailItem mailItem, int index) in examinedMailItems.Take(1001).WithIndex())
            {
                // Reaching index 1000 means more than 1000 items are selected, so no entry is
                // checked even if every item agrees.
                if (index >= 1000)
                {
                    classification = null;
                    break;
                }

                if (mailItem.Classification != classification)
                {
                    classification = null;
                    break;
                }
            }

            // Layout is suspended while the entries are added and resumed once at the end.
            menuItem.DropDown.SuspendLayout();

			// Unknown is never offered. A null classification equals no enum value, so a mixed or
			// oversized selection leaves every entry unchecked.
			var availableClassifications = Enum.GetValues<MailClient.Mail.Classification.MailClassification>()
				.Except(new [] { MailClient.Mail.Classification.MailClassification.Unknown })
				.OrderBy(c => c.GetNaturalOrder());

			foreach (var availableClassification in availableClassifications)
			{
				// The Tag carries the enum value that the ItemClicked handler reads back.
				var item = new ToolStripMenuItemEx(availableClassification.GetDisplayName())
				{
					Tag = availableClassification,
					Checked = classification == availableClassification
				};

				menuItem.DropDownItems.Add(item);
			}

			menuItem.DropDown.ResumeLayout();
		}

		/// <summary>
		/// Applies the clicked classification to the whole active selection, with the modifier keys
		/// held at click time changing the behaviour.
		/// </summary>
		private void menuItem_Context_Classification_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			var ownerMenuItem = sender as ToolStripMenuItem;
			if (ownerMenuItem is null) { return; }

			if (e.ClickedItem is not ToolStripMenuItemEx menuItem) { return; }

			if (menuItem.Tag is not MailClient.Mail.Classification.MailClassification mailClassification) { return; }

            var examinedMailItems = ActiveItems.OfType<MailItem>();
            if (!examinedMailItems.Any()) { return; }

            // Both flags are passed on to ReclassifyMessages.
            bool ctrlPressed = Control.ModifierKeys.HasFlag(Keys.Control);
            bool shiftPressed = Control.ModifierKeys.HasFlag(Keys.Shift);

            // Clicking the already checked entry does nothing, because every item already has that
            // value. Holding Ctrl forces the reclassification anyway.
            if (menuItem.Checked && !ctrlPressed) { return; }

			// ReclassifyMessages is reached only if this check for the chosen classification
			// passes.
			if (MailClient.UI.Mail.Classification.CommonOperations.CanReclassifyMessagesFromContextMenu(
				ParentForm, mailClassification))
			{
				MailClient.UI.Mail.Classification.CommonOperations.ReclassifyMessages(
					ParentForm, null, examinedMailItems, null, null, mailClassification, ctrlPressed, shiftPressed);
			}
		}

		void menuItem_Context_SelectAll_Click(Object sender, EventArgs e)
		{
			controlDataGrid.SelectAll();
		}

		void menuItem_Context_ExpandAll_Click(Object sender, EventArgs e)
		{
			controlDataGrid.ExpandAll();
		}

		void menuItem_Context_CollapseAll_Click(Object sender, EventArgs e)
		{
			controlDataGrid.CollapseAll();
		}

		void menuItem_Context_Print_Click(object sender, EventArgs e)
		{
			// Only IMail items are printed; an empty selection prints nothing.
			List<IMail> list = ActiveItems.OfType<IMail>().ToList();
			if (list.Count > 0)
			{
				MailPrinter.PrintMultiple(this, list);
			}
		}

		void menuItem_Context_Reply_Click(object sender, EventArgs e)
		{
			PerformMailAction(true, CommonOperations.MailActionType.Reply);
		}

		void menuItem_Context_ReplyAll_Click(object sender, EventArgs e)
		{
			PerformMailAction(true, CommonOperations.MailActionType.ReplyAll);
		}

		void menuItem_Context_Forward_Click(object sender, EventArgs e)
		{
			PerformMailAction(true, CommonOperations.MailActionType.Forward);
		}

		void menuItem_Context_ForwardAppended_Click(object sender, EventArgs e)
		{
			PerformMailAction(true, CommonOperations.MailActionType.ForwardWithCustomSetting);
		}

		void menuItem_Context_ForwardAsAttachment_Click(object sender, EventArgs e)
		{
			PerformMailAction(true, CommonOperations.MailActionType.ForwardAsAttachment);
		}

		void menuItem_Context_ForwardAsOriginal_Click(object sender, EventArgs e)
		{
			PerformMailAction(true, CommonOperations.MailActionType.ForwardAsOriginal);
		}

		void menuItem_Context_Resend_Click(object sender, EventArgs e)
		{
			PerformMailAction(true, CommonOperations.MailActionType.Resend);
		}

		void menuItem_Context_MoveToFolder_Click(object sender, EventArgs e)
		{
			moveToFolder();
		}

		void menuItem_Context_MoveToArchive_Click(object sender, EventArgs e)
		{
			moveToArchive();
		}

		void menuItem_Context_ShowMailHeader_Click(object sender, EventArgs e)
		{
			if (FocusedMail != null)
			{
				// The factory may return null, in which case nothing is shown.
				formSource.CreateMailHeaderView(FocusedMail)?.Show();
			}
		}

		void menuItem_Context_ShowMailSource_Click(object sender, EventArgs e)
		{
			if (FocusedMail != null)
			{
				formSource.CreateMailSourceView(FocusedMail)?.Show();
			}
		}

		void menuItem_Context_CopyToFolder_Click(object sender, EventArgs e)
		{
			copyToFolder();
		}

		void menuItem_Context_Delete_Click(object sender, EventArgs e)
		{
			delete(ActiveItems, false);
		}

		void menuItem_Context_Open_Click(object sender, EventArgs e)
		{
			// The open action and the chat start both run on the same selection.
			performOpenAction(true);
			startChat(true);
		}

		void menuItem_Context_SaveAs_Click(object sender, EventArgs e)
		{
			var list = ActiveItems.OfType<MailItem>().ToList();

			// A single item uses the one-message overload; zero or several items go to the list
			// overload.
			if (list.Count == 1)
			{
				CommonOperations.SaveAs(FindForm(), list[index: 0]);
			}
			else
			{
				CommonOperations.SaveAs(FindForm(), list);
			}
		}

		void menuItem_Context_Flag_Click(object sender, EventArgs e)
		{
			// The wait cursor covers the synchronous command execution and is reset to the arrow
			// afterwards.
			Cursor.Current = Cursors.WaitCursor;

			var list = ActiveItems.OfType<MailItem>().ToList();

			// If any item is flagged, all of them are unflagged; they are flagged only when none
			// is. For example, with three items of which one is flagged, all three end up
			// unflagged.
			if (list.Any(m => m.Flagged))
			{
				new UnflagCommand(list, false, true, Program.LongOperationService).SetUndoIfPossibleAndExecute();
			}
			else
			{
				new FlagCommand(list, false, true, Program.LongOperationService).SetUndoIfPossibleAndExecute();
			}

			Cursor.Current = Cursors.Arrow;
		}

		void menuItem_Context_MarkAsRead_Click(object sender, EventArgs e)
		{
			var templist = ActiveItems.OfType<MailItem>().ToList();

			// A single item has its Seen bit set directly. Several items are grouped by folder
			// inside a long operation, so each folder's collection marks its own messages.
			if (templist.Count() == 1)
			{
				templist.First().Flags |= MailClient.Storage.Mail.MailFlags.Seen;
			}
			else
			{
				Program.LongOperationService.InitOperation(MailClient.Resources.UI.Controls_base.Read, () =>
				{
					templist.GroupBy(m => m.Folder).ToList()
						.ForEach(g => g.Key.MailItems.MarkAsRead(g));
				}
				);
			}
		}

		void menuItem_Context_MarkAsUnread_Click(object sender, EventArgs e)
		{
			var templist = ActiveItems.OfType<MailItem>().ToList();

			if (templist.Count() == 1)
			{
				// The Seen bit is cleared with a mask and the other flags are left untouched.
				templist.First().Flags &= ~MailClient.Storage.Mail.MailFlags.Seen;
			}
			else
			{
				Program.LongOperationService.InitOperation(MailClient.Resources.UI.Controls_base.Read, () =>
				{
					// Grouping by folder lets each folder's MailItems collection handle only its
					// own messages.
					templist.GroupBy(m => m.Folder)
						.ToList()
						.ForEach(g => g.Key.MailItems.MarkAsUnread(g));
				}
				);
			}
		}

		public void menuItem_Context_CreateMeetingFromMessage_Click(object sender, EventArgs e)
		{
			if (FocusedMail is MailItem message)
			{
				// The calendar belongs to the message's account, falling back to the default local
				// account. No form opens if no calendar folder is found.
				var folder = UIUtils.GetDefaultFolderCalendar(message.GetMailAccount() ?? Program.AccountManager.DefaultLocalAccount);
				if (folder != null)
				{
					MailClient.UI.Forms.formEvent.ShowEventForm(folder, message);
				}
			}
		}

		public void menuItem_Context_CreateTaskFromMessage_Click(object sender, EventArgs e)
		{
			if (FocusedMail is MailItem message)
			{
				// Same account fallback as for meetings, but for the task folder.
				var folder = UIUtils.GetDefaultFolderTask(message.GetMailAccount() ?? Program.AccountManager.DefaultLocalAccount);
				if (folder != null)
				{
					MailClient.UI.Forms.formTask.ShowTaskForm(folder, message);
				}
			}
		}

		private void menuItem_Context_MoveToJunk_MoveToJunk_Click(object sender, EventArgs e)
		{
			MoveToJunk(fromContextMenu: true, type: MoveToSpamCommand.MoveToSpamType.Normal);
		}

		private void menuItem_Context_MoveToJunk_MoveAndBlacklistEmail_Click(object sender, EventArgs e)
		{
			MoveToJunk(fromContextMenu: true, type: MoveToSpamCommand.MoveToSpamType.EmailBlock);
		}

		private void menuItem_Context_MoveToJunk_MoveAndBlacklistDomain_Click(object sender, EventArgs e)
		{
			MoveToJunk(fromContextMenu: true, type: MoveToSpamCommand.MoveToSpamType.DomainBlock);
		}

		private void MoveToJunk(bool fromContextMenu, MoveToSpamCommand.MoveToSpamType type)
		{
			// An empty selection returns without calling MoveToSpam.
			var templist = ActiveItems.OfType<MailItem>().ToList();

			if (templist is null || templist.Count == 0)
			{
				return;
			}

			CommonOperations.MoveToSpam(templist, type);
		}

		private void menuItem_Context_Snooze_DropDownOpening(object sender, EventArgs e)
		{
			var itemPositionText = string.Empty;

			// LaterToday, NextSixDays and ThisWeekend may yield no time, and their entries are
			// then hidden. Tomorrow and NextWeek are always shown, using GetValueOrDefault.
			var laterTodaySnoozeDate = MailClient.Reminders.Common.GetSnoozeTimeFromOption(MailClient.Reminders.Common.SnoozeOptions.LaterToday);
			if (!laterTodaySnoozeDate.HasValue)
			{
				menuItem_Context_Snooze_LaterToday.Visible = false;
			}
			else
			{
				menuItem_Context_Snooze_LaterToday.Visible = true;
				// The label shows the option text followed by its computed day and time in
				// parentheses.
				menuItem_Context_Snooze_LaterToday.Text = $"{itemPositionText}{MailClient.Reminders.Common.GetSnoozeText(MailClient.Reminders.Common.SnoozeOptions.LaterToday)} ({laterTodaySnoozeDate.Value.ToDayAndTimeFormatString()})";
				// - set snooze LaterToday date to the Tag
				menuItem_Context_Snooze_LaterToday.Tag = laterTodaySnoozeDate.Value;
			}

			// If no Tomorrow time is produced, default(DateTime) is shown and stored in the Tag.
			var tomorrowSnoozeDate = MailClient.Reminders.Common.GetSnoozeTimeFromOption(MailClient.Reminders.Common.SnoozeOptions.Tomorrow).GetValueOrDefault();
			menuItem_Context_Snooze_Tomorrow.Text = $"{itemPositionText}{MailClient.Reminders.Common.GetSnoozeText(MailClient.Reminders.Common.SnoozeOptions.Tomorrow)} ({tomorrowSnoozeDate.ToDayAndTimeFormatString()})";
			// - set snooze Tomorrow date to the Tag
			menuItem_Context_Snooze_Tomorrow.Tag = tomorrowSnoozeDate;


			var nextSixDaysSnoozeDate = MailClient.Reminders.Common.GetSnoozeTimeFromOption(MailClient.Reminders.Common.SnoozeOptions.NextSixDays);
			if (!nextSixDaysSnoozeDate.HasValue)
			{
				menuItem_Context_Snooze_LaterThisWeek.Visible = false;
			}
			else
			{
				menuItem_Context_Snooze_LaterThisWeek.Visible = true;
				menuItem_Context_Snooze_LaterThisWeek.Text = $"{itemPositionText}{MailClient.Reminders.Common.GetSnoozeText(MailClient.Reminders.Common.SnoozeOptions.NextSixDays)} ({nextSixDaysSnoozeDate.Value.ToDayAndTimeFormatString()})";
				// - set snooze NextSixDays date to the Tag
				menuItem_Context_Snooze_LaterThisWeek.Tag = nextSixDaysSnoozeDate.Value;
			}


			var thisWeekendSnoozeDate = MailClient.Reminders.Common.GetSnoozeTimeFromOption(MailClient.Reminders.Common.SnoozeOptions.ThisWeekend);
			if (!thisWeekendSnoozeDate.HasValue)
			{
				menuItem_Context_Snooze_ThisWeekend.Visible = false;
			}
			else
			{
				menuItem_Context_Snooze_ThisWeekend.Visible = true;
				menuItem_Context_Snooze_ThisWeekend.Text = $"{itemPositionText}{MailClient.Reminders.Common.GetSnoozeText(MailClient.Reminders.Common.SnoozeOptions.ThisWeekend)} ({thisWeekendSnoozeDate.Value.ToDayAndTimeFormatString()})";
				// - set snooze ThisWeekend date to the Tag
				menuItem_Context_Snooze_ThisWeekend.Tag = thisWeekendSnoozeDate.Value;
			}

			// As with Tomorrow, a missing NextWeek time falls back to default(DateTime).
			var nextWeekSnoozeDate = MailClient.Reminders.Common.GetSnoozeTimeFromOption(MailClient.Reminders.Common.SnoozeOptions.NextWeek).GetValueOrDefault();
			menuItem_Context_Snooze_NextWeek.Text = $"{itemPositionText}{MailClient.Reminders.Common.GetSnoozeText(MailClient.Reminders.Common.SnoozeOptions.NextWeek)} ({nextWeekSnoozeDate.ToDayAndTimeFormatString()})";
			// - set snooze NextWeek date to the Tag
			menuItem_Context_Snooze_NextWeek.Tag = nextWeekSnoozeDate;

			menuItem_Context_Snooze_PickDateAndTime.Text = itemPositionText + Resources.UI.Reminders.SnoozeButtonPickDateAndTime;
		}

		private void menuItem_Context_Snooze_Option_Click(object sender, EventArgs e)
		{
			// Each option entry shares this handler. A Tag that is not a DateTime yields null,
			// which Snooze treats as the no-date path.
			Snooze(((ToolStripItem)sender)?.Tag as DateTime?);
		}

		private void menuItem_Context_Snooze_PickDateAndTime_Click(Object sender, EventArgs e)
		{
			// The picker is seeded with LaterToday, then Tomorrow if LaterToday gives no time, and
			// default(DateTime) if neither does.
			var suggestedDate = MailClient.Reminders.Common.GetSnoozeTimeFromOption(MailClient.Reminders.Common.SnoozeOptions.LaterToday);
			if (!suggestedDate.HasValue)
			{
				suggestedDate = MailClient.Reminders.Common.GetSnoozeTimeFromOption(MailClient.Reminders.Common.SnoozeOptions.Tomorrow);
			}

			using (var form = new UI.Forms.formDateTimeSelect(formDateTimeSelect.DateTimeSelectFormMode.Snooze))
			{
				form.SelectedDate = suggestedDate.GetValueOrDefault(default(DateTime));
				// Cancelling the dialog leaves the selection unchanged.
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					Snooze(form.SelectedDate);
				}
			}
		}

		/// <summary>
		/// A value snoozes the active mail items until that time; null takes the non-snooze path
		/// and hides an empty Snoozed folder.
		/// </summary>
		public void Snooze(DateTime? snoozeUntil)
		{
			// The licence check applies only when a snooze time is being set, so passing null is
			// never blocked.
			if (snoozeUntil.HasValue && Program.LicensingManager.IsFeatureRestricted(this, MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.Snooze))
			{
				return;
			}

			// Items are grouped by folder so each folder's collection snoozes only its own
			// messages.
			foreach (var item in ActiveItems.OfType<MailItem>().GroupBy(m => m.Folder).ToList())
			{
				item.Key.MailItems.Snooze(item, snoozeUntil);
			}
			foreach (var mainForm in UIUtils.FindMainForms(ItemType.Mail))
			{
				if (snoozeUntil.HasValue)
				{
					mainForm.ShowSpecialFolder(SpecialFolderType.Snoozed);
				}
				else
				{
					mainForm.HideSpecialFolderIfEmpty(SpecialFolderType.Snoozed);
				}
			}
		}

		private void menuItem_Context_WatchForReply_Click(Object sender, EventArgs e)
		{
			// The NotifyWhenReplied entry's Checked state reflects the current setting. When it is
			// unchecked, watching is being turned on, and only that case needs the licence check.
			if (!menuItem_Context_WatchForReply_NotifyWhenReplied.Checked && Program.LicensingManager.IsFeatureRestricted(this, MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.WatchForReply))
			{
				return;
			}

			foreach (var mail in ActiveItems.OfType<MailItem>().ToList())
			{
				// DateTime.MinValue turns the notification on and null turns it off. The Checked
				// state is read here, not changed.
				mail.NotifyWhenReplied = !menuItem_Context_WatchForReply_NotifyWhenReplied.Checked ? new DateTime?(DateTime.MinValue) : null;
			}
			foreach (var mainForm in UIUtils.FindMainForms(ItemType.Mail))
			{
				if (!menuItem_Context_WatchForReply_NotifyWhenReplied.Checked)
				{
					mainForm.ShowSpecialFolder(SpecialFolderType.WatchForReply);
				}
				else
				{
					mainForm.HideSpecialFolderIfEmpty(SpecialFolderType.WatchForReply);
				}
			}
		}

		private void menuItem_Context_WatchForReply_NotifyWhenNotReplied_DropDownOpening(object sender, EventArgs e)
		{
			var laterTodayNotifyDate = MailClient.Reminders.Common.GetNotifyTimeWhenNotRepliedFromOption(MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.LaterToday);

			// LaterToday is shown only if its computed time has the same day-of-month as the
			// current UTC date. A time that rolls past midnight hides the entry.
			menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Visible = laterTodayNotifyDate.Day == DateTime.UtcNow.Day;
		}

		private void menuItem_Context_WatchForNotRepliedSetTime(Object sender, EventArgs e)
		{
			DateTime? notifyWhenNotRepliedDateTime = null;

			// This handler is shared by the quick-time entries and the pick entry, so the sender
			// decides how the time is found.
			var item = (ToolStripMenuItem)sender;

			// datetime selection from form
			if (item == menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime)
			{
				using (var frm = new UI.Forms.formDateTimeSelect(formDateTimeSelect.DateTimeSelectFormMode.WatchForReplyNotifyWhenNotReplied))
				{
					if (frm.ShowDialog(this) == DialogResult.OK)
					{
						// The picked time is stored in UTC; cancelling the dialog returns without
						// changing any mail.
						notifyWhenNotRepliedDateTime = frm.SelectedDate.ToUniversalTime();
					}
					else
					{
						return;
					}
				}
			}
			// quick time selection
			else if (item?.Tag is not null)
			{
				// The entry's Tag is passed as the option. An entry with no Tag leaves the value
				// null, which clears NotifyWhenNotReplied on every active item.
				notifyWhenNotRepliedDateTime = MailClient.Reminders.Common.GetNotifyTimeWhenNotRepliedFromOption(item.Tag);
			}

			// The licence check runs only when a time is being set.
			if (notifyWhenNotRepliedDateTime.HasValue && Program.LicensingManager.IsFeatureRestricted(this, MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.WatchForReply))
			{
				return;
			}

			foreach (var mail in ActiveItems.OfType<MailItem>().ToList())
			{
				mail.NotifyWhenNotReplied = notifyWhenNotRepliedDateTime;
			}
			foreach (var mainForm in UIUtils.FindMainForms(ItemType.Mail))
			{
				if (notifyWhenNotRepliedDateTime.HasValue)
				{
					mainForm.ShowSpecialFolder(SpecialFolderType.WatchForReply);
				}
				else
				{
					mainForm.HideSpecialFolderIfEmpty(SpecialFolderType.WatchForReply);
				}
			}
		}

		private void menuItem_Context_WatchForReply_StopWatching_Click(object sender, EventArgs e)
		{
			foreach (var mail in ActiveItems.OfType<MailItem>().ToList())
			{
				// Each item's notification settings are cleared, and an empty WatchForReply folder
				// is then hidden in each main mail form.
				mail.ClearNotifications();
			}
			foreach (var mainForm in UIUtils.FindMainForms(ItemType.Mail))
			{
				mainForm.HideSpecialFolderIfEmpty(SpecialFolderType.WatchForReply);
			}
		}
		#endregion
    }
}
