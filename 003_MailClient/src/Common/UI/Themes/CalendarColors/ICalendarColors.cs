/*
 * A read-only set of colours and drawing switches for the calendar views.
 * SerializableCalendarColors holds editable theme values, and SystemCalendarColors derives them
 * from the system colours.
 */
using System.Drawing;

namespace MailClient.Common.UI.Themes.CalendarColors;

/// <summary>
/// Colours of the calendar views.
/// </summary>
public interface ICalendarColors
{
	Color AllAttendeesFreebusyBackground { get; }

	Color AllDayBackground { get; }

	Color AllDayFontColor { get; }

	Color Background { get; }

	Color CurrentTimeLine { get; }

	Color EvenMonthBackground { get; }

	Color GridDarkLine { get; }

	Color GridLightLine { get; }

	Color GridStrongLine { get; }

	Color GridVeryLightLine { get; }

	/// <summary>
	/// HeaderBackgroundStart and HeaderBackgroundEnd are a pair. SystemCalendarColors gives them
	/// different values, while SerializableCalendarColors defaults both to the same value.
	/// </summary>
	Color HeaderBackgroundEnd { get; }

	Color HeaderBackgroundStart { get; }

	Color HeaderBorder { get; }

	Color HeaderFontColor { get; }

	Color HeaderTodayCircleColor { get; }

	Color HeaderTodayCircleFontColor { get; }

	Color HoursBackground { get; }

	Color HoursFontColor { get; }

	Color InvitationBorder { get; }

	Color MainNavigationBackground { get; }

	Color MainNavigationForeground { get; }

	Color MonthViewDayHeaderEnd { get; }

	Color MonthViewDayHeaderEvenFontColor { get; }

	Color MonthViewDayHeaderFontColor { get; }

	Color MonthViewDayHeaderStart { get; }

	Color MonthViewHeaderWeekNumbersColor { get; }

	Color MonthViewTodayBorder { get; }

	Color MoreEventsLinkColor { get; }

	Color NonWorkingHoursBackground { get; }

	/// <summary>
	/// The four bool members are switches rather than colours. In both implementations shown, the
	/// border switches default to true and the gradient and transparency switches to false.
	/// </summary>
	bool RenderEventBorders { get; }

	bool RenderEventInvitationsBorders { get; }

	Color SelectedDayBackground { get; }

	Color SelectedEventBorder { get; }

	Color SubheaderBackground { get; }

	Color TodayHeaderBackgroundEnd { get; }

	Color TodayHeaderBackgroundStart { get; }

	Color TodayHeaderFontColor { get; }

	bool UseLinearGradientsForEvents { get; }

	bool UseTransparencyForUnselectedEvents { get; }

	Color WorkingHoursBackground { get; }
}
