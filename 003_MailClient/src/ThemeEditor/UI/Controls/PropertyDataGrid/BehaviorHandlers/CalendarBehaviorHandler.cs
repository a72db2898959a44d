/*
 * Puts calendar theme properties into view groups by name. For the sidebar calendar it hides the
 * header, month view and navigation properties.
 */
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.ThemeEditor.Model;
using MailClient.ThemeEditor.Resources;
using System.Collections.Generic;
using System.Linq;

namespace MailClient.ThemeEditor.UI.Controls.PropertyDataGrid.BehaviorHandlers
{
	public class CalendarBehaviorHandler : IBehaviorHandler
	{
		public void DefineDataGrid(ControlDataGrid dataGrid, List<ThemeProperty> properties)
		{
			foreach (ThemeProperty prop in properties)
				prop.Tag = GetGroupByPropertyName(prop.Name);

			dataGrid.UseGroups = true;
			// Unlike the other handlers, this one sorts the groups.
			dataGrid.SortGroups = true;
			dataGrid.GroupBinding = "Tag";
		}

		public List<ThemeProperty> FilterItems(ColorGroup group, List<ThemeProperty> properties)
		{
			if (group.FullPath == ColorGroupType.SpecialSidebarCalendar)
			{
				// A name containing "Header" is removed even when it would map to WeekView or
				// General, such as "TodayHeaderFontColor".
				return properties.Where(p => !p.Name.Contains("Header") && GetGroupByPropertyName(p.Name) != DataGroups.MonthView && GetGroupByPropertyName(p.Name) != DataGroups.Navigation).ToList();
			}

			// Other groups get the caller's own list back, unfiltered.
			return properties;
		}

		public static string GetGroupByPropertyName(string property)
		{
			// "Month" is tested first, so any name containing it is MonthView. The is-patterns
			// match only whole exact names, while Contains matches substrings. Anything unmatched
			// falls to General.
			if (property.Contains("Month") || property is "MoreEventsLinkColor")
				return DataGroups.MonthView;

			else if (property.Contains("Hours") || property is "AllDayBackground" or "AllDayFontColor" or "CurrentTimeLine" or "SubheaderBackground" or "TodayHeaderBackgroundEnd" or "TodayHeaderBackgroundStart" or "TodayHeaderFontColor")
				return DataGroups.WeekView;

			else if (property is "MainNavigationBackground" or "MainNavigationForeground" or "TodayLinkColor")
				return DataGroups.Navigation;

			return DataGroups.General;
		}
	}
}
