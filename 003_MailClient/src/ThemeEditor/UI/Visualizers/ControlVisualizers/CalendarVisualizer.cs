/*
 * Previews the calendar wrapper control with the sample event folder. The context menu is switched
 * off so the preview cannot open calendar actions.
 */
using MailClient.ThemeEditor.UI.Controls;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
    public class CalendarVisualizer : GenericControlVisualizer<ControlCalendarVisualizer>
    {
        public override void Visualize(ControlPreviewPanel parent)
        {
            base.Visualize(parent);
            control.Calendar.AllowContextMenu = false;
            control.Calendar.Folder = EventsProvider.GetEventFolder();
        }
    }
}
