/*
 * Puts text box theme properties whose names contain "Contact" in the Contact group and all others
 * in General. The grid is grouped by Tag without sorting groups.
 */
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.ThemeEditor.Model;
using MailClient.ThemeEditor.Resources;
using System.Collections.Generic;

namespace MailClient.ThemeEditor.UI.Controls.PropertyDataGrid.BehaviorHandlers
{
	public class TextBoxBehaviorHandler : CommonBehaviorHandler
	{
        public override void DefineDataGrid(ControlDataGrid dataGrid, List<ThemeProperty> properties)
        {
            foreach (ThemeProperty prop in properties)
            {
                // This is a case-sensitive substring match on the property name.
                if (prop.Name.Contains("Contact"))
                {
                    prop.Tag = DataGroups.Contact;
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
