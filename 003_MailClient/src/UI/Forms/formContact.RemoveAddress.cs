using System.Windows.Forms;

namespace MailClient.UI.Forms;

public partial class formContact
{
	/// <summary>
	/// Removes an address block of the Addresses page (its "remove" button was clicked): the
	/// block leaves the page, the remaining addresses close up in their two columns, the tab order
	/// follows, and the contact counts as changed.
	/// </summary>
	private void removeAddress(TableLayoutPanel addressPanel)
	{
		if (addressPanel == null || !addressControls.Contains(addressPanel))
			return;

		tableLayout_Addresses.SuspendLayout();
		addressControls.Remove(addressPanel);
		tableLayout_Addresses.Controls.Remove(addressPanel);
		alignAddresses();
		updateTabOrder(tableLayout_Addresses);
		tableLayout_Addresses.ResumeLayout();
		tabAddresses.PerformLayout();
		addressPanel.Dispose();

		Changed = true;
	}
}
