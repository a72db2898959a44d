using System.Drawing;
using System.Windows.Forms;
using MailClient.Licensing;
using MailClient.Resources;

namespace MailClient.UI.Forms;

/// <summary>
/// The licence window: tells whether the copy is licensed (to whom, until when) or in its trial,
/// and lets the user activate a key, deactivate the licence or get one.
/// </summary>
public class formLicense : System.Windows.Forms.Form
{
	private readonly zaltaVikLicenseSource source;
	private readonly Label labelState = new Label { Dock = DockStyle.Top, Height = 60, TextAlign = ContentAlignment.MiddleLeft };
	private readonly TextBox textKey = new TextBox { Dock = DockStyle.Top };
	private readonly Button buttonActivate = new Button { AutoSize = true, Text = Licensing_base.zaltaVikActivateLicense };
	private readonly Button buttonDeactivate = new Button { AutoSize = true, Text = "Deactivate" };
	private readonly Button buttonGetLicense = new Button { AutoSize = true, Text = Licensing_base.zaltaVikGetALicense };
	private readonly Button buttonClose = new Button { AutoSize = true, Text = "Close", DialogResult = DialogResult.OK };

	public formLicense(zaltaVikLicenseSource source)
	{
		this.source = source;
		Text = Application.ProductName;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(440, 160);
		Padding = new Padding(12);
		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
		buttons.Controls.AddRange(new Control[] { buttonClose, buttonActivate, buttonDeactivate, buttonGetLicense });
		Controls.Add(textKey);
		Controls.Add(labelState);
		Controls.Add(buttons);
		AcceptButton = buttonActivate;
		CancelButton = buttonClose;

		buttonActivate.Click += (s, e) =>
		{
			string key = textKey.Text.Trim();
			if (key.Length == 0)
				return;
			source.Activate(key);
			RefreshLicense();
		};
		buttonDeactivate.Click += (s, e) =>
		{
			source.Deactivate(true);
			RefreshLicense();
		};
		buttonGetLicense.Click += (s, e) => source.OpenGetLicenseLink();
		RefreshLicense();
	}

	/// <summary>Shows the licence as the source has it now.</summary>
	public void RefreshLicense()
	{
		License? license = source.License;
		bool licensed = license != null && license.Type != LicenseType.Demo && !license.Expired;
		if (licensed)
		{
			labelState.Text = license!.Name + (string.IsNullOrEmpty(license.Email) ? "" : " <" + license.Email + ">") + Environment.NewLine
				+ string.Format(Licensing_base.ZaltavexYourLicenseIsValid, license.Expiration.ToLocalTime().ToString("D"));
		}
		else if (license != null && license.Type == LicenseType.Demo && !license.Expired)
		{
			labelState.Text = string.Format(Licensing_base.DemoWillExpire, Math.Max(0, (int)Math.Ceiling((license.Expiration - DateTime.UtcNow).TotalDays)));
		}
		else
		{
			labelState.Text = Licensing_base.ZaltavexThereIsNoValid;
		}
		textKey.Text = zaltaVikLicenseSource.LastActivationKey ?? string.Empty;
		buttonDeactivate.Enabled = licensed;
	}
}
