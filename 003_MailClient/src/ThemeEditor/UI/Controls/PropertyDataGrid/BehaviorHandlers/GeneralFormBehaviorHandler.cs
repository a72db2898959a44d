/*
 * Splits form theme properties into Active and General groups by name and shows them grouped by
 * Tag, without sorting the groups.
 */
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.ThemeEditor.Model;
using MailClient.ThemeEditor.Resources;
using System.Collections.Generic;

namespace MailClient.ThemeEditor.UI.Controls.PropertyDataGrid.BehaviorHandlers
{
	public class GeneralFormBehaviorHandler : CommonBehaviorHandler
	{
        public override void DefineDataGrid(ControlDataGrid dataGrid, List<ThemeProperty> properties)
        {
            foreach (ThemeProperty prop in properties)
            {
                // The match is case-sensitive, so a name such as "InactiveBorder" has no "Active"
                // and goes to General.
                if (prop.Name.Contains("Active"))
                {
                    prop.Tag = DataGroups.Active;
                }
                else
                {
                    prop.Tag = DataGroups.General;
                }
            }

            dataGrid.UseGroups = true;
            dataGrid.SortGroups = false;
            dataGrid.GroupBinding = "Tag";
        }
    }
}
