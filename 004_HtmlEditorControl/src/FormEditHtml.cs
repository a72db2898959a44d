/*
 * A resizable dialog that shows text in a monospaced, unwrapped box. Callers set HTML before
 * showing it and read HTML back after OK, while ReadOnly turns it into a view-only window with
 * just a close button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace HtmlEditorControl;

/// <summary>
/// Dialog showing HTML or text in a multi-line box for viewing or editing.
/// </summary>
public class FormEditHtml : Form
{
	private readonly TextBox textHtml;
	private readonly Button buttonOK;
	private readonly Button buttonCancel;

	public FormEditHtml()
	{
		// AcceptsReturn and AcceptsTab keep Enter and Tab inside the editor, so Enter adds a line
		// instead of pressing the AcceptButton.
		this.textHtml = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, AcceptsReturn = true, AcceptsTab = true, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9f) };
		this.buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
		this.buttonCancel = new Button { Text = Resources.htmleditorcontrol_base.Cancel, DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };

		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
		// With right-to-left flow the first added control sits rightmost, so Cancel ends up to the
		// right of OK.
		buttons.Controls.Add(this.buttonCancel);
		buttons.Controls.Add(this.buttonOK);

		// The filled box is added before the bottom-docked panel; WinForms docks in reverse order
		// of adding, so the panel takes the bottom strip and the box fills what remains.
		this.Controls.Add(this.textHtml);
		this.Controls.Add(buttons);
		this.AcceptButton = this.buttonOK;
		this.CancelButton = this.buttonCancel;
		this.ClientSize = new Size(600, 400);
		this.StartPosition = FormStartPosition.CenterParent;
		this.ShowInTaskbar = false;
		this.MinimizeBox = false;
	}

	public string HTML
	{
		get => this.textHtml.Text;
		set => this.textHtml.Text = value ?? string.Empty;
	}

	/// <summary>
	/// A read-only dialog only offers closing, so nothing is handed back.
	/// </summary>
	public bool ReadOnly
	{
		get => this.textHtml.ReadOnly;
		set
		{
			this.textHtml.ReadOnly = value;
			this.buttonOK.Visible = !value;
			this.buttonCancel.Text = value ? Resources.htmleditorcontrol_base.Close : Resources.htmleditorcontrol_base.Cancel;
		}
	}

	public void SetCaption(string caption)
	{
		this.Text = caption;
	}
}
