using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Asks for the user name and password of an account, with the choice to remember the password.
/// What the server said (why the login failed) is shown in a bar at the top.
/// </summary>
public class formLogin : Form
{
	private readonly TextBox textUserName;
	private readonly TextBox textPassword;
	private readonly CheckBox checkSavePassword;

	/// <param name="accountName">The account, shown in the title.</param>
	/// <param name="serverMessage">The server's answer to the last attempt, or null.</param>
	public formLogin(string accountName, string serverMessage)
	{
		Text = string.IsNullOrEmpty(accountName) ? "Login" : "Login - " + accountName;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;

		var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Padding = new Padding(12) };
		layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

		int row = 0;
		if (!string.IsNullOrEmpty(serverMessage))
		{
			// The information bar: the server's own words about the failed login.
			var information = new Label
			{
				Text = serverMessage,
				AutoSize = true,
				MaximumSize = new Size(330, 0),
				BackColor = Color.FromArgb(255, 244, 206),
				ForeColor = Color.FromArgb(90, 60, 0),
				Padding = new Padding(6),
				Margin = new Padding(3, 3, 3, 10),
				UseMnemonic = false,
			};
			layout.Controls.Add(information, 0, row);
			layout.SetColumnSpan(information, 2);
			row++;
		}

		layout.Controls.Add(new Label { Text = "User name:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
		textUserName = new TextBox { Width = 230 };
		layout.Controls.Add(textUserName, 1, row++);
		layout.Controls.Add(new Label { Text = "Password:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
		textPassword = new TextBox { Width = 230, UseSystemPasswordChar = true };
		layout.Controls.Add(textPassword, 1, row++);
		checkSavePassword = new CheckBox { Text = "Remember password", AutoSize = true };
		layout.Controls.Add(checkSavePassword, 1, row++);

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill, Margin = new Padding(0, 10, 0, 0) };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);
		layout.Controls.Add(buttons, 0, row);
		layout.SetColumnSpan(buttons, 2);

		Controls.Add(layout);
		AcceptButton = ok;
		CancelButton = cancel;
	}

	public string UserName
	{
		get => textUserName.Text;
		set => textUserName.Text = value ?? string.Empty;
	}

	public string Password
	{
		get => textPassword.Text;
		set => textPassword.Text = value ?? string.Empty;
	}

	/// <summary>The user wants the password remembered.</summary>
	public bool SavePassword
	{
		get => checkSavePassword.Checked;
		set => checkSavePassword.Checked = value;
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		// The user name is usually known; the password is what is asked for.
		if (textUserName.TextLength > 0)
			textPassword.Focus();
		else
			textUserName.Focus();
	}
}
