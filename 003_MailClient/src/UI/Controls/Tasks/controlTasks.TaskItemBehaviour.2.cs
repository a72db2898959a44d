using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Utils;
using MailClient.Common.UI.Themes;
using MailClient.Common.UI.Controls;
using MailClient.Attachments;
using MailClient.UI.Themes;
using MailClient.Storage.Application;

using MailClient.Security;
using MailClient.Common;
using System.IO.Compression;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Application.Schedule;
using MailClient.Schedule.Recurrence;
using MailClient.Accounts;
using MailClient.UI.Schedule;
using MailClient.UI.Categories;
using MailClient.Resources;

namespace MailClient.UI.Controls.Tasks
{
    public partial class controlTasks : controlTasksNonGenericParent, ICategoryGroupEditable, IControlWithPopup
    {
        /// <summary>
        /// Grid behaviour for the task list: custom drawing of the icon, status and checkbox cells,
        /// cell text, tooltips, column header images and swipe actions.
        /// </summary>
        protected partial class TaskItemBehaviour : ItemBehaviour
        {
#if false
            private const string StatusColumnName = "Status";
            private const string AccountColumnName = "Account";
            internal const string RecurringColumnName = "Recurring";
            internal const string AttachmentColumnName = "Attachment";
            internal const string ReminderColumnName = "Reminder";
            private const string SummaryColumnName = "Summary";
            private const string UserStatusColumnName = "UserStatus";
            private const string IconColumnName = "Icon";
            private const string DueColumnName = "Due";
            /// <summary>
            /// Cached ring pen, reused across cells and replaced only when the ring colour changes.
            /// </summary>
            private Pen circlePen;

            private controlTasks parentControl;
#endif

            public override void DataGrid_DrawCell ( object sender, DrawDataGridCellEventArgs e )
            {
                // Custom drawing happens only in multi-line mode. The cell is marked handled
                // before the type check, so rows that are not tasks get an empty icon cell.
                if ( e.Column?.Name == IconColumnName && parentControl.DataGrid.MultiLine )
                {
                    e.Handled = true;
                    if ( e.BoundObject is TaskItem task )
                    {
                        SizeF scale = ScaleUtils.GetScaleFactor( parentItemList );
                        Size scaledImageSize = ScaleUtils.Scale( scale, new Size( 20, 20 ) );
                        Image image;

                        Color color = e.TextColor;
                        // A selected row with light text keeps that text colour. Otherwise the
                        // status colour is used: green when completed, red when overdue, blue when
                        // not started yet, orange in all other cases.
                        if ( !e.IsSelected || ColorExtensions.IsDarkColor( e.TextColor ) )
                        {
                            if ( task.IsCompleted )
                            {
                                color = Color.FromArgb( 57, 216, 107 );
                            }
                            else if ( task.EndLocal != DateTime.MinValue && task.EndLocal.Date.AddDaysSafe( 1 ) < DateTime.Now )
                            {
                                color = Color.FromArgb( 209, 14, 30 );
                            }
                            else if ( task.PercentComplete == 0 && task.StartLocal != DateTime.MinValue && task.StartLocal > DateTime.Now )
                            {
                                color = Color.FromArgb( 73, 149, 249 );
                            }
                            else
                            {
                                color = Color.FromArgb( 239, 157, 0 );
                            }
                        }
                        // These branches must test the same conditions in the same order as the
                        // colour branches above, so the icon matches its colour.
                        int xOffset = 0;
                        if ( task.IsCompleted )
                        {
                            image = MailClient.MultiResImageResources.Tick.GetSuitableImageForSizeRecolored( null, scaledImageSize, Color.Black, color );
                        }
                        else if ( task.EndLocal != DateTime.MinValue && task.EndLocal.Date.AddDaysSafe( 1 ) < DateTime.Now )
                        {
                            image = MailClient.MultiResImageResources.TaskOverdue.GetSuitableImageForSizeRecolored( null, scaledImageSize, Color.Black, color );
                            // The overdue icon is shifted one scaled pixel to the left.
                            xOffset = ScaleUtils.Scale( scale, -1 );
                        }
                        else if ( task.PercentComplete == 0 && task.StartLocal != DateTime.MinValue && task.StartLocal > DateTime.Now )
                        {
                            image = MailClient.MultiResImageResources.TaskUpcoming.GetSuitableImageForSizeRecolored( null, scaledImageSize, Color.Black, color );
                        }
                        else
                        {
                            image = MailClient.MultiResImageResources.TaskInprogress.GetSuitableImageForSizeRecolored( null, scaledImageSize, Color.Black, color );
                        }

                        if ( image != null )
                        {
                            // The icon area is two scaled line heights wide. The icon is centred
                            // in it horizontally and centred in the row vertically.
                            int multilineWidth = ScaleUtils.Scale( scale, parentControl.DataGrid.MultilineLineHeight ) * 2;

                            e.Graphics.DrawImage(
                                image,
                                new Rectangle(
                                    e.ClientBounds.Left + (multilineWidth - scaledImageSize.Width) / 2 + xOffset,
                                    e.RowBounds.Top + (e.RowBounds.Height - scaledImageSize.Height) / 2,
                                    scaledImageSize.Width, scaledImageSize.Height ) );

                            // The ring is drawn only when it fits clearly around the icon. At
                            // scale 1 with a 20 px icon, an 18 px line height and a 40 px row:
                            // min(36, 40 - 10) = 30, which is more than 28, so the ring is drawn.
                            int diameter = ( Math.Min( multilineWidth, e.RowBounds.Height - scaledImageSize.Height / 2 ) );

                            if ( diameter > scaledImageSize.Height * 1.4f )
                            {
                                // The Graphics is shared with the rest of the cell drawing, so the
                                // smoothing mode is restored afterwards.
                                SmoothingMode oldSmoothing = e.Graphics.SmoothingMode;
                                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                                if ( circlePen == null || circlePen.Color != color )
                                {
                                    // The old pen is disposed before replacing it, so no GDI pen
                                    // is leaked per colour change.
                                    circlePen?.Dispose();
                                    circlePen = new Pen( color, ScaleUtils.Scale( scale, 2 ) );
                                }
                                // The box is positioned for the full diameter but drawn 2 pixels
                                // smaller in width and height.
                                e.Graphics.DrawEllipse(
                                    circlePen,
                                    e.ClientBounds.Left + (multilineWidth - diameter) / 2, e.RowBounds.Top + (e.RowBounds.Height - diameter) / 2,
                                    diameter - 2, diameter - 2 );
                                e.Graphics.SmoothingMode = oldSmoothing;
                            }
                        }
                    }
                }
                else if ( e.Column?.Name == UserStatusColumnName && parentControl.DataGrid.MultiLine )
                {
                    // Unlike the icon column, only task rows are marked handled here.
                    if ( e.BoundObject is TaskItem task )
                    {
                        e.Handled = true;
                        Color color = e.TextColor;
                        string statusText;
                        if ( task.IsCompleted )
                        {
                            if ( !e.IsSelected )
                            {
                                color = Color.FromArgb( 57, 216, 107 );
                            }
                            // MinValue and MaxValue mean no completion time is known, so only the
                            // word is shown. Completed is converted to local time, while the
                            // Start/End values are already local.
                            if ( task.Completed != DateTime.MinValue && task.Completed != DateTime.MaxValue )
                            {
                                statusText = $"{UI_base.Completed} {ConvertDateTimeToWeekDayString( task.Completed.ToLocalTime() )}";
                            }
                            else
                            {
                                statusText = UI_base.Completed;
                            }
                        }
                        else
                        {
                            // Only the overdue state recolours this text. Upcoming and in-progress
                            // tasks keep the text colour.
                            if ( !e.IsSelected && task.EndLocal != DateTime.MinValue )
                            {
                                if ( task.EndLocal.Date.AddDaysSafe( 1 ) < DateTime.Now )
                                {
                                    color = Color.FromArgb( 209, 14, 30 );
                                }
                            }
                            if ( task.StartLocal != DateTime.MinValue && task.EndLocal != DateTime.MinValue )
                            {
                                // The end is treated as exclusive, so one second is taken off for
                                // display. Start 10 March 00:00 and end 11 March 00:00 give 10
                                // March 23:59:59, which is the same date and shows as a single
                                // day.
                                DateTime displayEnd = task.EndLocal.AddSecondsSafe( -1 );
                                if ( task.StartLocal.Date == displayEnd.Date )
                                {
                                    // If the task starts at midnight and the displayed end is
                                    // 23:59, or equals the start time, only the day is shown
                                    // without times.
                                    if ( task.StartLocal.TimeOfDay == TimeSpan.Zero && ( ( displayEnd.Hour == 23 && displayEnd.Minute == 59 ) || task.StartLocal.TimeOfDay == displayEnd.TimeOfDay ) )
                                    {
                                        statusText = $"{ConvertDateTimeToWeekDayString( task.StartLocal )}";
                                    }
                                    else
                                    {
                                        statusText = $"{ConvertDateTimeToWeekDayString( task.StartLocal )} {task.StartLocal.DateTimeToShorterTime()} → {displayEnd.DateTimeToShorterTime()}";
                                    }
                                }
                                else
                                {
                                    // For ranges over several days, only the dates are shown.
                                    statusText = $"{ConvertDateTimeToWeekDayString( task.StartLocal )} → {ConvertDateTimeToWeekDayString( displayEnd )}";
                                }
                            }
                            else if ( task.StartLocal != DateTime.MinValue )
                            {
                                // A start exactly at the current moment counts as future.
                                if ( task.StartLocal < DateTime.Now )
                                {
                                    statusText = string.Format( UI_base.StartPast, ConvertDateTimeToWeekDayString( task.StartLocal ) );
                                }
                                else
                                {
                                    statusText = string.Format( UI_base.StartFuture, ConvertDateTimeToWeekDayString( task.StartLocal ) );
                                }
                            }
                            else if ( task.EndLocal != DateTime.MinValue )
                            {
                                if ( task.EndLocal < DateTime.Now )
                                {
                                    // The past/future test uses the raw end, but the displayed
                                    // date is one second earlier.
                                    statusText = string.Format( UI_base.DuePast, ConvertDateTimeToWeekDayString( task.EndLocal.AddSecondsSafe( -1 ) ) );
                                }
                                else
                                {
                                    statusText = string.Format( UI_base.DueFuture, ConvertDateTimeToWeekDayString( task.EndLocal.AddSecondsSafe( -1 ) ) );
                                }
                            }
                            else
                            {
                                statusText = MailClient.Resources.UI.Controls_base.NoDate;
                            }
                        }

                        // This guards against resource strings that are empty.
                        if ( !statusText.IsNullOrEmptyOrWhitespace() )
                        {
                            TextRenderer.DrawText( e.Graphics, statusText, e.Font, e.Bounds, color, TextFormatFlags.NoPadding | TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter );
                        }
                    }
                }
                else if ( e.Column?.Name == StatusColumnName && parentControl.DataGrid.MultiLine )
                {
                    if ( e.BoundObject is TaskItem task )
                    {
                        // The checkbox is shown only on the hovered row, and not while the grid is
                        // in select mode. The cell is handled for every task row, so other rows
                        // stay blank.
                        if ( e.RowIndex == parentItemList.DataGrid.HoveredRow && !parentItemList.DataGrid.InSelectMode )
                        {
                            if ( e.Column?.Name == StatusColumnName )
                            {
                                Size checkSize = MailClient.Common.UI.Controls.Renderer.CheckBoxRenderer.GetGlyphSize( parentControl );
                                Rectangle checkRectangle = new Rectangle(
                                    e.ClientBounds.X + ( e.ClientBounds.Width - checkSize.Width ) / 2,
                                    e.ClientBounds.Y + ( e.ClientBounds.Height - checkSize.Height ) / 2,
                                    checkSize.Width,
                                    checkSize.Height );
                                MailClient.Common.UI.Controls.Renderer.CheckBoxRenderer.DrawCheckBox(
                                    parentControl,
                                    e.Graphics,
                                    checkRectangle,
                                    task.IsCompleted ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal :
                                    System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal );
                            }
                        }
                        e.Handled = true;
                    }
                }

                // The base handler runs for every cell, including cells already marked handled
                // above.
                base.DataGrid_DrawCell( sender, e );
            }

            private void DataGrid_CellNeedText ( object sender, DataGridCellNeedValueEventArgs e )
            {
                if ( e.BoundObject is TaskItem task )
                {
                    if ( e.Column?.Name == SummaryColumnName )
                    {
                        // Tasks of a DummyAccount show the summary as it is. All other tasks show
                        // the "no title" text when the summary is null or empty.
                        if ( task.Folder.Account is DummyAccount )
                        {
                            e.Value = task.Summary;
                        }
                        else
                        {
                            e.Value = ( task.Summary.IsNullOrEmpty() ) ? UI_base.NoTitle : task.Summary;
                        }
                    }
                    else if ( e.Column?.Name == DueColumnName )
                    {
                        // The Due column shows one second before the exclusive end, to match the
                        // status text.
                        e.Value = task.EndLocal.AddSecondsSafe( -1 );
                    }
                }
            }

            /// <summary>
            /// Gives Today, Tomorrow or Yesterday by comparing calendar dates with the current day.
            /// Any other date is formatted as a weekday.
            /// </summary>
            private static string ConvertDateTimeToWeekDayString ( DateTime time )
            {
                if ( time.Date == DateTime.Now.Date )
                {
                    return MailClient.Resources.UI.Controls_base.Today;
                }
                if ( time.Date == DateTime.Now.Date.AddDays( 1 ) )
                {
                    return MailClient.Resources.UI.Controls_base.Tomorrow;
                }
                if ( time.Date == DateTime.Now.Date.AddDays( -1 ) )
                {
                    return MailClient.Resources.UI.Controls_base.Yesterday;
                }
                return time.DateTimeToWeekDay( true );
            }

            /// <summary>
            /// Header images use the header tint and cell images use the grid tint, both at 16×16
            /// scaled.
            /// </summary>
            private void setColumnImages ( DataGridColumn column )
            {
                IColorTheme theme = ThemeManager.Instance.GetActiveTheme( parentItemList );
                Size scaledImageSize = ScaleUtils.Scale( parentControl, new Size( 16, 16 ) );

                switch ( column.Name )
                {
                    case StatusColumnName:
                        column.Image = MailClient.MultiResImageResources.Tick.GetSuitableImageForSizeRecolored( null, scaledImageSize, Color.Black, theme.MainFormGridHeaderImageTintColor )
                            .EnsureNotNull();
                        break;
                    case RecurringColumnName:
                        Image repeatImage = MailClient.MultiResImageResources.Repeat.GetSuitableImageForSizeRecolored( null, scaledImageSize, Color.Black, theme.MainFormGridImageTintColor )
                            .EnsureNotNull();
                        Image repeatOverriddenImage = MailClient.MultiResImageResources.RepeatOverridden.GetSuitableImageForSizeRecolored( null, scaledImageSize, Color.Black, theme.MainFormGridImageTintColor )
                            .EnsureNotNull();
                        column.Image = MailClient.MultiResImageResources.Repeat.GetSuitableImageForSizeRecolored( null, scaledImageSize, Color.Black, theme.MainFormGridHeaderImageTintColor )
                            .EnsureNotNull();
                        // Child and parent occurrences share the plain repeat image, while
                        // exceptions get the overridden image. Type values not listed here get no
                        // image.
                        Dictionary<object, Image> imagesMap = new Dictionary<object, Image>()
                        {
                            { RecurringItemType.RecurrenceChild, repeatImage },
                            { RecurringItemType.RecurrenceException, repeatOverriddenImage },
                            { RecurringItemType.RecurrenceParent, repeatImage },
                        };
                        column.SetBindingImage(
                            nameof( ScheduleItem<TaskItem>.Type ),
                            imagesMap );
                        break;
                    case AttachmentColumnName:
                        column.Image = MailClient.MultiResImageResources.Attachment.GetSuitableImageForSizeRecolored( null, scaledImageSize, Color.Black, theme.MainFormGridHeaderImageTintColor )
                            .EnsureNotNull();
                        column.SetBindingImage(
                            nameof( ScheduleItem<TaskItem>.HasAttachments ),
                            MailClient.MultiResImageResources.Attachment.GetSuitableImageForSizeRecolored( null, scaledImageSize, Color.Black, theme.MainFormGridImageTintColor )
                            .EnsureNotNull() );
                        break;
                    case ReminderColumnName:
                        column.Image = MailClient.MultiResImageResources.Reminder.GetSuitableImageForSizeRecolored( null, scaledImageSize, Color.Black, theme.MainFormGridHeaderImageTintColor )
                            .EnsureNotNull();
                        column.SetBindingImage(
                            nameof( ScheduleItem<TaskItem>.HasReminder ),
                            MailClient.MultiResImageResources.Reminder.GetSuitableImageForSizeRecolored( null, scaledImageSize, Color.Black, theme.MainFormGridImageTintColor )
                            .EnsureNotNull() );
                        break;
                    case AccountColumnName:
                        // If the header tint is transparent, the fallback colour is used so the
                        // icon stays visible.
                        column.Image = MailClient.MultiResImageResources.UserOutline.GetSuitableImageForSizeRecolored(
                            null,
                            scaledImageSize,
                            Color.Black,
                            theme.MainFormGridHeaderImageTintColor.ReplaceWhenTransparent( GridImageHeaderFallbackColor ) )
                            .EnsureNotNull();
                        break;
                }
            }

            public override void OnValueChanged ( object sender, DataGridValueChangedEventArgs e )
            {
                base.OnValueChanged( sender, e );
                // Negative row indexes do not belong to data rows, so no "saved" animation is
                // shown for them.
                if ( e.RowIndex > -1 )
                {
                    parentControl.RunAnimation( MailClient.Resources.UI.Controls_base.TaskSaved, false );
                }
            }

            public override void RowSwipeActionPerformed ( object sender, DataGridRowSwipeActionEventArgs e )
            {
                base.RowSwipeActionPerformed( sender, e );
                IEnumerable<TaskItem> tasks = null;
                if ( e.BoundObject is DataGridGroup group )
                {
                    // A swipe on a group applies to all its members. Every member must be a
                    // TaskItem, or Cast throws while enumerating.
                    tasks = group.Cast<TaskItem>();
                }
                else if ( e.BoundObject is TaskItem task )
                {
                    tasks = new List<TaskItem>() { task };
                }
                if ( tasks != null )
                {
                    if ( e.ActionTag is RowSwipeAction action )
                    {
                        switch ( action )
                        {
                            case RowSwipeAction.Delete:
                                // The delete is not permanent.
                                parentControl.Delete( tasks, false, false );
                                break;
                            case RowSwipeAction.MarkAsCompleted:
                                // The swipe acts as a toggle. If every task is already completed,
                                // all are marked uncompleted; otherwise all are marked completed.
                                // An empty group changes nothing.
                                bool markedAs = true;
                                foreach ( TaskItem task in tasks )
                                {
                                    if ( !task.IsCompleted )
                                    {
                                        markedAs = false;
                                        break;
                                    }
                                }
                                foreach ( TaskItem task in tasks )
                                {
                                    task.IsCompleted = !markedAs;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            public override void RowSwipeStart ( object sender, DataGridRowSwipeEventArgs e )
            {
                // A left swipe uses the left setting and any other direction uses the right one. A
                // setting that does not convert gives no swipe.
                if ( RowSwipeActionConverter.TryGetRowSwipeAction(
                    (e.SwipeDirection == ControlDataGrid.RowSwipeDirection.Left) ? Program.Settings.TasksSwipeLeftActionOption : Program.Settings.TasksSwipeRightActionOption,
                    out RowSwipeAction rowSwipeAction
                    ) )
                {
                    SetSwipe( sender, e, rowSwipeAction, null );
                }
            }

            private void DataGrid_CellNeedToolTip ( object sender, DataGridNeedToolTipEventArgs e )
            {
                if ( e.Column.Name == AccountColumnName )
                {
                    // An empty string, not null, is provided when the row is not a task or no
                    // account name is found.
                    e.Text = ( e.BoundObject is TaskItem accountTask ? MailClient.Accounts.AccountUtils.GetAccountName( accountTask ) : null ) ?? String.Empty;
                    e.Action = CustomToolTipAction.UseProvidedToolTipText;
                    return;
                }
                if ( e.Column.Name == RecurringColumnName )
                {
                    if ( e.BoundObject is TaskItem task )
                    {
                        // An occurrence shows its parent's recurrence. Without a recurrence the
                        // tooltip text is empty.
                        IRecurringItem actualTask = (IRecurringItem)task.ParentItem ?? task;
                        e.Text = actualTask.Recurrence?.GetRecurrencePreviewString() ?? String.Empty;
                        e.Action = CustomToolTipAction.UseProvidedToolTipText;
                        return;
                    }
                }
                if ( e.Column.Name == ReminderColumnName )
                {
                    if ( e.BoundObject is TaskItem task )
                    {
                        // Without a reminder, e.Action is left unchanged.
                        if ( task.HasReminder )
                        {
                            DateTime value;
                            if ( task.StartLocal != DateTime.MinValue )
                            {
                                // Ticks of -1 mean no advance is set. Otherwise the reminder is
                                // the start minus the advance: a 10:00 start with a 15-minute
                                // advance gives 09:45.
                                if ( task.ReminderAdvance.Ticks != -1 )
                                {
                                    value = task.StartLocal.DateTimeSafeSubtractTimeSpan( task.ReminderAdvance );
                                }
                                else
                                {
                                    value = task.NextReminderLocal;
                                }
                            }
                            else
                            {
                                value = task.NextReminderLocal;
                            }
                            e.Text = value.ToSafeString();
                            e.Action = CustomToolTipAction.UseProvidedToolTipText;
                        }
                    }
                }
            }

            private void DataGrid_HoveredRowChanged ( object sender, DataGridHoveredRowChangedEventArgs e )
            {
                // Both the old and the new hovered row are repainted, so the hover checkbox moves
                // with the mouse.
                ControlDataGrid grid = parentItemList.DataGrid;
                grid.InvalidateWithCheck( e.OldHoveredRow );
                grid.InvalidateWithCheck( e.HoveredRow );
            }
        }
    }
}
