using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Asks for one line of text: a window title, a description above the box, and OK/Cancel. It
/// can also just show a value to copy (<see cref="ReadOnly"/>, without Cancel). When created for
/// e-mail addresses, <see cref="ResultContact"/> gives the addresses typed with their contacts.
/// </summary>
public partial class FormInputBox : Form
{
	private readonly Label labelDescription;
	private readonly TextBox textInput;
	private readonly Button buttonOk;
	private readonly Button buttonCancel;
	private readonly bool addressInput;

	/// <summary>Raised whenever the text changes, so the caller can enable OK (see <see cref="EnabledOk"/>).</summary>
	public event EventHandler ResultChanged;

	public FormInputBox(string title, string description, string text)
		: this(title, description, text, false)
	{
	}

	/// <param name="title">The window's title.</param>
	/// <param name="description">What is asked, shown above the box.</param>
	/// <param name="text">The starting text, or null.</param>
	/// <param name="addressInput">The text is a list of e-mail addresses, read by <see cref="ResultContact"/>.</param>
	public FormInputBox(string title, string description, string text, bool addressInput)
	{
		this.addressInput = addressInput;

		Text = title ?? string.Empty;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;

		var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 1, Padding = new Padding(12) };
		labelDescription = new Label { Text = description ?? string.Empty, AutoSize = true, MaximumSize = new Size(360, 0), Margin = new Padding(3, 3, 3, 6) };
		textInput = new TextBox { Text = text ?? string.Empty, Width = 360 };
		textInput.TextChanged += (s, e) => OnResultChanged(EventArgs.Empty);
		layout.Controls.Add(labelDescription, 0, 0);
		layout.Controls.Add(textInput, 0, 1);

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill, Margin = new Padding(0, 10, 0, 0) };
		buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
		buttons.Controls.Add(buttonCancel);
		buttons.Controls.Add(buttonOk);
		layout.Controls.Add(buttons, 0, 2);

		Controls.Add(layout);
		AcceptButton = buttonOk;
		CancelButton = buttonCancel;
	}

	/// <summary>The text entered.</summary>
	public string Result
	{
		get => textInput.Text;
		set => textInput.Text = value ?? string.Empty;
	}

	/// <summary>Whether OK can be pressed.</summary>
	public bool EnabledOk
	{
		get => buttonOk.Enabled;
		set => buttonOk.Enabled = value;
	}

	/// <summary>The text can be selected and copied but not changed.</summary>
	public bool ReadOnly
	{
		get => textInput.ReadOnly;
		set => textInput.ReadOnly = value;
	}

	/// <summary>Whether the Cancel button is offered (Esc closes the window either way).</summary>
	public bool ShowCancel
	{
		get => buttonCancel.Visible;
		set => buttonCancel.Visible = value;
	}

	/// <summary>The text box hides what is typed (for passwords).</summary>
	public bool UsePasswordChar
	{
		get => textInput.UseSystemPasswordChar;
		set => textInput.UseSystemPasswordChar = value;
	}

	protected virtual void OnResultChanged(EventArgs e) => ResultChanged?.Invoke(this, e);

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		textInput.Focus();
		textInput.SelectAll();
	}
}
