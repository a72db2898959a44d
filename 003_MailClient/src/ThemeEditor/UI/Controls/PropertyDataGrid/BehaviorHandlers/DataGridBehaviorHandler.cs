/*
 * Groups data grid theme properties into Header, Groups and General sections. For the elementary
 * data grid it hides the add-item line colors.
 */
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Themes.DataGridColors;
using MailClient.ThemeEditor.Model;
using MailClient.ThemeEditor.Resources;
using System.Collections.Generic;
using System.Linq;

namespace MailClient.ThemeEditor.UI.Controls.PropertyDataGrid.BehaviorHandlers
{
	public class DataGridBehaviorHandler : CommonBehaviorHandler
	{
        public override List<ThemeProperty> FilterItems(ColorGroup group, List<ThemeProperty> properties)
		{
			if (group.FullPath == ColorGroupType.ElementaryDatagrid)
			{
				// Any other group falls back to the base filter, which returns the list unchanged.
				return properties.Where(p => p.Name != "AddItemLineColor" && p.Name != "AddItemLineForeColor").ToList();
			}

			return base.FilterItems(group, properties);
		}

        public override void DefineDataGrid(ControlDataGrid dataGrid, List<ThemeProperty> properties)
        {
            foreach (ThemeProperty prop in properties)
            {
                // The owning object's type is checked first. Any property of an
                // IDataGridHeaderColors object is Header even if its name contains "Groups"; only
                // after that does the name decide.
                if (prop.ParentObject is IDataGridHeaderColors)
                {
                    prop.Tag = DataGroups.Header;
                }
                else if (prop.Name.Contains("Groups"))
                {
                    prop.Tag = DataGroups.Groups;
                }
                else
                {
                    prop.Tag = DataGroups.General;
                }
            }

            dataGrid.UseGroups = true;
            // Groups keep arrival order instead of being sorted.
            dataGrid.SortGroups = false;
            dataGrid.GroupBinding = "Tag";
        }

    }
}
