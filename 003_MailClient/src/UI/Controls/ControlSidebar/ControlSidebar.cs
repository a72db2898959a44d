using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Controls.ControlSidebar;

/// <summary>
/// A sidebar made of boxes (the left and right spines of the main window). Every box has a header
/// button; the expanded box fills the rest of the sidebar. Boxes are created when first shown.
/// The sidebar can be minimized to a narrow strip of headers.
/// </summary>
public class ControlSidebar : UserControl
{
	private readonly Dictionary<SidebarBoxInfo, ControlSidebarBox> boxes = new Dictionary<SidebarBoxInfo, ControlSidebarBox>();
	private readonly Dictionary<SidebarBoxInfo, Button> headers = new Dictionary<SidebarBoxInfo, Button>();
	private ControlSidebarBox? expandedBox;
	private bool minimized;
	private int maximizedWidth;
	private int headerHeight;
	private bool readOnly;
	private object? boundObject;
	private Font? boldFont;

	public ControlSidebar()
	{
		var infos = new ObservableCollection<SidebarBoxInfo>();
		infos.CollectionChanged += (s, e) =>
		{
			if (e.OldItems != null)
			{
				foreach (SidebarBoxInfo info in e.OldItems)
					RemoveBox(info);
			}
			SyncHeaders();
		};
		BoxesInfo = infos;
		maximizedWidth = Width;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			foreach (SidebarBoxInfo info in boxes.Keys.ToList())
				RemoveBox(info);
			boldFont?.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Events

	/// <summary>
	/// Raised after a box was created; the sender is the box.
	/// </summary>
	public event EventHandler? BoxCreated;

	/// <summary>
	/// Raised after a box became the expanded box; the sender is the box.
	/// </summary>
	public event EventHandler? BoxExpanded;

	/// <summary>
	/// Raised before a box is removed; the sender is the box.
	/// </summary>
	public event EventHandler? BoxRemoving;

	/// <summary>
	/// Raised when the sidebar was minimized or expanded.
	/// </summary>
	public event EventHandler? MinimizedChanged;

	#endregion

	#region Boxes

	/// <summary>
	/// The boxes of the sidebar, in display order.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public IList<SidebarBoxInfo> BoxesInfo { get; }

	/// <summary>
	/// The expanded box, or null.
	/// </summary>
	[Browsable(false)]
	public ControlSidebarBox? ExpandedBox => expandedBox;

	/// <summary>
	/// The box of the info when it was created, otherwise null.
	/// </summary>
	public ControlSidebarBox? GetBoxByInfo(SidebarBoxInfo info)
	{
		return info != null && boxes.TryGetValue(info, out ControlSidebarBox? box) ? box : null;
	}

	/// <summary>
	/// Whether the box of the info was created.
	/// </summary>
	public bool IsBoxCreated(SidebarBoxInfo info) => info != null && boxes.ContainsKey(info);

	/// <summary>
	/// The box of the info; it is created when it does not exist yet.
	/// </summary>
	protected ControlSidebarBox? GetOrCreateBox(SidebarBoxInfo info)
	{
		if (info == null)
			return null;
		if (boxes.TryGetValue(info, out ControlSidebarBox? box))
			return box;

		box = CreateBox(info);
		if (box == null)
			return null;

		box.OwnerSidebar = this;
		box.Info = info;
		box.Visible = false;
		box.Dock = DockStyle.None;
		box.ReadOnly = readOnly || info.ReadOnly;
		box.BoundObject = boundObject;
		boxes[info] = box;
		Controls.Add(box);
		BoxCreated?.Invoke(box, EventArgs.Empty);
		return box;
	}

	/// <summary>
	/// Creates the box control of the info. The default creates an instance of SidebarBoxType.
	/// </summary>
	protected virtual ControlSidebarBox? CreateBox(SidebarBoxInfo info)
	{
		if (info.SidebarBoxType == null || !typeof(ControlSidebarBox).IsAssignableFrom(info.SidebarBoxType))
			return null;
		return (ControlSidebarBox?)Activator.CreateInstance(info.SidebarBoxType);
	}

	private void RemoveBox(SidebarBoxInfo info)
	{
		if (!boxes.TryGetValue(info, out ControlSidebarBox? box))
			return;
		BoxRemoving?.Invoke(box, EventArgs.Empty);
		boxes.Remove(info);
		if (expandedBox == box)
			expandedBox = null;
		Controls.Remove(box);
		box.Dispose();
	}

	/// <summary>
	/// Makes the box of the info the expanded box and expands the sidebar when it is minimized.
	/// </summary>
	public void Expand(SidebarBoxInfo info)
	{
		ShowBox(info);
		if (minimized)
			Expand(true);
	}

	/// <summary>
	/// Makes the box of the info the active (expanded) box; a minimized sidebar stays minimized.
	/// </summary>
	public void Activate(SidebarBoxInfo info)
	{
		ShowBox(info);
	}

	private ControlSidebarBox? ShowBox(SidebarBoxInfo info)
	{
		ControlSidebarBox? box = GetOrCreateBox(info);
		if (box == null)
			return null;
		if (expandedBox != box)
		{
			if (expandedBox != null)
				expandedBox.Visible = false;
			expandedBox = box;
			UpdateHeaderStates();
			PerformLayout();
		}
		box.Visible = !minimized;
		BoxExpanded?.Invoke(box, EventArgs.Empty);
		return box;
	}

	/// <summary>
	/// Shows the first box of the type; returns it, or null when the sidebar has no such box.
	/// </summary>
	public ControlSidebarBox? TryShowSidebarBox(Type boxType)
	{
		SidebarBoxInfo? info = BoxesInfo.FirstOrDefault(i => i.SidebarBoxType == boxType);
		return info == null ? null : ShowBox(info);
	}

	/// <summary>
	/// Reloads the data of all created boxes.
	/// </summary>
	public void RefreshBoxData()
	{
		foreach (ControlSidebarBox box in boxes.Values.ToList())
			box.RefreshData();
	}

	/// <summary>
	/// Reloads the data of all created boxes.
	/// </summary>
	public void ReloadData() => RefreshBoxData();

	/// <summary>
	/// Applies the application settings to all created boxes.
	/// </summary>
	public virtual void ApplySettings()
	{
		foreach (ControlSidebarBox box in boxes.Values.ToList())
			box.ReloadSettings();
	}

	/// <summary>
	/// Applies the colours again to all created boxes.
	/// </summary>
	public void ApplyTheme()
	{
		foreach (ControlSidebarBox box in boxes.Values.ToList())
			box.ApplyTheme();
	}

	/// <summary>
	/// The boxes allow no changes.
	/// </summary>
	[DefaultValue(false)]
	public bool ReadOnly
	{
		get => readOnly;
		set
		{
			readOnly = value;
			foreach (KeyValuePair<SidebarBoxInfo, ControlSidebarBox> pair in boxes)
				pair.Value.ReadOnly = value || pair.Key.ReadOnly;
		}
	}

	/// <summary>
	/// The object the boxes show details of (a contact, a mail address, an item...).
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public object? BoundObject
	{
		get => boundObject;
		set
		{
			boundObject = value;
			foreach (ControlSidebarBox box in boxes.Values.ToList())
				box.BoundObject = value;
		}
	}

	#endregion

	#region Minimize and expand

	/// <summary>
	/// Whether the sidebar shows only the narrow strip of headers.
	/// </summary>
	[Browsable(false)]
	public bool Minimized => minimized;

	/// <summary>
	/// The width of the minimized sidebar.
	/// </summary>
	[Browsable(false)]
	public int MinimizedWidth => DeviceDpi * 36 / 96;

	/// <summary>
	/// Dragging the splitter to this width or less minimizes the sidebar.
	/// </summary>
	[Browsable(false)]
	public int MinimizedWidthBoundary => MinimizedWidth + DeviceDpi * 40 / 96;

	/// <summary>
	/// The width of the expanded sidebar.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public int MaximizedWidth
	{
		get => maximizedWidth;
		set => maximizedWidth = value;
	}

	/// <summary>
	/// The height of the box headers.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public int HeaderHeight
	{
		get => headerHeight > 0 ? headerHeight : Font.Height + DeviceDpi * 10 / 96;
		set
		{
			headerHeight = value;
			PerformLayout();
		}
	}

	/// <summary>
	/// Shows the sidebar in its full width.
	/// </summary>
	public void Expand(bool animate)
	{
		bool changed = minimized;
		minimized = false;
		if (maximizedWidth > MinimizedWidth)
			Width = maximizedWidth;
		if (expandedBox == null && BoxesInfo.Count > 0)
			ShowBox(BoxesInfo[0]);
		else if (expandedBox != null)
			expandedBox.Visible = true;
		SyncHeaders();
		if (changed)
			MinimizedChanged?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// Shrinks the sidebar to the narrow strip of headers.
	/// </summary>
	public void Minimize()
	{
		bool changed = !minimized;
		if (!minimized && Width > MinimizedWidth)
			maximizedWidth = Width;
		minimized = true;
		if (expandedBox != null)
			expandedBox.Visible = false;
		Width = MinimizedWidth;
		SyncHeaders();
		if (changed)
			MinimizedChanged?.Invoke(this, EventArgs.Empty);
	}

	#endregion

	#region Headers and layout

	private void SyncHeaders()
	{
		foreach (SidebarBoxInfo info in headers.Keys.Where(i => !BoxesInfo.Contains(i)).ToList())
		{
			Controls.Remove(headers[info]);
			headers[info].Dispose();
			headers.Remove(info);
		}
		foreach (SidebarBoxInfo info in BoxesInfo)
		{
			if (!headers.TryGetValue(info, out Button? header))
			{
				header = new Button { FlatStyle = FlatStyle.Flat, TextAlign = ContentAlignment.MiddleLeft, TabStop = false, Tag = info };
				header.FlatAppearance.BorderSize = 0;
				header.Click += Header_Click;
				headers[info] = header;
				Controls.Add(header);
			}
			header.Text = minimized ? (info.Text.Length > 0 ? info.Text.Substring(0, 1) : string.Empty) : info.Text;
		}
		UpdateHeaderStates();
		PerformLayout();
	}

	private void UpdateHeaderStates()
	{
		if (boldFont == null || boldFont.Size != Font.Size || boldFont.FontFamily.Name != Font.FontFamily.Name)
		{
			boldFont?.Dispose();
			boldFont = new Font(Font, FontStyle.Bold);
		}
		foreach (KeyValuePair<SidebarBoxInfo, Button> pair in headers)
		{
			bool active = expandedBox != null && expandedBox.Info == pair.Key;
			pair.Value.Font = active ? boldFont : Font;
		}
	}

	private void Header_Click(object? sender, EventArgs e)
	{
		if ((sender as Control)?.Tag is not SidebarBoxInfo info)
			return;
		if (info.Expandable)
			Expand(info);
		else
			Activate(info);
		BoxActivated?.Invoke(info, EventArgs.Empty);
	}

	/// <summary>
	/// Raised after the user picked a box by its header; the sender is the box's SidebarBoxInfo.
	/// </summary>
	public event EventHandler? BoxActivated;

	protected override void OnLayout(LayoutEventArgs e)
	{
		base.OnLayout(e);
		Rectangle area = DisplayRectangle;
		int top = area.Top;
		int height = HeaderHeight;
		foreach (SidebarBoxInfo info in BoxesInfo)
		{
			if (!headers.TryGetValue(info, out Button? header))
				continue;
			header.SetBounds(area.Left, top, area.Width, height);
			top += height;
			if (!minimized && expandedBox != null && expandedBox.Info == info)
			{
				// The expanded box sits below its header and takes the height the other headers
				// leave.
				int remainingHeaders = BoxesInfo.Count - BoxesInfo.IndexOf(info) - 1;
				int boxHeight = Math.Max(0, area.Bottom - top - remainingHeaders * height);
				expandedBox.SetBounds(area.Left, top, area.Width, boxHeight);
				top += boxHeight;
			}
		}
	}

	protected override void OnFontChanged(EventArgs e)
	{
		base.OnFontChanged(e);
		UpdateHeaderStates();
		PerformLayout();
	}

	#endregion
}
