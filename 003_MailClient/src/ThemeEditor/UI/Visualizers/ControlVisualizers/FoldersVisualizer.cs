/*
 * Previews the mail folder tree after the base has created controlMailFolders. It expands the
 * first root node and flags it with a warning, then marks the last child folder as low importance,
 * so these states show up for theming. Context menu, error balloons and drag and drop are turned
 * off. Theming goes only to the inner TreeView, through the main-form setter.
 */
using System.Drawing;
using System.Linq;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;
using MailClient.Storage;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Controls.Folders;
using MailClient.UI.Themes;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
	public class FoldersVisualizer : GenericControlVisualizer<controlMailFolders>
	{
		public override void Visualize( ControlPreviewPanel parent )
		{
			parent.DrawBorder = true;
			base.Visualize( parent );

			var rootNode = this.control.TreeView.Nodes.First();
			rootNode.Expand();

			// The cast expects the first root node to be a FolderTreeNode; any other node type
			// throws here.
			var mailFolder = (FolderTreeNode)rootNode;
			mailFolder.ShowWarning = true;

			this.control.TreeView.ContextMenuStrip = null;
			this.control.AllowErrorBalloons = false;
			this.control.ComboBoxMode = true;
			this.control.AllowDragDrop = false;

			// The as-cast and the null check let a root with no children, or a last child that is
			// not a folder, pass unchanged.
			var folder = rootNode.Nodes.LastOrDefault() as FolderTreeNode;
			if( folder != null )
				folder.Folder.Visibility = FolderVisibility.LowImportance;

			this.control.Size = ScaleUtils.Scale( parent, new Size( 250, 300 ) );
		}

		public override void ApplyTheme( SerializableColorTheme theme )
		{
			ThemeSetter.SetThemeForControlOnMainForm( this.control.TreeView, theme );
		}
	}
}
