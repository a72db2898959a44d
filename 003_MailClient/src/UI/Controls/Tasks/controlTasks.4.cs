using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Schedule;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Schedule.Query;
using MailClient.UI.Categories;
using MailClient.UI.Schedule;
using MailClient.Utils;
using MailClient.UI.Forms;
using CommonOperations = MailClient.UI.Schedule.CommonOperations;

namespace MailClient.UI.Controls.Tasks
{
	/// <summary>
	/// Represents a conrol that displays tasks.
	/// </summary>
	public partial class controlTasks
	{
		/// <summary>
		/// Specifies how tasks are shown.
		/// </summary>
		public enum TaskViewType
		{ 
			/// <summary>
			/// List with detail panel.
			/// </summary>
			ListWithDetail,
			
			/// <summary>
			/// List only.
			/// </summary>
			List
		}

		#region Inner classes
		
		/// <summary>
		/// Represents a task behaviour.
		/// </summary>
		protected partial class TaskItemBehaviour : ItemBehaviour
		{
			#region Inner classes
			/// <summary>
			/// Wraps a ScheduleStatus so it can be shown with a caption; Caption is recomputed from
			/// Status through CommonOperations on every read.
			/// </summary>
			private class UIScheduleStatus
			{
				public ScheduleStatus Status
				{
					get;
					private set;
				}

				public UIScheduleStatus(ScheduleStatus status)
				{
					Status = status;
				}

				public string Caption
				{
					get
					{
						return CommonOperations.MapScheduleStatusToTaskStatus(Status);
					}
				}
			}
			#endregion
			
			/// <inheritdoc />
			public override void LayoutFields(ControlDataGrid controlDataGrid, DataGridRefreshMultilineContentPositionsEventArgs e)
			{
				// These column fields are cleared so that a column no longer in the grid is not
				// laid out from a previous call.
				firstTextColumn = null;
				secondTextColumn = null;
				imageColumn = null;
				createdColumn = null;
				accountColumn = null;

				DataGridColumn statusColumn = null;
				List<DataGridColumn> iconColumns = new List<DataGridColumn>();

				// Each column matches at most one branch, tested in order. Summary and user status
				// keep their first match, the other named columns keep their last, and only
				// fixed-width reminder, attachment and recurring columns become icon columns.
				foreach (DataGridColumn column in controlDataGrid.Columns)
				{
					if (firstTextColumn == null && column.Name == SummaryColumnName)
					{
						firstTextColumn = column;
					}
					else if (secondTextColumn == null && column.Name == UserStatusColumnName)
					{
						secondTextColumn = column;
					}
					else if (column.Name == CATEGORY_COLUMN_NAME)
					{
						categoryColumn = column;
					}
					else if (column.Name == IconColumnName)
					{
						imageColumn = column;
					}
					else if (column.Name == StatusColumnName)
					{
						statusColumn = column;
					}
					else if (column.Name == CreatedColumnName)
					{
						createdColumn = column;
					}
					else if (column.Name == AccountColumnName)
					{
						accountColumn = column;
					}
					else if (column.UseFixedWidth)
					{
						if (column.Name == ReminderColumnName ||
							column.Name == AttachmentColumnName ||
							column.Name == RecurringColumnName)
						{
							iconColumns.Add(column);
						}
					}
				}
	
				int iconSize = e.LineHeight * 2;
				int iconSpace = imageColumn != null ? iconSize : 0;
				int statusIconSize = statusColumn != null ? 16 : 0;

				int rowSpaceAbove = 0;

				// Vertical slack left after two text lines, half of it placed above: a row height
				// of 40 with LineHeight 16 gives freeSpace 8 and yStart 4. Max keeps it at 0 when
				// the row is shorter than two lines.
				int freeSpace = Math.Max(0, parentItemList.DataGrid.CurrentRowHeightUnscaled - 2 * e.LineHeight - rowSpaceAbove);
				int yStart = freeSpace / 2;
				int iconMargin = imageColumn != null ? 8 : 3;
				int iconRightMargin = imageColumn != null ? 4 : 0;

				Color secondaryTextColor = ColorMixer.Mix(SystemColors.ControlText, SystemColors.ControlDark, 0.3f);
				int iconColumnIndex = 1;

				// Top inset that centres a 16-pixel icon in one text line: LineHeight 20 gives 2,
				// and lines of 16 or less give 0.
				int roughIconColumnLine = Math.Max(0, e.LineHeight - 16) / 2;
				foreach (DataGridColumn column in iconColumns)
				{
					// Pre-increment gives the icon columns offsets 2, 3, 4 in list order, leaving
					// iconColumnIndex at 1 plus their count for the category and user status
					// offsets below.
					column.MultiLineContentPosition = new DataGridMultiLineContentPosition(
						lineIndex: 1,
						offset: ++iconColumnIndex,
						width: 16,
						margin: new Padding(
							left: 3,
							top: yStart + rowSpaceAbove + roughIconColumnLine,
							right: 6,
							bottom: 0),
						alignRight: true,
						color: SystemColors.ControlText,
						textFormatFlags: TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
				}
				
				TextFormatFlags rowTextFormatFlags = TextFormatFlags.NoPadding;
				if (statusColumn != null)
				{
					statusColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(
						lineIndex: 0,
						offset: 1,
						width: statusIconSize,
						margin: new Padding(
							left: 3 + e.HorizontalMargin,
							top: yStart + (e.LineHeight - 16) + 5,
							right: 3,
							bottom: 0),
						alignRight: false,
						color: controlDataGrid.ForeColor,
						textFormatFlags: rowTextFormatFlags);
				}
				
				if (imageColumn != null)
				{
					imageColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(
						lineIndex: 0,
						offset: 2,
						width: iconSize,
						margin: new Padding(iconMargin + e.HorizontalMargin, yStart, iconRightMargin, 0),
						alignRight: false,
						controlDataGrid.ForeColor,
						rowTextFormatFlags | TextFormatFlags.VerticalCenter);
				}

				if (firstTextColumn != null)
				{
					firstTextColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(
						lineIndex: 0,
						offset: 3,
						width: 0,
						margin: new Padding(iconMargin + e.HorizontalMargin, yStart, 3, 0),
						alignRight: false,
						controlDataGrid.ForeColor,
						rowTextFormatFlags | TextFormatFlags.Bottom);
				}

				if (createdColumn != null)
				{
					createdColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(
						lineIndex: 0,
						offset: 0,
						width: 0,
						margin: new Padding(
							left: 3,
							top: yStart + rowSpaceAbove,
							right: 6,
							bottom: 0),
						alignRight: true,
						color: controlDataGrid.ForeColor,
						textFormatFlags: TextFormatFlags.NoPadding | TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
				}

				if (secondTextColumn != null)
				{
					// The left margin clears the status and main icon area: with an image column,
					// LineHeight 16 and HorizontalMargin 0 it is 18 + 8 + 4 + 32 = 62; without one
					// it is 18 + 3 = 21. With no icon columns its offset is 2 and the category's
					// is 1.
					secondTextColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(
						lineIndex: 1,
						offset: iconColumnIndex + 1,
						width: 0,
						margin: new Padding(18 + iconMargin + iconRightMargin + e.HorizontalMargin + iconSpace, yStart + rowSpaceAbove, 6, 0),
						alignRight: false,
						color: secondaryTextColor,
						textFormatFlags: rowTextFormatFlags | TextFormatFlags.VerticalCenter);
				}
				
				if (categoryColumn != null)
				{
					categoryColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(
						lineIndex: 1,
						offset: iconColumnIndex,
						width: 0,
						margin: new Padding(
							left: 18 + iconMargin + iconRightMargin + e.HorizontalMargin + iconSpace,
							top: yStart + rowSpaceAbove,
							right: 7,
							bottom: 0),
						alignRight: true,
						color: secondaryTextColor,
						textFormatFlags: rowTextFormatFlags | TextFormatFlags.VerticalCenter);
				}

				if (accountColumn != null)
				{
					accountColumn.MultiLineContentPosition = new DataGridMultiLineContentPosition(
						lineIndex: 1,
						offset: 0,
						width: 0,
						margin: new Padding(3 + e.HorizontalMargin, yStart + rowSpaceAbove, 3, 0),
						alignRight: true,
						color: secondaryTextColor,
						textFormatFlags: TextFormatFlags.NoPadding | TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
				}
			}

			/// <inheritdoc />
			protected override void UpdateSelectedItem()
			{
				// The parent's event is raised first, then the bound detail view, if any, is given
				// the parent's CurrentItem.
				parentControl.OnSelectedTaskChanged(EventArgs.Empty);
				
				if (parentControl.BoundTaskDetail != null)
				{
					parentControl.BoundTaskDetail.Task = parentControl.CurrentItem;
				}
			}

			/// <inheritdoc />
			protected override void DataGrid_ColumnNeedHighlightWord(object sender, DataGridColumnNeedHighlightWordEventArgs e)
			{
				// Without a highlight query no words are set; columns other than Summary, Location
				// and Description are left untouched as well.
				if (parentItemList.HighlightQuery == null)
				{
					return;
				}

				if (e.Column.Name == "Summary")
				{
					e.HighlightWords = GetValueFromSearchQuery<SummaryQuery>();
				}
				else if (e.Column.Name == "Location")
				{
					e.HighlightWords = GetValueFromSearchQuery<LocationQuery>();
				}
				else if (e.Column.Name == "Description")
				{
					e.HighlightWords = GetValueFromSearchQuery<DescriptionQuery>();
				}
			}

			/// <inheritdoc />
			public override void OnThemeChanged()
			{
				// After a theme change, setColumnImages is run again for each column of the grid.
				foreach (DataGridColumn column in parentItemList.DataGrid.Columns)
				{
					setColumnImages(column);
				}   
			}

			/// <inheritdoc />
			public override bool ShouldDisplaySortColumn(string column)
			{
				// Icon and status columns never show a sort indicator; any other column name does.
				return column != IconColumnName && column != StatusColumnName;
			}
		}
		
		#endregion
	}

	/// <summary>
	/// Represents a control that displays tasks.
	/// </summary>
	public class controlTasksNonGenericParent : controlCategorizableItemList<TaskItem>
	{
		/// <summary>
		/// Default <see cref="controlTasksNonGenericParent"/> constructor.
		/// </summary>
		public controlTasksNonGenericParent()
		{
		}
	}
}
