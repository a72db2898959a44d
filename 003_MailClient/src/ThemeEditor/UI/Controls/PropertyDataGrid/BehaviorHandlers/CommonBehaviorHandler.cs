/*
 * Default handler: it turns grid grouping off and leaves the property list unchanged. Most of the
 * handlers here derive from it.
 */
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.ThemeEditor.Model;
using System.Collections.Generic;

namespace MailClient.ThemeEditor.UI.Controls.PropertyDataGrid.BehaviorHandlers
{
	public class CommonBehaviorHandler : IBehaviorHandler
	{
		public virtual void DefineDataGrid(ControlDataGrid dataGrid, List<ThemeProperty> properties)
		{
			dataGrid.UseGroups = false;
		}

		public virtual List<ThemeProperty> FilterItems(ColorGroup group, List<ThemeProperty> properties)
		{
			// Returns the caller's own list, not a copy.
			return properties;
		}
	}
}
