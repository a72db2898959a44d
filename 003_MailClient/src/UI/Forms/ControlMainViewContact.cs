using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.UI.Controls.Contact;

namespace MailClient.UI.Forms;

/// <summary>
/// The contacts view of the main window: the contact list filling the view.
/// </summary>
public class ControlMainViewContact : UserControl
{
	private readonly ControlContacts controlContacts;

	public ControlMainViewContact()
	{
		controlContacts = new ControlContacts { Dock = DockStyle.Fill };
		Controls.Add(controlContacts);
	}

	/// <summary>The grid of the contact list.</summary>
	public ControlDataGrid DataGrid => controlContacts.DataGrid;
}
