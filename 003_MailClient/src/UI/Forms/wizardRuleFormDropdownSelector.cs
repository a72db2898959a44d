using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Picks one item (a quick text, a template, a time, ...) from a drop-down list.
/// </summary>
public class wizardRuleFormDropdownSelector : Form
{
	private readonly ComboBox combo;

	public wizardRuleFormDropdownSelector()
	{
		Text = "Select";
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;

		var layout = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown, Padding = new Padding(12) };
		combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 320 };
		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true, Enabled = false };
		combo.SelectedIndexChanged += (s, e) => ok.Enabled = combo.SelectedIndex >= 0;
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);
		layout.Controls.Add(combo);
		layout.Controls.Add(buttons);
		Controls.Add(layout);
		AcceptButton = ok;
		CancelButton = cancel;
	}

	/// <summary>Fills the list (shown by their text) and selects <paramref name="selected"/> when it is in it.</summary>
	public void SetDataSource(IEnumerable items, object? selected)
	{
		combo.BeginUpdate();
		combo.Items.Clear();
		foreach (var item in items)
			combo.Items.Add(item);
		combo.EndUpdate();
		if (selected != null)
			combo.SelectedIndex = combo.Items.IndexOf(selected);
	}

	/// <summary>The chosen item, or default when none (or one of another type) is chosen.</summary>
	public T? GetSelectedItem<T>()
	{
		return combo.SelectedItem is T item ? item : default;
	}
}
