namespace MailClient.Common.UI.Controls.ControlDataGrid.Columns.ModelTypes;

/// <summary>
/// A column whose value is picked from a list shown in a drop-down grid with its own columns. The
/// value member is the property of the picked row written to the cell's binding (empty: the row
/// itself). The display member is the property path of the text shown in the cell, read from the
/// row of the outer grid or, where that row has no such property, from the cell's bound value.
/// </summary>
public class MasterDetailBinding
{
	public MasterDetailBinding(IList<DataGridColumn> columns, string valueMember, string displayMember)
	{
		Columns = columns;
		ValueMember = valueMember;
		DisplayMember = displayMember;
	}

	public IList<DataGridColumn> Columns { get; }

	public string ValueMember { get; }

	public string DisplayMember { get; }
}
