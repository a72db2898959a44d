/*
 * Draws a tree of nodes itself with GDI+ and handles its keyboard, mouse and wheel input. Rebuild
 * flattens the root nodes, and the children of expanded nodes, into one list of shown rows. It
 * also measures the widest text and lays out the two child scroll bars. Painting, hit testing and
 * scrolling all find a node's row as its index in that list times RowHeight, minus the scroll
 * offset. Nodes report their changes through the internal On... methods, which either redraw one
 * row or ask for a rebuild. Between BeginUpdate and EndUpdate, rebuilds wait and painting only
 * clears the background.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace MailClient.Common.UI.Controls.ControlTreeView;

/// <summary>
/// A tree of <see cref="TreeNode"/> objects (folders, accounts, groups), drawn with GDI+: nodes
/// with expand glyphs, optional check boxes and images, a selected node, keyboard and mouse
/// handling and the events the owner follows.
/// </summary>
public class ControlTreeView : Control
{
	/// <summary>
	/// The shown nodes in display order, one per row. A node's index here times RowHeight is the
	/// top of its row in content coordinates. Only Rebuild fills this list, so it is out of date
	/// while rebuildPending is set.
	/// </summary>
	private readonly List<TreeNode> visibleNodes = new List<TreeNode>();
	private readonly VScrollBar vScroll;
	private readonly HScrollBar hScroll;
	private bool showVScroll;
	private bool showHScroll;
	private TreeNode? selectedNode;
	private TreeNode? hoveredNode;
	/// <summary>
	/// Nesting depth of BeginUpdate calls; while it is above zero, rebuilds are deferred and
	/// OnPaint draws no nodes.
	/// </summary>
	private int updateCount;
	private bool rebuildPending;
	/// <summary>
	/// 0 means the row height comes from the font; see PreferredNodeHeight.
	/// </summary>
	private int preferredNodeHeight;
	/// <summary>
	/// Widest shown row, measured from the left edge to the end of its text, in pixels. It stays 0
	/// when AllowHScroll is off, so no horizontal bar is ever needed.
	/// </summary>
	private int contentWidth;
	private bool showCheckboxes;
	private bool allowHScroll = true;
	private Color selectedNodeBackColor = SystemColors.Highlight;
	private Color selectedNodeForeColor = Color.Empty;
	private Color selectedInactiveNodeBackColor = SystemColors.ControlLight;
	private Color selectedInactiveNodeForeColor = Color.Empty;
	private Color hoveredNodeBackColor = Color.Empty;
	private BorderStyle borderStyle = BorderStyle.None;

	public ControlTreeView()
	{
		// Selectable, together with TabStop, lets the control take keyboard focus, so the arrow
		// keys reach OnKeyDown.
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
		BackColor = SystemColors.Window;
		ForeColor = SystemColors.WindowText;
		TabStop = true;
		Nodes = new TreeNodeCollection(this);
		// The scroll bars are child controls that stay hidden until LayoutScrollBars finds they
		// are needed. A change of their Value only repaints, because every row position is
		// computed from the bar values when it is drawn.
		vScroll = new VScrollBar { Visible = false, TabStop = false };
		hScroll = new HScrollBar { Visible = false, TabStop = false };
		vScroll.ValueChanged += (_, _) => Invalidate();
		hScroll.ValueChanged += (_, _) => Invalidate();
		Controls.Add(vScroll);
		Controls.Add(hScroll);
	}

	#region Events

	/// <summary>
	/// A node's check box was ticked or unticked (by the user or by code).
	/// </summary>
	public event EventHandler<TreeNodeEventArgs>? NodeCheckedChanged;

	public event EventHandler<TreeNodeEventArgs>? NodeDoubleClicked;

	/// <summary>
	/// A node is about to show its child nodes; the handler may fill them or cancel.
	/// </summary>
	public event EventHandler<TreeViewCancelEventArgs>? NodeExpanding;

	/// <summary>
	/// The user clicked a node; cancelling keeps the selection where it is.
	/// </summary>
	public event EventHandler<TreeViewCancelEventArgs>? NodeClicked;

	public event EventHandler<TreeViewNodeSelectedEventArgs>? NodeSelected;

	/// <summary>
	/// <see cref="PreferredNodeHeight"/> changed.
	/// </summary>
	public event EventHandler? NodePreferredHeightChanged;

	#endregion

	#region Properties

	public TreeNodeCollection Nodes { get; }

	/// <summary>
	/// The border drawn around the tree.
	/// </summary>
	[DefaultValue(BorderStyle.None)]
	public BorderStyle BorderStyle
	{
		get => borderStyle;
		set
		{
			if (borderStyle == value)
				return;
			borderStyle = value;
			// Border styles are window styles that are read from CreateParams when the handle is
			// made, so the handle must be recreated for a change to show.
			UpdateStyles();
			if (IsHandleCreated)
				RecreateHandle();
		}
	}

	protected override CreateParams CreateParams
	{
		get
		{
			// Standard Win32 styles: WS_BORDER gives a one-pixel line, and WS_EX_CLIENTEDGE gives
			// a sunken 3D edge.
			const int WS_BORDER = 0x00800000;
			const int WS_EX_CLIENTEDGE = 0x00000200;
			var cp = base.CreateParams;
			if (borderStyle == BorderStyle.FixedSingle)
				cp.Style |= WS_BORDER;
			else if (borderStyle == BorderStyle.Fixed3D)
				cp.ExStyle |= WS_EX_CLIENTEDGE;
			return cp;
		}
	}

	/// <summary>
	/// Images of the nodes, by the nodes' ImageIndex.
	/// </summary>
	[Browsable(false)]
	public List<Image> ImageList { get; } = new List<Image>();

	/// <summary>
	/// The selected node, or null. Setting it expands its parents and raises NodeSelected.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public TreeNode? SelectedNode
	{
		get => selectedNode;
		set
		{
			// A node that belongs to another tree is treated as null, so the selection is cleared
			// instead.
			if (value != null && value.TreeView != this)
				value = null;
			if (selectedNode == value)
				return;
			selectedNode = value;
			// Only the direct parent is expanded here, and it is expanded before EnsureVisible, so
			// that the node has a row to scroll to.
			if (value?.Parent != null && !value.Parent.IsExpanded)
				value.Parent.Expand();
			if (value != null)
				EnsureVisible(value);
			Invalidate();
			// Raised for every change, including a change to null.
			NodeSelected?.Invoke(this, new TreeViewNodeSelectedEventArgs(value));
		}
	}

	/// <summary>
	/// The node that has the focus (the selected one).
	/// </summary>
	[Browsable(false)]
	public TreeNode? FocusedNode => selectedNode;

	[DefaultValue(false)]
	public bool ShowCheckboxes
	{
		get => showCheckboxes;
		set
		{
			showCheckboxes = value;
			RequestRebuild();
		}
	}

	/// <summary>
	/// Whether the selected node is drawn as selected only while the tree has the focus.
	/// </summary>
	[DefaultValue(false)]
	public bool HideSelection
	{
		get => hideSelection;
		set
		{
			hideSelection = value;
			Invalidate();
		}
	}
	private bool hideSelection;

	/// <summary>
	/// The images are drawn inverted on dark backgrounds (a selected node, a dark theme).
	/// </summary>
	[DefaultValue(false)]
	public bool AllowNodeImageInvert { get; set; }

	[DefaultValue(true)]
	public bool AllowRoundedCorners { get; set; } = true;

	/// <summary>
	/// A horizontal scroll bar appears when nodes are wider than the tree.
	/// </summary>
	[DefaultValue(true)]
	public bool AllowHScroll
	{
		get => allowHScroll;
		set
		{
			allowHScroll = value;
			RequestRebuild();
		}
	}

	/// <summary>
	/// Height of a node's row on screen; 0 uses the font's height.
	/// </summary>
	[DefaultValue(0)]
	public int PreferredNodeHeight
	{
		// With no value set, the height is the font's height plus 8 scaled pixels. For example, a
		// 15-pixel font at a scale of 1.0 gives 23.
		get => preferredNodeHeight > 0 ? preferredNodeHeight : Font.Height + Scale(8);
		set
		{
			if (preferredNodeHeight == value)
				return;
			preferredNodeHeight = value;
			RequestRebuild();
			NodePreferredHeightChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	private int indent = 16;
	private int nodePadding;
	private int minPreferredNodeHeight;
	private int maxPreferredNodeHeight;
	private MailClient.UI.Forms.TreeViewUseTintedColorFor useTintedColorFor;

	/// <summary>The indent of each node level, in logical pixels (scaled to the display).</summary>
	[DefaultValue(16)]
	public int Indent
	{
		get => indent;
		set
		{
			// Zero and negative values are ignored, so the indent always stays positive.
			if (value <= 0 || indent == value)
				return;
			indent = value;
			RequestRebuild();
		}
	}

	/// <summary>Extra height added to every row (e.g. for touch input), in pixels.</summary>
	[DefaultValue(0)]
	public int NodePadding
	{
		get => nodePadding;
		set
		{
			// Negative padding is clamped to 0.
			value = Math.Max(0, value);
			if (nodePadding == value)
				return;
			nodePadding = value;
			RequestRebuild();
		}
	}

	/// <summary>The height of a row on screen: the preferred node height and the padding.</summary>
	private int RowHeight => PreferredNodeHeight + nodePadding;

	/// <summary>
	/// Whether the user may change the row height with Ctrl and the mouse wheel (between
	/// MinPreferredNodeHeight and MaxPreferredNodeHeight); NodePreferredHeightChanged tells of it.
	/// </summary>
	[DefaultValue(false)]
	public bool AllowPreferredNodeHeightChange { get; set; }

	/// <summary>The smallest row height the user can set; 0 for no limit.</summary>
	[DefaultValue(0)]
	public int MinPreferredNodeHeight
	{
		get => minPreferredNodeHeight;
		// Values below zero become 0, which means no limit.
		set => minPreferredNodeHeight = Math.Max(0, value);
	}

	/// <summary>The largest row height the user can set; 0 for no limit.</summary>
	[DefaultValue(0)]
	public int MaxPreferredNodeHeight
	{
		get => maxPreferredNodeHeight;
		set => maxPreferredNodeHeight = Math.Max(0, value);
	}

	/// <summary>Which nodes are drawn tinted with their folder's colour.</summary>
	[DefaultValue(MailClient.UI.Forms.TreeViewUseTintedColorFor.None)]
	public MailClient.UI.Forms.TreeViewUseTintedColorFor UseTintedColorFor
	{
		get => useTintedColorFor;
		set
		{
			if (useTintedColorFor == value)
				return;
			useTintedColorFor = value;
			Invalidate();
		}
	}

	/// <summary>
	/// Ctrl and the mouse wheel change the row height by two pixels a notch when that is allowed.
	/// </summary>
	private bool ChangePreferredNodeHeightByWheel(MouseEventArgs e)
	{
		// The wheel changes the height only when changes are allowed, Ctrl is held, and the wheel
		// actually moved. Otherwise false lets OnMouseWheel scroll instead.
		if (!AllowPreferredNodeHeightChange || (ModifierKeys & Keys.Control) == 0 || e.Delta == 0)
			return false;
		// The step is 2 pixels a notch whatever the size of the delta, and it is clamped only by
		// the limits that are set. For example, a height of 23 with a maximum of 24 goes to 24 on
		// the first notch up and stays there.
		int height = PreferredNodeHeight + (e.Delta > 0 ? 2 : -2);
		if (minPreferredNodeHeight > 0)
			height = Math.Max(minPreferredNodeHeight, height);
		if (maxPreferredNodeHeight > 0)
			height = Math.Min(maxPreferredNodeHeight, height);
		PreferredNodeHeight = height;
		return true;
	}

	/// <summary>
	/// Menu shown for a right click on a node.
	/// </summary>
	[DefaultValue(null)]
	public ContextMenuStrip? NodeAdditionalMenu { get; set; }

	public Color SelectedNodeBackColor
	{
		get => selectedNodeBackColor;
		set
		{
			selectedNodeBackColor = value;
			Invalidate();
		}
	}

	/// <summary>
	/// Text colour of the selected node while the tree has the focus; Color.Empty uses the
	/// system's highlight text colour.
	/// </summary>
	public Color SelectedNodeForeColor
	{
		get => selectedNodeForeColor;
		set
		{
			selectedNodeForeColor = value;
			Invalidate();
		}
	}

	public Color SelectedInactiveNodeBackColor
	{
		get => selectedInactiveNodeBackColor;
		set
		{
			selectedInactiveNodeBackColor = value;
			Invalidate();
		}
	}

	/// <summary>
	/// Text colour of the selected node while the tree has no focus; Color.Empty uses the tree's
	/// text colour.
	/// </summary>
	public Color SelectedInactiveNodeForeColor
	{
		get => selectedInactiveNodeForeColor;
		set
		{
			selectedInactiveNodeForeColor = value;
			Invalidate();
		}
	}

	/// <summary>
	/// Background of the node under the mouse; Color.Empty draws no hover.
	/// </summary>
	public Color HoveredNodeBackColor
	{
		get => hoveredNodeBackColor;
		set
		{
			hoveredNodeBackColor = value;
			Invalidate();
		}
	}

	/// <summary>
	/// Colours of the text box in which a node's text is edited.
	/// </summary>
	public Color EditingTextBoxBackColor { get; set; } = SystemColors.Window;

	public Color EditingTextBoxForeColor { get; set; } = SystemColors.WindowText;

	#endregion

	#region Updates and node changes

	/// <summary>
	/// Calls nest; each call must be matched by an EndUpdate.
	/// </summary>
	public void BeginUpdate()
	{
		updateCount++;
	}

	public void EndUpdate()
	{
		// Extra EndUpdate calls cannot drive the count below zero. The deferred rebuild runs only
		// when the outermost call ends.
		if (updateCount > 0)
			updateCount--;
		if (updateCount == 0 && rebuildPending)
			Rebuild();
	}

	public void ExpandAll()
	{
		BeginUpdate();
		// Iterates over a copy of the root collection, and the update bracket makes the whole
		// expansion cost a single rebuild.
		foreach (var node in Nodes.ToList())
			node.ExpandAll();
		EndUpdate();
	}

	public void CollapseAll()
	{
		BeginUpdate();
		// AllNodes lists every node, collapsed or not, and ToList takes that snapshot before any
		// node is collapsed.
		foreach (var node in AllNodes(Nodes).ToList())
			node.Collapse();
		EndUpdate();
	}

	/// <summary>
	/// Draws the node again (and with <paramref name="includeChildren"/> its shown child nodes).
	/// </summary>
	public void InvalidateNode(TreeNode node, bool includeChildren)
	{
		// A node with no shown row has empty bounds, so nothing is redrawn.
		var bounds = GetNodeBounds(node);
		if (bounds.IsEmpty)
			return;
		if (includeChildren && node.IsExpanded)
		{
			// The union of the node's row and the row of its last shown descendant covers every
			// shown child row between them. This works because visibleNodes is in depth-first
			// order.
			var last = LastVisibleDescendant(node);
			var lastBounds = GetNodeBounds(last);
			if (!lastBounds.IsEmpty)
				bounds = Rectangle.Union(bounds, lastBounds);
		}
		Invalidate(bounds);
	}

	private static TreeNode LastVisibleDescendant(TreeNode node)
	{
		// Follows the last child down while each node is expanded; this node is the last row drawn
		// under the starting node.
		while (node.IsExpanded && node.Nodes.Count > 0)
			node = node.Nodes[node.Nodes.Count - 1];
		return node;
	}

	/// <summary>
	/// The node at the point in client coordinates, or null.
	/// </summary>
	public TreeNode? GetNodeAtPoint(Point point)
	{
		int index = IndexAt(point.Y);
		return index >= 0 ? visibleNodes[index] : null;
	}

	internal Rectangle GetNodeBounds(TreeNode node)
	{
		int index = visibleNodes.IndexOf(node);
		if (index < 0)
			return Rectangle.Empty;
		int height = RowHeight;
		// Rows always start at x 0 and span the rows area; the horizontal scroll offset is applied
		// only to the content drawn inside a row.
		return new Rectangle(0, index * height - ScrollY, RowsWidth, height);
	}

	internal void OnNodesChanged()
	{
		RequestRebuild();
	}

	internal void OnNodeRemoved(TreeNode node)
	{
		// The selection is cleared when the selected node, or one of its ancestors, was removed.
		// The field is set directly, so the setter's expand and scroll steps do not run, but
		// NodeSelected is still raised with null.
		if (selectedNode != null && (selectedNode == node || IsDescendant(selectedNode, node)))
		{
			selectedNode = null;
			NodeSelected?.Invoke(this, new TreeViewNodeSelectedEventArgs(null));
		}
		if (hoveredNode != null && (hoveredNode == node || IsDescendant(hoveredNode, node)))
			hoveredNode = null;
		RequestRebuild();
	}

	internal void OnNodeChanged(TreeNode node, bool affectsWidth)
	{
		// A width change needs a rebuild to measure contentWidth again; any other change only
		// redraws the node's own row.
		if (affectsWidth)
			RequestRebuild();
		else
			InvalidateNode(node, false);
	}

	internal void OnNodeCheckedChanged(TreeNode node)
	{
		InvalidateNode(node, false);
		NodeCheckedChanged?.Invoke(this, new TreeNodeEventArgs(node));
	}

	/// <summary>
	/// Raises NodeExpanding; false when the handler cancelled.
	/// </summary>
	internal bool OnNodeExpanding(TreeNode node)
	{
		// With no handler attached, expansion always goes ahead.
		if (NodeExpanding == null)
			return true;
		var e = new TreeViewCancelEventArgs(node);
		NodeExpanding(this, e);
		return !e.Cancel;
	}

	private static bool IsDescendant(TreeNode node, TreeNode ancestor)
	{
		for (var parent = node.Parent; parent != null; parent = parent.Parent)
		{
			if (parent == ancestor)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Lazy depth-first, pre-order walk over every node at every depth, whether or not it is
	/// expanded.
	/// </summary>
	private static IEnumerable<TreeNode> AllNodes(IEnumerable<TreeNode> nodes)
	{
		foreach (var node in nodes)
		{
			yield return node;
			foreach (var child in AllNodes(node.Nodes))
				yield return child;
		}
	}

	private void RequestRebuild()
	{
		// While updates are open, the rebuild is only marked as pending; EndUpdate, OnPaint or
		// EnsureVisible runs it later.
		if (updateCount > 0)
		{
			rebuildPending = true;
			return;
		}
		Rebuild();
	}

	/// <summary>
	/// Lists the shown nodes (roots and the children of expanded nodes) and lays out the scroll
	/// bars.
	/// </summary>
	private void Rebuild()
	{
		rebuildPending = false;
		visibleNodes.Clear();
		// A node's children are added right after it, and only if it is expanded, which gives
		// display order. For example, root A (expanded, with children A1 and A2) followed by root
		// B gives the rows A, A1, A2, B.
		void Add(IEnumerable<TreeNode> nodes)
		{
			foreach (var node in nodes)
			{
				visibleNodes.Add(node);
				if (node.IsExpanded)
					Add(node.Nodes);
			}
		}
		Add(Nodes);

		contentWidth = 0;
		if (allowHScroll)
		{
			foreach (var node in visibleNodes)
				contentWidth = Math.Max(contentWidth, TextLeft(node) + TextRenderer.MeasureText(node.Text, Font).Width + Scale(4));
		}
		LayoutScrollBars();
		Invalidate();
	}

	#endregion

	#region Layout

	private static float ScaleFactor => ControlDataGrid.Providers.MeasureUtils.ScreenScale;

	/// <summary>
	/// Converts logical pixels to device pixels; for example, at a scale of 1.5, Scale(16) is 24.
	/// </summary>
	private int Scale(int value) => (int)Math.Round(value * ScaleFactor);

	/// <summary>
	/// Reads 0 when the bar is hidden, whatever Value it last held.
	/// </summary>
	private int ScrollY => showVScroll ? vScroll.Value : 0;

	private int ScrollX => showHScroll ? hScroll.Value : 0;

	private int RowsWidth => Math.Max(0, ClientSize.Width - (showVScroll ? SystemInformation.VerticalScrollBarWidth : 0));

	private int RowsHeight => Math.Max(0, ClientSize.Height - (showHScroll ? SystemInformation.HorizontalScrollBarHeight : 0));

	protected override void OnSizeChanged(EventArgs e)
	{
		base.OnSizeChanged(e);
		LayoutScrollBars();
	}

	protected override void OnFontChanged(EventArgs e)
	{
		base.OnFontChanged(e);
		RequestRebuild();
	}

	protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
	{
		base.ScaleControl(factor, specified);
		RequestRebuild();
	}

	private void LayoutScrollBars()
	{
		var client = ClientRectangle;
		// With a zero-sized client area, for example while the window is minimized, the bars are
		// left as they are.
		if (client.Width <= 0 || client.Height <= 0)
			return;
		int height = RowHeight;
		int total = visibleNodes.Count * height;
		// The horizontal bar first needs to be known, because it takes height from the rows. Then
		// the horizontal need is checked again against the width left over by the vertical bar.
		// For example, with content 310 wide, a client area 320 wide and a 17-pixel vertical bar,
		// the first check says no horizontal bar, but once the vertical bar is needed only 303
		// pixels are left, so a horizontal bar appears.
		bool needH = allowHScroll && contentWidth > client.Width;
		bool needV = total > client.Height - (needH ? SystemInformation.HorizontalScrollBarHeight : 0);
		if (needV && allowHScroll)
			needH = contentWidth > client.Width - SystemInformation.VerticalScrollBarWidth;
		int rowsHeight = client.Height - (needH ? SystemInformation.HorizontalScrollBarHeight : 0);
		int rowsWidth = client.Width - (needV ? SystemInformation.VerticalScrollBarWidth : 0);

		vScroll.SetBounds(client.Width - SystemInformation.VerticalScrollBarWidth, 0, SystemInformation.VerticalScrollBarWidth, Math.Max(0, rowsHeight));
		showVScroll = needV;
		vScroll.Visible = needV;
		vScroll.SmallChange = Math.Max(1, height);
		vScroll.LargeChange = Math.Max(1, rowsHeight);
		// Maximum is the last content pixel and LargeChange is the height of the view, so the
		// largest reachable Value is Maximum − LargeChange + 1. For example, 50 rows of 24 pixels
		// give a Maximum of 1199; with a 300-pixel view the top can go to 900.
		vScroll.Maximum = Math.Max(0, total - 1);
		// Clamping keeps the view from staying past the end when the content shrinks. A hidden bar
		// is reset to 0.
		vScroll.Value = needV ? Math.Min(vScroll.Value, Math.Max(0, vScroll.Maximum - vScroll.LargeChange + 1)) : 0;

		hScroll.SetBounds(0, client.Height - SystemInformation.HorizontalScrollBarHeight, Math.Max(0, rowsWidth), SystemInformation.HorizontalScrollBarHeight);
		showHScroll = needH;
		hScroll.Visible = needH;
		hScroll.SmallChange = Scale(20);
		hScroll.LargeChange = Math.Max(1, rowsWidth);
		hScroll.Maximum = Math.Max(0, contentWidth - 1);
		hScroll.Value = needH ? Math.Min(hScroll.Value, Math.Max(0, hScroll.Maximum - hScroll.LargeChange + 1)) : 0;
	}

	private int IndexAt(int y)
	{
		if (y < 0 || y >= RowsHeight)
			return -1;
		// For example, y 30 with a scroll of 48 and 24-pixel rows gives (30 + 48) / 24, which is
		// row 3. Math.Max guards against a row height of zero.
		int index = (y + ScrollY) / Math.Max(1, RowHeight);
		return index < visibleNodes.Count ? index : -1;
	}

	/// <summary>
	/// Scrolls the node's row into view.
	/// </summary>
	internal void EnsureVisible(TreeNode node)
	{
		// The index must come from an up-to-date list, because a node shown by an expansion a
		// moment ago is otherwise missing.
		if (rebuildPending)
			Rebuild();
		int index = visibleNodes.IndexOf(node);
		if (index < 0 || !showVScroll)
			return;
		int height = RowHeight;
		int top = index * height;
		int max = Math.Max(0, vScroll.Maximum - vScroll.LargeChange + 1);
		// Above the view, the row moves to the top. Below it, the row's bottom is aligned with the
		// bottom of the view. For example, row 20 at 24 pixels (top 480) with a view of 300
		// starting at 0 gives a Value of 480 + 24 − 300, which is 204.
		if (top < vScroll.Value)
			vScroll.Value = Math.Min(max, top);
		else if (top + height > vScroll.Value + RowsHeight)
			vScroll.Value = Math.Min(max, top + height - RowsHeight);
	}

	private int IndentPx => Scale(indent);

	/// <summary>
	/// The expand glyph takes one indent-wide column after the node's level indent, shifted left by
	/// the horizontal scroll.
	/// </summary>
	private int GlyphLeft(TreeNode node) => Scale(4) + node.Level * IndentPx - ScrollX;

	private Rectangle GlyphBounds(TreeNode node, Rectangle row) => new Rectangle(GlyphLeft(node), row.Top, IndentPx, row.Height);

	private bool HasCheckBox(TreeNode node) => showCheckboxes && node.ShowCheckbox;

	private Rectangle CheckBoxBounds(TreeNode node, Rectangle row)
	{
		int size = Scale(16);
		// The 16-pixel check box sits right after the glyph column and is centred vertically in
		// the row.
		return new Rectangle(GlyphLeft(node) + IndentPx, row.Top + (row.Height - size) / 2, size, size);
	}

	private int TextLeft(TreeNode node)
	{
		// Matches the steps DrawNode takes along the row: margin, level indent and glyph column,
		// 18 pixels for a check box, and 16 + 4 pixels for an image. Unlike GlyphLeft, it does not
		// subtract the horizontal scroll, because it measures content width.
		int x = Scale(4) + node.Level * IndentPx + IndentPx;
		if (HasCheckBox(node))
			x += Scale(18);
		if (GetNodeImage(node, false) != null)
			x += Scale(16) + Scale(4);
		return x;
	}

	#endregion

	#region Painting

	private Image? GetNodeImage(TreeNode node, bool selected)
	{
		// The selected image is used only when the node is selected and has one; an index outside
		// ImageList gives no image.
		int index = selected && node.SelectedImageIndex >= 0 ? node.SelectedImageIndex : node.ImageIndex;
		return index >= 0 && index < ImageList.Count ? ImageList[index] : null;
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		var g = e.Graphics;
		using (var back = new SolidBrush(BackColor))
			g.FillRectangle(back, ClientRectangle);
		// The background is always filled. The rows are skipped during an update so that a
		// half-changed list is not drawn.
		if (updateCount > 0)
			return;
		if (rebuildPending)
			Rebuild();

		int height = RowHeight;
		// Drawing starts at the first row that is partly scrolled into view, and the loop stops at
		// the first row below the view.
		int first = Math.Max(0, ScrollY / Math.Max(1, height));
		bool active = Focused || ContainsFocus;
		// The clip keeps rows from painting under the scroll bars. The square where both bars meet
		// is filled separately afterwards.
		g.SetClip(new Rectangle(0, 0, RowsWidth, RowsHeight));
		for (int i = first; i < visibleNodes.Count; i++)
		{
			var node = visibleNodes[i];
			var row = new Rectangle(0, i * height - ScrollY, RowsWidth, height);
			if (row.Top > RowsHeight)
				break;
			if (!row.IntersectsWith(e.ClipRectangle))
				continue;
			DrawNode(g, node, row, active);
		}
		g.ResetClip();
		if (showVScroll && showHScroll)
		{
			using var corner = new SolidBrush(SystemColors.Control);
			g.FillRectangle(corner, vScroll.Left, hScroll.Top, vScroll.Width, hScroll.Height);
		}
	}

	private void DrawNode(Graphics g, TreeNode node, Rectangle row, bool active)
	{
		// With HideSelection on, the selected node looks like any other while the tree lacks
		// focus. Hover colours apply only to rows that are not selected.
		bool selected = node == selectedNode && (active || !HideSelection);
		Color back = BackColor;
		Color fore = ForeColor;
		if (selected)
		{
			back = active ? selectedNodeBackColor : selectedInactiveNodeBackColor;
			fore = active
				? (selectedNodeForeColor.IsEmpty ? SystemColors.HighlightText : selectedNodeForeColor)
				: (selectedInactiveNodeForeColor.IsEmpty ? ForeColor : selectedInactiveNodeForeColor);
		}
		else if (node == hoveredNode && !hoveredNodeBackColor.IsEmpty)
		{
			back = hoveredNodeBackColor;
		}
		// The row is filled only when its colour differs from the control background that OnPaint
		// already painted.
		if (back != BackColor)
		{
			using var brush = new SolidBrush(back);
			g.FillRectangle(brush, row);
		}

		if (node.Nodes.Count > 0)
		{
			var glyph = GlyphBounds(node, row);
			int cx = glyph.Left + glyph.Width / 2, cy = glyph.Top + glyph.Height / 2, size = Scale(4);
			// An expanded node gets a triangle pointing down, and a collapsed one a triangle
			// pointing right. The triangle is drawn 60% of the way from the row background to the
			// text colour.
			var points = node.IsExpanded
				? new[] { new Point(cx - size, cy - size / 2), new Point(cx + size, cy - size / 2), new Point(cx, cy + size / 2 + 1) }
				: new[] { new Point(cx - size / 2, cy - size), new Point(cx - size / 2, cy + size), new Point(cx + size / 2 + 1, cy) };
			using var brush = new SolidBrush(Blend(back, fore, 0.6f));
			g.FillPolygon(brush, points);
		}

		int x = GlyphLeft(node) + IndentPx;
		if (HasCheckBox(node))
		{
			var state = node.Checked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal;
			var glyphSize = CheckBoxRenderer.GetGlyphSize(g, state);
			CheckBoxRenderer.DrawCheckBox(g, new Point(x + (Scale(16) - glyphSize.Width) / 2, row.Top + (row.Height - glyphSize.Height) / 2), state);
			x += Scale(18);
		}

		var image = GetNodeImage(node, selected);
		if (image != null)
		{
			int size = Scale(16);
			var bounds = new Rectangle(x, row.Top + (row.Height - size) / 2, size, size);
			// Images are inverted only on a dark row, where the background's brightness is below
			// one half, for example a selected row or a dark theme.
			if (AllowNodeImageInvert && back.GetBrightness() < 0.5f)
				DrawInverted(g, image, bounds);
			else
				g.DrawImage(image, bounds);
			x += size + Scale(4);
		}

		var textBounds = new Rectangle(x, row.Top, Math.Max(0, row.Right - x), row.Height);
		TextRenderer.DrawText(g, node.Text, Font, textBounds, fore, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
	}

	private static void DrawInverted(Graphics g, Image image, Rectangle bounds)
	{
		// Maps each colour channel c to 1 − c and keeps alpha as it is.
		var matrix = new ColorMatrix(new[]
		{
			new float[] { -1, 0, 0, 0, 0 },
			new float[] { 0, -1, 0, 0, 0 },
			new float[] { 0, 0, -1, 0, 0 },
			new float[] { 0, 0, 0, 1, 0 },
			new float[] { 1, 1, 1, 0, 1 },
		});
		using var attributes = new ImageAttributes();
		attributes.SetColorMatrix(matrix);
		g.DrawImage(image, bounds, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
	}

	private static Color Blend(Color a, Color b, float amount)
	{
		// Alpha is dropped, so the result is always opaque. For example, a channel of 255 blended
		// toward 0 by 0.6 gives 255 − 153, which is 102.
		return Color.FromArgb((int)(a.R + (b.R - a.R) * amount), (int)(a.G + (b.G - a.G) * amount), (int)(a.B + (b.B - a.B) * amount));
	}

	protected override void OnGotFocus(EventArgs e)
	{
		// Redraws everything because the selected row's colours depend on whether the tree has
		// focus.
		base.OnGotFocus(e);
		Invalidate();
	}

	protected override void OnLostFocus(EventArgs e)
	{
		base.OnLostFocus(e);
		Invalidate();
	}

	#endregion

	#region Input

	protected override bool IsInputKey(Keys keyData)
	{
		// Without this, the arrow, paging and space keys would move focus between controls instead
		// of reaching OnKeyDown.
		switch (keyData & Keys.KeyCode)
		{
			case Keys.Up:
			case Keys.Down:
			case Keys.Left:
			case Keys.Right:
			case Keys.Home:
			case Keys.End:
			case Keys.PageUp:
			case Keys.PageDown:
			case Keys.Space:
				return true;
		}
		return base.IsInputKey(keyData);
	}

	protected override void OnKeyDown(KeyEventArgs e)
	{
		base.OnKeyDown(e);
		if (e.Handled || visibleNodes.Count == 0)
			return;
		// With no selection the index is −1, so Up, Down and Home all select the first row.
		int index = selectedNode != null ? visibleNodes.IndexOf(selectedNode) : -1;
		// One page is the number of whole rows that fit in the view, and it is at least 1.
		int page = Math.Max(1, RowsHeight / Math.Max(1, RowHeight));
		switch (e.KeyCode)
		{
			case Keys.Up:
				SelectIndex(index < 0 ? 0 : index - 1);
				break;
			case Keys.Down:
				SelectIndex(index + 1);
				break;
			case Keys.PageUp:
				SelectIndex(Math.Max(0, index - page));
				break;
			case Keys.PageDown:
				SelectIndex(index + page);
				break;
			case Keys.Home:
				SelectIndex(0);
				break;
			case Keys.End:
				SelectIndex(visibleNodes.Count - 1);
				break;
			case Keys.Left:
				if (selectedNode == null)
					break;
				// Left collapses an expanded node first; a second press moves to the parent.
				if (selectedNode.IsExpanded && selectedNode.Nodes.Count > 0)
					selectedNode.Collapse();
				else if (selectedNode.Parent != null)
					SelectedNode = selectedNode.Parent;
				break;
			case Keys.Right:
				if (selectedNode == null || selectedNode.Nodes.Count == 0)
					break;
				// Right expands a node first; a second press moves to its first child.
				if (!selectedNode.IsExpanded)
					selectedNode.Expand();
				else
					SelectedNode = selectedNode.Nodes[0];
				break;
			case Keys.Space:
				if (selectedNode != null && HasCheckBox(selectedNode))
					selectedNode.Checked = !selectedNode.Checked;
				break;
			default:
				// Other keys are left unhandled for the rest of the key processing.
				return;
		}
		e.Handled = true;
	}

	private void SelectIndex(int index)
	{
		if (visibleNodes.Count == 0)
			return;
		// Indices past either end are clamped, so PageDown near the end selects the last row.
		SelectedNode = visibleNodes[Math.Max(0, Math.Min(visibleNodes.Count - 1, index))];
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		base.OnMouseDown(e);
		if (!Focused)
			Focus();
		var node = GetNodeAtPoint(e.Location);
		if (node == null)
			return;
		var row = GetNodeBounds(node);
		if (e.Button == MouseButtons.Left)
		{
			// A left click on the glyph or the check box changes only that node's state, and the
			// selection does not move.
			if (node.Nodes.Count > 0 && GlyphBounds(node, row).Contains(e.Location))
			{
				if (node.IsExpanded)
					node.Collapse();
				else
					node.Expand();
				return;
			}
			if (HasCheckBox(node) && CheckBoxBounds(node, row).Contains(e.Location))
			{
				node.Checked = !node.Checked;
				return;
			}
		}

		if (NodeClicked != null)
		{
			var click = new TreeViewCancelEventArgs(node);
			NodeClicked(this, click);
			if (click.Cancel)
				return;
		}
		// Right clicks also select the node, after NodeClicked allows it, so the menu opens for
		// the selected node.
		SelectedNode = node;

		if (e.Button == MouseButtons.Right && NodeAdditionalMenu != null)
			NodeAdditionalMenu.Show(this, e.Location);
	}

	protected override void OnMouseDoubleClick(MouseEventArgs e)
	{
		base.OnMouseDoubleClick(e);
		var node = GetNodeAtPoint(e.Location);
		if (node == null || e.Button != MouseButtons.Left)
			return;
		var row = GetNodeBounds(node);
		// Double clicks on the glyph or the check box are ignored, because each of their clicks
		// already toggled it in OnMouseDown.
		if (GlyphBounds(node, row).Contains(e.Location) || (HasCheckBox(node) && CheckBoxBounds(node, row).Contains(e.Location)))
			return;
		NodeDoubleClicked?.Invoke(this, new TreeNodeEventArgs(node));
		// After handlers run, a double click on a node with children toggles its expansion.
		if (node.Nodes.Count > 0)
		{
			if (node.IsExpanded)
				node.Collapse();
			else
				node.Expand();
		}
	}

	protected override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);
		var node = GetNodeAtPoint(e.Location);
		if (node == hoveredNode)
			return;
		var old = hoveredNode;
		hoveredNode = node;
		// The hovered node is always tracked, but rows are redrawn only when a hover colour is
		// set.
		if (!hoveredNodeBackColor.IsEmpty)
		{
			if (old != null)
				InvalidateNode(old, false);
			if (node != null)
				InvalidateNode(node, false);
		}
	}

	protected override void OnMouseLeave(EventArgs e)
	{
		base.OnMouseLeave(e);
		if (hoveredNode != null)
		{
			var old = hoveredNode;
			hoveredNode = null;
			InvalidateNode(old, false);
		}
	}

	protected override void OnMouseWheel(MouseEventArgs e)
	{
		base.OnMouseWheel(e);
		if (ChangePreferredNodeHeightByWheel(e))
			return;
		if (!showVScroll)
			return;
		// A positive Delta (wheel away from the user) scrolls up. For example, one notch of −120
		// with 3 lines a notch and 24-pixel rows moves the view 72 pixels down. The result is
		// clamped to the bar's reachable range.
		int delta = -e.Delta * SystemInformation.MouseWheelScrollLines * RowHeight / 120;
		int max = Math.Max(0, vScroll.Maximum - vScroll.LargeChange + 1);
		vScroll.Value = Math.Max(0, Math.Min(max, vScroll.Value + delta));
	}

	#endregion
}
