/*
 * Holds the calendar colours as settable properties with fixed defaults, so a theme can store and
 * change each one, and the views read them through ICalendarColors. Each default colour is built
 * with Color.FromArgb from red, green and blue only, so its alpha is 255 and it is opaque. The
 * defaults form a light scheme: white backgrounds, text at 32,32,32, and grey lines and fills.
 */
using System.Drawing;

namespace MailClient.Common.UI.Themes.CalendarColors;

/// <summary>
/// Editable calendar colours, as a theme stores them.
/// </summary>
public class SerializableCalendarColors : ICalendarColors
{
	public Color AllAttendeesFreebusyBackground { get; set; } = Color.FromArgb(255, 255, 255);

	public Color AllDayBackground { get; set; } = Color.FromArgb(245, 245, 245);

	public Color AllDayFontColor { get; set; } = Color.FromArgb(32, 32, 32);

	public Color Background { get; set; } = Color.FromArgb(255, 255, 255);

	/// <summary>
	/// The only red default, which keeps the current-time line distinct from the greys and the
	/// accent blue.
	/// </summary>
	public Color CurrentTimeLine { get; set; } = Color.FromArgb(232, 17, 35);

	public Color EvenMonthBackground { get; set; } = Color.FromArgb(250, 250, 250);

	/// <summary>
	/// The four grid line greys run from GridStrongLine (160, darkest) through GridDarkLine (200)
	/// and GridLightLine (225) to GridVeryLightLine (238).
	/// </summary>
	public Color GridDarkLine { get; set; } = Color.FromArgb(200, 200, 200);

	public Color GridLightLine { get; set; } = Color.FromArgb(225, 225, 225);

	public Color GridStrongLine { get; set; } = Color.FromArgb(160, 160, 160);

	public Color GridVeryLightLine { get; set; } = Color.FromArgb(238, 238, 238);

	public Color HeaderBackgroundEnd { get; set; } = Color.FromArgb(255, 255, 255);

	public Color HeaderBackgroundStart { get; set; } = Color.FromArgb(255, 255, 255);

	public Color HeaderBorder { get; set; } = Color.FromArgb(225, 225, 225);

	public Color HeaderFontColor { get; set; } = Color.FromArgb(32, 32, 32);

	/// <summary>
	/// The accent 0,120,215 is reused for MonthViewTodayBorder, MoreEventsLinkColor and
	/// SelectedEventBorder, so changing one of these leaves the others as they are.
	/// </summary>
	public Color HeaderTodayCircleColor { get; set; } = Color.FromArgb(0, 120, 215);

	public Color HeaderTodayCircleFontColor { get; set; } = Color.FromArgb(255, 255, 255);

	public Color HoursBackground { get; set; } = Color.FromArgb(255, 255, 255);

	public Color HoursFontColor { get; set; } = Color.FromArgb(128, 128, 128);

	public Color InvitationBorder { get; set; } = Color.FromArgb(128, 128, 128);

	public Color MainNavigationBackground { get; set; } = Color.FromArgb(255, 255, 255);

	public Color MainNavigationForeground { get; set; } = Color.FromArgb(32, 32, 32);

	public Color MonthViewDayHeaderEnd { get; set; } = Color.FromArgb(245, 245, 245);

	public Color MonthViewDayHeaderEvenFontColor { get; set; } = Color.FromArgb(32, 32, 32);

	public Color MonthViewDayHeaderFontColor { get; set; } = Color.FromArgb(32, 32, 32);

	public Color MonthViewDayHeaderStart { get; set; } = Color.FromArgb(245, 245, 245);

	public Color MonthViewHeaderWeekNumbersColor { get; set; } = Color.FromArgb(128, 128, 128);

	public Color MonthViewTodayBorder { get; set; } = Color.FromArgb(0, 120, 215);

	public Color MoreEventsLinkColor { get; set; } = Color.FromArgb(0, 120, 215);

	public Color NonWorkingHoursBackground { get; set; } = Color.FromArgb(245, 245, 245);

	/// <summary>
	/// The switch defaults match SystemCalendarColors: borders are on, and gradients and
	/// transparency are off.
	/// </summary>
	public bool RenderEventBorders { get; set; } = true;

	public bool RenderEventInvitationsBorders { get; set; } = true;

	public Color SelectedDayBackground { get; set; } = Color.FromArgb(229, 241, 251);

	public Color SelectedEventBorder { get; set; } = Color.FromArgb(0, 120, 215);

	public Color SubheaderBackground { get; set; } = Color.FromArgb(255, 255, 255);

	/// <summary>
	/// The today header's start and end default to the same colour, so any gradient between them
	/// shows as a flat fill until one is changed.
	/// </summary>
	public Color TodayHeaderBackgroundEnd { get; set; } = Color.FromArgb(204, 228, 247);

	public Color TodayHeaderBackgroundStart { get; set; } = Color.FromArgb(204, 228, 247);

	public Color TodayHeaderFontColor { get; set; } = Color.FromArgb(32, 32, 32);

	public bool UseLinearGradientsForEvents { get; set; } = false;

	public bool UseTransparencyForUnselectedEvents { get; set; } = false;

	public Color WorkingHoursBackground { get; set; } = Color.FromArgb(255, 255, 255);
}
