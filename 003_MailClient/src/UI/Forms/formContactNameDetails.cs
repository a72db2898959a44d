/*
 * Fixed dialog that sizes itself to a two-column table with five label and text-box rows, and OK
 * and Cancel in a row spanning both columns below them. The labels and boxes are public readonly
 * fields, so a caller can reach each one directly.
 */
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// The parts of a contact's name, each in its own box: title (prefix), given name, middle name,
/// surname and suffix. The contact window fills the boxes, hides those its account does not keep,
/// and reads them back after OK.
/// </summary>
public class formContactNameDetails : Form
{
	public readonly Label labelPrefix;
	public readonly TextBox textPrefix;
	public readonly Label labelGivenName;
	public readonly TextBox textGivenName;
	public readonly Label labelMiddleName;
	public readonly TextBox textMiddleName;
	public readonly Label labelSurname;
	public readonly TextBox textSurname;
	public readonly Label labelSuffix;
	public readonly TextBox textSuffix;

	public formContactNameDetails()
	{
		Text = "Name details";
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;

		var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Padding = new Padding(12) };
		// The local AddRow function shares this counter; after the five rows it is 5, so the
		// buttons take row 5.
		int row = 0;
		(Label, TextBox) AddRow(string caption)
		{
			var label = new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left };
			// Every box has the same fixed width of 240, so the second column lines up.
			var box = new TextBox { Width = 240 };
			layout.Controls.Add(label, 0, row);
			layout.Controls.Add(box, 1, row);
			row++;
			return (label, box);
		}

		(labelPrefix, textPrefix) = AddRow("Title:");
		(labelGivenName, textGivenName) = AddRow("First:");
		(labelMiddleName, textMiddleName) = AddRow("Middle:");
		(labelSurname, textSurname) = AddRow("Last:");
		(labelSuffix, textSuffix) = AddRow("Suffix:");

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill, Margin = new Padding(0, 10, 0, 0) };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);
		layout.Controls.Add(buttons, 0, row);
		// The span lets the right-to-left button panel reach the right edge under the boxes.
		layout.SetColumnSpan(buttons, 2);

		Controls.Add(layout);
		AcceptButton = ok;
		CancelButton = cancel;
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		// The focus goes to the given name, not to the title box that comes first.
		textGivenName.Focus();
	}
}
