using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Resources;
using MailClient.Security;

namespace MailClient.UI;

/// <summary>
/// The details of an OpenPGP key: its user, key id, fingerprint, whether the private key is
/// there, and when it was made and expires. Shown as a dialog with a Close button
/// (<c>showCloseButton</c>, the modal dialog of macOS) or as a window of its own.
/// </summary>
public class FormPgpCertificateDetail : Form
{
	public FormPgpCertificateDetail(Certificate certificate, bool showCloseButton)
	{
		Certificate = certificate;
		Text = Security_base.CertificateDetails;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;
		Padding = new Padding(ScaleUtils.Scale(this, 12));

		var layout = new TableLayoutPanel
		{
			AutoSize = true,
			AutoSizeMode = AutoSizeMode.GrowAndShrink,
			ColumnCount = 2,
			Dock = DockStyle.Fill,
		};
		layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

		AddRow(layout, Security_base.UserID, string.IsNullOrEmpty(certificate.Subject) ? certificate.FriendlyName : certificate.Subject);
		AddRow(layout, Security_base.KeyID, certificate.KeyId.ToString("X16", CultureInfo.InvariantCulture));
		AddRow(layout, Security_base.CertificateDetailsFingerprint, certificate.Thumbprint);
		AddRow(layout, MailClient.Resources.UI.Security.KeyType,
			certificate.HasPrivateKey ? MailClient.Resources.UI.Security.PrivateKey : MailClient.Resources.UI.Security.PublicKey);
		AddRow(layout, UI_base.Created, FormatDate(certificate.NotBefore));
		AddRow(layout, Security_base.CertificateDetailsExpires, FormatDate(certificate.NotAfter));

		if (showCloseButton)
		{
			var close = new Button
			{
				Text = MailClient.Resources.UI.Forms.Close,
				AutoSize = true,
				DialogResult = DialogResult.Cancel,
				Anchor = AnchorStyles.Right,
			};
			layout.Controls.Add(close, 1, layout.RowCount);
			layout.RowCount++;
			AcceptButton = close;
			CancelButton = close;
		}
		Controls.Add(layout);
	}

	/// <summary>The key shown.</summary>
	public Certificate Certificate { get; }

	private static void AddRow(TableLayoutPanel layout, string caption, string? value)
	{
		int row = layout.RowCount;
		layout.Controls.Add(new Label { Text = caption + ":", AutoSize = true, Anchor = AnchorStyles.Left, Font = new Font(SystemFonts.MessageBoxFont, FontStyle.Bold) }, 0, row);
		layout.Controls.Add(new TextBox { Text = value ?? string.Empty, ReadOnly = true, BorderStyle = BorderStyle.None, Width = 320, Anchor = AnchorStyles.Left }, 1, row);
		layout.RowCount = row + 1;
	}

	/// <summary>The date in the user's format; empty for a date that is not set (a key that never expires).</summary>
	private static string FormatDate(DateTime date)
		=> date == DateTime.MinValue || date == DateTime.MaxValue ? string.Empty : date.ToLocalTime().ToString("g", CultureInfo.CurrentCulture);
}
