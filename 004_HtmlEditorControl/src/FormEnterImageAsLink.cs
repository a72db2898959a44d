/*
 * A fixed dialog that collects an image URL and optional alternative text. OK closes with
 * DialogResult.Yes and stays disabled until the URL box holds non-whitespace text; callers then
 * read HrefLink trimmed and AltText as typed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace HtmlEditorControl;

/// <summary>
/// Asks for the address and alternative text of an image given by URL. Confirming closes with
/// DialogResult.Yes.
/// </summary>
public class FormEnterImageAsLink : Form
{
	private readonly TextBox textLink;
	private readonly TextBox textAlt;

	public FormEnterImageAsLink()
	{
		var labelLink = new Label { Text = "Image URL:", AutoSize = true, Location = new Point(12, 15) };
		this.textLink = new TextBox { Location = new Point(110, 12), Width = 290 };
		var labelAlt = new Label { Text = "Alternative text:", AutoSize = true, Location = new Point(12, 45) };
		this.textAlt = new TextBox { Location = new Point(110, 42), Width = 290 };
		var buttonOK = new Button { Text = "OK", DialogResult = DialogResult.Yes, Location = new Point(244, 78) };
		var buttonCancel = new Button { Text = Resources.htmleditorcontrol_base.Cancel, DialogResult = DialogResult.Cancel, Location = new Point(325, 78) };

		// Only the URL gates OK; the alternative text may stay empty.
		this.textLink.TextChanged += (s, e) => buttonOK.Enabled = this.textLink.Text.Trim().Length > 0;
		// Disabled by hand since the empty start raises no TextChanged; setting HrefLink to a
		// non-blank value changes the text and so enables it.
		buttonOK.Enabled = false;

		this.Controls.AddRange(new Control[] { labelLink, this.textLink, labelAlt, this.textAlt, buttonOK, buttonCancel });
		this.AcceptButton = buttonOK;
		this.CancelButton = buttonCancel;
		this.ClientSize = new Size(414, 113);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.StartPosition = FormStartPosition.CenterParent;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
	}

	public string HrefLink
	{
		get => this.textLink.Text.Trim();
		// Null is stored as empty text.
		set => this.textLink.Text = value ?? string.Empty;
	}

	public string AltText
	{
		get => this.textAlt.Text;
		set => this.textAlt.Text = value ?? string.Empty;
	}
}
