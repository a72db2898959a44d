using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MailClient.Licensing;

namespace MailClient.UI.Forms;

/// <summary>
/// The licence window: the licence in use, and a field to activate a licence key with the
/// licence server (or to deactivate the key in use).
/// </summary>
public class formLicense : Form
{
	private readonly zaltaVikLicenseSource source;
	private readonly Label labelStatus;
	private readonly TextBox textKey;
	private readonly Button buttonActivate;
	private readonly Button buttonDeactivate;

	public formLicense(zaltaVikLicenseSource source)
	{
		this.source = source;

		Text = "License";
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;

		var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Padding = new Padding(12) };
		labelStatus = new Label { AutoSize = true, MaximumSize = new Size(420, 0) };
		layout.Controls.Add(labelStatus, 0, 0);
		layout.SetColumnSpan(labelStatus, 2);
		layout.Controls.Add(new Label { Text = "License key:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
		textKey = new TextBox { Width = 300 };
		textKey.TextChanged += (s, e) => buttonActivate.Enabled = textKey.Text.Trim().Length > 0;
		layout.Controls.Add(textKey, 1, 1);

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
		var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, AutoSize = true };
		buttonActivate = new Button { Text = "Activate", AutoSize = true, Enabled = false };
		buttonDeactivate = new Button { Text = "Deactivate", AutoSize = true };
		buttonActivate.Click += (s, e) => Activate(textKey.Text.Trim());
		buttonDeactivate.Click += (s, e) =>
		{
			FormLongOperation.InitOperation(Text, () => this.source.Deactivate(false));
			RefreshLicense();
		};
		buttons.Controls.Add(close);
		buttons.Controls.Add(buttonActivate);
		buttons.Controls.Add(buttonDeactivate);
		layout.Controls.Add(buttons, 0, 2);
		layout.SetColumnSpan(buttons, 2);
		Controls.Add(layout);
		CancelButton = close;

		RefreshLicense();
	}

	/// <summary>Shows the licence in use again (after it changed).</summary>
	public void RefreshLicense()
	{
		var license = source.License;
		// Only shows the state: the check itself (VerifyCurrentLicense) takes its own steps (going
		// offline, opening the licence windows) and stays with the licence source.
		bool licensed = license != null && !source.DemoMode;
		labelStatus.Text = licensed
			? string.Format(CultureInfo.CurrentCulture, "Licensed: {0}", license)
			: string.Format(CultureInfo.CurrentCulture, "No license is activated. The trial ends on {0:d}.", source.DemoModeExpiration);
		buttonDeactivate.Visible = licensed && !string.IsNullOrEmpty(zaltaVikLicenseSource.LastActivationKey);
		textKey.Text = string.Empty;
	}

	private void Activate(string key)
	{
		try
		{
			FormLongOperation.InitOperation(Text, () => source.Activate(key, verify: true, invokeUpdate: true));
		}
		catch (System.Reflection.TargetInvocationException ex)
		{
			MessageBox.Show(this, (ex.InnerException ?? ex).Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		RefreshLicense();
	}
}
