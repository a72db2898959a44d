/*
 * Builds a dialog with a tree of mail-merge variables grouped by category, taken from
 * PlatformVariableContainer.Current; the caller shows it and reads SelectedVariable after OK.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.UI.MassMail;

namespace MailClient.UI;

/// <summary>
/// Lets the user pick a mail-merge variable to insert into a message.
/// </summary>
public class FormInsertVariable : Form
{
	private readonly TreeView tree;

	public FormInsertVariable()
	{
		Text = "Insert variable";
		FormBorderStyle = FormBorderStyle.Sizable;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(320, 400);

		tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
		var container = PlatformVariableContainer.Current;
		foreach (var category in container.AllCategories)
		{
			var node = new TreeNode(category.DisplayName);
			// Categories are matched by equality, so a variable whose category is not in
			// AllCategories is not listed, and a category without variables shows as an empty
			// node.
			foreach (var variable in container.AllVariables.Where(v => v.Category == category))
				node.Nodes.Add(new TreeNode(variable.DisplayName) { Tag = variable });
			tree.Nodes.Add(node);
		}
		tree.ExpandAll();
		tree.NodeMouseDoubleClick += (s, e) =>
		{
			// Double-clicking a category node does not close the dialog; a variable node closes it
			// as OK.
			if (e.Node.Tag is Variable)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		};

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom, Padding = new Padding(6) };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		var ok = new Button { Text = "Insert", DialogResult = DialogResult.OK, AutoSize = true, Enabled = false };
		// Insert is enabled only while a variable node is selected, so OK through the button never
		// leaves SelectedVariable null.
		tree.AfterSelect += (s, e) => ok.Enabled = e.Node?.Tag is Variable;
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);

		Controls.Add(tree);
		Controls.Add(buttons);
		AcceptButton = ok;
		CancelButton = cancel;
	}

	/// <summary>The chosen variable, or null.</summary>
	public Variable? SelectedVariable => tree.SelectedNode?.Tag as Variable;
}
