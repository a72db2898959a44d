namespace MailClient.Common.UI.Controls.ControlToolStrip;

/// <summary>
/// Where a tool strip item is placed: in the bar (left or right group), in the More drop-down,
/// or nowhere.
/// </summary>
public enum ToolStripItemPosition
{
	// In the bar, left group.
	Standard,
	Regular,
	Top,
	Left,
	First,
	Added,
	Repeatable,
	None,
	// In the bar, right group.
	Right,
	CenterRight,
	RightLeft,
	End,
	// In the More drop-down.
	Overflow,
	DropDown,
	Extended,
	// Not shown (BottomLeft: removed by the user, offered again by "Add button").
	Hidden,
	Removed,
	Disabled,
	BottomLeft,
}
