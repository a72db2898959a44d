/*
 * Nine tooltip action values, numbered from 0 in declaration order, so reordering them changes
 * their numbers.
 */
namespace MailClient.Common.UI.Controls.ControlDataGrid;

public enum CustomToolTipAction
{
	CellTag,
	Change,
	ColumnText,
	Default,
	LeaveUnchanged,
	MultiLineText,
	SetText,
	Show,
	UseProvidedToolTipText,
}
