/*
 * How a column edits its cells; values run 0 to 6 in declared order.
 */
namespace MailClient.Common.UI.Controls.ControlDataGrid;

public enum EditStyleType
{
	CheckBox,
	DropDown,
	Dropdown,
	Inline,
	ListBoxEdit,
	Popup,
	Static,
}
