/*
 * Previews a tree view at 300 by 350 scaled units with a root and two child nodes. The style
 * chosen at construction picks how themes are applied. MainForm goes through the main-form theme
 * setter instead of the base ApplyTheme, while General uses the base.
 */
using MailClient.Common.UI.Controls.ControlTreeView;
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Themes;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class TreeViewVisualizer : GenericControlVisualizer<ControlTreeView> {
	public enum TreeViewStyle {
		General,
		MainForm
	}

	private readonly TreeViewStyle style;

	public TreeViewVisualizer(TreeViewStyle style) {
		this.style = style;
	}

	public override void Visualize(ControlPreviewPanel parent) {
		parent.DrawBorder = true;
		base.Visualize(parent);

		control.Size = Common.UI.ScaleUtils.Scale(parent, new System.Drawing.Size(300, 350));

		var root = new TreeNode(Resources.Visualizers.RootNode);
		control.Nodes.Add(root);

		root.Nodes.Add(new TreeNode(Resources.Visualizers.Node1));
		root.Nodes.Add(new TreeNode(Resources.Visualizers.Node2));

		// Expanded after both children are added, so the preview opens with all three nodes
		// visible.
		root.Expand();
	}

	public override void ApplyTheme(SerializableColorTheme theme) {
		if (style == TreeViewStyle.MainForm) {
			ThemeSetter.SetThemeForControlOnMainForm(control, theme);
		} else {
			base.ApplyTheme(theme);
		}
	}
}
