using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Storage.Application.Contact;

namespace MailClient.UI.Controls;

/// <summary>
/// The members of a chat channel (its contacts, <see cref="ContactItem"/>), one a row by the name
/// they are filed as; more members are loaded page by page through the grid's "load more" row.
/// </summary>
public class ControlChannelMembersDataGrid : ControlDataGrid
{
	public ControlChannelMembersDataGrid()
	{
		Columns.Add(new DataGridColumn("name", int.MaxValue) { Binding = nameof(ContactItem.FileAs) });
	}
}
