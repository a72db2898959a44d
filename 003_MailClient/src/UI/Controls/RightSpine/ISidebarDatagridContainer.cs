/*
 * Lets a sidebar container expose its data grid and set the grid style, returning a bool.
 */
using MailClient.Common.UI.Controls.ControlDataGrid;

namespace MailClient.UI.Controls.RightSpine
{
    public interface ISidebarDatagridContainer
    {
        ControlDataGrid DataGrid { get; }

        bool SetDataGridStyle();
    }
}
