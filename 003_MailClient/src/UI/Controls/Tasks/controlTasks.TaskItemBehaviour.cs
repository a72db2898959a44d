/*
 * Supplies the task-list behaviour for controlTasks: it builds the collection view of tasks,
 * decides which columns each layout shows with their widths and sort order, creates and configures
 * each grid column, and supplies custom cell text and images. CreateView reads an optional
 * due-before bound from the active query and opens a task view over one time interval.
 * GetColumnConfig produces column names, and CreateDataGridColumn turns each of those names into a
 * configured DataGridColumn. GetCellText and GetCellImage then fill cells whose values need
 * formatting or scaling. The stored parent control is shared state: column creation reads its
 * active filter type, and font and image lookups read its grid mode and scale.
 */
using MailClient.Attachments;
using MailClient.Categories;
using MailClient.HtmlConversion;
using MailClient.Schedule;
using MailClient.Schedule.Recurrence;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Schedule;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Query;
using MailClient.Storage.Schedule.Data;
using MailClient.Storage.Schedule.Query;
using MailClient.Storage.Task.Query;
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Storage.Views;
using MailClient.UI.Attachments;
using MailClient.UI.Categories;
using MailClient.UI.Schedule;

namespace MailClient.UI.Controls.Tasks
{
	/// <summary>
	/// Provides logic of the <see cref="controlTasks" />.
	/// </summary>
	public partial class controlTasks : controlTasksNonGenericParent
	{
		/// <summary>
		/// Provides <see cref="controlItemListGeneric{TItem}.ItemBehaviour" /> implementation for <see cref="controlTasks" />.
		/// </summary>
		protected partial class TaskItemBehaviour : ItemBehaviour
		{
			/// <summary>
			/// Name of the <see cref="TaskItem.Status" /> column.
			/// </summary>
			private const string StatusColumnName = "Status";

			/// <summary>
			/// Name of the <see cref="TaskItem.AccountMessageItemId" /> column.
			/// </summary>
			private const string AccountColumnName = "Account";

			/// <summary>
			/// Name of the <see cref="TaskItem.IsRecurring" /> column.
			/// </summary>
			internal const string RecurringColumnName = "Recurring";

			/// <summary>
			/// Name of the <see cref="TaskItem.HasAttachment" /> column.
			/// </summary>
			internal const string AttachmentColumnName = "Attachment";

			/// <summary>
			/// Name of the <see cref="TaskItem.HasReminder" /> column.
			/// </summary>
			internal const string ReminderColumnName = "Reminder";

			/// <summary>
			/// Name of the <see cref="TaskItem.Summary" /> column.
			/// </summary>
			private const string SummaryColumnName = "Summary";

			/// <summary>
			/// Name of the <see cref="TaskItem.Description" /> column.
			/// </summary>
			private const string DescriptionColumnName = "Description";

			/// <summary>
			/// Name of the <see cref="TaskItem.Completed" /> column.
			/// </summary>
			private const string CompletedColumnName = "Completed";

			/// <summary>
			/// Name of the <see cref="TaskItem.UserStatus" /> column.
			/// </summary>
			private const string UserStatusColumnName = "UserStatus";

			/// <summary>
			/// Name of the <see cref="TaskItem.Icon" /> column.
			/// </summary>
			private const string IconColumnName = "Icon";

			/// <summary>
			/// Name of the <see cref="TaskItem.Created" /> column.
			/// </summary>
			private const string CreatedColumnName = "Created";

			/// <summary>
			/// Name of the <see cref="TaskItem.Location" /> column.
			/// </summary>
			private const string LocationColumnName = "Location";

			/// <summary>
			/// Name of the <see cref="TaskItem.End" /> column.
			/// </summary>
			private const string DueColumnName = "Due";

			/// <summary>
			/// Column containing (<see cref="TaskItem.Summary" />, <see cref="TaskItem.ReminderTime" />).
			/// </summary>
			private DataGridColumn firstTextColumn;

			/// <summary>
			/// Column containing (<see cref="TaskItem.End" />, <see cref="TaskItem.Description" />).
			/// </summary>
			private DataGridColumn secondTextColumn;

			/// <summary>
			/// Column containing <see cref="TaskItem.Categories" />.
			/// </summary>
			private DataGridColumn categoryColumn;

			/// <summary>
			/// Column containing <see cref="TaskItem.Icon" />.
			/// </summary>
			private DataGridColumn imageColumn;

			/// <summary>
			/// Column containing <see cref="TaskItem.Created" />.
			/// </summary>
			private DataGridColumn createdColumn;

			/// <summary>
			/// Column containing <see cref="AccountProperties.Account" />.
			/// </summary>
			private DataGridColumn accountColumn;

			/// <summary>
			/// Empty circle pen.
			/// </summary>
			private Pen circlePen;

			/// <summary>
			/// The smaller font of the category labels, made on first use from the list's font.
			/// </summary>
			private Font categoryFont;

			/// <summary>
			/// Reference to the <see cref="controlTasks" />.
			/// </summary>
			private controlTasks parentControl;

			/// <summary>
			/// List of all possible schedule (task) statuses.
			/// </summary>
			private BindableList<UIScheduleStatus> listScheduleStatus =
				new BindableList<UIScheduleStatus>
				{
					new UIScheduleStatus(ScheduleStatus.NeedsAction),
					new UIScheduleStatus(ScheduleStatus.InProcess),
					new UIScheduleStatus(ScheduleStatus.Completed),
					new UIScheduleStatus(ScheduleStatus.Waiting),
					new UIScheduleStatus(ScheduleStatus.Cancelled)
				};

			/// <summary>
			/// Instantiates.
			/// </summary>
			/// <param name="parentControl"></param>
			public TaskItemBehaviour(controlTasks parentControl)
				: base(parentControl)
			{
				// Kept as well as passed to the base, because later calls need the parent
				// directly: the Due column reads ActiveFilterType, the font binding reads
				// DataGrid.MultiLine, and the account avatar is scaled against this control.
				this.parentControl = parentControl;

				// From here on the grid calls these handlers whenever it paints or hovers cells;
				// each new behaviour instance adds its own set of subscriptions to the same grid.
				parentControl.DataGrid.CellNeedForegroundColor += DataGrid_CellNeedForegroundColor;
				parentControl.DataGrid.CellNeedToolTip += DataGrid_CellNeedToolTip;
				parentControl.DataGrid.HoveredRowChanged += DataGrid_HoveredRowChanged;
				parentControl.DataGrid.CellNeedText += DataGrid_CellNeedText;
			}

			/// <inheritdoc />
			public override ICollectionView<TaskItem> CreateView(IViewProvider viewProvider,
				IUIDispatcher dispatcher, CancellationToken cancellationToken, params SortField[] sortFields)
			{
				// Without a due-before condition the upper bound stays at DateTime.MaxValue, so
				// the view covers all tasks regardless of due date.
				var end = DateTime.MaxValue;
				// The aggregated provider's Query carries the active search conditions that may
				// narrow the due range.
				AggregatedViewProvider avp = viewProvider as AggregatedViewProvider;

				if (avp.Query != null)
				{
					// Only a BooleanQuery is searched for conditions; any other query type leaves
					// the end bound at MaxValue.
					var qb = avp.Query as BooleanQuery;

					if (qb != null)
					{
						// Collects the EndLocal value of every DueBeforeQuery condition in the
						// boolean query.
						var dueBefore = qb.GetValueFromSearchCondition<DueBeforeQuery, DateTime>(dq => dq.EndLocal);

						// When several due-before conditions are present, only the first value
						// found becomes the bound; the rest are ignored.
						if (dueBefore.Any())
						{
							end = dueBefore.First();
						}
					}
				}

				// The view spans one interval from DateTime.MinValue to the chosen end, so with a
				// due-before condition the view is bounded at that condition's EndLocal.
				return viewProvider.CreateTaskView(dispatcher, cancellationToken,
					new[] { new TimeInterval(DateTime.MinValue, end) }, 1, sortFields);
			}

			/// <inheritdoc />
			public override ColumnConfig GetColumnConfig(ColumnConfigKind kind, bool multiline, bool all)
			{
				// Only these six kinds produce a layout; every other kind falls through to a null
				// result.
				if (kind == ColumnConfigKind.Default || kind == ColumnConfigKind.Account
					|| kind == ColumnConfigKind.StartupFolder
					|| kind == ColumnConfigKind.FolderAccountStartup
					|| kind == ColumnConfigKind.FolderCompleted
					|| kind == ColumnConfigKind.FolderAccountCompleted)
				{
					var columnList = new List<ColumnItem>();

					// The multiline layout leads with the Icon column and never includes Location,
					// Start, Percent, Description, Updated, Folder or AccountName, even when all
					// is true.
					if (multiline)
					{
						columnList.Add(new ColumnItem(IconColumnName, 22));
						columnList.Add(new ColumnItem(StatusColumnName, 22));
						columnList.Add(new ColumnItem(AttachmentColumnName, 22));
						columnList.Add(new ColumnItem(RecurringColumnName, 22));
						columnList.Add(new ColumnItem(SummaryColumnName, 220));
						columnList.Add(new ColumnItem(ReminderColumnName, 22));
						columnList.Add(new ColumnItem(DueColumnName, 120));
						columnList.Add(new ColumnItem(UserStatusColumnName, 70));

						// The Completed date column is shown only in the two completed-folder
						// kinds, or when all columns are requested.
						if ((kind == ColumnConfigKind.FolderCompleted || kind == ColumnConfigKind.FolderAccountCompleted) || all)
						{
							columnList.Add(new ColumnItem(CompletedColumnName, 120));
						}

						columnList.Add(new ColumnItem(CreatedColumnName, 120));
						columnList.Add(new ColumnItem(CATEGORY_COLUMN_NAME, 60));

						// The account icon column is added only for account-related kinds, or when
						// all columns are requested.
						if ((kind == ColumnConfigKind.Account || kind == ColumnConfigKind.FolderAccountStartup ||
							kind == ColumnConfigKind.FolderAccountCompleted) || all)
						{
							columnList.Add(new ColumnItem(AccountColumnName, 24));
						}
					}
					else
					{
						// The single-line layout has no Icon column; the optional columns below
						// appear only when all is true.
						columnList.Add(new ColumnItem(StatusColumnName, 22));
						columnList.Add(new ColumnItem(AttachmentColumnName, 22));
						columnList.Add(new ColumnItem(RecurringColumnName, 22));
						columnList.Add(new ColumnItem(SummaryColumnName, 220));

						if (all)
						{
							columnList.Add(new ColumnItem(LocationColumnName, 160));
						}

						if (all)
						{
							columnList.Add(new ColumnItem(ReminderColumnName, 22));
						}

						if (all)
						{
							columnList.Add(new ColumnItem("Start", 120));
						}

						columnList.Add(new ColumnItem(DueColumnName, 120));
						columnList.Add(new ColumnItem(UserStatusColumnName, 70));

						if ((kind == ColumnConfigKind.FolderCompleted || kind == ColumnConfigKind.FolderAccountCompleted) || all)
						{
							columnList.Add(new ColumnItem(CompletedColumnName, 120));
						}

						if (all)
						{
							columnList.Add(new ColumnItem("Percent", 70));
						}

						if (all)
						{
							columnList.Add(new ColumnItem(DescriptionColumnName, 260));
						}

						columnList.Add(new ColumnItem(CreatedColumnName, 120));

						if (all)
						{
							columnList.Add(new ColumnItem("Updated", 120));
						}

						columnList.Add(new ColumnItem(CATEGORY_COLUMN_NAME, 60));

						if ((kind == ColumnConfigKind.Account || kind == ColumnConfigKind.FolderAccountStartup ||
							kind == ColumnConfigKind.FolderAccountCompleted) || all)
						{
							// The Folder column follows the same account-kind rule as the account
							// icon column added at the end of this layout.
							columnList.Add(new ColumnItem("Folder", 150));
						}

						if (all)
						{
							columnList.Add(new ColumnItem("AccountName", 120));
						}

						if ((kind == ColumnConfigKind.Account || kind == ColumnConfigKind.FolderAccountStartup ||
							kind == ColumnConfigKind.FolderAccountCompleted) || all)
						{
							columnList.Add(new ColumnItem(AccountColumnName, 24));
						}
					}

					// The primary sort column is Completed in completed folders and Due everywhere
					// else; Created is always the secondary sort column.
					var sortColumnName = kind == ColumnConfigKind.FolderCompleted || kind == ColumnConfigKind.FolderAccountCompleted
						? CompletedColumnName : DueColumnName;
					ColumnSortOrder[] columnSortOrders;

					// Orders pair by index with the sort column names. For example,
					// FolderCompleted sorts Completed descending then Created descending, while
					// Default sorts Due ascending then Created descending.
					if (kind == ColumnConfigKind.FolderCompleted || kind == ColumnConfigKind.FolderAccountCompleted)
					{
						columnSortOrders = new[] { ColumnSortOrder.Descending, ColumnSortOrder.Descending };
					}
					else
					{
						columnSortOrders = new[] { ColumnSortOrder.Ascending, ColumnSortOrder.Descending };
					}

					// The column list, sort names and sort orders are handed over together; the
					// two sort arrays must stay the same length.
					return new ColumnConfig(kind, columnList.ToArray(), new[] { sortColumnName, CreatedColumnName },
						columnSortOrders, multiline);
				}
				else
				{
					return null;
				}
			}

			/// <inheritdoc />
			public override DataGridColumn CreateDataGridColumn(string name)
			{
				// Each name GetColumnConfig can produce maps to one case below; an unknown name
				// throws, and Flag returns null.
				DataGridColumn column;

				switch (name)
				{
					case IconColumnName:
						column = new DataGridColumn(name, Resources.UI_base.Icon, 22)
						{
							DisplayMode = DataGridColumn.DisplayModeType.Image,
							HorizontalAlign = HorizontalAlignment.Center,
							ContentHorizontalAlign = HorizontalAlignment.Center,
							UseFixedWidth = true,
							EditMode = EditModeType.Readonly,
							AllowSelection = false,
							UseGroups = false
						};
						break;

					// The grid pulls Summary text through a custom binding rather than reading the
					// property directly.
					case SummaryColumnName:
						column = new DataGridColumn(name, Resources.UI_base.Title, 260)
						{
							Binding = SummaryColumnName,
							EditMode = EditModeType.Editable,
							UseGroups = false,
							UseCustomBinding = true,
							ContextMenuOrder = 4
						};
						break;

					case DescriptionColumnName:
						column = new DataGridColumn(name, Resources.UI.Forms.Notes, 260)
						{
							Binding = DescriptionColumnName,
							EditMode = EditModeType.Editable,
							UseGroups = false,
							UseCustomBinding = true,
							ContextMenuOrder = int.MaxValue
						};
						break;

					case LocationColumnName:
						column = new DataGridColumn(name, Resources.UI_base.Location, 260)
						{
							Binding = LocationColumnName,
							EditMode = EditModeType.Editable,
							ContextMenuOrder = int.MaxValue
						};
						break;

					// The Percent column binds to PercentComplete and groups values into labelled
					// progress intervals.
					case "Percent":
						column = new DataGridColumn(name, Resources.UI_base.Percent, 70)
						{
							EditMode = EditModeType.Editable,
							Binding = "PercentComplete",
							UseLetterLookup = false,
							ContextMenuOrder = int.MaxValue
						};

						// Bounds rise 1, 51, 86, 100, and a null bound closes the list, each
						// paired with a progress label.
						var groupIntervals = new List<GroupInterval>
						{
							new GroupInterval(1, Resources.UI.Controls_base.NoProgress),
							new GroupInterval(51, Resources.UI.Controls_base.PartiallyCompleted),
							new GroupInterval(86, Resources.UI.Controls_base.MoreThanHalfCompleted),
							new GroupInterval(100, Resources.UI.Controls_base.AlmostCompleted),
							new GroupInterval(null, Resources.UI.Controls_base.Completed)
						};

						column.GroupIntervals = groupIntervals;
						column.GroupTextType = DataGridGroupTextType.BeginningOfGroup;
						break;

					case "Start":
						column = new DataGridColumn(name, Resources.UI_base.Start, 70)
						{
							Binding = "StartLocal",
							DateTimeFormat = "d",
							EditMode = EditModeType.Editable,
							UseLetterLookup = false,
							ContextMenuOrder = int.MaxValue,
							GroupIntervalsGenerator = DateTimeGroupUtils.GetGroupIntervalsForLocalDate,
							GroupTextType = DataGridGroupTextType.BeginningOfGroup
						};
						break;

					// Built in a local variable first because its grouping intervals depend on the
					// parent's current filter type.
					case DueColumnName:
						var column2 = new DataGridColumn(name, Resources.UI_base.Due, 70)
						{
							Binding = "EndLocal",
							DateTimeFormat = "d",
							EditMode = EditModeType.Editable,
							UseLetterLookup = false,
							ContextMenuOrder = 1,
							UseCustomBinding = true
						};

						// Agenda filtering uses agenda intervals, AllForSync groups by universal
						// date, and every other filter type uses agenda intervals that include
						// past dates.
						switch (parentControl.ActiveFilterType)
						{
							case FilterType.Agenda:
								column2.GroupIntervals = DateTimeGroupUtils.GetGroupIntervalsForAgenda(true);
								break;

							case FilterType.AllForSync:
								column2.GroupIntervals = DateTimeGroupUtils.GetGroupIntervalsForUniversalDate();
								break;

							default:
								column2.GroupIntervals = DateTimeGroupUtils.GetGroupIntervalsForAgendaWithPast();
								break;
						}

						// Group headers show the start of each interval rather than a position or
						// raw value.
						column2.GroupTextType = DataGridGroupTextType.BeginningOfGroup;
						column = column2;
						break;

					case CompletedColumnName:
						column = new DataGridColumn(name, Resources.UI_base.Completed, 70)
						{
							Binding = CompletedColumnName,
							DateTimeFormat = "d",
							EditMode = EditModeType.Editable,
							UseLetterLookup = false,
							ContextMenuOrder = int.MaxValue,
							GroupIntervalsGenerator = DateTimeGroupUtils.GetGroupIntervalsForUniversalDate,
							GroupTextType = DataGridGroupTextType.BeginningOfGroup
						};
						break;

					case CreatedColumnName:
						column = new DataGridColumn(name, Resources.UI_base.Created, 70)
						{
							Binding = CreatedColumnName,
							UseCustomBinding = true,
							UseLetterLookup = false,
							ContextMenuOrder = 3,
							GroupIntervalsGenerator = DateTimeGroupUtils.GetGroupIntervalsForUniversalDate,
							GroupTextType = DataGridGroupTextType.BeginningOfGroup
						};
						break;

					// AccountName is read-only and its text comes from GetCellText, where the case
					// calls the task's GetAccountName.
					case "AccountName":
						column = new DataGridColumn(name, Resources.UI_base.AccountName, 90);
						column.EditMode = EditModeType.Readonly;
						column.GroupTextType = DataGridGroupTextType.Position;
						column.ContextMenuOrder = int.MaxValue;
						break;

					// Shows the account avatar supplied by GetCellImage, at a fixed width and
					// centred vertically.
					case AccountColumnName:
						column = new DataGridColumn(name, Resources.UI_base.AccountIcon, 24)
						{
							GroupTextType = DataGridGroupTextType.Position,
							EditMode = EditModeType.Readonly,
							UseFixedWidth = true,
							DisplayMode = DataGridColumn.DisplayModeType.Image,
							UseBindingImages = true,
							ContentVerticalAlign = VerticalAlignment.Center,
							ContextMenuOrder = int.MaxValue
						};
						break;

					// An editable checkbox column for completion, grouped into not-completed and
					// completed sets.
					case StatusColumnName:
						column = new DataGridColumn(name, Resources.UI_base.CompletedCheckbox, 24)
						{
							EditMode = EditModeType.Editable,
							DisplayMode = DataGridColumn.DisplayModeType.Image,
							HorizontalAlign = HorizontalAlignment.Center,
							ContentHorizontalAlign = HorizontalAlignment.Center,
							ContentVerticalAlign = VerticalAlignment.Center,
							UseLetterLookup = false
						};

						// The checkbox reads and writes IsCompleted on each task.
						column.SetBindingCheckBox("IsCompleted", null);
						column.AllowSelection = false;
						column.UseFixedWidth = true;

						// The groupIntervals variable is declared in the Percent section; switch
						// sections share one scope, so it is assigned a fresh list here before
						// use.
						groupIntervals = new List<GroupInterval>
						{
							new GroupInterval(0L, Resources.UI.Controls_base.NotCompleted),
							new GroupInterval(null, Resources.UI.Controls_base.Completed)
						};

						column.GroupIntervals = groupIntervals;
						column.GroupTextType = DataGridGroupTextType.Value;
						break;

					case RecurringColumnName:
						column = new DataGridColumn(name, Resources.UI_base.Recurring, 24)
						{
							EditMode = EditModeType.Readonly,
							DisplayMode = DataGridColumn.DisplayModeType.Image,
							HorizontalAlign = HorizontalAlignment.Center,
							ContentHorizontalAlign = HorizontalAlignment.Center,
							ContentVerticalAlign = VerticalAlignment.Center,
							AllowSelection = false,
							UseFixedWidth = true,
							ContextMenuOrder = 8
						};

						// A zero value groups as not recurring; the null bound catches everything
						// else as recurring.
						groupIntervals = new List<GroupInterval>
						{
							new GroupInterval(0L, Resources.UI.Controls_base.NotRecurring),
							new GroupInterval(null,
							Resources.UI.Controls_base.Reccurring)
						};

						column.GroupIntervals = groupIntervals;
						column.GroupTextType = DataGridGroupTextType.Value;
						break;

					case AttachmentColumnName:
						column = new DataGridColumn(name, Resources.UI_base.HasAttachment, 24)
						{
							EditMode = EditModeType.Readonly,
							DisplayMode = DataGridColumn.DisplayModeType.Image,
							HorizontalAlign = HorizontalAlignment.Center,
							ContentHorizontalAlign = HorizontalAlignment.Center,
							ContentVerticalAlign = VerticalAlignment.Center,
							AllowSelection = false,
							UseFixedWidth = true,
							ContextMenuOrder = 6
						};

						// Same two-group pattern as the recurring column, split by whether the
						// task has attachments.
						groupIntervals = new List<GroupInterval>
						{
							new GroupInterval(0L, Resources.UI.Controls_base.NoAttachments),
							new GroupInterval(null, Resources.UI.Controls_base.WithAtachments)
						};

						column.GroupIntervals = groupIntervals;
						column.GroupTextType = DataGridGroupTextType.Value;
						break;

					case ReminderColumnName:
						column = new DataGridColumn(name, Resources.UI_base.Reminder, 24)
						{
							EditMode = EditModeType.Readonly,
							DisplayMode = DataGridColumn.DisplayModeType.Image,
							HorizontalAlign = HorizontalAlignment.Center,
							ContentHorizontalAlign = HorizontalAlignment.Center,
							ContentVerticalAlign = VerticalAlignment.Center,
							AllowSelection = false,
							UseFixedWidth = true,
							ContextMenuOrder = 7
						};

						// Same two-group pattern, split by whether the task has a reminder.
						groupIntervals = new List<GroupInterval>
						{
							new GroupInterval(0L, Resources.UI.Controls_base.NoReminder),
							new GroupInterval(null, Resources.UI.Controls_base.HasReminder)
						};

						column.GroupIntervals = groupIntervals;
						column.GroupTextType = DataGridGroupTextType.Value;
						break;

					// Tasks offer no Flag column; returning null here also skips setColumnImages.
					case "Flag":
						return null;

					// Categories are edited through a custom drop-down, and sorting uses the
					// localized category names from LocalizeCategories.
					case CATEGORY_COLUMN_NAME:
						column = new DataGridColumn(name, Resources.UI_base.Tag, 90)
						{
							EditMode = EditModeType.Editable,
							EditStyle = EditStyleType.DropDown,
							Binding = "Categories",
							GroupTextType = DataGridGroupTextType.Position,
							SortFieldCallback = UI.Categories.CommonOperations.LocalizeCategories,
							UseGroups = true,
							UseCustomEditControl = true,
							CellSpacing = new Padding(2, 1, 2, 1),
							ContextMenuOrder = 5
						};
						break;

					// Binds through the nested path Folder.DisplayName and cannot be edited.
					case "Folder":
						column = new DataGridColumn(name, Resources.UI_base.Folder, 150)
						{
							Binding = "Folder.DisplayName",
							EditMode = EditModeType.Readonly,
							GroupTextType = DataGridGroupTextType.Position,
							ContextMenuOrder = int.MaxValue
						};
						break;

					// Shows the last modification time with the general date-time format and is
					// edited only on double click.
					case "Updated":
						column = new DataGridColumn(name, Resources.UI_base.Updated, 120)
						{
							Binding = "LastModified",
							DateTimeFormat = "g",
							EditMode = EditModeType.DblClickToEdit,
							GroupIntervalsGenerator = DateTimeGroupUtils.GetGroupIntervalsForLocalDate,
							GroupTextType = DataGridGroupTextType.BeginningOfGroup,
							UseLetterLookup = false,
							ContextMenuOrder = int.MaxValue
						};
						break;

					// The user status column is a master-detail column whose drop-down lists rows
					// with one detail column showing each entry's Caption.
					case UserStatusColumnName:
						var columns = new List<DataGridColumn>();
						// The detail column reuses the Status name, which is also the key passed
						// to SetMasterDetailMode below.
						var column3 = new DataGridColumn(StatusColumnName, 200)
						{
							Binding = "Caption"
						};

						columns.Add(column3);

						column = new DataGridColumn(name, Resources.UI_base.Status, 120)
						{
							Binding = UserStatusColumnName,
							UseCustomBinding = true,
							EditMode = EditModeType.Editable,
							GroupTextType = DataGridGroupTextType.Position,
							UseGroups = true,
							ContextMenuOrder = 2
						};

						// Links the detail column by name and uses Caption as the display member
						// for the selected status.
						column.SetMasterDetailMode(columns, StatusColumnName, "Caption");
						break;

					default:
						// Reached only for names outside the switch, which signals a mismatch with
						// the column configuration.
						throw new ArgumentOutOfRangeException(nameof(name));
				}

				// Every column created above, except the early-returning Flag case, passes through
				// setColumnImages before it is returned.
				setColumnImages(column);

				return column;
			}

			/// <inheritdoc />
			public override string GetFontSelectionBindingProperty()
			{
				// In single-line mode the IsCompleted value drives font selection for a row; in
				// multiline mode an empty binding name is returned instead.
				if (!parentControl.DataGrid.MultiLine)
				{
					return "IsCompleted";
				}
				else
				{
					return string.Empty;
				}
			}

			/// <inheritdoc />
			public override Image GetCellImage(int rowIndex, DataGridColumn column, TaskItem task)
			{
				// Only the account column has a per-row image; every other column returns null
				// here.
				if (column.Name == AccountColumnName)
				{
					// The 16 by 16 size is scaled to the parent control, so the avatar follows the
					// display scaling.
					return task.GetAccountAvatar(ScaleUtils.Scale(parentControl, new Size(16, 16)));
				}
				else
				{
					return null;
				}
			}

			/// <inheritdoc />
			public override string GetCellText(int rowIndex, DataGridColumn column, TaskItem task)
			{
				switch (column.Name)
				{
					// Notes are stored as HTML, so they are converted to plain text before display
					// in one row.
					case DescriptionColumnName:

						//replacing newlines makes the text more compact
						return task.Description.MakePlainTextFromHtml().Replace("\r\n", " ").Replace("\n", " ");

					case CreatedColumnName:
						// Created dates are formatted through DateTimeToString2 instead of the
						// column's default formatting.
						return DateTimeUtils.DateTimeToString2(task.Created);

					case "AccountName":
						return task.GetAccountName();

					case UserStatusColumnName:
						// Converts the stored schedule status into the text shown in the status
						// column.
						return UI.Schedule.CommonOperations.MapScheduleStatusToTaskStatus(task.UserStatus);

					default:
						// All other columns fall back to the base behaviour, which uses the
						// column's binding.
						return base.GetCellText(rowIndex, column, task);
				}
			}
		}
	}
}
