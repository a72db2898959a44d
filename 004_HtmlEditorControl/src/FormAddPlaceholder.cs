/*
 * A fixed-size dialog that collects one non-blank name. The OK button stays disabled until the box
 * holds a non-whitespace character, and the caller reads the trimmed name through Result after
 * ShowDialog returns OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace HtmlEditorControl;

/// <summary>
/// Asks for the name of a placeholder to insert into a template.
/// </summary>
public class FormAddPlaceholder : Form
{
	private readonly TextBox textName;

	public FormAddPlaceholder()
	{
		var label = new Label { Text = "Placeholder name:", AutoSize = true, Location = new Point(12, 15) };
		this.textName = new TextBox { Location = new Point(12, 35), Width = 300 };
		var buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(156, 70) };
		var buttonCancel = new Button { Text = Resources.htmleditorcontrol_base.Cancel, DialogResult = DialogResult.Cancel, Location = new Point(237, 70) };

		// Whitespace alone keeps OK disabled; for example "  " trims to length 0.
		this.textName.TextChanged += (s, e) => buttonOK.Enabled = this.textName.Text.Trim().Length > 0;
		// The box starts empty and no TextChanged has run yet, so OK is disabled by hand.
		buttonOK.Enabled = false;

		this.Controls.AddRange(new Control[] { label, this.textName, buttonOK, buttonCancel });
		this.AcceptButton = buttonOK;
		this.CancelButton = buttonCancel;
		this.ClientSize = new Size(326, 105);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.StartPosition = FormStartPosition.CenterParent;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
	}

	/// <summary>
	/// The entered name, trimmed.
	/// </summary>
	public string Result => this.textName.Text.Trim();
}
