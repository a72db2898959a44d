/*
 * Puts button theme properties into state groups based on their names. For the menu button group
 * it hides some of them.
 */
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.ThemeEditor.Model;
using MailClient.ThemeEditor.Resources;
using System.Collections.Generic;
using System.Linq;

namespace MailClient.ThemeEditor.UI.Controls.PropertyDataGrid.BehaviorHandlers
{
	public class ButtonBehaviorHandler : CommonBehaviorHandler
	{
		/// <summary>
		/// Stamping Tag on each property lets the grid, bound to "Tag", group the rows. SortGroups
		/// is false, so groups keep the order in which they first appear.
		/// </summary>
		public override void DefineDataGrid(ControlDataGrid dataGrid, List<ThemeProperty> properties)
		{
			foreach (ThemeProperty prop in properties)
				prop.Tag = GetGroupByPropertyName(prop.Name);

			dataGrid.UseGroups = true;
			dataGrid.SortGroups = false;
			dataGrid.GroupBinding = "Tag";
		}

		public override List<ThemeProperty> FilterItems(ColorGroup group, List<ThemeProperty> properties)
		{
			if (group.FullPath == ColorGroupType.FormsMenuButton)
			{
				// The menu button loses the two invert flags and every Pressed property. Other
				// groups fall back to the base filter.
				return properties.Where(p => p.Name != "ButtonInvertDropDownArrow" && p.Name != "ButtonInvertImage" && GetGroupByPropertyName(p.Name) != DataGroups.Pressed).ToList();
			}

			return base.FilterItems(group, properties);
		}

		public static string GetGroupByPropertyName(string property)
		{
			// The checks are case-sensitive and run in order, so the first match wins. For
			// example, "ButtonHoverPressed" would go to Hovered, not Pressed, and a name matching
			// none goes to Normal.
			if (property.Contains("Hover"))
				return DataGroups.Hovered;

			else if (property.Contains("Press"))
				return DataGroups.Pressed;

			else if (property.Contains("Check"))
				return DataGroups.Checked;

			else if (property.Contains("Disable"))
				return DataGroups.Disabled;

			return DataGroups.Normal;
		}
	}
}
