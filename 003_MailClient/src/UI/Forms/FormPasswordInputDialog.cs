using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>Asks for a password: a line of description, a masked box and OK / Cancel (and Skip when shown).</summary>
public class FormPasswordInputDialog : System.Windows.Forms.Form
{
	private readonly Label labelDescription = new Label { Dock = DockStyle.Top, Height = 44, TextAlign = ContentAlignment.MiddleLeft };
	private readonly TextBox textPassword = new TextBox { Dock = DockStyle.Top, UseSystemPasswordChar = true };
	private readonly Label labelError = new Label { Dock = DockStyle.Top, Height = 20, ForeColor = Color.Firebrick, Visible = false };
	private readonly Button buttonSkip = new Button { AutoSize = true, Text = "Skip", DialogResult = DialogResult.Ignore, Visible = false };

	public FormPasswordInputDialog(string description)
		: this(description, Application.ProductName)
	{
	}

	public FormPasswordInputDialog(string description, string caption)
	{
		Text = caption;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(380, 140);
		Padding = new Padding(12);
		labelDescription.Text = description;
		var buttonOk = new Button { AutoSize = true, Text = "OK", DialogResult = DialogResult.OK };
		var buttonCancel = new Button { AutoSize = true, Text = "Cancel", DialogResult = DialogResult.Cancel };
		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
		buttons.Controls.AddRange(new Control[] { buttonCancel, buttonOk, buttonSkip });
		Controls.Add(labelError);
		Controls.Add(textPassword);
		Controls.Add(labelDescription);
		Controls.Add(buttons);
		AcceptButton = buttonOk;
		CancelButton = buttonCancel;
		textPassword.TextChanged += (s, e) => labelError.Visible = false;
	}

	/// <summary>The password typed.</summary>
	public string Password => textPassword.Text;

	/// <summary>Whether the dialog offers to skip the question.</summary>
	public bool SkipButtonVisible
	{
		get => buttonSkip.Visible;
		set => buttonSkip.Visible = value;
	}

	/// <summary>Tells that the password was wrong and lets the user type it again.</summary>
	public void ShowIncorrectPasswordMessage()
	{
		labelError.Text = "The password is incorrect.";
		labelError.Visible = true;
		textPassword.SelectAll();
		textPassword.Focus();
	}
}
