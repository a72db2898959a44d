using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.ControlToolStrip;

/// <summary>
/// An item of a <see cref="ControlToolStrip"/>: a child control that the strip places by its
/// Position (bar, More drop-down or nowhere), shows by its Visibility and orders by its group.
/// </summary>
[ToolboxItem(false)]
public class ToolStripItem : Control
{
	private string groupKey;
	private ToolStripItemPosition position = ToolStripItemPosition.Standard;
	private ToolStripItemVisibility visibility = ToolStripItemVisibility.Visible;
	private string displayText;
	private bool userVisible = true;
	private bool shownByStrip = true;
	private bool settingStripVisibility;

	public ToolStripItem()
	{
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
		BackColor = Color.Transparent;
	}

	/// <summary>
	/// The name of the group (see <see cref="ToolStripItemGroup"/>) the item belongs to.
	/// </summary>
	[DefaultValue(null)]
	public string GroupKey
	{
		get => groupKey;
		set => groupKey = value;
	}

	[DefaultValue(ToolStripItemPosition.Standard)]
	public ToolStripItemPosition Position
	{
		get => position;
		set
		{
			if (position == value)
				return;
			position = value;
			Owner?.PerformLayout();
		}
	}

	[DefaultValue(ToolStripItemVisibility.Visible)]
	public ToolStripItemVisibility Visibility
	{
		get => visibility;
		set
		{
			if (visibility == value)
				return;
			visibility = value;
			Owner?.PerformLayout();
		}
	}

	/// <summary>
	/// The text shown for the item in menus (the More drop-down, the customize list); when empty
	/// the item's Text is used.
	/// </summary>
	[DefaultValue(null)]
	public string DisplayText
	{
		get => displayText;
		set => displayText = value;
	}

	/// <summary>
	/// The tool strip the item is on.
	/// </summary>
	[Browsable(false)]
	public ControlToolStrip Owner => Parent as ControlToolStrip;

	/// <summary>
	/// Whether the item is in the strip at all: visible by its Visibility and by its Visible.
	/// </summary>
	internal bool IsAvailable => userVisible && IsShownVisibility(visibility);

	internal static bool IsShownVisibility(ToolStripItemVisibility visibility)
	{
		return visibility switch
		{
			ToolStripItemVisibility.Never or ToolStripItemVisibility.Collapsed or ToolStripItemVisibility.Hidden
				or ToolStripItemVisibility.Hide or ToolStripItemVisibility.Invisible or ToolStripItemVisibility.DoNotShow
				or ToolStripItemVisibility.AllOff => false,
			_ => true,
		};
	}

	internal static bool IsRightPosition(ToolStripItemPosition position)
	{
		return position is ToolStripItemPosition.Right or ToolStripItemPosition.CenterRight or ToolStripItemPosition.RightLeft or ToolStripItemPosition.End;
	}

	internal static bool IsOverflowPosition(ToolStripItemPosition position)
	{
		return position is ToolStripItemPosition.Overflow or ToolStripItemPosition.DropDown or ToolStripItemPosition.Extended;
	}

	internal static bool IsHiddenPosition(ToolStripItemPosition position)
	{
		return position is ToolStripItemPosition.Hidden or ToolStripItemPosition.Removed or ToolStripItemPosition.Disabled or ToolStripItemPosition.BottomLeft;
	}

	/// <summary>
	/// Shows or hides the item on behalf of the strip's layout, leaving the item's own Visible
	/// setting as it is.
	/// </summary>
	internal void SetShownByStrip(bool shown)
	{
		if (shownByStrip == shown)
			return;
		shownByStrip = shown;
		settingStripVisibility = true;
		try
		{
			Visible = shown && userVisible;
		}
		finally
		{
			settingStripVisibility = false;
		}
	}

	protected override void SetVisibleCore(bool value)
	{
		if (!settingStripVisibility)
		{
			bool changed = userVisible != value;
			userVisible = value;
			base.SetVisibleCore(value && shownByStrip);
			if (changed)
				Owner?.PerformLayout();
			return;
		}
		base.SetVisibleCore(value);
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		base.OnMouseUp(e);
		// Items without their own menu open the strip's context menu.
		if (e.Button == MouseButtons.Right && ContextMenuStrip == null)
			Owner?.ShowContextMenu(this, PointToScreen(e.Location));
	}
}
