/*
 * Hides the property named exactly "Background" for the main tree view group. Other groups use the
 * base filter, and the inherited grid setup leaves grouping off.
 */
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.ThemeEditor.Model;
using System.Collections.Generic;
using System.Linq;

namespace MailClient.ThemeEditor.UI.Controls.PropertyDataGrid.BehaviorHandlers
{
	public class TreeViewBehaviorHandler : CommonBehaviorHandler
	{
		public override List<ThemeProperty> FilterItems(ColorGroup group, List<ThemeProperty> properties)
		{
			if (group.FullPath == ColorGroupType.FormsMainTreeview)
			{
				return properties.Where(p => p.Name != "Background").ToList();
			}

			return base.FilterItems(group, properties);
		}
	}
}
