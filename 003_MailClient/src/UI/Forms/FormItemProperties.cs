using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Shows the properties of an item (mail, contact, event...) and their values.
/// </summary>
public class FormItemProperties : System.Windows.Forms.Form
{
	public FormItemProperties(object item)
	{
		Text = "Properties";
		StartPosition = FormStartPosition.CenterParent;
		ShowInTaskbar = false;
		MinimizeBox = false;
		ClientSize = new System.Drawing.Size(480, 520);
		var grid = new PropertyGrid
		{
			Dock = DockStyle.Fill,
			ToolbarVisible = false,
			HelpVisible = false,
			PropertySort = PropertySort.Alphabetical,
			SelectedObject = item,
		};
		// The item is shown, not edited here.
		grid.PropertyValueChanged += (s, e) => grid.Refresh();
		var close = new Button { Text = Resources.UI.Controls_base.Ok, DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
		Controls.Add(grid);
		Controls.Add(close);
		AcceptButton = CancelButton = close;
	}
}
