using System.Drawing;
using System.Windows.Forms;
using MailClient.Storage.Application;

namespace MailClient.UI.Forms;

/// <summary>
/// Picks categories (tags) for a rule or a quick action from the known ones.
/// </summary>
public class wizardRuleFormCategorySelector : Form
{
	private readonly CheckedListBox list;

	/// <param name="itemType">The kind of items the categories are for (null: all kinds).</param>
	/// <param name="selected">The names of the categories checked at first.</param>
	public wizardRuleFormCategorySelector(ItemType? itemType, IEnumerable<string>? selected)
	{
		Text = "Tags";
		FormBorderStyle = FormBorderStyle.Sizable;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(300, 360);

		var checkedNames = new HashSet<string>(selected ?? Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase);
		list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
		foreach (var category in Program.CategoryManager.GetInstanceList()
			.Where(c => itemType == null || (c.ParentTypes & itemType.Value) != 0)
			.OrderBy(c => c.DisplayName, StringComparer.CurrentCultureIgnoreCase))
		{
			list.Items.Add(category.Name, checkedNames.Contains(category.Name));
		}

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom, Padding = new Padding(6) };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);
		Controls.Add(list);
		Controls.Add(buttons);
		AcceptButton = ok;
		CancelButton = cancel;
	}

	/// <summary>The names of the checked categories.</summary>
	public IEnumerable<string> SelectedCategoryNames => list.CheckedItems.Cast<string>().ToList();
}
