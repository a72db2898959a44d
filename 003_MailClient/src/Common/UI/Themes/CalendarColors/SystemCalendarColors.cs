/*
 * Maps each calendar colour to a SystemColors entry, so the calendar follows the Windows colour
 * settings rather than a theme's stored values. Every member is expression-bodied, so nothing is
 * cached here and each read goes back to SystemColors. CurrentTimeLine is the only colour with a
 * fixed value.
 */
using System.Drawing;

namespace MailClient.Common.UI.Themes.CalendarColors;

/// <summary>
/// Calendar colours taken from the system colours (the calendar's own default).
/// </summary>
public class SystemCalendarColors : ICalendarColors
{
	public Color AllAttendeesFreebusyBackground => SystemColors.Window;

	public Color AllDayBackground => SystemColors.Control;

	public Color AllDayFontColor => SystemColors.ControlText;

	public Color Background => SystemColors.Window;

	/// <summary>
	/// A fixed colour, so the current-time line stays red whatever the system palette is.
	/// </summary>
	public Color CurrentTimeLine => Color.Red;

	public Color EvenMonthBackground => SystemColors.Window;

	public Color GridDarkLine => SystemColors.ControlDark;

	public Color GridLightLine => SystemColors.ControlLight;

	public Color GridStrongLine => SystemColors.ControlDarkDark;

	public Color GridVeryLightLine => SystemColors.ControlLightLight;

	/// <summary>
	/// The header's start and end use different system colours (ControlLightLight and Control),
	/// unlike the equal defaults in SerializableCalendarColors.
	/// </summary>
	public Color HeaderBackgroundEnd => SystemColors.Control;

	public Color HeaderBackgroundStart => SystemColors.ControlLightLight;

	public Color HeaderBorder => SystemColors.ControlDark;

	public Color HeaderFontColor => SystemColors.ControlText;

	public Color HeaderTodayCircleColor => SystemColors.Highlight;

	public Color HeaderTodayCircleFontColor => SystemColors.HighlightText;

	public Color HoursBackground => SystemColors.Control;

	public Color HoursFontColor => SystemColors.ControlText;

	public Color InvitationBorder => SystemColors.ControlDark;

	public Color MainNavigationBackground => SystemColors.Control;

	public Color MainNavigationForeground => SystemColors.ControlText;

	public Color MonthViewDayHeaderEnd => SystemColors.Control;

	public Color MonthViewDayHeaderEvenFontColor => SystemColors.ControlText;

	public Color MonthViewDayHeaderFontColor => SystemColors.ControlText;

	public Color MonthViewDayHeaderStart => SystemColors.ControlLightLight;

	public Color MonthViewHeaderWeekNumbersColor => SystemColors.GrayText;

	public Color MonthViewTodayBorder => SystemColors.Highlight;

	public Color MoreEventsLinkColor => SystemColors.HotTrack;

	public Color NonWorkingHoursBackground => SystemColors.Control;

	/// <summary>
	/// These switches are constants that match the SerializableCalendarColors defaults.
	/// </summary>
	public bool RenderEventBorders => true;

	public bool RenderEventInvitationsBorders => true;

	/// <summary>
	/// The selected day takes the inactive caption gradient colour.
	/// </summary>
	public Color SelectedDayBackground => SystemColors.GradientInactiveCaption;

	public Color SelectedEventBorder => SystemColors.Highlight;

	public Color SubheaderBackground => SystemColors.Window;

	/// <summary>
	/// The today header's start and end share one system colour.
	/// </summary>
	public Color TodayHeaderBackgroundEnd => SystemColors.GradientActiveCaption;

	public Color TodayHeaderBackgroundStart => SystemColors.GradientActiveCaption;

	public Color TodayHeaderFontColor => SystemColors.ActiveCaptionText;

	public bool UseLinearGradientsForEvents => false;

	public bool UseTransparencyForUnselectedEvents => false;

	public Color WorkingHoursBackground => SystemColors.Window;
}
