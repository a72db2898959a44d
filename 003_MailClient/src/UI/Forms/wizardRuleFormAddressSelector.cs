/*
 * Shows the given addresses one per line in an editable box and, on OK, closes only when every
 * entered address passes MailAddress.TryCreate; callers read the cleaned list from Addresses.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// Edits a list of e-mail addresses (one per line) for a rule or a quick action.
/// </summary>
public class wizardRuleFormAddressSelector : Form
{
	private readonly TextBox textAddresses;

	public wizardRuleFormAddressSelector(string[] addresses, RuleFromAddressUIConfiguration configuration)
	{
		Text = "Addresses";
		FormBorderStyle = FormBorderStyle.Sizable;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(380, 300);

		var label = new Label { Text = "One address per line:", Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(6) };
		textAddresses = new TextBox
		{
			Multiline = true,
			AcceptsReturn = true,
			ScrollBars = ScrollBars.Vertical,
			Dock = DockStyle.Fill,
			Text = string.Join(Environment.NewLine, addresses ?? Array.Empty<string>()),
		};
		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom, Padding = new Padding(6) };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		var ok = new Button { Text = "OK", AutoSize = true };
		ok.Click += (s, e) =>
		{
			// Checks the cleaned list, so blank lines and repeats never fail; the first rejected
			// address is named in the warning and the form stays open.
			var invalid = Addresses.FirstOrDefault(a => !MailAddress.TryCreate(a, out _));
			if (invalid != null)
			{
				MessageBox.Show(this, "The address \"" + invalid + "\" is not valid.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		};
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);
		// The fill box is added first and the label and button bar after, so those dock first at
		// top and bottom and the box takes the space between.
		Controls.Add(textAddresses);
		Controls.Add(label);
		Controls.Add(buttons);
		CancelButton = cancel;
	}

	/// <summary>The addresses entered, without empty lines and duplicates.</summary>
	public string[] Addresses => textAddresses.Lines
		.Select(l => l.Trim())
		.Where(l => l.Length > 0)
		.Distinct(StringComparer.OrdinalIgnoreCase)
		.ToArray();
}
