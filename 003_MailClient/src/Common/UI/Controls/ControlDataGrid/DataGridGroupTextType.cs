/*
 * Kinds of group header text, numbered 0 to 15 in declared order; inserting a member shifts the
 * later values.
 */
namespace MailClient.Common.UI.Controls.ControlDataGrid;

public enum DataGridGroupTextType
{
	AssociatedItem,
	BeginningOfGroup,
	Caption,
	Custom,
	FormattedInterval,
	ForwardSlashSplit,
	Image,
	ImageTextOnly,
	IntervalCaption,
	Name,
	Position,
	RelativeAndDateTime,
	SecondInterval,
	ShorterOfBoth,
	Text,
	Value,
}
