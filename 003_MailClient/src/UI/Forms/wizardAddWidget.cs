/*
 * Collects the kind, name and address of a side-bar widget in a fixed dialog. The caller reads
 * them, trimmed, through WidgetName, URL and WidgetType after OK. UpdateOk keeps OK disabled until
 * the name is non-blank and the address parses as an absolute http or https URI.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Storage.Widget;

namespace MailClient.UI.Forms;

/// <summary>
/// Asks for a widget of the side bar: its kind (a news feed or a web page), its name and its
/// address. OK needs a name and an absolute http(s) address.
/// </summary>
public class wizardAddWidget : Form
{
	private readonly ComboBox comboType;
	private readonly TextBox textName;
	private readonly TextBox textUrl;
	private readonly Button buttonOk;

	public wizardAddWidget()
		: this(string.Empty, string.Empty, WidgetType.RSS)
	{
		// The chained constructor runs first and sets the title to Edit widget, so this assignment
		// replaces it when adding a new widget.
		Text = "Add widget";
	}

	/// <summary>Edits an existing widget.</summary>
	public wizardAddWidget(string name, string url, WidgetType type)
	{
		Text = "Edit widget";
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;

		var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Padding = new Padding(12) };
		layout.Controls.Add(new Label { Text = "Kind:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
		comboType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
		comboType.Items.AddRange(new object[] { "News feed (RSS)", "Web page" });
		layout.Controls.Add(comboType, 1, 0);
		layout.Controls.Add(new Label { Text = "Name:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
		textName = new TextBox { Width = 300, Text = name ?? string.Empty };
		layout.Controls.Add(textName, 1, 1);
		layout.Controls.Add(new Label { Text = "Address:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 2);
		textUrl = new TextBox { Width = 300, Text = url ?? string.Empty };
		layout.Controls.Add(textUrl, 1, 2);

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill, Margin = new Padding(0, 10, 0, 0) };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(buttonOk);
		layout.Controls.Add(buttons, 0, 3);
		layout.SetColumnSpan(buttons, 2);

		Controls.Add(layout);
		AcceptButton = buttonOk;
		CancelButton = cancel;

		textName.TextChanged += (s, e) => UpdateOk();
		textUrl.TextChanged += (s, e) => UpdateOk();
		// Selects the combo entry for the given type before the first UpdateOk; the TextChanged
		// handlers above then keep OK current as either box changes.
		WidgetType = type;
		UpdateOk();
	}

	public string WidgetName => textName.Text.Trim();

	/// <summary>The address of the feed or page.</summary>
	public string URL => textUrl.Text.Trim();

	public WidgetType WidgetType
	{
		// Index 1 reads as Web, while index 0 and no selection (-1) both read as RSS. On set, any
		// type other than Web selects the feed entry.
		get => comboType.SelectedIndex == 1 ? WidgetType.Web : WidgetType.RSS;
		set => comboType.SelectedIndex = value == WidgetType.Web ? 1 : 0;
	}

	private void UpdateOk()
	{
		buttonOk.Enabled = WidgetName.Length > 0
			&& Uri.TryCreate(URL, UriKind.Absolute, out var uri)
			&& (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
	}
}
