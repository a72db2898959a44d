/*
 * Previews the calendar task list. A separate calendar control feeds it and is never added to the
 * panel. Both are sized to 450×200, scaled to the panel's DPI. The list is expanded and read-only.
 * Deactivate disposes the calendar on its own, because it is outside the panel's control tree.
 */
using MailClient.Common.UI;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Controls.Calendar;
using System.Drawing;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
    public class CalendarTasksVisualizer : GenericControlVisualizer<ControlCalendarTasks>
    {
        private controlCalendar calendar;

        public override void Visualize(ControlPreviewPanel parent)
        {
            parent.DrawBorder = true;
            base.Visualize(parent);
            calendar = new controlCalendar();
            // The task list and its calendar get the same scaled size.
            control.Size = calendar.Size = ScaleUtils.Scale(parent, new Size(450, 200));
            control.IsMinimized = false;
            control.AssociateCalendar(calendar);
            control.ReadOnly = true;
        }

        public override void Deactivate()
        {
            base.Deactivate();
            // The base only disposes the task list, so the unparented calendar needs its own
            // Dispose.
            calendar?.Dispose();
        }
    }
}
