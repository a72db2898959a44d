using System.Drawing;
using System.Windows.Forms;
using MailClient.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// Asks for the name and e-mail address of a contact list member who is not (yet) a contact,
/// with the choice to add them to the contacts too. OK needs a valid address.
/// </summary>
public class FormNewDistributionMember : Form
{
	private readonly TextBox textDisplayName;
	private readonly TextBox textEmail;
	private readonly CheckBox checkAddToContacts;
	private readonly Button buttonOk;

	public FormNewDistributionMember()
		: this(string.Empty, string.Empty)
	{
	}

	public FormNewDistributionMember(string displayName, string email)
	{
		Text = "Contact list member";
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;

		var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Padding = new Padding(12) };
		layout.Controls.Add(new Label { Text = "Name:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
		textDisplayName = new TextBox { Width = 260, Text = displayName ?? string.Empty };
		layout.Controls.Add(textDisplayName, 1, 0);
		layout.Controls.Add(new Label { Text = "E-mail:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
		textEmail = new TextBox { Width = 260, Text = email ?? string.Empty };
		textEmail.TextChanged += (s, e) => UpdateOk();
		layout.Controls.Add(textEmail, 1, 1);
		checkAddToContacts = new CheckBox { Text = "Add to contacts", AutoSize = true };
		layout.Controls.Add(checkAddToContacts, 1, 2);

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill, Margin = new Padding(0, 10, 0, 0) };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(buttonOk);
		layout.Controls.Add(buttons, 0, 3);
		layout.SetColumnSpan(buttons, 2);

		Controls.Add(layout);
		AcceptButton = buttonOk;
		CancelButton = cancel;
		UpdateOk();
	}

	/// <summary>The member's name; the address when no name was given.</summary>
	public string DisplayName => textDisplayName.Text.Trim().Length > 0 ? textDisplayName.Text.Trim() : Email;

	/// <summary>The member's e-mail address.</summary>
	public string Email => textEmail.Text.Trim();

	/// <summary>The member is to be added to the contacts as well.</summary>
	public bool AddToContacts
	{
		get => checkAddToContacts.Checked;
		set => checkAddToContacts.Checked = value;
	}

	private void UpdateOk()
	{
		buttonOk.Enabled = MailAddress.TryCreate(Email, out _);
	}
}
