/*
 * The direction a ColumnConfig sorts each of its sort columns in.
 */
namespace MailClient.Common.UI.Controls.ControlDataGrid;

public enum ColumnSortOrder
{
	Ascending,
	Descending,
}
