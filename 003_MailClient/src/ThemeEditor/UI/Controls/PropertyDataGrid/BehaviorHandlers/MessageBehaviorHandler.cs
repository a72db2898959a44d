/*
 * Sorts message theme properties into Header, Attachments and General groups by name. The grid
 * groups its rows by Tag in arrival order, and filtering is inherited unchanged.
 */
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.ThemeEditor.Model;
using MailClient.ThemeEditor.Resources;
using System.Collections.Generic;

namespace MailClient.ThemeEditor.UI.Controls.PropertyDataGrid.BehaviorHandlers
{
	public class MessageBehaviorHandler : CommonBehaviorHandler
	{
        public override void DefineDataGrid(ControlDataGrid dataGrid, List<ThemeProperty> properties)
        {
            foreach (ThemeProperty prop in properties)
            {
                // "Header" is checked first, so a name containing both "Header" and "Attachment"
                // lands in Header.
                if (prop.Name.Contains("Header"))
                {
                    prop.Tag = DataGroups.Header;
                }
                else if (prop.Name.Contains("Attachment"))
                {
                    prop.Tag = DataGroups.Attachments;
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
