/*
 * A fixed dialog prefilled with a hyperlink's text and target. OK returns DialogResult.Yes rather
 * than OK, so callers must test for Yes before reading HrefLink and HrefText.
 */
using System.Drawing;
using System.Windows.Forms;

namespace HtmlEditorControl;

/// <summary>
/// Asks for the text and target of a hyperlink. Confirming closes with DialogResult.Yes.
/// </summary>
public class FormEnterHref : Form
{
	private readonly TextBox textText;
	private readonly TextBox textLink;

	public FormEnterHref(string hrefText, string hrefLink)
	{
		var labelText = new Label { Text = "Text:", AutoSize = true, Location = new Point(12, 15) };
		// A null text or link from the caller shows as an empty box.
		this.textText = new TextBox { Location = new Point(80, 12), Width = 320, Text = hrefText ?? string.Empty };
		var labelLink = new Label { Text = "Link:", AutoSize = true, Location = new Point(12, 45) };
		this.textLink = new TextBox { Location = new Point(80, 42), Width = 320, Text = hrefLink ?? string.Empty };
		var buttonOK = new Button { Text = "OK", DialogResult = DialogResult.Yes, Location = new Point(244, 78) };
		var buttonCancel = new Button { Text = Resources.htmleditorcontrol_base.Cancel, DialogResult = DialogResult.Cancel, Location = new Point(325, 78) };

		this.Controls.AddRange(new Control[] { labelText, this.textText, labelLink, this.textLink, buttonOK, buttonCancel });
		this.AcceptButton = buttonOK;
		this.CancelButton = buttonCancel;
		this.ClientSize = new Size(414, 113);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.StartPosition = FormStartPosition.CenterParent;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
	}

	/// <summary>
	/// The link is trimmed, but HrefText keeps the text as typed, and only a fully empty text falls
	/// back to the link, so text of just spaces is returned as spaces.
	/// </summary>
	public string HrefLink => this.textLink.Text.Trim();

	/// <summary>
	/// An empty text falls back to the link itself.
	/// </summary>
	public string HrefText => this.textText.Text.Length > 0 ? this.textText.Text : this.HrefLink;
}
