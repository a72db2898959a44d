/*
 * Lets a container expose its data grid.
 */
using MailClient.Common.UI.Controls.ControlDataGrid;

namespace MailClient.UI.Controls.MainViewControls
{
    internal interface IDataGridContainer
    {
        ControlDataGrid DataGrid { get; }
    }
}
