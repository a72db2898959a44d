using System;
using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlTextBox;

namespace MailClient.UI.Controls.WizardInitialControls;

/// <summary>
/// The server location, login and password of a CalDAV/CardDAV (or OX App Suite) account, as the
/// first-run wizard asks for them on its calendar and contacts pages.
/// </summary>
public class CalDavCardDavPanel : UserControl
{
	private readonly TableLayoutPanelEx tableLayout;
	private readonly LabelWithColon labelUrl;
	private readonly ControlTextBox textUrl;
	private readonly LabelWithColon labelLogin;
	private readonly ControlTextBox textLogin;
	private readonly LabelWithColon labelPassword;
	private readonly ControlTextBox textPassword;

	/// <summary>Raised whenever the text of the location box changes.</summary>
	public event EventHandler? LocationTextChanged;

	public CalDavCardDavPanel()
	{
		tableLayout = new TableLayoutPanelEx();
		labelUrl = new LabelWithColon();
		textUrl = new ControlTextBox();
		labelLogin = new LabelWithColon();
		textLogin = new ControlTextBox();
		labelPassword = new LabelWithColon();
		textPassword = new ControlTextBox();

		SuspendLayout();
		tableLayout.SuspendLayout();

		tableLayout.ColumnCount = 2;
		tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		tableLayout.RowCount = 3;
		tableLayout.Dock = DockStyle.Fill;
		tableLayout.AutoSize = true;
		tableLayout.Name = "tableLayout";

		labelUrl.AutoSize = true;
		labelUrl.Anchor = AnchorStyles.Left;
		labelUrl.Name = "labelUrl";
		labelUrl.Text = MailClient.Resources.UI.Forms.Location;
		textUrl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		textUrl.Name = "textUrl";
		textUrl.TextChanged += textUrl_TextChanged;

		labelLogin.AutoSize = true;
		labelLogin.Anchor = AnchorStyles.Left;
		labelLogin.Name = "labelLogin";
		labelLogin.Text = MailClient.Resources.UI.Forms.UserName;
		textLogin.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		textLogin.Name = "textLogin";

		labelPassword.AutoSize = true;
		labelPassword.Anchor = AnchorStyles.Left;
		labelPassword.Name = "labelPassword";
		labelPassword.Text = nameof(Password);
		textPassword.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		textPassword.Name = "textPassword";
		textPassword.UseSystemPasswordChar = true;

		tableLayout.Controls.Add(labelUrl, 0, 0);
		tableLayout.Controls.Add(textUrl, 1, 0);
		tableLayout.Controls.Add(labelLogin, 0, 1);
		tableLayout.Controls.Add(textLogin, 1, 1);
		tableLayout.Controls.Add(labelPassword, 0, 2);
		tableLayout.Controls.Add(textPassword, 1, 2);

		Controls.Add(tableLayout);
		Name = nameof(CalDavCardDavPanel);

		tableLayout.ResumeLayout(false);
		tableLayout.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}

	/// <summary>The server address (URL) of the CalDAV/CardDAV service; empty when left blank.</summary>
	public string Url
	{
		get => textUrl.Text.Trim();
		set => textUrl.Text = value ?? string.Empty;
	}

	public string Login
	{
		get => textLogin.Text;
		set => textLogin.Text = value ?? string.Empty;
	}

	public string Password
	{
		get => textPassword.Text;
		set => textPassword.Text = value ?? string.Empty;
	}

	/// <summary>Whether the page cannot be left without a location; otherwise a blank location skips the step.</summary>
	public bool UrlRequired { get; set; }

	/// <summary>
	/// Checks the entered location: it must be an absolute http or https address, and may be blank
	/// only when <see cref="UrlRequired"/> is off. Tells the user and focuses the box when it fails.
	/// </summary>
	public bool IsValid()
	{
		string url = Url;
		if (url.Length == 0 && !UrlRequired)
		{
			return true;
		}

		if (Uri.TryCreate(url, UriKind.Absolute, out Uri? uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
		{
			return true;
		}

		MailClient.Common.UI.MessageBox.Show(MailClient.Resources.UI.Forms.PleaseEnterValidURL, MailClient.Resources.UI.Forms.InputValidation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		textUrl.Focus();
		return false;
	}

	private void textUrl_TextChanged(object? sender, EventArgs e)
	{
		LocationTextChanged?.Invoke(this, EventArgs.Empty);
	}
}
