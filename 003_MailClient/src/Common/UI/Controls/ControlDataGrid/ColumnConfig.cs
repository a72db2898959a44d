namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// A column layout of a list: the columns, the columns it sorts by with their order, and whether
/// the list is shown in the multi-line view.
/// </summary>
public class ColumnConfig
{
	public ColumnConfig(ColumnConfigKind kind, ColumnItem[] columns, string sortColumn, ColumnSortOrder sortOrder, bool multiline)
		: this(kind, columns, new[] { sortColumn }, new[] { sortOrder }, multiline)
	{
	}

	public ColumnConfig(ColumnConfigKind kind, ColumnItem[] columns, string[] sortColumns, ColumnSortOrder[] sortOrders, bool multiline)
	{
		Kind = kind;
		Columns = columns ?? Array.Empty<ColumnItem>();
		SortColumns = sortColumns ?? Array.Empty<string>();
		SortOrders = sortOrders ?? Array.Empty<ColumnSortOrder>();
		Multiline = multiline;
	}

	public ColumnConfigKind Kind { get; }

	public ColumnItem[] Columns { get; }

	public string[] SortColumns { get; }

	public ColumnSortOrder[] SortOrders { get; }

	public bool Multiline { get; }
}
