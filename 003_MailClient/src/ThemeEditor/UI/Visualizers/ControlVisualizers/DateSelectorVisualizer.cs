/*
 * Shows a ControlDateSelector with week numbers, linked to a calendar that the visualizer creates
 * and keeps so that Deactivate can dispose of it after the base cleanup.
 */
using System.Drawing;
using MailClient.Common.UI;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Controls.Calendar;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class DateSelectorVisualizer : GenericControlVisualizer<ControlDateSelector>
{
	private controlCalendar? calendar;

	public override void Visualize( ControlPreviewPanel parent )
	{
		parent.DrawBorder = true;
		base.Visualize( parent );

		this.calendar = new();
		this.control.AssignCalendar( this.calendar );
		this.control.ShowWeekNumbers = true;
		// Asking with int.MaxValue in both directions lets the selector take its unconstrained
		// preferred size.
		this.control.Size = this.control.GetPreferredSize( new( int.MaxValue, int.MaxValue ) );
	}

	public override void Deactivate()
	{
		base.Deactivate();
		this.calendar?.Dispose();
	}
}
