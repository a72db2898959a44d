namespace MailClient.Common.UI.Controls.ControlToolStrip;

public enum ToolStripItemPosition
{
	Added,
	DropDown,
	Extended,
	Hidden,
	Left,
	None,
	Overflow,
	Regular,
	Removed,
	Repeatable,
	Right,
	Standard,
	Top,
}
