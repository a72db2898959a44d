/*
 * Builds the sidebar to-do list, which merges open tasks, flagged mails, contacts with upcoming
 * birthdays and upcoming events from every matching account into one sorted, grouped grid.
 * CreateImages makes the check-box glyphs and DefineGridViewColumns sets up the four columns.
 * SetDataSourceAsync builds per-account views on a worker task, then posts back through
 * Marshalling to wrap them in adapters and one aggregated view, which SetDataSourceWithCheck
 * installs only if its filter is still current. The token source, a lock-guarded counter and
 * currentFilter are shared between these steps, so ClearDataSource can cancel and wait for running
 * builds before it disposes the list. A timer is reset on each list change so it refreshes the
 * data one minute after the earliest-ending event, and the menu handlers store the chosen options,
 * with a negative birthday window meaning hidden while keeping its length.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Resources.UI.Controls;
using MailClient.Schedule.Recurrence;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Contact.Query;
using MailClient.Storage.Query;
using MailClient.Storage.Query.TextConversion;
using MailClient.Storage.Schedule.Query;
using MailClient.Storage.Task.Query;
using MailClient.Storage.Views;
using MailClient.UI.Categories;
using MailClient.UI.Controls.ControlSidebar;
using MailClient.Utils;
using CheckBoxRenderer = MailClient.Common.UI.Controls.Renderer.CheckBoxRenderer;

namespace MailClient.UI.Controls.RightSpine
{
	public partial class ControlSidebarBoxToDo : ControlSidebarBox, IUIDispatcher, ICategoryGroupEditable, ISidebarDatagridContainer
	{
		#region Grid and columns

		/// <summary>
		/// Rebuilds every column from scratch between BeginUpdate and EndUpdate; the Due column is
		/// made the sort column only after the column set is complete.
		/// </summary>
		private void DefineGridViewColumns()
		{
			controlDataGrid.BeginUpdate();
			controlDataGrid.Columns.Clear();

			// When the setting is on, each row's font colour comes from the item's primary
			// category colour.
			controlDataGrid.UseBindingFontColorSelection = Program.Settings.UseCategoryColorsForLists;
			controlDataGrid.BindingFontColorSelectionProperty = nameof(ITodoItem.PrimaryCategoryColor);

			controlDataGrid.Columns.Add(imageColumn = new DataGridColumn("Image", 26)
			{
				CellSpacing = new Padding(6, 2, 2, 1),
				UseFixedWidth = true,
				UseBindingImages = true,
				HorizontalAlign = HorizontalAlignment.Center,
				ContentVerticalAlign = VerticalAlignment.Middle
			});

			controlDataGrid.Columns.Add(summaryColumn = new DataGridColumn("Summary", int.MaxValue)
			{
				CellSpacing = new Padding(2, 1, 4, 1),
				Binding = nameof(ITodoItem.Summary),
				EditMode = EditModeType.Edit
			});

			// Due rows are grouped into the agenda's date intervals and shown with relative and
			// absolute date text.
			controlDataGrid.Columns.Add(dueColumn = new DataGridColumn("Due", ControlSidebar_base.Date, 0)
			{
				CellSpacing = new Padding(2, 1, 2, 1),
				UseFixedWidth = true,
				Binding = nameof(ITodoItem.Due),
				GroupIntervalsGenerator = () => DateTimeGroupUtils.GetGroupIntervalsForAgenda(true),
				GroupTextType = DataGridGroupTextType.RelativeAndDateTime,
				UseGroups = true,
				UseCustomBinding = true
			});

			// The width is the larger of 22 and the check glyph width plus 7, so a 13-pixel glyph
			// gives max(22, 20) = 22; bitmapCheck is read here, so CreateImages must run before
			// this method.
			controlDataGrid.Columns.Add(completedColumn = new DataGridColumn("Flag", Math.Max(22, bitmapCheck.Width + 7))
			{
				CellSpacing = new Padding(2, 1, 5, 1),
				UseFixedWidth = true,
				UseBindingImages = true,
				Binding = nameof(ITodoItem.IsCompleted),
				ContentVerticalAlign = VerticalAlignment.Middle,
				HorizontalAlign = HorizontalAlignment.Center,
				EditMode = EditModeType.Click
			});

			controlDataGrid.EndUpdate();

			controlDataGrid.SortColumn = dueColumn;
		}

		#endregion

		#region Images

		private void CreateImages()
		{
			// Both bitmaps use the glyph size the renderer reports for this control, so checked
			// and unchecked images always match.
			var size = CheckBoxRenderer.GetGlyphSize(this);
			bitmapCheck = ImageExtensions.CreateImage(size => CreateCheckBoxImage(size, System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal), size);
			bitmapCheckOff = ImageExtensions.CreateImage(size => CreateCheckBoxImage(size, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal), size);
		}

		/// <summary>
		/// Draws one check-box state into a new bitmap of the given size; the caller owns and must
		/// dispose the returned bitmap.
		/// </summary>
		private Bitmap CreateCheckBoxImage(Size size, System.Windows.Forms.VisualStyles.CheckBoxState state)
		{
			var image = new Bitmap(size.Width, size.Height);
			using (var g = Graphics.FromImage(image))
			{
				CheckBoxRenderer.DrawCheckBox(this, g, new Rectangle(Point.Empty, size), state);
			}
			return image;
		}

		#endregion

		#region Listing ToDo items

		/// <summary>
		/// Cancels any pending build, then blocks until the counter reaches zero; each worker
		/// decrements and pulses in its finally block, so the wait ends even when a build fails or
		/// is cancelled, and the list is disposed only afterwards.
		/// </summary>
		private void ClearDataSource()
		{
			setDataSourceAsyncTokenSource.Cancel();

			lock (setDataSourceAsyncLock)
			{
				while (setDataSourceAsyncCounter > 0)
				{
					Monitor.Wait(setDataSourceAsyncLock);
				}
			}

			if (todoItems != null)
			{
				todoItems.Dispose();
				todoItems = null;
			}

			controlDataGrid.SetDataSource<ITodoItem>(null, null);
		}

		/// <summary>
		/// A new filter snapshot includes DateTime.Today, so the same filter text on a new day
		/// still counts as a change; without force an unchanged snapshot does nothing.
		/// </summary>
		private void SetDataSourceAsync(bool force)
		{
			var newFilter = new FilterRepresentation(Filter, DateTime.Today, ShowMails, BirthdayWindowLength, EventWindowLength, TaskWindowLength);
			if (force || !newFilter.Equals(currentFilter))
			{
				// The previous build is cancelled before the disposal check, so a control being
				// disposed still stops the older work.
				setDataSourceAsyncTokenSource.Cancel();

				if (Disposing || IsDisposed)
				{
					return;
				}

				setDataSourceAsyncTokenSource = new CancellationTokenSource();
				var cancellationToken = setDataSourceAsyncTokenSource.Token;

				lock (setDataSourceAsyncLock)
				{
					// The counter is raised on the calling thread before the task starts, so
					// ClearDataSource cannot see zero while this build is queued but not yet
					// running.
					++setDataSourceAsyncCounter;
				}

				// Stored before the work starts; SetDataSourceWithCheck compares by reference, so
				// only the latest request's result is installed.
				currentFilter = newFilter;

				// These lists are filled on the worker and read later in the posted callback
				// through the closure; any kind left null is simply skipped.
				List<ICollectionView<TaskItem>> newTaskViews = null;
				List<ICollectionView<MailItem>> newMailViews = null;
				List<ICollectionView<ContactItem>> newBirthdayViews = null;
				List<ICollectionView<EventItem>> newEventViews = null;

				Task.Run(() =>
				{
					try
					{
						// The token is checked between each kind of item so a newer request stops
						// the build early.
						if (cancellationToken.IsCancellationRequested)
						{
							return;
						}

						// Tasks which are not completed, not deleted and not in a trash folder
						if (TaskWindowLength > 0)
						{
							// ToList forces the lazy iterator to run here on the worker; the
							// iterator throws OperationCanceledException between accounts, which
							// the catch below swallows.
							newTaskViews = CreateTaskViews(this, cancellationToken, newFilter).ToList();
						}

						if (cancellationToken.IsCancellationRequested)
						{
							return;
						}

						// Flagged mails which are not in a trash folder
						if (newFilter.ShowMails)
						{
							newMailViews = CreateMailViews(this, cancellationToken, newFilter).ToList();
						}

						if (cancellationToken.IsCancellationRequested)
						{
							return;
						}

						// Contacts with a birthday which are not in a trash folder
						if (BirthdayWindowLength > 0)
						{
							newBirthdayViews = CreateBirthdayViews(this, cancellationToken, newFilter).ToList();
						}

						if (cancellationToken.IsCancellationRequested)
						{
							return;
						}

						// Events which are not in a trash folder and fall into the time window
						if (EventWindowLength > 0)
						{
							newEventViews = CreateEventViews(this, cancellationToken, newFilter).ToList();
						}
					}
					catch (OperationCanceledException)
					{
					}
					finally
					{
						// Runs whether the build completed, was cancelled or threw, so the counter
						// always returns to its value before the increment and a waiting
						// ClearDataSource is woken.
						lock (setDataSourceAsyncLock)
						{
							--setDataSourceAsyncCounter;
							Monitor.Pulse(setDataSourceAsyncLock);
						}
					}

					// Cancellation can still happen after the post, which is why the callback
					// checks the token again before installing.
					if (!cancellationToken.IsCancellationRequested)
					{
						Marshalling.SafeBeginInvoke(this, () =>
						{
							// Capacity is the total number of views of all four kinds, each null
							// list counting as zero.
							var newViews = new List<ICollectionView<ITodoItem>>((newTaskViews?.Count ?? 0) + (newMailViews?.Count ?? 0) + (newBirthdayViews?.Count ?? 0) + (newEventViews?.Count ?? 0));

							if (newTaskViews != null)
							{
								foreach (var cv in newTaskViews)
								{
									newViews.Add(CollectionViewAdapter<TaskItem, ITodoItem>.Create(cv));
								}
							}

							if (newMailViews != null)
							{
								foreach (var cv in newMailViews)
								{
									newViews.Add(CollectionViewAdapter<MailItem, ITodoItem>.Create(cv));
								}
							}

							if (newBirthdayViews != null)
							{
								foreach (var cv in newBirthdayViews)
								{
									newViews.Add(CollectionViewAdapter<ContactItem, ITodoItem>.Create(cv));
								}
							}

							if (newEventViews != null)
							{
								foreach (var cv in newEventViews)
								{
									newViews.Add(CollectionViewAdapter<EventItem, ITodoItem>.Create(cv));
								}
							}

							// The merged view orders items with AggregatedTodoItemComparer built
							// from the filter's Today, so every item is compared against the same
							// day the build used.
							var newTodoItems = new AggregatedCollectionView<ITodoItem>(this, new AggregatedTodoItemComparer(newFilter.Today).Compare, new TaskItem(), true, newViews);

							if (!Disposing && !cancellationToken.IsCancellationRequested)
							{
								SetDataSourceWithCheck(newFilter, newTodoItems);
							}
						});
					}
				});
			}
		}

		/// <summary>
		/// Installs the new list only if newFilter is still the same instance as currentFilter;
		/// otherwise a later request has replaced it and the new list is the one disposed, so each
		/// call disposes exactly one list, the old or the stale one.
		/// </summary>
		private void SetDataSourceWithCheck(FilterRepresentation newFilter, AggregatedCollectionView<ITodoItem> newTodoItems)
		{
			AggregatedCollectionView<ITodoItem>? oldTodoItems;
			if (ReferenceEquals(currentFilter, newFilter))
			{
				oldTodoItems = todoItems;
				if (oldTodoItems != null)
				{
					// The handler is removed before the old list is disposed further down, so it
					// cannot reset the timer for a list that is no longer shown.
					oldTodoItems.CollectionChanged -= TodoItems_CollectionChanged;
				}

				currentToday = currentFilter.Today;
				todoItems = newTodoItems;

				OnItemsCountChanged(EventArgs.Empty);

				// Focus and selection are saved as item objects and reapplied after the swap; if
				// the focused item is not in the new list, the first row is selected instead.
				object? oldFocusedItem = controlDataGrid.FocusedItem;
				var oldSelectedItems = new List<object>(controlDataGrid.SelectedItems);

				controlDataGrid.BeginUpdate();
				controlDataGrid.SetDataSource(todoItems, null);
				controlDataGrid.SelectedItems = oldSelectedItems;
				controlDataGrid.FocusedItem = oldFocusedItem;
				if (controlDataGrid.FocusedItem == null)
				{
					controlDataGrid.SelectFirst();
				}
				else
				{
					controlDataGrid.EnsureVisible();
				}
				controlDataGrid.EndUpdate();

				// Subscribed only after the grid holds the new list, so changes restart the timer
				// for the list actually shown.
				todoItems.CollectionChanged += TodoItems_CollectionChanged;

				ResetEventTimer();
			}
			else
			{
				oldTodoItems = newTodoItems;
			}

			if (oldTodoItems != null)
			{
				oldTodoItems.Dispose();
			}
		}

		private void TodoItems_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs<ITodoItem> e)
		{
			ResetEventTimer();
		}

		/// <summary>
		/// Schedules a refresh for one minute after the earliest EndLocal among the grid's events;
		/// with an end at 14:30 and now 14:00 the interval is 31 minutes, 1,860,000 ms. A past end
		/// gives a negative span, clamped to 1 ms; spans of int.MaxValue ms (about 24.8 days) or
		/// more set the overflow flag instead of refreshing.
		/// </summary>
		private void ResetEventTimer()
		{
			refreshTimer.Enabled = false;

			var todoItems = controlDataGrid.DataSource;
			if (todoItems != null)
			{
				var firstEvent = todoItems.OfType<EventItem>().OrderBy(e => e.EndLocal).FirstOrDefault();
				if (firstEvent != null)
				{
					var leftMilliseconds = firstEvent.EndLocal.AddMinutes(1) - DateTime.Now; // Trigger one minute after the event end => display valid relative time
					overflowRefreshTimer = leftMilliseconds.TotalMilliseconds >= int.MaxValue;
					refreshTimer.Interval = Convert.ToInt32(Math.Max(1, Math.Min(leftMilliseconds.TotalMilliseconds, int.MaxValue - 1)));
					refreshTimer.Enabled = true;
				}
			}
		}

		/// <summary>
		/// On overflow the timer fired early only because of the clamp, so it is rescheduled;
		/// otherwise RefreshData is called on the control's thread through SafeInvoke.
		/// </summary>
		private void RefreshTimerTrigger(object? sender, ElapsedEventArgs e)
		{
			refreshTimer.Enabled = false;
			if (overflowRefreshTimer)
			{
				ResetEventTimer();
			}
			else
			{
				Marshalling.SafeInvoke(this, RefreshData);
			}
		}

		/// <summary>
		/// Lazily yields one task view per CalDAV account, checking for cancellation after each, so
		/// the caller's ToList can be stopped between accounts.
		/// </summary>
		private static IEnumerable<ICollectionView<TaskItem>> CreateTaskViews(IUIDispatcher dispatcher, CancellationToken cancellationToken, FilterRepresentation filterRepresentation)
		{
			////////////////////////////////////////////
			/// Tasks will be included and watched when:
			/// - Tasks are in one of my not deleted folders
			/// - Tasks are not completed
			/// - Tasks are not deleted
			////////////////////////////////////////////
			var taskQuery = BooleanQuery.MatchAll(
				new NotQuery(new FolderFlagsQuery(FolderFlags.Trash)),
				new NotQuery(new ItemFlagsQuery(ItemFlags.Deleted)),
				new NotQuery(new StatusQuery(MailClient.Schedule.ScheduleStatus.Completed)));

			////////////////////////////////////////////
			/// Filtering
			////////////////////////////////////////////
			if (!string.IsNullOrEmpty(filterRepresentation.Filter))
			{
				// The filter text is tokenized and matched against the composed "text" condition
				// for tasks, narrowing the base query further.
				taskQuery = BooleanQuery.MatchAll(taskQuery, QueryTextConverter.TokensToSubQuery(QueryTextConverter.GetComposedConditionByKey(new string[] { "text" }, ItemType.Task), QueryTextConverter.TokenizeText(filterRepresentation.Filter)));
			}

			////////////////////////////////////////////////////////////////////////////
			/// Set upper limit for upcoming taks. Limit does not applies for a task scheduled 
			/// in the past, such tasks will always affects the reminder count so they will not hide, 
			/// they must be removed manually. Upper limit does not apply for tasks without due date, 
			/// they will always affects reminder counter.
			////////////////////////////////////////////////////////////////////////////
			if (filterRepresentation.TaskWindowLength != int.MaxValue)
			{
				// With a window of 7 days and Today a Monday, only tasks due before the next
				// Monday match; int.MaxValue means no upper bound at all.
				taskQuery = BooleanQuery.MatchAll(taskQuery, new DueBeforeQuery(filterRepresentation.Today.AddDays(filterRepresentation.TaskWindowLength)));
			}

			foreach (var account in Program.AccountManager.AccountsWithFolders.Where(a => a.AccountType.HasFlag(AccountType.Caldav)))
			{
				var folderTaskView = account.FolderCache.AllItemFolder.CreateFilteredFolder(taskQuery);
				// The view interval ends one tick before the same bound the query uses, so both
				// limits agree on which due dates are inside.
				yield return folderTaskView.CreateTaskView(dispatcher, cancellationToken, new[] { new TimeInterval(DateTime.MinValue, filterRepresentation.TaskWindowLength != int.MaxValue ? filterRepresentation.Today.AddDays(filterRepresentation.TaskWindowLength).AddTicks(-1) : DateTime.MaxValue) }, 1, taskSortFields);
				if (cancellationToken.IsCancellationRequested)
				{
					throw new OperationCanceledException();
				}
			}
		}

		/// <summary>
		/// Yields one view of flagged, non-trash mails per mail account; the view is created with
		/// NoServerSearch and ordered by mailSortFields.
		/// </summary>
		private static IEnumerable<ICollectionView<MailItem>> CreateMailViews(IUIDispatcher dispatcher, CancellationToken cancellationToken, FilterRepresentation filterRepresentation)
		{
			////////////////////////////////////////////
			/// Mails will be included and watched when:
			/// - Placed in any of my not deleted folders
			/// - Flagged mails
			/// - Filter applied
			////////////////////////////////////////////
			var mailQuery = BooleanQuery.MatchAll(
				new NotQuery(new FolderFlagsQuery(FolderFlags.Trash)),
				new ItemFlagsQuery(ItemFlags.Flagged));

			////////////////////////////////////////////
			/// Filtering
			////////////////////////////////////////////
			if (!string.IsNullOrEmpty(filterRepresentation.Filter))
			{
				mailQuery = BooleanQuery.MatchAll(mailQuery, QueryTextConverter.TokensToSubQuery(QueryTextConverter.GetComposedConditionByKey(new string[] { "text" }, ItemType.MailMessage), QueryTextConverter.TokenizeText(filterRepresentation.Filter)));
			}

			foreach (var account in Program.AccountManager.AccountsWithFolders.Where(a => a.AccountType.HasFlag(AccountType.Mail)))
			{
				var folderMailView = account.FolderCache.AllItemFolder.CreateFilteredFolder(mailQuery);
				yield return folderMailView.CreateMailView(dispatcher, cancellationToken, ViewModifiers.NoServerSearch, mailSortFields);
				if (cancellationToken.IsCancellationRequested)
				{
					throw new OperationCanceledException();
				}
			}
		}

		/// <summary>
		/// Contacts match if they have a birthday inside the window, or any birthday when the
		/// window is unlimited or a year or longer.
		/// </summary>
		private static IEnumerable<ICollectionView<ContactItem>> CreateBirthdayViews(IUIDispatcher dispatcher, CancellationToken cancellationToken, FilterRepresentation filterRepresentation)
		{
			////////////////////////////////////////////
			/// Contacts will be included and watched when:
			/// - Birthday exist
			/// - Placed in any of my not deleted folders
			////////////////////////////////////////////
			var now = DateTime.Today;
			var contactQuery = BooleanQuery.MatchAll(new NotQuery(new FolderFlagsQuery(FolderFlags.Trash)));

			var applyDueFiler = true;
			////////////////////////////////////////////
			/// Set upper limit for upcoming birthdays. 
			////////////////////////////////////////////
			if (filterRepresentation.BirthdayWindowLength != int.MaxValue)
			{
				// With a 7-day window starting 1 March, the last included day is 7 March, because
				// today counts as the first day.
				var filterDueDate = now.AddDays(filterRepresentation.BirthdayWindowLength - 1); //Both days are included in the windows so windows is one day shorter
				// A day-of-year range is used only when the window ends before the same date next
				// year; for example from 1 March 2025 a 365-day window ends 28 February 2026 and
				// uses the range, while 366 days reaches 1 March 2026 and falls back to any
				// birthday.
				if (now.AddYears(1) > filterDueDate)
				{
					contactQuery = BooleanQuery.MatchAll(contactQuery, new BirthdayQuery(DayOfTheYearQuery.DateTimeToDayOfTheYear(now), DayOfTheYearQuery.DateTimeToDayOfTheYear(filterDueDate), true));
					applyDueFiler = false;
				}
			}

			if (applyDueFiler)
			{
				contactQuery = BooleanQuery.MatchAll(contactQuery, new BirthdayQuery(DateTime.MinValue, DateTime.MaxValue));
			}

			////////////////////////////////////////////
			/// Filtering
			////////////////////////////////////////////
			if (!string.IsNullOrEmpty(filterRepresentation.Filter))
			{
				// For contacts the filter text is matched against the composed "name" condition,
				// not the "text" condition used for other kinds.
				contactQuery = BooleanQuery.MatchAll(contactQuery, QueryTextConverter.TokensToSubQuery(QueryTextConverter.GetComposedConditionByKey(new string[] { "name" }, ItemType.ContactPerson), QueryTextConverter.TokenizeText(filterRepresentation.Filter)));
			}

			foreach (var account in Program.AccountManager.AccountsWithFolders.Where(a => a.AccountType.HasFlag(AccountType.Contact)))
			{
				////////////////////////////////////////////
				/// Sort by
				/// - Sort by upcoming birtday
				/// - Sort by todo group
				/// - Sort by full name
				////////////////////////////////////////////
				var folderContactView = account.FolderCache.AllItemFolder.CreateFilteredFolder(contactQuery);
				ICollectionView<ContactItem>? view;
				// Accounts whose folder cannot produce a contact view are skipped rather than
				// ending the whole build.
				try
				{
					view = folderContactView.CreateContactView(dispatcher, cancellationToken, new[] { ContactSort.GetBirthdaySortfield(filterRepresentation.Today), ContactSort.TodoGroup, ContactSort.DisplayName });
				}
				catch (NotSupportedException)
				{
					continue;
				}

				yield return view;

				if (cancellationToken.IsCancellationRequested)
				{
					throw new OperationCanceledException();
				}
			}
		}

		/// <summary>
		/// Yields one event view per CalDAV account; the query's upper bound is Today plus the
		/// event window, and the view interval begins at the current minute.
		/// </summary>
		private static IEnumerable<ICollectionView<EventItem>> CreateEventViews(IUIDispatcher dispatcher, CancellationToken cancellationToken, FilterRepresentation filterRepresentation)
		{
			////////////////////////////////////////////
			/// Events will be included and watched when:
			/// - placed in one of my not trash folder
			/// - Is in time period
			/// - Filter applies
			////////////////////////////////////////////
			var eventQuery = BooleanQuery.MatchAll(
				new NotQuery(new FolderFlagsQuery(FolderFlags.Trash)));

			////////////////////////////////////////////
			/// Set upper limit for upcoming events. Limit does not applies for an 
			/// event happend in the past or ongoing, such events do not affects reminder count.
			////////////////////////////////////////////
			if (filterRepresentation.EventWindowLength != int.MaxValue)
			{
				eventQuery = BooleanQuery.MatchAll(eventQuery, new TimeRangeQuery(DateTime.MinValue, filterRepresentation.Today.AddDays(filterRepresentation.EventWindowLength)));
			}

			////////////////////////////////////////////
			/// Filtering
			////////////////////////////////////////////
			if (!string.IsNullOrEmpty(filterRepresentation.Filter))
			{
				eventQuery = BooleanQuery.MatchAll(eventQuery, QueryTextConverter.TokensToSubQuery(QueryTextConverter.GetComposedConditionByKey(new string[] { "text" }, ItemType.Event), QueryTextConverter.TokenizeText(filterRepresentation.Filter)));
			}

			foreach (var account in Program.AccountManager.AccountsWithFolders.Where(a => a.AccountType.HasFlag(AccountType.Caldav)))
			{
				////////////////////////////////////////////
				/// Folder Sort
				/// - Sort by start datetime
				/// - Sort by todo group
				/// - Sort by creation date time, newest first
				////////////////////////////////////////////
				var now = DateTime.Now;
				// Seconds and smaller units are dropped, so 14:07:45 becomes 14:07:00 as the start
				// of the view interval.
				var normalizedNow = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0, DateTimeKind.Local);
				var folderEventView = account.FolderCache.AllItemFolder.CreateFilteredFolder(eventQuery);
				yield return folderEventView.CreateEventView(dispatcher, cancellationToken, new[] { new TimeInterval(normalizedNow, filterRepresentation.EventWindowLength != int.MaxValue ? filterRepresentation.Today.AddDays(filterRepresentation.EventWindowLength).AddTicks(-1) : DateTime.MaxValue) }, new[] { ScheduleSort.Start, ScheduleSort.TodoGroup, ScheduleSort.Created.ReverseDirection() });

				if (cancellationToken.IsCancellationRequested)
				{
					throw new OperationCanceledException();
				}
			}
		}

		/// <summary>
		/// The menu check state becomes both the current ShowMails value and the stored setting.
		/// </summary>
		private void showFlaggedMailsToolStripMenuItem_Click(object? sender, EventArgs e)
		{
			ShowMails = menuItem_Options_ShowFlaggedMails.Checked;
			Program.Settings.SidebarToDoShowMails = ShowMails;
		}

		/// <summary>
		/// Hiding birthdays negates a positive window, so 14 becomes -14 and checking again
		/// restores 14; a zero window is replaced by the default length.
		/// </summary>
		private void showUpcomingBirthdaysToolStripMenuItem_Click(object? sender, EventArgs e)
		{
			contextMenuOptions.Close();

			if (menuItem_Options_ShowUpcomingBirthdays.Checked)
			{
				if (BirthdayWindowLength < 0)
				{
					BirthdayWindowLength = -BirthdayWindowLength;
				}
				else if (BirthdayWindowLength == 0)
				{
					BirthdayWindowLength = defaultBirthdayWindowLength;
				}
			}
			else
			{
				if (BirthdayWindowLength > 0)
				{
					BirthdayWindowLength = -BirthdayWindowLength;
				}
			}

			// The menu text and the stored setting are updated from the same signed value.
			SetToolStripTimeValue(menuItem_Options_ShowUpcomingBirthdays, BirthdayWindowLength);
			Program.Settings.SetSidebarToDoBirthdayWindow(BirthdayWindowLength);
		}

		/// <summary>
		/// A clicked item without a Tag hides birthdays while keeping the length; any other item's
		/// Tag is taken as the new window length in days.
		/// </summary>
		private void showUpcomingBirthdaysToolStripMenuItem_DropDownItemClicked(object? sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem is ToolStripMenuItem menuItem)
			{
				if (menuItem.Tag == null)
				{
					if (BirthdayWindowLength > 0)
					{
						BirthdayWindowLength = -BirthdayWindowLength;
					}
				}
				else
				{
					BirthdayWindowLength = (int)menuItem.Tag;
				}

				SetToolStripTimeValue(menuItem_Options_ShowUpcomingBirthdays, BirthdayWindowLength);
				Program.Settings.SetSidebarToDoBirthdayWindow(BirthdayWindowLength);
			}
		}

		#endregion
	}
}
