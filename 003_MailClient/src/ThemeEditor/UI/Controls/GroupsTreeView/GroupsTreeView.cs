/*
 * Shows a ColorGroup hierarchy as a tree and lets callers jump to a group by its full path.
 * ReadGroups builds the nodes recursively, ExpandColorGroup later searches every node built that
 * way and selects the match, and Ctrl+E expands the whole tree.
 */
using MailClient.Common.UI.Controls.ControlTreeView;
using MailClient.ThemeEditor.Model;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TreeNode = MailClient.Common.UI.Controls.ControlTreeView.TreeNode;
using TreeNodeCollection = MailClient.Common.UI.Controls.ControlTreeView.TreeNodeCollection;

namespace MailClient.ThemeEditor.UI.Controls.GroupsTreeView
{
    public class GroupsTreeView : ControlTreeView
    {
        /// <summary>
        /// The root gets no node of its own: its subgroups become the top-level nodes. They are
        /// appended after any nodes already in Nodes.
        /// </summary>
        public void ReadGroups(ColorGroup root)
        {
            this.ReadGroupsForNode(root, this.Nodes);
        }

        private void ReadGroupsForNode(ColorGroup group, TreeNodeCollection nodes)
        {
            foreach (ColorGroup subGroup in group.SubGroups)
            {
                // Skipping a group here also drops its whole subtree, because recursion only runs
                // for groups that got a node.
                if (subGroup.FullPath == ColorGroupType.FormsMenuCaptionButtons ||
                    subGroup.FullPath == ColorGroupType.FormsMenuButton ||
                    subGroup.FullPath == ColorGroupType.FormsNotifications)
                    continue;

                GroupTreeNode node = new GroupTreeNode(subGroup);
                nodes.Add(node);

                if (subGroup.HasSubGroups)
                {
                    this.ReadGroupsForNode(subGroup, node.Nodes);
                }
            }
        }

        public void ExpandColorGroup(string group)
        {
            List<GroupTreeNode> nodes = new List<GroupTreeNode>();
            foreach (TreeNode father in this.Nodes)
            {
                this.getAllNodes(father, nodes);
            }

            // Nodes are collected depth-first with each parent before its children, so the first
            // match in that order wins. With no match, nothing is expanded or selected.
            GroupTreeNode node = nodes.Where(n => n.ColorGroup.FullPath == group).FirstOrDefault();
            if (node != null)
            {
                node.Expand();
                this.SelectedNode = node;
            }
        }

        private void getAllNodes(TreeNode node, List<GroupTreeNode> nodes)
        {
            // A node of another TreeNode type is not collected, but its children are still
            // searched.
            if (node is GroupTreeNode)
                nodes.Add((GroupTreeNode)node);

            foreach (TreeNode inner in node.Nodes)
            {
                this.getAllNodes(inner, nodes);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true marks Ctrl+E as handled, so base processing never sees it.
            if (keyData == (Keys.Control | Keys.E))
            {
                this.ExpandAll();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

    }
}
