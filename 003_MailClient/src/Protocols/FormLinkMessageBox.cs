/*
 * Shows a fixed, auto-sized dialog whose text turns each http or https address into a link that
 * opens through the shell, with a single OK button.
 */
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MailClient.Protocols;

/// <summary>A warning with a title and a text whose web addresses can be clicked (they open in the browser), and an OK button.</summary>
public class FormLinkMessageBox : System.Windows.Forms.Form
{
	private static readonly Regex Link = new(@"\bhttps?://[^\s""'<>]+[^\s""'<>.,;:!?)]", RegexOptions.IgnoreCase | RegexOptions.Compiled);

	public FormLinkMessageBox(string title, string description)
	{
		Text = title;
		StartPosition = FormStartPosition.CenterParent;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;
		Padding = new Padding(12);

		// The link area is cleared so that only the matched addresses become links.
		var text = new LinkLabel
		{
			Text = description ?? string.Empty,
			AutoSize = true,
			MaximumSize = new Size(460, 0),
			LinkArea = new LinkArea(0, 0),
		};
		foreach (Match match in Link.Matches(text.Text))
			text.Links.Add(match.Index, match.Length, match.Value);
		text.LinkClicked += (s, e) =>
		{
			// The address opens in the system's browser.
			if (e.Link.LinkData is string url)
				System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(url) { UseShellExecute = true });
		};

		var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true, Anchor = AnchorStyles.Right };
		AcceptButton = ok;
		// The same button serves as accept and cancel, so Enter and Escape both close the dialog
		// with OK.
		CancelButton = ok;

		var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 1, RowCount = 2, Dock = DockStyle.Fill };
		layout.Controls.Add(text, 0, 0);
		layout.Controls.Add(ok, 0, 1);
		Controls.Add(layout);
	}
}
