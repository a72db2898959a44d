using MailClient.Common.UI.Controls;
using MailClient.Schedule;
using MailClient.Schedule.Recurrence;
using MailClient.Storage.Application;
using MailClient.Storage.Filter;
using MailClient.Storage.Query;
using MailClient.Storage.Schedule.Query;
using MailClient.UI.Categories;
using MailClient.UI.Controls.ToolStripMenuItems;
using System;
using System.ComponentModel;

namespace MailClient.UI.Controls.Tasks
{
	public partial class controlTasks : controlTasksNonGenericParent, ICategoryGroupEditable, IControlWithPopup
	{
#if false
		private ContextMenuStripEx menuStripFilterContext;
		private ToolStripMenuItemEx menuItem_Filter_Completed;
		private ToolStripMenuItemEx menuItem_Filter_InProgress;
		private ToolStripMenuItemEx menuItem_Filter_Deferred;
		private ToolStripMenuItemEx menuItem_Filter_WaitingForSomeoneElse;
		private ToolStripMenuItemEx menuItem_Filter_WithAttachments;
		private ToolStripMenuItemEx menuItem_Filter_Recurrent;
		private ToolStripMenuItemEx menuItem_Filter_AssignedToSomebody;
		private ToolStripMenuItemEx menuItem_Filter_AssignedToNone;
		private ToolStripSelectCategory menuItem_Filter_Tag;
		private ToolStripMenuItemEx menuItem_Filter_NotStarted;
		private System.Windows.Forms.ToolStripSeparator menuItem_Filter_Separator5;
		private ToolStripMenuItemEx menuItem_Filter_ShowCompleted;
#endif

		private void menuStripFilterContext_Opening(object sender, CancelEventArgs e)
		{
			// The completed-tasks toggle and its separator belong only to the All filter, so they
			// are hidden under any other filter.
			menuItem_Filter_Separator5.Visible = menuItem_Filter_ShowCompleted.Visible = ActiveFilterType == FilterType.All;
			// Re-read from settings each time the menu opens, so the check mark matches the stored
			// value even if the setting changed elsewhere.
			menuItem_Filter_ShowCompleted.Checked = Program.Settings.ShowCompletedTasksInAll;
			// The view factory covers the whole DateTime range and passes no sort fields; it is
			// handed to the shared opening logic together with the Tag item.
			OnMenuStripFilterContext_Opening(menuStripFilterContext, menuItem_Filter_Tag, (folder, ct) => folder.CreateTaskView(this,
				ct,
				new[] { new TimeInterval(DateTime.MinValue, DateTime.MaxValue) },
				1,
				Array.Empty<SortField>()));
		}

		/// <summary>
		/// Clicking an already checked filter item clears the filter instead of reapplying it. All
		/// filter items below follow this pattern.
		/// </summary>
		private void menuItem_Filter_NotStarted_Click(object sender, EventArgs e)
		{
			// set inverted state
			if (menuItem_Filter_NotStarted.Checked)
			{
				DismissFilter();
				return;
			}

			// Clear every filter check before setting this one, so at most one filter item shows
			// as checked. Reversing this order would clear the new check as well.
			ResetFilterContextChecked();

			menuItem_Filter_NotStarted.Checked = true;

			var query = new StatusQuery(ScheduleStatus.NotStarted);

			ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
		}

		private void menuItem_Filter_InProgress_Click(object sender, EventArgs e)
		{
			// set inverted state
			if (menuItem_Filter_InProgress.Checked)
			{
				DismissFilter();
				return;
			}

			ResetFilterContextChecked();

			menuItem_Filter_InProgress.Checked = true;

			var query = new StatusQuery(ScheduleStatus.InProgress);

			ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
		}

		private void menuItem_Filter_Completed_Click(object sender, EventArgs e)
		{
			// set inverted state
			if (menuItem_Filter_Completed.Checked)
			{
				DismissFilter();
				return;
			}

			ResetFilterContextChecked();

			menuItem_Filter_Completed.Checked = true;

			var query = new StatusQuery(ScheduleStatus.Completed);

			ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
		}

		private void menuItem_Filter_Deferred_Click(object sender, EventArgs e)
		{
			// set inverted state
			if (menuItem_Filter_Deferred.Checked)
			{
				DismissFilter();
				return;
			}

			ResetFilterContextChecked();

			menuItem_Filter_Deferred.Checked = true;

			var query = new StatusQuery(ScheduleStatus.Deferred);

			ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
		}

		private void menuItem_Filter_WaitingForSomeoneElse_Click(object sender, EventArgs e)
		{
			// set inverted state
			if (menuItem_Filter_WaitingForSomeoneElse.Checked)
			{
				DismissFilter();
				return;
			}

			ResetFilterContextChecked();

			menuItem_Filter_WaitingForSomeoneElse.Checked = true;

			var query = new StatusQuery(ScheduleStatus.WaitingForSomeoneElse);

			ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
		}

		private void menuItem_Filter_WithAttachments_Click(object sender, EventArgs e)
		{
			// set inverted state
			if (menuItem_Filter_WithAttachments.Checked)
			{
				DismissFilter();
				return;
			}

			ResetFilterContextChecked();

			menuItem_Filter_WithAttachments.Checked = true;

			var query = new ItemFlagsQuery(ItemFlags.HasAttachments);

			ChangeFilter(new Filter(query, sender.GetToolStripMenuItemExText()));
		}

		private void menuItem_Filter_Recurrent_Click(object sender, EventArgs e)
		{
			// set inverted state
			if (menuItem_Filter_Recurrent.Checked)
			{
				DismissFilter();
				return;
			}

			ResetFilterContextChecked();

			menuItem_Filter_Recurrent.Checked = true;

			// Matches only items of type RecurrenceMaster, not other recurring item types.
			var q = new RecurringItemTypeQuery(RecurringItemType.RecurrenceMaster);

			Filter filter = new Filter(q, sender.GetToolStripMenuItemExText());

			ChangeFilter(filter);
		}

		private void menuItem_Filter_AssignedToSomebody_Click(object sender, EventArgs e)
		{
			// set inverted state
			if (menuItem_Filter_AssignedToSomebody.Checked)
			{
				DismissFilter();
				return;
			}

			ResetFilterContextChecked();

			menuItem_Filter_AssignedToSomebody.Checked = true;

			var q = new HasAttendeesQuery();

			Filter filter = new Filter(q, sender.GetToolStripMenuItemExText());

			ChangeFilter(filter);
		}

		private void menuItem_Filter_AssignedToNone_Click(object sender, EventArgs e)
		{
			// set inverted state
			if (menuItem_Filter_AssignedToNone.Checked)
			{
				DismissFilter();
				return;
			}

			ResetFilterContextChecked();

			menuItem_Filter_AssignedToNone.Checked = true;

			// This is the exact negation of the AssignedToSomebody query, so every task matches
			// exactly one of the two filters.
			var q = new NotQuery(new HasAttendeesQuery());

			Filter filter = new Filter(q, sender.GetToolStripMenuItemExText());

			ChangeFilter(filter);
		}

		void menuItem_Filter_Tag_CategoriesChanged(object sender, EventArgs e)
		{
			OnMenuItem_Filter_Tag_CategoriesChanged(menuItem_Filter_Tag, e);
		}

		private void menuItem_Filter_Tag_Click(object sender, EventArgs e)
		{
			// Only the checked case is handled here. Clicking an active Tag filter closes the menu
			// first and then removes the filter.
			if (menuItem_Filter_Tag.Checked)
			{
				menuStripFilterContext?.Close();
				DismissFilter();
			}
		}

		/// <summary>
		/// Flips the stored setting only and does not call ChangeFilter.
		/// </summary>
		private void menuItem_Filter_ShowCompleted_Click(object sender, EventArgs e)
		{
			// toggle
			Program.Settings.ShowCompletedTasksInAll = !Program.Settings.ShowCompletedTasksInAll;
		}

		protected override void OnFolderChanged(ViewProviderEventArgs args)
		{
			// Providers without accounts leave the Tag item's previous Accounts in place. This
			// runs before the base call, so the Tag item is already updated when the base class
			// handles the change.
			if (args.ViewProvider is IViewProviderWithAccounts vp)
			{
				this.menuItem_Filter_Tag.Accounts = vp.Accounts;
			}

			base.OnFolderChanged(args);
		}

		protected override System.Windows.Forms.SortOrder GetDefaultSortOrder(string columnName)
		{
			// The comparison is ordinal and case-sensitive. These three columns sort descending on
			// first use, and all other columns use the base default.
			if (columnName == "Recurring" || columnName == "Attachment" || columnName == "Reminder")
			{
				return System.Windows.Forms.SortOrder.Descending;
			}

			return base.GetDefaultSortOrder(columnName);
		}
	}
}
