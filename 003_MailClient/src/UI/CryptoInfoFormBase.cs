/*
 * A dialog base class that lays out a bold headline, a two-column list of details, and a
 * certificate list above a button row. Derived windows fill it only through SetHeadline,
 * AddDetail, AddProblems and SetCertificates. Details and problems share one list, with problems
 * shown in red. Certificates are wrapped in entries whose ToString gives the list text. A double
 * click or the View certificate button opens the selected entry through CertificateUI.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MailClient.Security;

namespace MailClient.UI;

/// <summary>
/// The layout shared by the signature and encryption windows: a headline with the overall
/// state, a list of details, the problems found and, when there are any, the certificates
/// involved (which can be viewed).
/// </summary>
public abstract class CryptoInfoFormBase : Form
{
	private readonly Label labelHeadline;
	private readonly ListView listDetails;
	private readonly ListBox listCertificates;
	private readonly Label labelCertificates;
	private readonly FlowLayoutPanel buttons;

	protected CryptoInfoFormBase(string caption)
	{
		Text = caption;
		StartPosition = FormStartPosition.CenterParent;
		ShowInTaskbar = false;
		MinimizeBox = false;
		MaximizeBox = false;
		MinimumSize = new Size(420, 320);
		Size = new Size(500, 400);

		// Controls added without a cell position fill the single column row by row, so the order
		// of the Controls.Add calls below must match these five row styles. The headline,
		// certificates label and buttons size to their content. The details and certificates split
		// the rest of the height 60 to 40.
		var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(10) };
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		layout.RowStyles.Add(new RowStyle(SizeType.Percent, 60));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		layout.RowStyles.Add(new RowStyle(SizeType.Percent, 40));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));

		// A maximum width of 460 with height 0 makes the autosized headline wrap instead of
		// widening the form.
		labelHeadline = new Label { AutoSize = true, MaximumSize = new Size(460, 0), Font = new Font(Font, FontStyle.Bold), Margin = new Padding(3, 3, 3, 8) };
		layout.Controls.Add(labelHeadline);

		listDetails = new ListView { Dock = DockStyle.Fill, View = View.Details, HeaderStyle = ColumnHeaderStyle.None, FullRowSelect = true };
		// There are two unnamed columns, name (130) and value (320), and the header is hidden.
		listDetails.Columns.Add(string.Empty, 130);
		listDetails.Columns.Add(string.Empty, 320);
		layout.Controls.Add(listDetails);

		labelCertificates = new Label { AutoSize = true, Text = "Certificates:", Margin = new Padding(3, 8, 3, 3) };
		layout.Controls.Add(labelCertificates);
		// With IntegralHeight off, the docked list can take any height rather than whole-row
		// steps.
		listCertificates = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
		listCertificates.DoubleClick += (s, e) => ViewSelectedCertificate();
		layout.Controls.Add(listCertificates);

		buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
		var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, AutoSize = true, MinimumSize = new Size(90, 0) };
		var view = new Button { Text = "View certificate", AutoSize = true };
		view.Click += (s, e) => ViewSelectedCertificate();
		buttons.Controls.Add(close);
		buttons.Controls.Add(view);
		layout.Controls.Add(buttons);

		Controls.Add(layout);
		// Close serves as both the Escape and the Enter button. Its Cancel result closes the form
		// when it is shown modally.
		CancelButton = close;
		AcceptButton = close;
	}

	/// <summary>The button row (derived windows add their own buttons).</summary>
	protected FlowLayoutPanel Buttons => buttons;

	protected void SetHeadline(string text, bool good)
	{
		labelHeadline.Text = text;
		// A good state is shown dark green, any other state firebrick.
		labelHeadline.ForeColor = good ? Color.DarkGreen : Color.Firebrick;
	}

	protected void AddDetail(string name, string value)
	{
		// Blank or whitespace values add no row, so callers can pass optional fields unchecked.
		if (!string.IsNullOrWhiteSpace(value))
			listDetails.Items.Add(new ListViewItem(new[] { name, value }));
	}

	protected void AddDetail(string name, DateTime? value)
	{
		// Null or DateTime.MinValue is skipped. Other values use the full date/time pattern "F" of
		// the current culture.
		if (value.HasValue && value.Value > DateTime.MinValue)
			AddDetail(name, value.Value.ToString("F", CultureInfo.CurrentCulture));
	}

	protected void AddProblems(IEnumerable<string> problems)
	{
		// A null sequence adds nothing.
		foreach (string problem in problems ?? Enumerable.Empty<string>())
			listDetails.Items.Add(new ListViewItem(new[] { "Problem", problem }) { ForeColor = Color.Firebrick });
	}

	protected void SetCertificates(IEnumerable<Certificate> certificates)
	{
		listCertificates.Items.Clear();
		foreach (var certificate in certificates ?? Enumerable.Empty<Certificate>())
		{
			// Null certificates are skipped, so they count toward neither the visibility check nor
			// the selection.
			if (certificate != null)
				listCertificates.Items.Add(new CertificateEntry(certificate));
		}
		bool any = listCertificates.Items.Count > 0;
		// The label and list are shown only when at least one certificate was added.
		labelCertificates.Visible = listCertificates.Visible = any;
		if (any)
			listCertificates.SelectedIndex = 0;
	}

	private void ViewSelectedCertificate()
	{
		// Nothing happens when no entry is selected.
		if (listCertificates.SelectedItem is CertificateEntry entry)
			MailClient.UI.Security.CertificateUI.DisplayCertificate(entry.Certificate, this);
	}

	private sealed class CertificateEntry
	{
		public CertificateEntry(Certificate certificate) => Certificate = certificate;

		public Certificate Certificate { get; }

		public override string ToString()
		{
			// The friendly name is used, else the subject. The validity suffix appears only when
			// NotAfter is set, giving text such as "PGP: name (valid until 1/2/2030)".
			string name = !string.IsNullOrEmpty(Certificate.FriendlyName) ? Certificate.FriendlyName : Certificate.Subject;
			string valid = Certificate.NotAfter > DateTime.MinValue ? " (valid until " + Certificate.NotAfter.ToString("d", CultureInfo.CurrentCulture) + ")" : string.Empty;
			return (Certificate.IsPgpCertificate ? "PGP: " : "S/MIME: ") + name + valid;
		}
	}
}
