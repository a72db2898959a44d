/*
 * Hides the CardsHorizontalLine property for the account wizard cards group. Every other group
 * uses the base filter, and the grid setup is inherited, which leaves grouping off.
 */
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.ThemeEditor.Model;
using MailClient.ThemeEditor.Resources;
using System.Collections.Generic;
using System.Linq;

namespace MailClient.ThemeEditor.UI.Controls.PropertyDataGrid.BehaviorHandlers
{
	public class CardsBehaviorHandler : CommonBehaviorHandler
	{
        public override List<ThemeProperty> FilterItems(ColorGroup group, List<ThemeProperty> properties)
		{
			if (group.FullPath == ColorGroupType.AccountWizardCards)
			{
				return properties.Where(p => p.Name != "CardsHorizontalLine").ToList();
			}

			return base.FilterItems(group, properties);
		}
    }
}
