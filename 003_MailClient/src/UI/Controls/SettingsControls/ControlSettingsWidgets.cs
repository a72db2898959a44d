/*
 * A settings page that shows the shared widget list in a checkable tree, with Web and RSS root
 * nodes, and lets the user add, remove and edit widgets. Adding, removing and editing change the
 * shared list at once, through AddWidget, RemoveWidget or by changing the pattern in place. Every
 * action, including toggling a checkbox, also records the widget in one of three pending lists,
 * which callers read through AddedWidgets, RemovedWidgets and ChangedWidgets. LoadSettings and
 * Reload rebuild the tree from the list, and Reset clears the pending lists.
 */
using MailClient.Common.UI.Forms;
using MailClient.Resources;
using MailClient.Storage.Widget;
using MailClient.UI.Forms;
using MailClient.Widget;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Common.UI.Controls.ControlTreeView;

using static MailClient.Program;

using textBox = MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox;
using label = MailClient.Common.UI.Controls.LabelEx;
using linkLabel = MailClient.Common.UI.Controls.ControlLinkLabel;

using button = MailClient.Common.UI.Controls.ControlButton;
using groupBox = MailClient.Common.UI.Controls.SeparatorBox;
using TreeNode = MailClient.Common.UI.Controls.ControlTreeView.TreeNode;
using System.Linq;

namespace MailClient.UI.Controls.SettingsControls
{
	public class ControlSettingsWidgets : ControlSettingsBase, ISupportsReset
	{
		/// <summary>
		/// Widgets that are newly created or checked while stored as disabled; a widget stays in
		/// this list only until it is unchecked or removed again.
		/// </summary>
		private List<WidgetPattern> addedWidgets;
		/// <summary>
		/// Widgets that are enabled in storage and then unchecked, or that were deleted through the
		/// Remove button.
		/// </summary>
		private List<WidgetPattern> removedWidgets;
		/// <summary>
		/// Widgets edited through the wizard, each listed once; removing a widget takes it out of
		/// this list.
		/// </summary>
		private List<WidgetPattern> changedWidgets;

		private System.ComponentModel.IContainer components = null;
		private MailClient.Common.UI.Controls.SeparatorBox group_Widgets_Widgets;
		private MailClient.Common.UI.Controls.ControlButton button_Widgets_AddNewWidget;
		private MailClient.Common.UI.Controls.ControlButton button_Widgets_RemoveWidget;
		private MailClient.Common.UI.Controls.ControlButton button_Widgets_ChangeWidget;
		private MailClient.Common.UI.Controls.LabelEx label_Widgets_List;
		private MailClient.Common.UI.Controls.ControlTreeView.ControlTreeView tree_Widgets_Widgets;
		private MailClient.Common.UI.Controls.TableLayoutPanelEx tableLayoutPanel1;
		private MailClient.Common.UI.Controls.FlowLayoutPanelEx flowLayoutPanel8;
		/// <summary>
		/// This is the same list object as Program.WidgetList, so add, remove and edit take effect
		/// on the shared list before any save.
		/// </summary>
		private readonly WidgetList widgetList = Program.WidgetList;
		
		public List<WidgetPattern> AddedWidgets => addedWidgets;

		public List<WidgetPattern> RemovedWidgets => removedWidgets;

		public List<WidgetPattern> ChangedWidgets => changedWidgets;

		public ControlSettingsWidgets()
		{
			InitializeComponent();

			addedWidgets = new List<WidgetPattern>();
			removedWidgets = new List<WidgetPattern>();
			changedWidgets = new List<WidgetPattern>();
		}

		public override void LoadSettings()
		{
			fillTreeViewWidgets();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (!UIUtils.DesignMode)
			{
				// Skipped in the designer; it gives the three buttons one common width.
				BorderlessForm.EqualizeButtonWidths(
					new button[] { button_Widgets_AddNewWidget, button_Widgets_RemoveWidget, button_Widgets_ChangeWidget });
			}
		}

		public override void SaveSettingsInternal()
		{
			
		}

		public override void Reload()
		{
			fillTreeViewWidgets();
			base.Reload();
		}

		public void Reset()
		{
			removedWidgets.Clear();
			addedWidgets.Clear();
			changedWidgets.Clear();
		}

		/// <summary>
		/// Each root node's Tag holds its WidgetType; the add and edit handlers find the right
		/// parent by comparing that Tag. Leaf nodes hold their WidgetPattern, and their checkbox
		/// starts from the stored Enabled flag. BeginUpdate and EndUpdate wrap the rebuild.
		/// </summary>
		void fillTreeViewWidgets()
		{
			tree_Widgets_Widgets.BeginUpdate();
			tree_Widgets_Widgets.Nodes.Clear();

			TreeNode webRoot = tree_Widgets_Widgets.Nodes.Add(MailClient.Resources.UI.Forms.WebWidgets);
			webRoot.Tag = WidgetType.Web;

			TreeNode rssRoot = tree_Widgets_Widgets.Nodes.Add(MailClient.Resources.UI.Forms.RSSWidgets);
			rssRoot.Tag = WidgetType.RSS;

			webRoot.ShowCheckbox = rssRoot.ShowCheckbox = false;

			foreach (var widget in widgetList)
			{
				var node = new TreeNode(widget.Name);
				node.Tag = widget;
                if (widget.Enabled)
                {
                    node.Checked = true;
                }

				// Any type other than RSS is placed under the Web root.
				if (widget.Type == WidgetType.RSS)
				{
					rssRoot.Nodes.Add(node);
				}
				else
				{
					webRoot.Nodes.Add(node);
				}
			}

			tree_Widgets_Widgets.EndUpdate();
			tree_Widgets_Widgets.ExpandAll();
		}

		/// <summary>
		/// Compares the new checkbox state with the stored Enabled flag, so only a real change
		/// stays pending. Example: an enabled widget that is unchecked goes into removedWidgets;
		/// checking it again takes it back out, which leaves nothing pending. Root nodes carry a
		/// WidgetType tag, fail the pattern test and are ignored.
		/// </summary>
		void tree_Widgets_Widgets_NodeCheckedChanged(object sender, TreeNodeEventArgs e)
		{
			if (!(e.Node?.Tag is WidgetPattern widget))
				return;

			if (e.Node.Checked)
			{
				if (widget.Enabled)
				{
					if (removedWidgets.Contains(widget))
					{
						removedWidgets.Remove(widget);
					}
				}
				else
				{
					if (!addedWidgets.Contains(widget))
					{
						addedWidgets.Add(widget);
					}
				}
			}
			else
			{
				if (widget.Enabled)
				{
					// Unchecking a widget that was queued as added cancels the add instead of
					// queueing a removal.
					if (addedWidgets.Contains(widget))
					{
						addedWidgets.Remove(widget);
					}
					else
					{
						if (!removedWidgets.Contains(widget))
						{
							removedWidgets.Add(widget);
						}
					}
				}
				else
				{
					if (addedWidgets.Contains(widget))
					{
						addedWidgets.Remove(widget);
					}
				}
			}
		}

		/// <summary>
		/// Remove and Change are enabled only for a leaf whose pattern is Web or RSS; selecting a
		/// root disables both.
		/// </summary>
		void tree_Widgets_Widgets_NodeSelected(object sender, TreeViewNodeSelectedEventArgs e)
		{
			if (e.Node == null)
				return;

			if (e.Node.Tag == null || !(e.Node.Tag is WidgetPattern))
			{
				button_Widgets_RemoveWidget.Enabled = button_Widgets_ChangeWidget.Enabled = false;
				return;
			}

			var selectedpattern = (WidgetPattern)e.Node.Tag;

			if (selectedpattern.Type == WidgetType.Web || selectedpattern.Type == WidgetType.RSS)
			{				
				button_Widgets_RemoveWidget.Enabled = button_Widgets_ChangeWidget.Enabled = true;
			}
			else
			{
				button_Widgets_RemoveWidget.Enabled = button_Widgets_ChangeWidget.Enabled = false;
			}
		}

		void button_Widgets_AddNewWidget_Click(object sender, EventArgs e)
		{
			// The wizard's type is preset from the selected node, either a widget's own type or a
			// root's tag.
			using (var form = new wizardAddWidget())
			{
				if (tree_Widgets_Widgets.SelectedNode != null)
				{
					if (tree_Widgets_Widgets.SelectedNode.Tag is WidgetPattern p)
					{
						form.WidgetType = p.Type;
					}
					else if (tree_Widgets_Widgets.SelectedNode.Tag is WidgetType wt)
					{
						form.WidgetType = wt;
					}
				}

				if (form.ShowDialog(this) != DialogResult.OK)
					return;

				// The entered name is used for both the name and the title.
				var newPattern = new WidgetPattern(form.WidgetName, form.WidgetName, form.WidgetType, form.URL);

				widgetList.AddWidget(newPattern);

				// Only a root whose tagged type matches gets the node. If no root matches, the
				// widget is in the list but gets no node and is not queued.
				foreach (TreeNode parent in tree_Widgets_Widgets.Nodes)
				{
					if (parent.Tag != null && (WidgetType)parent.Tag == newPattern.Type)
					{
                        var newNode = new TreeNode(newPattern.Name);
                        newNode.Tag = newPattern;
						newNode.Checked = true;
						parent.Nodes.Add(newNode);
						addedWidgets.Add(newPattern);
					}
				}
			}
		}

		/// <summary>
		/// Runs only after a Yes answer. It deletes the widget from the shared list, detaches the
		/// selected node from the first root that holds it, and then moves the widget out of the
		/// added and changed lists into the removed list.
		/// </summary>
		void button_Widgets_RemoveWidget_Click(object sender, EventArgs e)
		{
			if (tree_Widgets_Widgets.SelectedNode != null && tree_Widgets_Widgets.SelectedNode.Tag is WidgetPattern)
			{

				if (MailClient.Common.UI.MessageBox.Show(this, MailClient.Resources.UI.Controls_base.RemoveSettingsItemsDescription, MailClient.Resources.UI.Controls_base.RemoveSettingsItemsTItle, MessageBoxButtons.YesNo) != DialogResult.Yes)
					return;

				var selectedpattern = (WidgetPattern)tree_Widgets_Widgets.SelectedNode.Tag;

				widgetList.RemoveWidget(selectedpattern);

				foreach (TreeNode parent in tree_Widgets_Widgets.Nodes)
				{					
					if(parent.Nodes.Remove(tree_Widgets_Widgets.SelectedNode)) break;
				}

				if (addedWidgets.Contains(selectedpattern))
				{
					addedWidgets.Remove(selectedpattern);
				}
				if (!removedWidgets.Contains(selectedpattern))
				{
					removedWidgets.Add(selectedpattern);
				}
				if (changedWidgets.Contains(selectedpattern))
				{
					changedWidgets.Remove(selectedpattern);
				}
			}
		}

		void button_Widgets_ChangeWidget_Click(object sender, EventArgs e)
		{
			if (tree_Widgets_Widgets.SelectedNode != null && tree_Widgets_Widgets.SelectedNode.Tag is WidgetPattern)
			{
				var selectedpattern = (WidgetPattern)tree_Widgets_Widgets.SelectedNode.Tag;
				changeWidgetPattern(selectedpattern);				
			}
		}

		void tree_Widgets_Widgets_NodeDoubleClicked(object sender, TreeNodeEventArgs e)
		{
			if (e.Node != null && e.Node.Tag is WidgetPattern)
			{
				var selectedpattern = (WidgetPattern)e.Node.Tag;
                changeWidgetPattern(selectedpattern);
			}
		}

		/// <summary>
		/// Opens the wizard filled with the widget's current name, Properties and type. On OK it
		/// detaches the selected node, updates the pattern in place, adds a new node under the root
		/// of the same type, selects that node and queues the widget as changed. A cancelled dialog
		/// changes nothing.
		/// </summary>
		void changeWidgetPattern(WidgetPattern selectedpattern)
		{
            using (var form = new wizardAddWidget(selectedpattern.Name, selectedpattern.Properties, selectedpattern.Type))
            {
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;

				foreach (TreeNode parent in tree_Widgets_Widgets.Nodes)
				{
					if (tree_Widgets_Widgets.SelectedNode != null && parent.Nodes.Remove(tree_Widgets_Widgets.SelectedNode)) break;
				}

                selectedpattern.Name = selectedpattern.Title = form.WidgetName;
                selectedpattern.Properties = form.URL;

				foreach (TreeNode parent in tree_Widgets_Widgets.Nodes)
                {
                    if (parent.Tag != null && (WidgetType)parent.Tag == selectedpattern.Type)
                    {
                        var newNode = new TreeNode(selectedpattern.Name);
                        newNode.Tag = selectedpattern;
						// The rebuilt node is always checked, whatever the stored Enabled flag
						// says.
						newNode.Checked = true;
                        parent.Nodes.Add(newNode);

						tree_Widgets_Widgets.SelectedNode = newNode;
                    }
                }

                if (!changedWidgets.Contains(selectedpattern))
                {
                    changedWidgets.Add(selectedpattern);
                }
            }
        }

		/// <summary>
		/// Disposes the designer's component container before the base control is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Designer layout. Sizes and texts come from the resource file. It also wires the tree's
		/// select, check and double-click events and the three button clicks to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlSettingsWidgets));
			this.group_Widgets_Widgets = new MailClient.Common.UI.Controls.SeparatorBox();
			this.tableLayoutPanel1 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
			this.label_Widgets_List = new MailClient.Common.UI.Controls.LabelEx();
			this.tree_Widgets_Widgets = new MailClient.Common.UI.Controls.ControlTreeView.ControlTreeView();
			this.flowLayoutPanel8 = new MailClient.Common.UI.Controls.FlowLayoutPanelEx();
			this.button_Widgets_AddNewWidget = new MailClient.Common.UI.Controls.ControlButton();
			this.button_Widgets_RemoveWidget = new MailClient.Common.UI.Controls.ControlButton();
			this.button_Widgets_ChangeWidget = new MailClient.Common.UI.Controls.ControlButton();
			this.group_Widgets_Widgets.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.flowLayoutPanel8.SuspendLayout();
			this.SuspendLayout();
			// 
			// group_Widgets_Widgets
			// 
			this.group_Widgets_Widgets.BoxStyle = MailClient.Common.UI.Controls.SeparatorBox.Style.Compact;
			this.group_Widgets_Widgets.Controls.Add(this.tableLayoutPanel1);
			resources.ApplyResources(this.group_Widgets_Widgets, "group_Widgets_Widgets");
			this.group_Widgets_Widgets.Name = "group_Widgets_Widgets";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.label_Widgets_List, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.tree_Widgets_Widgets, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel8, 0, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// label_Widgets_List
			// 
			resources.ApplyResources(this.label_Widgets_List, "label_Widgets_List");
			this.label_Widgets_List.Name = "label_Widgets_List";
			// 
			// tree_Widgets_Widgets
			// 
			this.tree_Widgets_Widgets.AllowNodeImageInvert = true;
			this.tree_Widgets_Widgets.AllowRoundedCorners = true;
			this.tree_Widgets_Widgets.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.tree_Widgets_Widgets, "tree_Widgets_Widgets");
			this.tree_Widgets_Widgets.Name = "tree_Widgets_Widgets";
			this.tree_Widgets_Widgets.SelectedInactiveNodeForeColor = System.Drawing.Color.Empty;
			this.tree_Widgets_Widgets.SelectedNodeForeColor = System.Drawing.Color.Empty;
			this.tree_Widgets_Widgets.ShowCheckboxes = true;
			this.tree_Widgets_Widgets.NodeSelected += new System.EventHandler<MailClient.Common.UI.Controls.ControlTreeView.TreeViewNodeSelectedEventArgs>(this.tree_Widgets_Widgets_NodeSelected);
			this.tree_Widgets_Widgets.NodeCheckedChanged += new System.EventHandler<MailClient.Common.UI.Controls.ControlTreeView.TreeNodeEventArgs>(this.tree_Widgets_Widgets_NodeCheckedChanged);
			this.tree_Widgets_Widgets.NodeDoubleClicked += new System.EventHandler<MailClient.Common.UI.Controls.ControlTreeView.TreeNodeEventArgs>(this.tree_Widgets_Widgets_NodeDoubleClicked);
			// 
			// flowLayoutPanel8
			// 
			resources.ApplyResources(this.flowLayoutPanel8, "flowLayoutPanel8");
			this.flowLayoutPanel8.Controls.Add(this.button_Widgets_AddNewWidget);
			this.flowLayoutPanel8.Controls.Add(this.button_Widgets_RemoveWidget);
			this.flowLayoutPanel8.Controls.Add(this.button_Widgets_ChangeWidget);
			this.flowLayoutPanel8.Name = "flowLayoutPanel8";
			// 
			// button_Widgets_AddNewWidget
			// 
			resources.ApplyResources(this.button_Widgets_AddNewWidget, "button_Widgets_AddNewWidget");
			this.button_Widgets_AddNewWidget.Name = "button_Widgets_AddNewWidget";
			this.button_Widgets_AddNewWidget.Click += new System.EventHandler(this.button_Widgets_AddNewWidget_Click);
			// 
			// button_Widgets_RemoveWidget
			// 
			resources.ApplyResources(this.button_Widgets_RemoveWidget, "button_Widgets_RemoveWidget");
			this.button_Widgets_RemoveWidget.Name = "button_Widgets_RemoveWidget";
			this.button_Widgets_RemoveWidget.Click += new System.EventHandler(this.button_Widgets_RemoveWidget_Click);
			// 
			// button_Widgets_ChangeWidget
			// 
			resources.ApplyResources(this.button_Widgets_ChangeWidget, "button_Widgets_ChangeWidget");
			this.button_Widgets_ChangeWidget.Name = "button_Widgets_ChangeWidget";
			this.button_Widgets_ChangeWidget.Click += new System.EventHandler(this.button_Widgets_ChangeWidget_Click);
			// 
			// ControlSettingsWidgets
			// 
			this.Controls.Add(this.group_Widgets_Widgets);
			this.Name = "ControlSettingsWidgets";
			resources.ApplyResources(this, "$this");
			this.group_Widgets_Widgets.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.flowLayoutPanel8.ResumeLayout(false);
			this.flowLayoutPanel8.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
