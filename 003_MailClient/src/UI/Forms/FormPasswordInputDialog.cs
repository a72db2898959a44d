using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Asks for a password: a description, a hidden text box, OK/Cancel and, when several items are
/// processed one after the other, Skip (which closes with <see cref="DialogResult.Ignore"/>). A
/// caller that checks the password while the window closes can report a wrong one with
/// <see cref="ShowIncorrectPasswordMessage"/> and keep it open.
/// </summary>
public class FormPasswordInputDialog : Form
{
	private readonly TextBox textPassword;
	private readonly Label labelError;
	private readonly Button buttonSkip;

	public FormPasswordInputDialog(string description)
		: this(description, "Password")
	{
	}

	public FormPasswordInputDialog(string description, string caption)
	{
		Text = caption ?? string.Empty;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;

		var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 1, Padding = new Padding(12) };
		layout.Controls.Add(new Label { Text = description ?? string.Empty, AutoSize = true, MaximumSize = new Size(340, 0), Margin = new Padding(3, 3, 3, 6) }, 0, 0);
		textPassword = new TextBox { UseSystemPasswordChar = true, Width = 340 };
		textPassword.TextChanged += (s, e) => labelError.Visible = false;
		layout.Controls.Add(textPassword, 0, 1);
		labelError = new Label { Text = "The password is not correct.", AutoSize = true, ForeColor = Color.Firebrick, Visible = false };
		layout.Controls.Add(labelError, 0, 2);

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill, Margin = new Padding(0, 10, 0, 0) };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		buttonSkip = new Button { Text = "Skip", DialogResult = DialogResult.Ignore, AutoSize = true, Visible = false };
		var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(buttonSkip);
		buttons.Controls.Add(ok);
		layout.Controls.Add(buttons, 0, 3);

		Controls.Add(layout);
		AcceptButton = ok;
		CancelButton = cancel;
	}

	/// <summary>The password entered.</summary>
	public string Password => textPassword.Text;

	/// <summary>Whether Skip is offered.</summary>
	public bool SkipButtonVisible
	{
		get => buttonSkip.Visible;
		set => buttonSkip.Visible = value;
	}

	/// <summary>Tells the user the password was wrong and lets them type it again.</summary>
	public void ShowIncorrectPasswordMessage()
	{
		labelError.Visible = true;
		textPassword.Focus();
		textPassword.SelectAll();
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		textPassword.Focus();
	}
}
