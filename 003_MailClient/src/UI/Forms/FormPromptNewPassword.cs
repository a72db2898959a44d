/*
 * Collects a new password typed twice and enables OK only when it passes the checks. Each change
 * in either box reruns Validate, which writes the first failing rule into the red label (or clears
 * it) and sets OK from the same result. MinLength can be set after construction, since nothing is
 * checked until the user types.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Asks for a new password, twice; OK is only possible when both agree and the password is long
/// enough.
/// </summary>
public class FormPromptNewPassword : Form
{
	private readonly TextBox textPassword;
	private readonly TextBox textRepeat;
	private readonly Label labelError;
	private readonly Button buttonOk;

	public FormPromptNewPassword()
	{
		Text = "New password";
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;

		var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Padding = new Padding(12) };
		textPassword = new TextBox { UseSystemPasswordChar = true, Width = 220 };
		textRepeat = new TextBox { UseSystemPasswordChar = true, Width = 220 };
		labelError = new Label { AutoSize = true, ForeColor = Color.Firebrick };
		textPassword.TextChanged += (s, e) => Validate();
		textRepeat.TextChanged += (s, e) => Validate();
		layout.Controls.Add(new Label { Text = "Password:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
		layout.Controls.Add(textPassword, 1, 0);
		layout.Controls.Add(new Label { Text = "Repeat:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
		layout.Controls.Add(textRepeat, 1, 1);
		layout.Controls.Add(labelError, 0, 2);
		layout.SetColumnSpan(labelError, 2);

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		// OK starts disabled because the constructor runs no check; it first changes when either
		// box's text changes.
		buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true, Enabled = false };
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(buttonOk);
		layout.Controls.Add(buttons, 0, 3);
		layout.SetColumnSpan(buttons, 2);
		Controls.Add(layout);
		AcceptButton = buttonOk;
		CancelButton = cancel;
	}

	/// <summary>The shortest password accepted.</summary>
	public int MinLength { get; set; }

	/// <summary>The password entered.</summary>
	public string Password => textPassword.Text;

	/// <summary>
	/// Hides Control.Validate with new, so only calls made through this class reach it. Length is
	/// checked before agreement: with MinLength 8, "abc" reports the length, while "abcdefgh"
	/// against "abcdefg" reports the mismatch.
	/// </summary>
	private new void Validate()
	{
		string error = string.Empty;
		if (textPassword.Text.Length < MinLength)
			error = $"The password must have at least {MinLength} characters.";
		else if (textPassword.Text != textRepeat.Text)
			error = "The passwords do not match.";
		labelError.Text = error;
		// The length test keeps OK off for an empty password when MinLength is 0 or less, where no
		// error text is produced.
		buttonOk.Enabled = error.Length == 0 && textPassword.Text.Length > 0;
	}
}
